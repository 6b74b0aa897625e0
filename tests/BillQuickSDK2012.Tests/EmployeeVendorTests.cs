/*
 * Exercises the Employee and Vendor classes against the test data file from the DataFileTest base.
 * Each test calls Connect first, adds records through the SDK and reads them back through its list
 * methods. Scalar checks stored rows directly, and Exec seeds the rows that should block a delete.
 * Employees and vendors land in the same Employee table and are told apart by IsSub, so each class
 * must list only its own kind. Updates pass the LastUpdated value read back from the file. Refused
 * calls are checked by the number Code returns for the failing call.
 */
using System;
using BillQuickSDK2012;
using Xunit;

namespace BillQuickSDK2012.Tests
{
    public class EmployeeVendorTests : DataFileTest
    {
        /// <summary>
        /// Builds an unsaved employee with both names, a bill rate of 100 and a pay rate of 40. The
        /// last name copies the ID, and the overtime rates stay unset so tests can see their
        /// defaults.
        /// </summary>
        private static EmployeeDataTable NewEmployee(string id, EmployeeDataTable.EmpStatus status)
        {
            EmployeeDataTable employee = new EmployeeDataTable();
            employee.EmployeeID = id;
            employee.EmpFName = "Ann";
            employee.EmpLName = id;
            employee.EmpBillRate = 100;
            employee.EmpPayRate = 40;
            employee.Status = status;
            return employee;
        }

        [Fact]
        public void EmployeeIsAddedListedUpdatedAndDeleted()
        {
            Connect();
            Employee employees = new Employee();
            Assert.Equal(1, employees.AddEmployee(NewEmployee("ANN", EmployeeDataTable.EmpStatus.Active)));
            // BOB is terminated, so the Active listings below leave him out.
            employees.AddEmployee(NewEmployee("BOB", EmployeeDataTable.EmpStatus.Terminated));
            employees.AddEmployee(NewEmployee("CAT", EmployeeDataTable.EmpStatus.Active));
            // The two active rows fit on one page, so the page count is 1.
            Assert.Equal(1, employees.GetTotalPages("Status = 'Active'"));
            // The status picks ANN and CAT, the filter EmpBillRate > 50 keeps both at 100, and the
            // descending sort puts CAT first. Index 1 is therefore ANN, which is used below.
            EmployeeDataTable[] active = employees.GetEmployee(EmployeeDataTable.EmpStatus.Active, "EmployeeID DESC", "EmpBillRate > 50", 0);
            Assert.Equal(new[] { "CAT", "ANN" }, Array.ConvertAll(active, e => e.EmployeeID));
            // The ID range A to BZ takes ANN and BOB whatever their status, while CAT sorts after
            // BZ and falls outside.
            Assert.Equal(new[] { "ANN", "BOB" }, Array.ConvertAll(employees.GetEmployee("A", "BZ", "EmployeeID", "", 0), e => e.EmployeeID));
            // Page 0 with no filter lists every employee, including the terminated BOB.
            Assert.Equal(3, employees.GetEmployee(0).Length);

            EmployeeDataTable ann = active[1];
            ann.EmpCity = "Springfield";
            // The LastUpdated read with the row is the concurrency stamp; passing it unchanged
            // lets the update through and returns 1.
            Assert.Equal(1, employees.UpdateEmployee(ann, ann.LastUpdated.Value));
            // Re-reads ANN from the file, so the assertions see stored values rather than the
            // edited object.
            ann = employees.GetEmployee("ANN", "ANN", "", "", 0)[0];
            Assert.Equal("Springfield", ann.EmpCity);
            // The overtime bill rate was never set, so it reads back as the regular bill rate of
            // 100.
            Assert.Equal(100, ann.EmpOTBillRate);

            Assert.Equal(1, employees.DeleteEmployee("ANN"));
            Assert.Equal(2, employees.GetEmployee(0).Length);
        }

