// Stand-in for the OLE DB providers that the SDK connects through (Microsoft.Jet.OLEDB.4.0 for a data
// file, SQLOLEDB for SQL Server), which can't be had on Linux. It opens the SQLite file that the
// connection string names and hands the SDK's SQL on to Microsoft.Data.Sqlite (see README).
using System;
using System.Data;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : IDisposable
    {
        private readonly string connectionString;
        internal SqliteConnection Inner;
        internal bool IsJet;

        public OleDbConnection(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public ConnectionState State
        {
            get { return Inner == null ? ConnectionState.Closed : Inner.State; }
        }

        public void Open()
        {
            string provider = "", dataSource = "", catalog = "";
            foreach (string part in (connectionString ?? "").Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq < 0) continue;
                string key = part.Substring(0, eq).Trim().ToLowerInvariant();
                string value = part.Substring(eq + 1).Trim();
                if (key == "provider") provider = value;
                else if (key == "data source") dataSource = value;
                else if (key == "initial catalog") catalog = value;
            }
            // Jet opens the file named by Data Source; for SQL Server the database (Initial Catalog) is the file.
            IsJet = provider.ToUpperInvariant().Contains("JET");
            string path = IsJet ? dataSource : catalog;
            if (path == "" || !System.IO.File.Exists(path))
                throw new OleDbException("Could not find file '" + path + "'.");
            SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
            builder.DataSource = path;
            builder.Mode = SqliteOpenMode.ReadWrite;
            builder.Pooling = false;
            try
            {
                Inner = new SqliteConnection(builder.ToString());
                Inner.Open();
            }
            catch (SqliteException e)
            {
                throw new OleDbException(e.Message);
            }
        }

        public void Close()
        {
            if (Inner != null) Inner.Close();
        }

        public void Dispose()
        {
            if (Inner != null) Inner.Dispose();
            Inner = null;
        }
    }
}
