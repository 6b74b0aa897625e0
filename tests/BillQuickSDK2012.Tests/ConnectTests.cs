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
            Assert.Equal(1004, Code(() => new Client().GetClient(0)));
            Assert.Equal(1004, Code(() => new Project().GetProject(0)));
            Assert.Equal(1004, Code(() => new Expense().DeleteExpense("A:")));
        }
    }
}
