/*
 * Covers the licence check on an unrecognised company and key, and the parameterless Connect,
 * which opens the data file named by the BQ_DATABASE environment variable and gives 1009 when that
 * variable is not set.
 */
using System;
using System.Runtime.InteropServices;
using BillQuickSDK2012;
using Xunit;

namespace BillQuickSDK2012.Tests
{
    public class DefaultDataFileTests : DataFileTest
    {
        // The native stand-in reads the process's real environment, which Environment.SetEnvironmentVariable does not change.
        [DllImport("libc", EntryPoint = "setenv")]
        private static extern int SetEnv(string name, string value, int overwrite);

        [DllImport("libc", EntryPoint = "unsetenv")]
        private static extern int UnsetEnv(string name);

        [Fact]
        public void AnyOtherCompanyKeyIsRefusedByTheLicenceCheck()
        {
            // An unrecognised name and key pair gives 1005 with this message, unlike the 1006 that
            // a blank name or key gets.
            BQSDKException e = Assert.Throws<BQSDKException>(() => new BQConnect("Acme Inc", "AAAA-BBBB-CCCC-DDDD"));
            Assert.Equal(1005, e.Code);
            Assert.Equal("Invalid license key.", e.Message);
        }

        [Fact]
        public void ConnectOpensTheDefaultDataFile()
        {
            Exec("INSERT INTO Client (ClientID, Status) VALUES ('ACME', 'Active')");
            SetEnv("BQ_DATABASE", DbPath, 1);
            try
            {
                BQConnect connect = new BQConnect("XYZ Consulting Corporation", "QUER-POIU-ASDF-LKJH");
                connect.Connect();
                Assert.Equal("XYZ Consulting Corporation", connect.BillQuickCompanyName);
                Assert.Equal("13", connect.Version);
                Assert.Equal(DbPath, connect.DBPath);
                Assert.Equal(BQConnect.Provider.JET, connect.DatabaseProvider);
                Assert.Equal("ACME", Assert.Single(new Client().GetClient(0)).ClientID);
            }
            finally
            {
                // The variable is unset in finally so no later test in the process sees it.
                UnsetEnv("BQ_DATABASE");
            }
        }

        [Fact]
        public void ConnectWithoutADefaultDataFileIsRefused()
        {
            // Unset first in case the process started with BQ_DATABASE already set.
            UnsetEnv("BQ_DATABASE");
            BQConnect connect = new BQConnect("XYZ Consulting Corporation", "QUER-POIU-ASDF-LKJH");
            Assert.Equal(1009, Code(() => connect.Connect()));
        }
    }
}