        [Fact]
        public void OvertimeRatesDefaultToTheRegularRatesUnlessSet()
        {
            Connect();
            Employee employees = new Employee();
            employees.AddEmployee(NewEmployee("ANN", EmployeeDataTable.EmpStatus.Active));
            EmployeeDataTable bob = NewEmployee("BOB", EmployeeDataTable.EmpStatus.Active);
            bob.EmpOTBillRate = 150;
            employees.AddEmployee(bob);
            employees.AddEmployee(NewEmployee("CAT", EmployeeDataTable.EmpStatus.Active));
            employees.AddEmployee(NewEmployee("DAN", EmployeeDataTable.EmpStatus.Active));
            // All four are active and sorted by ID, giving ANN, BOB, CAT and DAN, the order of the
            // expected rate arrays below.
            EmployeeDataTable[] list = employees.GetEmployee(EmployeeDataTable.EmpStatus.Active, "EmployeeID", "", 0);
            // Only BOB had an overtime bill rate set, so he alone shows 150. The rest fall back to
            // the bill rate of 100, and each overtime pay rate falls back to the pay rate of 40.
            Assert.Equal(new double[] { 100, 150, 100, 100 }, Array.ConvertAll(list, e => e.EmpOTBillRate));
            Assert.Equal(new double[] { 40, 40, 40, 40 }, Array.ConvertAll(list, e => e.EmpOTPayRate));

            EmployeeDataTable raise = list[1];
            raise.EmpBillRate = 120;
            employees.UpdateEmployee(raise, raise.LastUpdated.Value);
            // After BOB's bill rate is raised to 120, his overtime bill rate reads 120, not the
            // 150 set when he was added.
            raise = employees.GetEmployee("BOB", "BOB", "", "", 0)[0];
            Assert.Equal(120, raise.EmpOTBillRate);
            // A second update that changes only the city must leave the overtime bill rate at 120.
            raise.EmpCity = "Springfield";
            employees.UpdateEmployee(raise, raise.LastUpdated.Value);
            Assert.Equal(120, employees.GetEmployee("BOB", "BOB", "", "", 0)[0].EmpOTBillRate);
        }

        [Fact]
        public void EmployeeMistakesAreRefused()
        {
            Connect();
            Employee employees = new Employee();
            // An empty ID, an empty first name, an empty last name and a duplicate ID are each
            // refused with 1011.
            Assert.Equal(1011, Code(() => employees.AddEmployee(NewEmployee("", EmployeeDataTable.EmpStatus.Active))));
            EmployeeDataTable noName = NewEmployee("ANN", EmployeeDataTable.EmpStatus.Active);
            noName.EmpFName = "";
            Assert.Equal(1011, Code(() => employees.AddEmployee(noName)));
            noName = NewEmployee("ANN", EmployeeDataTable.EmpStatus.Active);
            noName.EmpLName = "";
            Assert.Equal(1011, Code(() => employees.AddEmployee(noName)));
            employees.AddEmployee(NewEmployee("ANN", EmployeeDataTable.EmpStatus.Active));
            Assert.Equal(1011, Code(() => employees.AddEmployee(NewEmployee("ANN", EmployeeDataTable.EmpStatus.Active))));

            EmployeeDataTable ann = employees.GetEmployee(0)[0];
            ann.EmpCity = "Springfield";
            // A stamp one hour older than the stored LastUpdated makes the update report 1015.
            Assert.Equal(1015, Code(() => employees.UpdateEmployee(ann, ann.LastUpdated.Value.AddHours(-1))));
            // An employee that was never added reports 1012 on update.
            Assert.Equal(1012, Code(() => employees.UpdateEmployee(NewEmployee("NOBODY", EmployeeDataTable.EmpStatus.Active), DateTime.UtcNow)));

            // Rows inserted straight into the file link ANN first to a client and then to a
            // project; either link alone blocks the delete with 1013.
            Exec("INSERT INTO Client (ClientID, EmployeeID) VALUES ('ACME', 'ANN')");
            Assert.Equal(1013, Code(() => employees.DeleteEmployee("ANN")));
            // The client link is cleared first, so the second refusal comes from the project row
            // only.
            Exec("UPDATE Client SET EmployeeID = NULL; INSERT INTO Project (ProjectID, EmployeeID) VALUES ('P1:', 'ANN')");
            Assert.Equal(1013, Code(() => employees.DeleteEmployee("ANN")));
        }

        [Fact]
        public void RatesAreCheckedOnVersion12()
        {
            // VersionNum in Miscellaneous is set to 12 before Connect is called. With it, a bill
            // rate of zero makes AddEmployee report 1013.
            Exec("UPDATE Miscellaneous SET VersionNum = '12'");
            Connect();
            EmployeeDataTable noRate = NewEmployee("ANN", EmployeeDataTable.EmpStatus.Active);
            noRate.EmpBillRate = 0;
            Assert.Equal(1013, Code(() => new Employee().AddEmployee(noRate)));
        }

