/*
 * Checks BQConnect's argument and setting checks, its refusal of entity calls before any
 * connection, what a Jet or SQL Server connection reports and reads, and how PageSize splits rows
 * into pages. Each failure is checked by its SDK error code through Code.
 */
using System;
using System.IO;
using BillQuickSDK2012;
using Xunit;

namespace BillQuickSDK2012.Tests
{
    public class ConnectTests : DataFileTest
    {
        [Fact]
        public void BlankCompanyNameOrKeyIsRefused()
        {
            // A blank company name or key gives 1006 from the constructor, before any data file is
            // involved.
            Assert.Equal(1006, Code(() => new BQConnect("", "QUER-POIU-ASDF-LKJH")));
            Assert.Equal(1006, Code(() => new BQConnect("XYZ Consulting Corporation", "")));
        }

        [Fact]
        public void SettingsRefuseBlankAndZero()
        {
            BQConnect connect = new BQConnect("XYZ Consulting Corporation", "QUER-POIU-ASDF-LKJH");
            Assert.Equal(1000, Code(() => connect.PageSize = 0));
            Assert.Equal(1000, Code(() => connect.CompanyName = ""));
            Assert.Equal(1000, Code(() => connect.CompanyKey = ""));
        }

        [Fact]
        public void EntityCallsBeforeAnyConnectionAreRefused()
        {
            // With no Connect in this test, list and delete calls alike give 1004.
            Assert.Equal(1004, Code(() => new Client().GetClient(0)));
            Assert.Equal(1004, Code(() => new Project().GetProject(0)));
            Assert.Equal(1004, Code(() => new Expense().DeleteExpense("A:")));
        }

        [Fact]
        public void EvaluationStartConnectsToADataFile()
        {
            BQConnect connect = Connect();
            Assert.Equal("XYZ Consulting Corporation", connect.BillQuickCompanyName);
            Assert.Equal("13", connect.Version);
            Assert.Equal(DbPath, connect.DBPath);
            Assert.Equal(Path.GetFileName(DbPath), connect.DBFileName);
            Assert.Equal(BQConnect.Provider.JET, connect.DatabaseProvider);
        }

        [Fact]
        public void ConnectRefusesAnotherCompanyAnOldVersionAndAMissingFile()
        {
            BQConnect connect = new BQConnect("XYZ Consulting Corporation", "QUER-POIU-ASDF-LKJH");
            Exec("UPDATE Miscellaneous SET VersionNum = '8'");
            // Once the company name is changed as well, both checks fail and 1007 is expected, so
            // the company mismatch is reported ahead of the old version.
            Assert.Equal(1008, Code(() => connect.Connect(DbPath)));
            Exec("UPDATE Company SET CoName = 'Another Company'");
            Assert.Equal(1007, Code(() => connect.Connect(DbPath)));
            string missing = DbPath + ".missing";
            // A missing file raises some exception, and it must not be created as an empty data
            // file.
            Assert.ThrowsAny<Exception>(() => connect.Connect(missing));
            Assert.False(File.Exists(missing));
        }

        [Fact]
        public void SqlServerConnectionsReadTheSameData()
        {
            Connect();
            ClientDataTable added = new ClientDataTable();
            added.ClientID = "ACME";
            // ClientID alone is enough for AddClient to succeed.
            Assert.Equal(1, new Client().AddClient(added));
            BQConnect connect = new BQConnect("XYZ Consulting Corporation", "QUER-POIU-ASDF-LKJH");
            // The server argument switches the provider to SQL; the test expects the same ACME
            // row, so the same file is read.
            connect.Connect(DbPath, "localhost");
            Assert.Equal(BQConnect.Provider.SQL, connect.DatabaseProvider);
            Assert.Equal("ACME", new Client().GetClient(0)[0].ClientID);
            connect.Connect(DbPath, "localhost", "sa", "secret");
            Assert.Equal(BQConnect.Provider.SQL, connect.DatabaseProvider);
            Assert.Single(new Client().GetClient(0));
        }

        [Fact]
        public void PageSizePagesTheRows()
        {
            BQConnect connect = Connect();
            Exec("INSERT INTO Client (ClientID, Status) VALUES ('A', 'Active'), ('B', 'Active'), ('C', 'Active')");
            // PageSize is changed after Connect, and the three clients split two on page 0 and one
            // on page 1, so pages are counted from 0.
            connect.PageSize = 2;
            Client client = new Client();
            Assert.Equal(2, client.GetTotalPages());
            Assert.Equal(2, client.GetClient(0).Length);
            Assert.Equal("C", Assert.Single(client.GetClient(1)).ClientID);
        }
    }
}
