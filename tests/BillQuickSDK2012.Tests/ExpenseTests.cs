/*
 * Covers expense items through Expense and expense entries through ExpenseLog. An item's ExpID is
 * its code, a colon and its sub code, so changing the sub renames the row. The entry tests seed an
 * employee, two projects and two expense items with SQL after Connect, because an entry's ID
 * setters check those IDs against the file. Entries are then listed by project, employee, expense
 * item, filter and date range. They are updated with the stored LastUpdated stamp and deleted by
 * the ELID that the add fills in.
 */
using System;
using BillQuickSDK2012;
using Xunit;

namespace BillQuickSDK2012.Tests
{
    public class ExpenseTests : DataFileTest
    {
        /// <summary>
        /// ExpBillable is -1, which is what the ExpBillable = -1 filter below matches; the cost is
        /// 25.
        /// </summary>
        private static ExpenseDataTable NewExpense(string code, string sub)
        {
            ExpenseDataTable expense = new ExpenseDataTable();
            expense.ExpCode = code;
            expense.ExpSub = sub;
            expense.ExpDescription = "Travel";
            expense.ExpCost = 25;
            expense.ExpBillable = -1;
            return expense;
        }

        [Fact]
        public void ExpenseIsAddedListedUpdatedRenamedAndDeleted()
        {
            Connect();
            Expense expenses = new Expense();
            Assert.Equal(1, expenses.AddExpense(NewExpense("TRV", "AIR")));
            expenses.AddExpense(NewExpense("MEAL", ""));
            Assert.Equal(1, expenses.GetTotalPages("ExpBillable = -1"));
            // Both items match the filter. The descending ExpID sort puts TRV:AIR before MEAL:,
            // and MEAL with an empty sub still gets its trailing colon.
            ExpenseDataTable[] list = expenses.GetExpense("ExpBillable = -1", "ExpID DESC", 0);
            Assert.Equal(new[] { "TRV:AIR", "MEAL:" }, Array.ConvertAll(list, e => e.ExpID));

            ExpenseDataTable air = list[0];
            air.ExpCost = 30;
            Assert.Equal(1, expenses.UpdateExpense(air, air.LastUpdated.Value));
            // Reading by ExpID returns the stored row and a fresh LastUpdated for the next update.
            air = expenses.GetExpense("ExpID = 'TRV:AIR'", "", 0)[0];
            Assert.Equal(30, air.ExpCost);

            // An update that the data file refuses keeps its edits for the retry.
            air.ExpCost = 35;
            // This SQLite trigger aborts every update of Expense, so UpdateExpense throws.
            Exec("CREATE TRIGGER Refuse BEFORE UPDATE ON Expense BEGIN SELECT RAISE(ABORT, 'locked'); END");
            Assert.ThrowsAny<Exception>(() => expenses.UpdateExpense(air, air.LastUpdated.Value));
            Exec("DROP TRIGGER Refuse");
            // The retry reuses the same object and the same LastUpdated, so the failed attempt
            // must not have moved the stored stamp.
            expenses.UpdateExpense(air, air.LastUpdated.Value);
            air = expenses.GetExpense("ExpID = 'TRV:AIR'", "", 0)[0];
            Assert.Equal(35, air.ExpCost);

            // Changing the sub code moves the row to ID TRV:RAIL and leaves nothing under TRV:AIR.
            air.ExpSub = "RAIL";
            expenses.UpdateExpense(air, air.LastUpdated.Value);
            Assert.Equal("RAIL", expenses.GetExpense("ExpID = 'TRV:RAIL'", "", 0)[0].ExpSub);
            Assert.Empty(expenses.GetExpense("ExpID = 'TRV:AIR'", "", 0));

            Assert.Equal(1, expenses.DeleteExpense("TRV:RAIL"));
            // Only MEAL: remains after the delete.
            Assert.Single(expenses.GetExpense(0));
        }

        [Fact]
        public void ExpenseMistakesAreRefused()
        {
            Connect();
            Expense expenses = new Expense();
            // An empty code, an empty description and a repeated code and sub pair are each
            // refused with 1011. The first TRV:AIR is accepted, so the repeat fails only as a
            // duplicate.
            Assert.Equal(1011, Code(() => expenses.AddExpense(NewExpense("", "AIR"))));
            ExpenseDataTable noDescription = NewExpense("TRV", "AIR");
            noDescription.ExpDescription = "";
            Assert.Equal(1011, Code(() => expenses.AddExpense(noDescription)));
            expenses.AddExpense(NewExpense("TRV", "AIR"));
            Assert.Equal(1011, Code(() => expenses.AddExpense(NewExpense("TRV", "AIR"))));

            ExpenseDataTable air = expenses.GetExpense(0)[0];
            air.ExpCost = 1;
            // A stamp only one second off the stored one is enough for 1015.
            Assert.Equal(1015, Code(() => expenses.UpdateExpense(air, air.LastUpdated.Value.AddSeconds(-1))));
        }

