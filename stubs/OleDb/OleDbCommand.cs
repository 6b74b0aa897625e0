// Stand-in for the OLE DB providers (see OleDbConnection.cs): runs the SDK's SQL on SQLite, translating
// only what SQLite reads differently (Jet's GUID and date literals, SQL Server's quoted forms), and hands
// values back typed by each column's declared type, as Jet returns them.
using System;
using System.Data;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbCommand : IDisposable
    {
        private static readonly Regex JetGuid = new Regex(@"^\{guid \{([^}]*)\}\}", RegexOptions.IgnoreCase);
        private static readonly Regex GuidForm = new Regex(@"^\{?([0-9a-fA-F]{8}-[0-9a-fA-F]{4}-[0-9a-fA-F]{4}-[0-9a-fA-F]{4}-[0-9a-fA-F]{12})\}?$");
        private static readonly string[] DateForms = { "M/d/yyyy H:mm:ss", "M/d/yyyy h:mm:ss tt", "M/d/yyyy H:mm", "M/d/yyyy h:mm tt", "M/d/yyyy" };
        internal const string StoredDate = "yyyy-MM-dd HH:mm:ss";

        public OleDbCommand()
        {
        }

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public OleDbConnection Connection { get; set; }

        public string CommandText { get; set; }

        /// <summary>
        /// CommandType is kept but never read, so every command runs as SQL text; the real
        /// OleDbCommand also runs stored procedures and TableDirect commands by this setting.
        /// </summary>
        public CommandType CommandType { get; set; }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = Prepare(Connection, CommandText))
            {
                try
                {
                    return cmd.ExecuteNonQuery();
                }
                catch (SqliteException e)
                {
                    // The SQLite error becomes an OleDbException carrying only its message; the
                    // real one also lists the provider's errors.
                    throw new OleDbException(e.Message);
                }
            }
        }

        public object ExecuteScalar()
        {
            using (SqliteCommand cmd = Prepare(Connection, CommandText))
            {
                try
                {
                    using (SqliteDataReader reader = cmd.ExecuteReader())
                    {
                        if (!reader.Read()) return null;
                        return Value(reader, 0, TypeOf(reader, 0));
                    }
                }
                catch (SqliteException e)
                {
                    throw new OleDbException(e.Message);
                }
            }
        }

        public void Dispose()
        {
        }

        internal static SqliteCommand Prepare(OleDbConnection connection, string sql)
        {
            if (connection == null || connection.Inner == null)
                throw new OleDbException("The connection is not open.");
            SqliteCommand cmd = connection.Inner.CreateCommand();
            // The real OleDbCommand hands its text to the provider unchanged; this one first
            // rewrites GUID and date literals so that SQLite stores and compares them in one text
            // form.
            cmd.CommandText = Translate(sql ?? "", connection.IsJet);
            return cmd;
        }

        // Jet's {guid {X}}, SQL Server's '{X}' and plain 'X' become one stored text form (lower case, no braces);
        // Jet's #date# (and on SQL Server the same text in quotes) becomes 'yyyy-MM-dd HH:mm:ss'.
        internal static string Translate(string sql, bool isJet)
        {
            StringBuilder result = new StringBuilder();
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                if (c == '\'')
                {
                    StringBuilder text = new StringBuilder();
                    int j = i + 1;
                    while (j < sql.Length && (sql[j] != '\'' || (j + 1 < sql.Length && sql[j + 1] == '\'')))
                    {
                        text.Append(sql[j]);
                        j += sql[j] == '\'' ? 2 : 1;
                    }
                    string converted = GuidText(text.ToString()) ?? (isJet ? null : DateText(text.ToString()));
                    if (converted != null)
                        result.Append('\'').Append(converted).Append('\'');
                    else
                        result.Append(sql, i, Math.Min(j + 1, sql.Length) - i);
                    i = j + 1;
                    continue;
                }
                if (c == '#')
                {
                    int j = sql.IndexOf('#', i + 1);
                    string converted = j > i ? DateText(sql.Substring(i + 1, j - i - 1)) : null;
                    if (converted != null)
                    {
                        result.Append('\'').Append(converted).Append('\'');
                        i = j + 1;
                        continue;
                    }
                }
                if (c == '{')
                {
                    Match m = JetGuid.Match(sql.Substring(i));
                    if (m.Success)
                    {
                        result.Append('\'').Append(GuidText(m.Groups[1].Value) ?? m.Groups[1].Value.Replace("'", "''")).Append('\'');
                        i += m.Length;
                        continue;
                    }
                }
                result.Append(c);
                i++;
            }
            return result.ToString();
        }

        private static string GuidText(string text)
        {
            Match m = GuidForm.Match(text.Trim());
            return m.Success ? m.Groups[1].Value.ToLowerInvariant() : null;
        }

        private static string DateText(string text)
        {
            DateTime date;
            if (DateTime.TryParseExact(text.Trim(), DateForms, CultureInfo.InvariantCulture, DateTimeStyles.AllowInnerWhite, out date))
                return date.ToString(StoredDate, CultureInfo.InvariantCulture);
            return null;
        }

        // The .NET type of a column, from its declared type (as Jet types its columns), else from what SQLite holds.
        internal static Type TypeOf(SqliteDataReader reader, int i)
        {
            string declared = reader.GetDataTypeName(i).ToUpperInvariant();
            if (declared.Contains("GUID") || declared.Contains("UNIQUEIDENTIFIER")) return typeof(Guid);
            if (declared.Contains("DATE") || declared.Contains("TIME")) return typeof(DateTime);
            if (declared.Contains("INT") || declared.Contains("BIT") || declared.Contains("BOOL") || declared.Contains("YESNO")) return typeof(int);
            if (declared.Contains("REAL") || declared.Contains("FLOA") || declared.Contains("DOUB") || declared.Contains("CURRENCY")
                || declared.Contains("MONEY") || declared.Contains("DEC") || declared.Contains("NUM")) return typeof(double);
            return typeof(string);
        }

        internal static object Value(SqliteDataReader reader, int i, Type type)
        {
            if (reader.IsDBNull(i)) return DBNull.Value;
            object value = reader.GetValue(i);
            try
            {
                if (type == typeof(Guid)) return new Guid(Convert.ToString(value, CultureInfo.InvariantCulture));
                if (type == typeof(DateTime)) return DateTime.Parse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                if (type == typeof(int)) return Convert.ToInt32(value, CultureInfo.InvariantCulture);
                if (type == typeof(double)) return Convert.ToDouble(value, CultureInfo.InvariantCulture);
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            catch (Exception e)
            {
                throw new OleDbException("Data type mismatch in column " + reader.GetName(i) + ": " + e.Message);
            }
        }
    }
}
