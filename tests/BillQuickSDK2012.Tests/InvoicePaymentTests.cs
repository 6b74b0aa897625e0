/*
 * Tests invoices and payments on a data file seeded with two active clients, ACME and BETA, each
 * owning one project. Invoices are added with their own TransactionID and read back by that ID, by
 * a range of invoice numbers and by filter; joint invoices may share a number. Payments added
 * against an invoice drive the paid status that IsInvoiceFullyPaid reports. Payments are listed by
 * client, project or invoice number. Refusals are checked by the number Code returns.
 */
using System;
using BillQuickSDK2012;
using Xunit;

namespace BillQuickSDK2012.Tests
{
    public class InvoicePaymentTests : DataFileTest
    {
        private void ConnectWithLookups()
        {
            Connect();
            Exec("INSERT INTO Client (ClientID, Status) VALUES ('ACME', 'Active'), ('BETA', 'Active');" +
                 "INSERT INTO Project (ProjectID, ClientID) VALUES ('P1:', 'ACME'), ('P2:', 'BETA')");
        }

        /// <summary>
        /// Splits the amount into services of the amount minus 100 and expenses of 100, so 500
        /// becomes 400 plus 100. The invoice and transaction dates are the same.
        /// </summary>
        private static InvoiceDataTable NewInvoice(string number, string client, string project, double amount)
        {
            InvoiceDataTable invoice = new InvoiceDataTable();
            invoice.TransactionID = Guid.NewGuid();
            invoice.TransactionInvNum = number;
            invoice.ClientID = client;
            invoice.ProjectID = project;
            invoice.InvoiceDate = new DateTime(2024, 6, 30);
            invoice.TransactionDate = new DateTime(2024, 6, 30);
            invoice.TransactionInvBillAmt = amount;
            invoice.ServiceAmt = amount - 100;
            invoice.ExpAmt = 100;
            return invoice;
        }

        /// <summary>
        /// Each payment gets a new PayID and a fixed date. ClientID is left unset, so client-level
        /// payments set it afterwards.
        /// </summary>
        private static PaymentDataTable NewPayment(string invoice, string project, double amount, PaymentDataTable.PaymentType method)
        {
            PaymentDataTable payment = new PaymentDataTable();
            payment.PayID = Guid.NewGuid();
            payment.InvoiceNum = invoice;
            payment.ProjectID = project;
            payment.PayAmt = amount;
            payment.PayDate = new DateTime(2024, 7, 15);
            payment.PayMethod = method;
            return payment;
        }

        [Fact]
        public void InvoiceIsAddedListedAndDeleted()
        {
            ConnectWithLookups();
            Invoice invoices = new Invoice();
            InvoiceDataTable first = NewInvoice("1001", "ACME", "P1:", 500);
            Assert.Equal(1, invoices.AddInvoice(first));
            invoices.AddInvoice(NewInvoice("1002", "BETA", "P2:", 300));
            // Two joint invoices share the number 2001 and both are accepted, unlike a second
            // ordinary 1001.
            InvoiceDataTable joint = NewInvoice("2001", "ACME", "P1:", 100);
            joint.TransactionJointInv = -1;
            invoices.AddInvoice(joint);
            joint = NewInvoice("2001", "ACME", "P1:", 200);
            joint.TransactionJointInv = -1;
            invoices.AddInvoice(joint);

            // The two joint rows count separately, making four.
            Assert.Equal(4, invoices.GetInvoice(0).Length);
            Assert.Equal(1, invoices.GetTotalPages("ClientID = 'ACME'"));
            // The TransactionID is passed in its string form.
            InvoiceDataTable read = Assert.Single(invoices.GetInvoice(first.TransactionID.ToString(), 0));
            Assert.Equal("1001", read.TransactionInvNum);
            Assert.Equal(500, read.TransactionInvBillAmt);
            Assert.Equal(400, read.ServiceAmt);
            Assert.Equal(new DateTime(2024, 6, 30), read.InvoiceDate);
            // The number range 1000 to 1999 takes 1001 and 1002, while 2001 falls outside.
            Assert.Equal(2, invoices.GetInvoice("1000", "1999", "", 0).Length);
            Assert.Equal("1002", Assert.Single(invoices.GetInvoice("1000", "1999", "ClientID = 'BETA'", 0)).TransactionInvNum);

            // After reconnecting with the server name localhost, the lookup by TransactionID must
            // still find 1001.
            new BQConnect("XYZ Consulting Corporation", "QUER-POIU-ASDF-LKJH").Connect(DbPath, "localhost");
            Assert.Equal("1001", Assert.Single(invoices.GetInvoice(first.TransactionID.ToString(), 0)).TransactionInvNum);

            // Deleting number 2001 removes both joint rows and returns 2.
            Assert.Equal(2, invoices.DeleteInvoice("2001"));
            Assert.Equal(2, invoices.GetInvoice(0).Length);
        }