        /// <summary>
        /// Inserts the lookups with SQL, giving ANN IsSub 0 so that ANN counts as an employee. It
        /// must run after Connect and before NewEntry, because the entry's ID setters refuse IDs
        /// the file lacks.
        /// </summary>
        private void AddLookups()
        {
            Exec("INSERT INTO Employee (EmployeeID, IsSub) VALUES ('ANN', 0); INSERT INTO Project (ProjectID, ProjectName) VALUES ('P1:', 'Bridge'), ('P2:', 'Tunnel');" +
                 "INSERT INTO Expense (ExpID, ExpCode) VALUES ('TRV:', 'TRV'), ('MEAL:', 'MEAL')");
        }

        /// <summary>
        /// Every entry is for ANN, with a cost of 40 and one unit; only the project, expense and
        /// date vary.
        /// </summary>
        private static ExpenseLogDataTable NewEntry(string project, string expense, DateTime date)
        {
            ExpenseLogDataTable entry = new ExpenseLogDataTable();
            entry.EmployeeID = "ANN";
            entry.ProjectID = project;
            entry.ExpenseID = expense;
            entry.ELDescription = "Taxi";
            entry.ELCost = 40;
            entry.ELUnits = 1;
            entry.ELDate = date;
            return entry;
        }

        [Fact]
        public void ExpenseEntryIsAddedListedUpdatedAndDeleted()
        {
            Connect();
            AddLookups();
            ExpenseLog log = new ExpenseLog();
            ExpenseLogDataTable first = NewEntry("P1:", "TRV:", new DateTime(2024, 3, 5));
            // AddExpenseEntry fills ELID on the object passed in, and later lookups use it to find
            // this entry.
            Assert.Equal(1, log.AddExpenseEntry(first));
            Assert.NotEqual(Guid.Empty, first.ELID);
            log.AddExpenseEntry(NewEntry("P2:", "MEAL:", new DateTime(2024, 3, 20)));
            log.AddExpenseEntry(NewEntry("P1:", "MEAL:", new DateTime(2024, 4, 2)));

            Assert.Equal(3, log.GetExpenseEntry(0).Length);
            Assert.Equal(1, log.GetTotalPages("ProjectID = 'P1:'"));
            // P1: holds the first and third entries, ANN all three, and MEAL: the second and
            // third. Adding the filter ProjectID = 'P1:' to the MEAL: query leaves only the third.
            Assert.Equal(2, log.GetExpenseEntry(ExpenseLog.Type.Project, "P1:", 0).Length);
            Assert.Equal(3, log.GetExpenseEntry(ExpenseLog.Type.Employee, "ANN", 0).Length);
            Assert.Equal(2, log.GetExpenseEntry(ExpenseLog.Type.Expense, "MEAL:", 0).Length);
            Assert.Equal("P1:", Assert.Single(log.GetExpenseEntry(ExpenseLog.Type.Expense, "MEAL:", "ProjectID = 'P1:'", 0)).ProjectID);
            // Type.None with an empty key applies only the filter, which names the expense as
            // ExpID.
            Assert.Single(log.GetExpenseEntry(ExpenseLog.Type.None, "", "ExpID = 'TRV:'", 0));
            // The end bound is the last second of the month, so the two March entries are returned
            // and the April one is not.
            ExpenseLogDataTable[] march = log.GetExpenseEntry(new DateTime(2024, 3, 1), new DateTime(2024, 3, 31, 23, 59, 59), 0);
            Assert.Equal(2, march.Length);

            // The entry is found by ELID in the full list, then updated with its stored
            // LastUpdated stamp.
            ExpenseLogDataTable entry = Array.Find(log.GetExpenseEntry(0), e => e.ELID == first.ELID);
            entry.ELCost = 55;
            Assert.Equal(1, log.UpdateExpenseEntry(entry, entry.LastUpdated.Value));
            Assert.Equal(55, Array.Find(log.GetExpenseEntry(0), e => e.ELID == first.ELID).ELCost);

            Assert.Equal(1, log.DeleteExpenseEntry(first.ELID));
            Assert.Equal(2, log.GetExpenseEntry(0).Length);
        }

