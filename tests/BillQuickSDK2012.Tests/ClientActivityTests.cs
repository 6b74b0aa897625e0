/*
 * Exercises the SDK's paged listing, filtering and sorting of accounts and currencies, and the
 * add, list, update, rename and delete cycle of activities and clients, each test on a fresh data
 * file. Rows the SDK has no add call for here go in through Exec straight into SQLite, which also
 * plants the TimeEntry and Project rows that make a delete refused. Failures are checked by error
 * code through Code: 1000 for a value a setter refuses, 1011 for a missing, blank, duplicate or
 * unknown value, 1012 for a row that is not there, 1013 for a row still in use and 1015 for a
 * stale LastUpdated.
 */
using System;
using BillQuickSDK2012;
using Xunit;

namespace BillQuickSDK2012.Tests
{
    public class ClientActivityTests : DataFileTest
    {
        [Fact]
        public void AccountListPagesFiltersAndSorts()
        {
            Connect();
            // The third account is marked inactive with -1, the value these tests use for true, so
            // the filter IsInActive = 0 leaves two of the inserted accounts.
            Exec("INSERT INTO AccountList (AccountID, AccountName, AccountDesc, AccountTypeID, ParentAccountID, OpenBalance, OpenBalanceDate, IsInActive) VALUES " +
                 "('4000', 'Income', 'Fees', 4, '', 12.5, '2024-01-31 00:00:00', 0), ('5000', 'Costs', 'Wages', 5, '4000', NULL, NULL, 0), ('6000', 'Old', 'Unused', 6, NULL, NULL, NULL, -1)");
            AccountList accounts = new AccountList();
            Assert.Equal(1, accounts.GetTotalPages());
            Assert.Equal(1, accounts.GetTotalPages("IsInActive = 0"));
            AccountListDataTable[] list = accounts.GetAccountList("IsInActive = 0", "AccountName DESC", 0);
            // Three rows pass the filter, though only two of them were inserted here; the test
            // expects a row named None first, because AccountName DESC orders None, Income, Costs.
            Assert.Equal(3, list.Length);
            Assert.Equal("None", list[0].AccountName);
            Assert.Equal("4000", list[1].AccountID);
            Assert.Equal(4, list[1].AccountTypeID);
            // The stored 12.5 and the date text '2024-01-31 00:00:00' read back as the number 12.5
            // and midnight of that date.
            Assert.Equal(12.5, list[1].OpenBalance);
            Assert.Equal(new DateTime(2024, 1, 31), list[1].OpenBalanceDate);
            Assert.Equal("4000", list[2].ParentAccountID);
            // Unfiltered, the page holds all four accounts, and the test expects the fourth in the
            // default order to be the inactive one.
            Assert.Equal(-1, accounts.GetAccountList(0)[3].IsInActive);
        }

        [Fact]
        public void CurrencyMultiplierPagesFiltersAndSorts()
        {
            Connect();
            Guid euro = Guid.NewGuid();
            // Guid.ToString gives lower-case hyphenated text with no braces, and the test expects
            // it to read back through the SDK as the same Guid.
            Exec("INSERT INTO CurrencyMultiplier (CurrencyID, Country, CurrentMultiplier, CurrencySymbol, DecimalChar, SeparatorChar, LastUpdated, CountryCode) VALUES " +
                 "('" + euro + "', 'Germany', 2, 'EUR', ',', '.', '2024-02-01 10:00:00', 'DE'), ('" + Guid.NewGuid() + "', 'Canada', 1, 'CAD', '.', ',', '2024-02-01 10:00:00', 'CA')");
            CurrencyMultiplier currencies = new CurrencyMultiplier();
            Assert.Equal(1, currencies.GetTotalPages());
            // The filter CountryCode <> 'XX' excludes neither inserted row; with Country DESC the
            // expected order is None, Germany, Canada.
            CurrencyMultiplierDataTable[] list = currencies.GetCurrencyMultiplier("CountryCode <> 'XX'", "Country DESC", 0);
            Assert.Equal("None", list[0].Country);
            Assert.Equal(euro, list[1].CurrencyID);
            Assert.Equal(2, list[1].CurrentMultiplier);
            Assert.Equal(new DateTime(2024, 2, 1, 10, 0, 0), list[1].LastUpdated);
            Assert.Equal("Canada", list[2].Country);
        }

        /// <summary>
        /// ActivityID is left unset; the tests expect the SDK to form it as code:sub, so ("DES",
        /// "01") lists as DES:01 and ("ADM", "") as ADM:.
        /// </summary>
        private static ActivityDataTable NewActivity(string code, string sub)
        {
            ActivityDataTable activity = new ActivityDataTable();
            activity.ActivityCode = code;
            activity.ActivitySub = sub;
            activity.ActivityDescription = "Design work";
            activity.AC_BillRate = 120;
            // -1 marks the activity billable, which the ActivityBillable = -1 filter below relies
            // on.
            activity.ActivityBillable = -1;
            return activity;
        }