        [Fact]
        public void VendorIsAddedListedUpdatedAndDeletedApartFromEmployees()
        {
            Connect();
            Vendor vendors = new Vendor();
            Employee employees = new Employee();
            // The vendor has only an ID and rates explicitly set to zero, yet it is accepted.
            // VendorMistakesAreRefused expects 1013 when the rates are never set at all.
            EmployeeDataTable supplier = new EmployeeDataTable();
            supplier.EmployeeID = "SUPPLY";
            supplier.EmpBillRate = 0;
            supplier.EmpPayRate = 0;
            Assert.Equal(1, vendors.AddVendor(supplier));
            EmployeeDataTable ann = NewEmployee("ANN", EmployeeDataTable.EmpStatus.Active);
            Assert.Equal(1, employees.AddEmployee(ann));
            // Both kinds are stored in the Employee table, with IsSub -1 on the vendor row and 0
            // on the employee row. The L suffix matches the long values Scalar must hand back for
            // these asserts to pass.
            Assert.Equal(-1L, Scalar("SELECT IsSub FROM Employee WHERE EmployeeID = 'SUPPLY'"));
            Assert.Equal(0L, Scalar("SELECT IsSub FROM Employee WHERE EmployeeID = 'ANN'"));
            // The employee path still demands a first name, even though the vendor above had none.
            EmployeeDataTable noName = NewEmployee("BOB", EmployeeDataTable.EmpStatus.Active);
            noName.EmpFName = "";
            Assert.Equal(1011, Code(() => employees.AddEmployee(noName)));

            // Listings are split by IsSub: vendors return only SUPPLY and employees only ANN.
            // SUPPLY's status was never set, yet the Active filter returns it, and the range A to
            // Z finds SUPPLY alone because ANN is not a vendor.
            Assert.Equal(1, vendors.GetTotalPages());
            Assert.Equal("SUPPLY", Assert.Single(vendors.GetVendor(0)).EmployeeID);
            Assert.Single(vendors.GetVendor(EmployeeDataTable.EmpStatus.Active, "EmployeeID", "", 0));
            Assert.Single(vendors.GetVendor("A", "Z", "", "", 0));
            Assert.Equal("ANN", Assert.Single(employees.GetEmployee(0)).EmployeeID);
            // Vendors read back with the group All Vendors, which the test never set.
            Assert.Equal("All Vendors", vendors.GetVendor(0)[0].DefaultGroupID);

            // The vendor is re-read, so the update uses the stored LastUpdated stamp.
            supplier = vendors.GetVendor(0)[0];
            supplier.EmpCity = "Shelbyville";
            Assert.Equal(1, vendors.UpdateVendor(supplier, supplier.LastUpdated.Value));
            Assert.Equal("Shelbyville", vendors.GetVendor(0)[0].EmpCity);
            Assert.Equal(1, vendors.DeleteVendor("SUPPLY"));
            Assert.Empty(vendors.GetVendor(0));
        }

        [Fact]
        public void VendorMistakesAreRefused()
        {
            Connect();
            Vendor vendors = new Vendor();
            EmployeeDataTable noRate = new EmployeeDataTable();
            noRate.EmployeeID = "SUPPLY";
            // With no rates set, AddVendor reports 1013; setting both rates to 10 lets the same
            // object through.
            Assert.Equal(1013, Code(() => vendors.AddVendor(noRate)));
            noRate.EmpBillRate = 10;
            noRate.EmpPayRate = 10;
            vendors.AddVendor(noRate);
            // A VendorBill row or a PurchaseOrder row naming SUPPLY each blocks the delete with
            // 1013. The bill is removed before the order is added, so each case is tested alone.
            Exec("INSERT INTO VendorBill (VendorID) VALUES ('SUPPLY')");
            Assert.Equal(1013, Code(() => vendors.DeleteVendor("SUPPLY")));
            Exec("DELETE FROM VendorBill; INSERT INTO PurchaseOrder (VendorID) VALUES ('SUPPLY')");
            Assert.Equal(1013, Code(() => vendors.DeleteVendor("SUPPLY")));
        }
    }
}