        [Fact]
        public void ExpenseEntryUpdateWritesOnlyTheFieldsSet()
        {
            Connect();
            AddLookups();
            ExpenseLog log = new ExpenseLog();
            ExpenseLogDataTable taxed = NewEntry("P1:", "TRV:", new DateTime(2024, 3, 5));
            taxed.ELMemo = "Receipt";
            taxed.ELTax1 = 5;
            taxed.CurrencyMultiplier = 2;
            log.AddExpenseEntry(taxed);

            // Only the IDs and the new cost are set. LastUpdated comes from a fresh read, because
            // this object was never loaded.
            ExpenseLogDataTable costOnly = new ExpenseLogDataTable();
            costOnly.ELID = taxed.ELID;
            costOnly.EmployeeID = "ANN";
            costOnly.ProjectID = "P1:";
            costOnly.ExpenseID = "TRV:";
            costOnly.ELCost = 50;
            Assert.Equal(1, log.UpdateExpenseEntry(costOnly, log.GetExpenseEntry(0)[0].LastUpdated.Value));
            // The memo and tax flags from the add stay at -1. ELCostForeign is 100, matching the
            // new cost of 50 times the multiplier of 2 kept from the add, so the fields left unset
            // were not overwritten.
            Func<string, double> stored = column => Convert.ToDouble(Scalar("SELECT " + column + " FROM ExpenseLog"));
            Assert.Equal(-1, stored("ELMemoFlag"));
            Assert.Equal(-1, stored("ELTaxFlag"));
            Assert.Equal(100, stored("ELCostForeign"));
        }

        [Fact]
        public void ExpenseEntryDateRangeWorksOnSqlServer()
        {
            Connect();
            AddLookups();
            ExpenseLog log = new ExpenseLog();
            // This entry carries a time of day, 14:30, which must survive the range query.
            log.AddExpenseEntry(NewEntry("P1:", "TRV:", new DateTime(2024, 3, 5, 14, 30, 0)));
            log.AddExpenseEntry(NewEntry("P1:", "TRV:", new DateTime(2024, 4, 5)));
            // Reconnects to the same file with the server name localhost; a third entry is then
            // added and queried after the switch.
            new BQConnect("XYZ Consulting Corporation", "QUER-POIU-ASDF-LKJH").Connect(DbPath, "localhost");
            log.AddExpenseEntry(NewEntry("P2:", "TRV:", new DateTime(2024, 3, 10)));
            // The range ends at midnight at the start of the month's last day, yet the entries on
            // the 5th and 10th fall inside it while the April one does not, giving 2. The first
            // result still carries its 14:30 time.
            ExpenseLogDataTable[] march = log.GetExpenseEntry(new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), 0);
            Assert.Equal(2, march.Length);
            Assert.Equal(new DateTime(2024, 3, 5, 14, 30, 0), march[0].ELDate);
        }

        [Fact]
        public void ExpenseEntryMistakesAreRefused()
        {
            Connect();
            AddLookups();
            ExpenseLog log = new ExpenseLog();
            ExpenseLogDataTable entry = new ExpenseLogDataTable();
            // The ID setters check the file at once: an unknown project or expense reports 1011,
            // and an unknown employee reports 1012.
            Assert.Equal(1011, Code(() => entry.ProjectID = "NOPE:"));
            Assert.Equal(1011, Code(() => entry.ExpenseID = "NOPE:"));
            Assert.Equal(1012, Code(() => entry.EmployeeID = "NOBODY"));
            ExpenseLogDataTable noDate = NewEntry("P1:", "TRV:", DateTime.Today);
            // An entry without a date is refused on add with 1012.
            noDate.ELDate = null;
            Assert.Equal(1012, Code(() => log.AddExpenseEntry(noDate)));

            ExpenseLogDataTable billed = NewEntry("P1:", "TRV:", DateTime.Today);
            log.AddExpenseEntry(billed);
            billed = log.GetExpenseEntry(0)[0];
            billed.ELCost = 10;
            // A stamp one minute later than the stored one also reports 1015, so any mismatch is
            // refused, not just an older stamp.
            Assert.Equal(1015, Code(() => log.UpdateExpenseEntry(billed, billed.LastUpdated.Value.AddMinutes(1))));
            // Once ELBilled is 'P' in the file, even an update with the correct stamp is refused
            // with 1011.
            Exec("UPDATE ExpenseLog SET ELBilled = 'P'");
            Assert.Equal(1011, Code(() => log.UpdateExpenseEntry(billed, billed.LastUpdated.Value)));
        }
    }
}
