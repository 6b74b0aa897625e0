/*
 * Gives tests helpers that write to their data file straight through SQLite, a Connect with the
 * test company name and key, and Code for SDK error codes; Dispose deletes the file after each
 * test.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using BillQuickSDK2012;
using Microsoft.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BillQuickSDK2012.Tests
{
    // Each test starts with a fresh data file made from src/Schema.sql and no connection.
    public abstract class DataFileTest : IDisposable
    {
        protected readonly string DbPath;

        protected DataFileTest()
        {
            // Dates and numbers formatted or parsed with the current culture then read the same on
            // any machine.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            DbPath = Path.Combine(Path.GetTempPath(), "bqsdk-" + Guid.NewGuid().ToString("N") + ".mdb");
            Exec(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Schema.sql")));
            // Sets the SDK's static gb_AllowConnect to false through reflection; because the field
            // is static, its value would otherwise carry from one test to the next in the same
            // process.
            typeof(BQConnect).Assembly.GetType("BillQuickSDK2012.GlobalVars")
                .GetField("gb_AllowConnect", BindingFlags.Public | BindingFlags.Static).SetValue(null, false);
        }

        protected BQConnect Connect()
        {
            BQConnect connect = new BQConnect("XYZ Consulting Corporation", "QUER-POIU-ASDF-LKJH");
            connect.PageSize = 1000;
            connect.Connect(DbPath);
            return connect;
        }

        protected void Exec(string sql)
        {
            // Pooling=False makes sure the file is really closed when the using block ends.
            using (SqliteConnection cnn = new SqliteConnection("Data Source=" + DbPath + ";Pooling=False"))
            {
                cnn.Open();
                SqliteCommand cmd = cnn.CreateCommand();
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
        }

        protected object Scalar(string sql)
        {
            using (SqliteConnection cnn = new SqliteConnection("Data Source=" + DbPath + ";Pooling=False"))
            {
                cnn.Open();
                SqliteCommand cmd = cnn.CreateCommand();
                cmd.CommandText = sql;
                return cmd.ExecuteScalar();
            }
        }

        protected static int Code(Action action)
        {
            // Assert.Throws needs exactly BQSDKException, so any other exception, or none at all,
            // fails the test.
            return Assert.Throws<BQSDKException>(action).Code;
        }

        public void Dispose()
        {
            File.Delete(DbPath);
        }
    }
}
