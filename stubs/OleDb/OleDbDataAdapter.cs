// Stand-in for the OLE DB providers (see OleDbConnection.cs): fills a DataTable with a query's rows, typed
// as OleDbCommand types them; a page's table is made even when it has no rows.
using System;
using System.Data;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbDataAdapter : IDisposable
    {
        private readonly string selectCommandText;
        private readonly string connectionString;

        public OleDbDataAdapter(string selectCommandText, string selectConnectionString)
        {
            this.selectCommandText = selectCommandText;
            this.connectionString = selectConnectionString;
        }

        public int Fill(DataTable dataTable)
        {
            return Fill(dataTable, 0, int.MaxValue);
        }

        public int Fill(DataSet dataSet, int startRecord, int maxRecords, string srcTable)
        {
            DataTable table = dataSet.Tables.Contains(srcTable) ? dataSet.Tables[srcTable] : dataSet.Tables.Add(srcTable);
            // A negative maxRecords reads every row here, where the real adapter throws
            // ArgumentException; zero means all rows in both.
            return Fill(table, startRecord, maxRecords <= 0 ? int.MaxValue : maxRecords);
        }

        private int Fill(DataTable table, int startRecord, int maxRecords)
        {
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                connection.Open();
                using (SqliteCommand cmd = OleDbCommand.Prepare(connection, selectCommandText))
                {
                    try
                    {
                        using (SqliteDataReader reader = cmd.ExecuteReader())
                        {
                            Type[] types = new Type[reader.FieldCount];
                            for (int i = 0; i < reader.FieldCount; i++)
                            {
                                types[i] = OleDbCommand.TypeOf(reader, i);
                                string name = reader.GetName(i);
                                // A column already in the table gets a numbered twin here, whereas
                                // the real adapter fills rows into the existing column of the same
                                // name.
                                for (int n = 1; table.Columns.Contains(name); n++) name = reader.GetName(i) + n;
                                table.Columns.Add(name, types[i]);
                            }
                            int count = 0;
                            for (int row = 0; count < maxRecords && reader.Read(); row++)
                            {
                                if (row < startRecord) continue;
                                object[] values = new object[reader.FieldCount];
                                for (int i = 0; i < values.Length; i++) values[i] = OleDbCommand.Value(reader, i, types[i]);
                                table.Rows.Add(values);
                                count++;
                            }
                            return count;
                        }
                    }
                    catch (SqliteException e)
                    {
                        throw new OleDbException(e.Message);
                    }
                }
            }
        }

        public void Dispose()
        {
        }
    }
}