        [Fact]
        public void InvoiceIsPaidByItsPayments()
        {
            ConnectWithLookups();
            Invoice invoices = new Invoice();
            Payment payments = new Payment();
            invoices.AddInvoice(NewInvoice("1001", "ACME", "P1:", 500));
            // The status moves from Not Paid, to Balance is: 300 after 200 of the 500, to Paid
            // after the other 300. A number not in the file gets its own message.
            Assert.Equal("Not Paid", invoices.IsInvoiceFullyPaid("1001"));
            payments.AddNewPaymentEntry(NewPayment("1001", "P1:", 200, PaymentDataTable.PaymentType.Check));
            Assert.Equal("Balance is: 300", invoices.IsInvoiceFullyPaid("1001"));
            payments.AddNewPaymentEntry(NewPayment("1001", "P1:", 300, PaymentDataTable.PaymentType.Cash));
            Assert.Equal("Paid", invoices.IsInvoiceFullyPaid("1001"));
            Assert.Equal("Invoice does not exist", invoices.IsInvoiceFullyPaid("9999"));
            // With TransactionPayAmtApplied dropped, the status check throws, so it relies on that
            // column. Deleting 1001 in that state is refused with 1011.
            Exec("ALTER TABLE TransactionTable DROP COLUMN TransactionPayAmtApplied");
            Assert.ThrowsAny<Exception>(() => invoices.IsInvoiceFullyPaid("1001"));
            Assert.Equal(1011, Code(() => invoices.DeleteInvoice("1001")));
        }

        [Fact]
        public void InvoiceMistakesAreRefused()
        {
            ConnectWithLookups();
            Invoice invoices = new Invoice();
            // An unknown project, an unknown client, a blank number and a duplicate number are
            // each refused with 1011.
            Assert.Equal(1011, Code(() => invoices.AddInvoice(NewInvoice("1001", "ACME", "NOPE:", 500))));
            Assert.Equal(1011, Code(() => invoices.AddInvoice(NewInvoice("1001", "NOBODY", "P1:", 500))));
            Assert.Equal(1011, Code(() => invoices.AddInvoice(NewInvoice(" ", "ACME", "P1:", 500))));
            invoices.AddInvoice(NewInvoice("1001", "ACME", "P1:", 500));
            Assert.Equal(1011, Code(() => invoices.AddInvoice(NewInvoice("1001", "ACME", "P1:", 500))));
            // Once an ordinary 1001 exists, a joint invoice cannot reuse that number for another
            // client and project.
            InvoiceDataTable joint = NewInvoice("1001", "BETA", "P2:", 500);
            joint.TransactionJointInv = -1;
            Assert.Equal(1011, Code(() => invoices.AddInvoice(joint)));
        }