        [Fact]
        public void ActivityIsAddedListedUpdatedRenamedAndDeleted()
        {
            Connect();
            Activity activities = new Activity();
            Assert.Equal(1, activities.AddActivity(NewActivity("DES", "01")));
            activities.AddActivity(NewActivity("ADM", ""));
            Assert.Equal(1, activities.GetTotalPages("ActivityBillable = -1"));
            ActivityDataTable[] list = activities.GetActivity("ActivityBillable = -1", "ActivityID DESC", 0);
            Assert.Equal(new[] { "DES:01", "ADM:" }, Array.ConvertAll(list, a => a.ActivityID));
            Assert.Equal(-1, list[0].ActivityBillable);

            ActivityDataTable design = list[0];
            design.AC_BillRate = 150;
            // UpdateActivity takes the LastUpdated value read with the row; passing a stale one
            // gives 1015, as ActivityMistakesAreRefused shows.
            Assert.Equal(1, activities.UpdateActivity(design, design.LastUpdated.Value));
            design = activities.GetActivity("ActivityID = 'DES:01'", "", 0)[0];
            Assert.Equal(150, design.AC_BillRate);

            // Changing the code and sub of the row read as DES:01 renames it: afterwards DSN:02 is
            // found and DES:01 is gone.
            design.ActivityCode = "DSN";
            design.ActivitySub = "02";
            activities.UpdateActivity(design, design.LastUpdated.Value);
            Assert.Equal("DSN", activities.GetActivity("ActivityID = 'DSN:02'", "", 0)[0].ActivityCode);
            Assert.Empty(activities.GetActivity("ActivityID = 'DES:01'", "", 0));

            Assert.Equal(1, activities.DeleteActivity("DSN:02"));
            Assert.Single(activities.GetActivity(0));
        }

        [Fact]
        public void ActivityDescriptionIsRequiredOnlyWhenItIsChanged()
        {
            Connect();
            Activity activities = new Activity();
            activities.AddActivity(NewActivity("DES", "01"));
            // This row sets only the ID, code, sub and cost rate; leaving ActivityDescription
            // unset passes the required-description check, while setting it to blank below fails
            // it.
            ActivityDataTable design = new ActivityDataTable();
            design.ActivityID = "DES:01";
            design.ActivityCode = "DES";
            design.ActivitySub = "01";
            design.AC_CostRate = 60;
            // The hand-built row has no LastUpdated of its own, so the stamp is taken from the
            // stored row.
            Assert.Equal(1, activities.UpdateActivity(design, activities.GetActivity(0)[0].LastUpdated.Value));
            design = activities.GetActivity(0)[0];
            Assert.Equal(60, design.AC_CostRate);
            design.ActivityDescription = "";
            Assert.Equal(1011, Code(() => activities.UpdateActivity(design, design.LastUpdated.Value)));
        }

        [Fact]
        public void ActivityMistakesAreRefused()
        {
            Connect();
            Activity activities = new Activity();
            // A blank code, a blank description and a second DES:01 each give 1011, while the
            // 21-character code is refused with 1000 by the ActivityCode setter itself, before any
            // SDK call.
            Assert.Equal(1011, Code(() => activities.AddActivity(NewActivity("", "01"))));
            ActivityDataTable noDescription = NewActivity("DES", "01");
            noDescription.ActivityDescription = "";
            Assert.Equal(1011, Code(() => activities.AddActivity(noDescription)));
            activities.AddActivity(NewActivity("DES", "01"));
            Assert.Equal(1011, Code(() => activities.AddActivity(NewActivity("DES", "01"))));
            Assert.Equal(1000, Code(() => NewActivity("A-CODE-LONGER-THAN-15", "")));

            ActivityDataTable design = activities.GetActivity(0)[0];
            design.AC_BillRate = 1;
            // Moving LastUpdated five minutes back makes it differ from the stored stamp, so the
            // update is refused as stale with 1015.
            Assert.Equal(1015, Code(() => activities.UpdateActivity(design, design.LastUpdated.Value.AddMinutes(-5))));
            ActivityDataTable missing = NewActivity("NEW", "01");
            missing.ActivityID = "NEW:01";
            // NEW:01 was never added, so its update gives 1012 whatever time is passed.
            Assert.Equal(1012, Code(() => activities.UpdateActivity(missing, DateTime.UtcNow)));

            // A TimeEntry row pointing at DES:01 keeps the activity in use, so deleting it gives
            // 1013.
            Exec("INSERT INTO TimeEntry (TEID, ActivityID) VALUES ('" + Guid.NewGuid() + "', 'DES:01')");
            Assert.Equal(1013, Code(() => activities.DeleteActivity("DES:01")));
        }