        [Fact]
        public void PaymentsAreAddedListedByFilterAndDeleted()
        {
            ConnectWithLookups();
            new Invoice().AddInvoice(NewInvoice("1001", "ACME", "P1:", 500));
            new Invoice().AddInvoice(NewInvoice("1002", "BETA", "P2:", 300));
            Payment payments = new Payment();
            PaymentDataTable check = NewPayment("1001", "P1:", 200, PaymentDataTable.PaymentType.Check);
            Assert.Equal(1, payments.AddNewPaymentEntry(check));
            // A retainer payment has invoice 0, no project, PayRetainer -1 and ACME as its client.
            PaymentDataTable retainer = NewPayment("0", "", 50, PaymentDataTable.PaymentType.UseRetainer);
            retainer.PayRetainer = -1;
            retainer.ClientID = "ACME";
            payments.AddNewPaymentEntry(retainer);
            payments.AddNewPaymentEntry(NewPayment("1002", "P2:", 20, PaymentDataTable.PaymentType.Debit));

            Assert.Equal(3, payments.GetPayment(0).Length);
            // The three payments fit on one page, both overall and for ACME.
            Assert.Equal(1, payments.GetTotalPages());
            Assert.Equal(1, payments.GetTotalPages(Payment.Type.Client, "ACME"));
            PaymentDataTable[] acme = payments.GetPayment(Payment.Type.Client, "ACME", 0);
            // ACME has the check on its project P1: and the retainer.
            Assert.Equal(2, acme.Length);
            PaymentDataTable readRetainer = Array.Find(acme, p => p.PayID == retainer.PayID);
            Assert.Equal(PaymentDataTable.PaymentType.UseRetainer, readRetainer.PayMethod);
            // The retainer reads back with the project {CLIENT RETAINER} in place of the empty one
            // it was added with.
            Assert.Equal("{CLIENT RETAINER}", readRetainer.ProjectID);
            Assert.Equal(-1, readRetainer.PayRetainer);
            PaymentDataTable readCheck = Assert.Single(payments.GetPayment(Payment.Type.Project, "P1:", 0));
            Assert.Equal(PaymentDataTable.PaymentType.Check, readCheck.PayMethod);
            // The 200 check shows 200 as applied.
            Assert.Equal(200, readCheck.TransactionPayAmtApplied);
            PaymentDataTable debit = Assert.Single(payments.GetPayment(Payment.Type.Invoice, "1002", 0));
            // The 20 debit reads back as -20, with client BETA and project P2:, though no client
            // was set on it.
            Assert.Equal(-20, debit.PayAmt);
            Assert.Equal("BETA", debit.ClientID);
            Assert.Equal("P2:", debit.ProjectID);

            Assert.Equal(1, payments.DeletePaymentEntry(check.PayID));
            // With the check gone, no payment is left for invoice 1001.
            Assert.Empty(payments.GetPayment(Payment.Type.Invoice, "1001", 0));
        }

        [Fact]
        public void PaymentMistakesAreRefused()
        {
            ConnectWithLookups();
            new Invoice().AddInvoice(NewInvoice("1001", "ACME", "P1:", 500));
            Payment payments = new Payment();
            // An unknown project, an empty or null invoice number, a zero amount, a missing date
            // and an invoice not in the file are each refused with 1011.
            Assert.Equal(1011, Code(() => payments.AddNewPaymentEntry(NewPayment("1001", "NOPE:", 10, PaymentDataTable.PaymentType.Cash))));
            Assert.Equal(1011, Code(() => payments.AddNewPaymentEntry(NewPayment("", "P1:", 10, PaymentDataTable.PaymentType.Cash))));
            Assert.Equal(1011, Code(() => payments.AddNewPaymentEntry(NewPayment(null, "P1:", 10, PaymentDataTable.PaymentType.Cash))));
            Assert.Equal(1011, Code(() => payments.AddNewPaymentEntry(NewPayment("1001", "P1:", 0, PaymentDataTable.PaymentType.Cash))));
            PaymentDataTable noDate = NewPayment("1001", "P1:", 10, PaymentDataTable.PaymentType.Cash);
            noDate.PayDate = null;
            Assert.Equal(1011, Code(() => payments.AddNewPaymentEntry(noDate)));
            Assert.Equal(1011, Code(() => payments.AddNewPaymentEntry(NewPayment("9999", "P1:", 10, PaymentDataTable.PaymentType.Cash))));
            // A retainer paid by Debit is refused, while the UseRetainer retainer in the test
            // above is accepted.
            PaymentDataTable retainer = NewPayment("0", "", 10, PaymentDataTable.PaymentType.Debit);
            retainer.PayRetainer = -1;
            retainer.ClientID = "ACME";
            Assert.Equal(1011, Code(() => payments.AddNewPaymentEntry(retainer)));
        }
    }
}