        /// <summary>
        /// ClientCompany is derived from the ID, so ACME becomes "ACME Corp" and every client
        /// passes the ClientCompany &lt;&gt; '' filter.
        /// </summary>
        private static ClientDataTable NewClient(string id, ClientDataTable.ClientStatus status)
        {
            ClientDataTable client = new ClientDataTable();
            client.ClientID = id;
            client.ClientCompany = id + " Corp";
            client.Status = status;
            return client;
        }

        [Fact]
        public void ClientIsAddedListedUpdatedAndDeleted()
        {
            Connect();
            Client clients = new Client();
            Assert.Equal(1, clients.AddClient(NewClient("ACME", ClientDataTable.ClientStatus.Active)));
            clients.AddClient(NewClient("BETA", ClientDataTable.ClientStatus.Inactive));
            clients.AddClient(NewClient("CITY", ClientDataTable.ClientStatus.Active));
            Assert.Equal(1, clients.GetTotalPages("Status = 'Active'"));
            // Two of the three clients are active, and the status overload returns them in
            // ClientID DESC order, CITY then ACME.
            ClientDataTable[] active = clients.GetClient(ClientDataTable.ClientStatus.Active, "ClientID DESC", "ClientCompany <> ''", 0);
            Assert.Equal(new[] { "CITY", "ACME" }, Array.ConvertAll(active, c => c.ClientID));
            // The range A to BZ takes ACME and BETA whatever their status and leaves out CITY,
            // which sorts after BZ.
            Assert.Equal(new[] { "ACME", "BETA" }, Array.ConvertAll(clients.GetClient("A", "BZ", "ClientID", "", 0), c => c.ClientID));
            Assert.Equal(3, clients.GetClient(0).Length);

            ClientDataTable acme = active[1];
            acme.ClientCity = "Springfield";
            acme.Status = ClientDataTable.ClientStatus.Inactive;
            Assert.Equal(1, clients.UpdateClient(acme, acme.LastUpdated.Value));
            // A range from ACME to ACME reads back just that client.
            acme = clients.GetClient("ACME", "ACME", "", "", 0)[0];
            Assert.Equal("Springfield", acme.ClientCity);
            Assert.Equal(ClientDataTable.ClientStatus.Inactive, acme.Status);

            // An update that the data file refuses keeps its edits for the retry.
            acme.ClientCity = "Shelbyville";
            Exec("CREATE TRIGGER Refuse BEFORE UPDATE ON Client BEGIN SELECT RAISE(ABORT, 'locked'); END");
            Assert.ThrowsAny<Exception>(() => clients.UpdateClient(acme, acme.LastUpdated.Value));
            Exec("DROP TRIGGER Refuse");
            // The retry passes the same LastUpdated as the refused call, so it can only succeed if
            // the refused update left the stored stamp unchanged.
            clients.UpdateClient(acme, acme.LastUpdated.Value);
            Assert.Equal("Shelbyville", clients.GetClient("ACME", "ACME", "", "", 0)[0].ClientCity);

            Assert.Equal(1, clients.DeleteClient("ACME"));
            Assert.Equal(2, clients.GetClient(0).Length);
        }

        [Fact]
        public void ClientMistakesAreRefused()
        {
            Connect();
            Client clients = new Client();
            // An empty ClientDataTable has no ClientID and is refused with 1011, as is a second
            // ACME.
            Assert.Equal(1011, Code(() => clients.AddClient(new ClientDataTable())));
            clients.AddClient(NewClient("ACME", ClientDataTable.ClientStatus.Active));
            Assert.Equal(1011, Code(() => clients.AddClient(NewClient("ACME", ClientDataTable.ClientStatus.Active))));
            // These rules apply in the setters, with no add or update call: a seven-letter
            // ClientState gives 1000 and the EmployeeID NOBODY gives 1011.
            Assert.Equal(1000, Code(() => new ClientDataTable().ClientState = "TOOLONG"));
            Assert.Equal(1011, Code(() => new ClientDataTable().EmployeeID = "NOBODY"));

            ClientDataTable acme = clients.GetClient(0)[0];
            acme.ClientCity = "Springfield";
            // A LastUpdated a day behind the stored stamp gives 1015, and a client that was never
            // added gives 1012.
            Assert.Equal(1015, Code(() => clients.UpdateClient(acme, acme.LastUpdated.Value.AddDays(-1))));
            Assert.Equal(1012, Code(() => clients.UpdateClient(NewClient("NOBODY", ClientDataTable.ClientStatus.Active), DateTime.UtcNow)));

            // A Project row for ACME keeps the client in use, so deleting it gives 1013.
            Exec("INSERT INTO Project (ProjectID, ClientID) VALUES ('P1:', 'ACME')");
            Assert.Equal(1013, Code(() => clients.DeleteClient("ACME")));
        }
    }
}
