/*
 * Holds process-wide static settings and helpers shared by the SDK's data classes: a connection
 * string, a page size, a connect flag, a validation flag and OleDb query runners. Each helper that
 * touches the database opens its own connection from gs_ConnStr on every call, so gs_ConnStr must
 * be set before any of them run. Paged reads pair NoOfRows, which turns a COUNT into a page count,
 * with GetDataTable(string, int), which fetches one zero-based page. The remaining helpers build
 * SQL literals from values, convert between "h:mm AM" text and minutes after midnight, compare
 * LastUpdated stamps, and find a free ID by adding a counter suffix.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Text.RegularExpressions;

namespace BillQuickSDK2012
{
    internal sealed class GlobalVars
    {
        /// <summary>
        /// Connection string used for every OleDbConnection and OleDbDataAdapter created in this
        /// class.
        /// </summary>
        public static string gs_ConnStr;
        public static string gs_DBPath;
        public static string gs_DataProvider;
        /// <summary>
        /// Catch blocks that swallow an error or rethrow it store its message here. A later failure
        /// overwrites it.
        /// </summary>
        public static string gs_ErrMessage;
        public static string CompanyName;
        public static string CompanyKey;
        public static string Version;
        /// <summary>
        /// Page size shared by NoOfRows and the paged GetDataTable. Changing it changes both the
        /// page count and the row offsets together.
        /// </summary>
        public static int maxRowsReturned = 500;

        /// <summary>
        /// AccountList refuses to query while this is false, raising code 1004.
        /// </summary>
        public static bool gb_AllowConnect = false;
        public static string DBFileName;
        public static string IsVendor = "0";
        public static string BQCompanyName;

        /// <summary>
        /// Turned off by AccountList while it fills objects and turned back on afterwards.
        /// </summary>
        public static bool IsValidationOn = true;
        public static bool IsInEvalMode = true;

        /// <summary>
        /// Returns how many rows of sTble have sField equal to sID. Only sID is quote-escaped; the
        /// table and field names go in as written. A failed query also returns 0, indistinguishable
        /// from "not found" except through gs_ErrMessage.
        /// </summary>
        public static int IDExists(string sTble, string sField, string sID)
        {
            string pSQL;
            int recCount;
            OleDbConnection oCnn;

            pSQL = "SELECT COUNT(*) FROM " + sTble + " WHERE " + sField + " = '" + gf_CleanString(sID) + "'";
            recCount = 0;
            oCnn = null;
            try
            {
                oCnn = new OleDbConnection(gs_ConnStr);
                oCnn.Open();
                OleDbCommand objCommand = new OleDbCommand(pSQL, oCnn);
                // COUNT(*) yields one scalar, which is parsed from its text form.
                recCount = Int32.Parse(objCommand.ExecuteScalar().ToString());
                return recCount;
            }
            catch (Exception e)
            {
                gs_ErrMessage = e.Message;
                return 0;
            }
            finally
            {
                if (oCnn != null) oCnn.Dispose();
            }
        }
        /// <summary>
        /// Counts rows in TransactionTable with this invoice number and client, limited to rows
        /// whose TransactionJointInv is -1. Errors give 0, as in IDExists.
        /// </summary>
        public static int InvoiceExists(string InvNum, string Client)
        {
            string pSQL;
            int recCount;
            OleDbConnection oCnn;

            pSQL = "SELECT COUNT(*) FROM TransactionTable WHERE TransactionInvNum = '" + gf_CleanString(InvNum) + "' AND TransactionJointInv = -1 AND ClientID = '" + gf_CleanString(Client) + "'";
            recCount = 0;
            oCnn = null;
            try
            {
                oCnn = new OleDbConnection(gs_ConnStr);
                oCnn.Open();
                OleDbCommand objCommand = new OleDbCommand(pSQL, oCnn);
                recCount = Int32.Parse(objCommand.ExecuteScalar().ToString());
                return recCount;
            }
            catch (Exception ex)
            {
                gs_ErrMessage = ex.Message;
                return 0;
            }
            finally
            {
                if (oCnn != null) oCnn.Dispose();
            }
        }
        /// <summary>
        /// Converts a row count into a page count of maxRowsReturned rows each. For the Payment
        /// table a non-empty sFilter is taken as the whole COUNT statement instead of a WHERE body.
        /// </summary>
        public static int NoOfRows(string sTble, string sFilter)
        {
            string pSQL = "";
            if (sTble.Equals("Payment") && sFilter != "")
            {
                pSQL = sFilter;
            }
            else
            {
                pSQL = "SELECT COUNT(*) FROM " + sTble + " ";
                if (sFilter != "")
                {
                    pSQL += " WHERE " + sFilter;
                }
            }
            // This check sits outside the try, so a rejected statement throws BQSDKException code
            // 1000 instead of returning 0.
            if (!checkSQL(pSQL))
            {
                BQSDKException ex = new BQSDKException("The SQL Query should only be a SELECT Query");
                ex.Code = 1000;
                throw ex;
            }

            OleDbConnection oCnn = null;
            int recCount = 0;
            int RetVal;

            try
            {
                oCnn = new OleDbConnection(gs_ConnStr);
                oCnn.Open();
                OleDbCommand objCommand = new OleDbCommand(pSQL, oCnn);
                recCount = Int32.Parse(objCommand.ExecuteScalar().ToString());
                // Ceiling division. With 1201 rows and a page size of 500, 1201 % 500 = 201, so
                // 1201 / 500 + 1 = 3 pages. Exactly 1000 rows gives 2, and any count from 0 to 500
                // gives 1.
                if (recCount > maxRowsReturned)
                {
                    int RecordRemain;
                    RecordRemain = recCount % maxRowsReturned;
                    if (RecordRemain > 0)
                    {
                        RetVal = recCount / maxRowsReturned + 1;
                    }
                    else
                    {
                        RetVal = recCount / maxRowsReturned;
                    }
                }
                else
                {
                    RetVal = 1;
                }
                return RetVal;
            }
            catch (Exception e)
            {
                gs_ErrMessage = e.Message;
                // A connection or query failure returns 0 pages, which callers cannot tell apart
                // from a real count except by gs_ErrMessage.
                return 0;
            }
            finally
            {
                if (oCnn != null) oCnn.Dispose();
            }
        }
        /// <summary>
        /// Loads every row of the query into a new DataTable. The adapter opens and closes its own
        /// connection inside Fill. Errors are recorded in gs_ErrMessage and then propagate.
        /// </summary>
        public static DataTable GetDataTable(string strSQL)
        {
            OleDbDataAdapter adap = new OleDbDataAdapter(strSQL, gs_ConnStr);
            DataTable dt = new DataTable();
            try
            {
                adap.Fill(dt);
                return dt;
            }
            catch (Exception e)
            {
                gs_ErrMessage = e.Message;
                throw e;
            }
        }
        /// <summary>
        /// Loads one page of the query. pCurrentPage is zero-based and the page is read into a
        /// DataSet table named "TC".
        /// </summary>
        public static DataTable GetDataTable(string strSQL, int pCurrentPage)
        {
            OleDbDataAdapter adap = new OleDbDataAdapter(strSQL, gs_ConnStr);
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            int returnedRecordsStart;
            // Page 0 starts at row 0, and page 2 with a size of 500 starts at row 1000.
            returnedRecordsStart = pCurrentPage * maxRowsReturned;
            try
            {
                // This Fill overload reads and discards the first returnedRecordsStart rows, then
                // keeps at most maxRowsReturned. A page past the end yields an empty table.
                adap.Fill(ds, returnedRecordsStart, maxRowsReturned, "TC");
                dt = ds.Tables["TC"];
                return dt;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (dt != null) dt.Dispose();
                if (ds != null) ds.Dispose();
                if (adap != null) adap.Dispose();
            }
        }
        /// <summary>
        /// Runs a statement and returns the affected-row count. Unlike the COUNT helpers, failures
        /// are recorded and rethrown rather than turned into 0.
        /// </summary>
        public static int ExecuteNonQuery(string strSQL)
        {
            OleDbConnection cnn = null;
            try
            {
                cnn = new OleDbConnection(gs_ConnStr);
                cnn.Open();
                OleDbCommand cmd = new OleDbCommand(strSQL, cnn);
                return cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                gs_ErrMessage = e.Message;
                throw e;
            }
            finally
            {
                if (cnn != null) cnn.Dispose();
            }
        }
        /// <summary>
        /// Accepts the text only if it begins with SELECT, compared in uppercase on the raw string,
        /// so leading spaces or a leading parenthesis fail.
        /// </summary>
        public static bool checkSQL(string strSQL)
        {
            // One SELECT statement only: outside its quoted values and [names] no comment may stand,
            // nor a second statement, after a ';' or (as SQL Server runs them) after a space.
            string sOutside = Regex.Replace(strSQL, @"'[^']*'|""[^""]*""|\[[^\]]*\]", " ");
            // The keyword list includes INTO and SET, so "SELECT ... INTO" and statements
            // containing SET are rejected. \b means a name like UPDATED does not match UPDATE.
            return strSQL.ToUpper().StartsWith("SELECT")
                && !Regex.IsMatch(sOutside, @";\s*\S|--|/\*|\b(INSERT|UPDATE|DELETE|DROP|ALTER|CREATE|TRUNCATE|MERGE|INTO|EXEC|EXECUTE|DECLARE|SET|GRANT|REVOKE|DENY|USE|BACKUP|RESTORE|SHUTDOWN|KILL|DBCC|BULK|WAITFOR)\b", RegexOptions.IgnoreCase);
        }
        /// <summary>
        /// Returns "pFieldName = literal" for an UPDATE SET list. A null pValue is treated as
        /// empty, and pDataProvider is compared case-sensitively with "JET".
        /// </summary>
        public static string gf_AppendSQLUpdateString(string pFieldName, string pValue, string pDataType, string pDataProvider)
        {
            string SQLString = "";
            if (pValue != null) SQLString = pValue;
            switch (pDataType.ToLower())
            {
                // GUIDs get braces in every case, even when empty: JET takes the {guid {...}} form
                // and other providers take a quoted '{...}' string.
                case "guid": //GUID fields
                    if (pDataProvider == "JET")
                    {
                        SQLString = "{guid {" + gf_CleanString(SQLString) + "}}";
                    }
                    else
                    {
                        SQLString = "'{" + gf_CleanString(SQLString) + "}'";
                    }
                    break;
                // Numbers and currency are inserted unquoted and unescaped; only an empty value
                // becomes NULL.
                case "number":
                    if (SQLString == "")
                    {
                        SQLString = "NULL";
                    }
                    break;
                case "currency":
                    if (SQLString == "")
                    {
                        SQLString = "NULL";
                    }
                    break;
                // Under JET a date is wrapped in # without escaping. Other providers get a quoted,
                // quote-doubled string.
                case "date":
                    if (SQLString == "")
                    {
                        SQLString = "NULL";
                    }
                    else
                    {
                        if (pDataProvider == "JET")
                        {
                            SQLString = "#" + SQLString + "#";
                        }
                        else
                        {
                            SQLString = "'" + gf_CleanString(SQLString) + "'";
                        }
                    }
                    break;
                // Any other type name is treated as text. For example ("Name", "O'Neil", "text",
                // "SQL") gives Name = 'O''Neil', and an empty value gives Name = NULL.
                default:
                    if (SQLString == "")
                    {
                        SQLString = "NULL";
                    }
                    else
                    {
                        SQLString = gf_CleanString(SQLString);
                        SQLString = "'" + SQLString + "'";
                    }
                    break;
            }

            SQLString = pFieldName + " = " + SQLString;
            return SQLString;
        }
        /// <summary>
        /// Doubles each single quote so the value can sit inside '...'. A null input throws
        /// NullReferenceException.
        /// </summary>
        public static string gf_CleanString(string sInput)
        {
            return sInput.Replace("'", "''");
        }
        /// <summary>
        /// Accepts an hour of 1–9 or 01–12, a colon, two-digit minutes from 00 to 59, one space,
        /// and uppercase AM or PM. "9:05 AM" matches, while "13:00 PM" and "9:05 am" do not.
        /// </summary>
        public static bool checkTime(string strTime)
        {
            Regex regexTime = new Regex("^([1-9]|0[1-9]|1[0-2]):[0-5][0-9] ([AP]M)$");
            return regexTime.IsMatch(strTime);
        }
        /// <summary>
        /// Returns minutes after midnight for text in the checkTime format. The hour is read from
        /// the first one or two characters and the minutes from the two after the colon.
        /// </summary>
        public static int convertTimeStringToInt(string strTime)
        {
            string AMPM = strTime.Substring(strTime.Length - 2, 2).ToUpper();
            int iTime = 0;
            int h, m;
            string sHours, sMinutes;
            int hourLength = 0;
            // The length separates "hh:mm AM" (8 characters) from "h:mm AM" (7).
            if (strTime.Length == 8)
            {
                hourLength = 2;
            }
            else
            {
                hourLength = 1;
            }
            sHours = strTime.Substring(0, hourLength);
            sMinutes = strTime.Substring(hourLength + 1, 2);
            try
            {
                h = Convert.ToInt32(sHours);
                m = Convert.ToInt32(sMinutes);
            }
            catch (FormatException ex)
            {
                throw ex;
            }

            // "12:30 AM" gives 30, "12:30 PM" gives 750, and "1:05 PM" gives (1 + 12) * 60 + 5 =
            // 785. An hour outside 1–12 falls through and returns 0.
            if (h == 12)
            {
                if (AMPM.Equals("AM"))
                {
                    iTime = m;
                }
                else if (AMPM.Equals("PM"))
                {
                    iTime = (h * 60) + m;
                }
            }
            else if (h >= 1 && h < 12)
            {
                if (AMPM.Equals("AM"))
                {
                    iTime = (h * 60) + m;
                }
                else if (AMPM.Equals("PM"))
                {
                    iTime = ((h + 12) * 60) + m;
                }
            }
            return iTime;
        }
        /// <summary>
        /// Returns only the whole hours, by integer division: 785 gives "13".
        /// </summary>
        public static string convertIntToTimeString(int iTime)
        {
            string strTime = Convert.ToString(iTime / 60);
            return strTime;
        }
        /// <summary>
        /// Formats minutes after midnight as "hh:mm AM". For 90: result = 1.5, the hour is 1, and
        /// the fractional part gives 50, which becomes 0.6 * 50 = 30, so the output is "01:30 AM".
        /// </summary>
        public static string GetTimeString(int iTime)
        {
            double result = 0.0;
            result = Convert.ToDouble(iTime) / 60;
            int firstPart;
            int secondPart;
            string strTime = "";
            string suffixString = "";
            string sMinutes = "";
            string sHours = "";
            firstPart = (int)Math.Floor(result);
            secondPart = Convert.ToInt16((result - firstPart) * 100);
            suffixString = "AM";
            if (firstPart > 12)
            {
                firstPart -= 12;
                if (firstPart > 0 && firstPart < 10)
                {
                    sHours = "0" + firstPart.ToString();
                }
                else
                {
                    sHours = firstPart.ToString();
                }
                suffixString = "PM";
            }
            else
            {
                // Hour 12 stays "12" and gets PM, so 750 gives "12:30 PM".
                if (firstPart == 12)
                {
                    sHours = firstPart.ToString();
                    suffixString = "PM";
                }
                else
                {
                    // Hour 0 is shown as 12 with AM, so 30 gives "12:30 AM".
                    if (firstPart == 0)
                    {
                        firstPart = 12;
                        sHours = firstPart.ToString();
                    }
                    else
                    {
                        // checks for hour digits
                        if (firstPart > 0 && firstPart < 10)
                        {
                            sHours = "0" + firstPart.ToString();
                        }
                        else
                        {
                            sHours = firstPart.ToString();
                        }
                    }
                }
            }
            secondPart = Convert.ToInt16(0.6 * secondPart);
            // checks for minute digits
            if (secondPart < 10)
            {
                sMinutes = "0" + secondPart.ToString();
            }
            else
            {
                sMinutes = secondPart.ToString();
            }
            strTime = sHours + ":" + sMinutes + " " + suffixString;

            return strTime;
        }
        /// <summary>
        /// Formats a date as unpadded month/day/year, followed by the current culture's long time
        /// string. Null or empty input returns null, and unconvertible input throws.
        /// </summary>
        public static string MakeUSDATE(object inDate)
        {
            string result = null;
            if (inDate != null && inDate.ToString() != "")
            {
                try
                {
                    DateTime tmpDate = Convert.ToDateTime(inDate);
                    result = tmpDate.Month + "/" + tmpDate.Day + "/" + tmpDate.Year + " " + tmpDate.ToLongTimeString();
                }
                catch (InvalidCastException ex)
                {
                    throw ex;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            return result;
        }
        public static string gf_ExecuteQueryScalar(string pString)
        {
            // Blank or whitespace-only text returns "" without opening a connection; null text
            // throws on Trim.
            if (pString.Trim() == "") return "";
            OleDbConnection cnn = new OleDbConnection(gs_ConnStr);
            OleDbCommand cmd = new OleDbCommand();
            try
            {
                object rtnVal = null;
                string rtnStr = "";
                cnn.Open();
                cmd.Connection = cnn;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = pString;
                rtnVal = cmd.ExecuteScalar();
                cmd = null;
                // A missing row (null) and a DBNull value both come back as "", since DBNull's
                // ToString is empty.
                if (rtnVal == null || rtnVal.ToString() == string.Empty)
                {
                    rtnStr = "";
                }
                else
                {
                    rtnStr = rtnVal.ToString();
                }
                return rtnStr;
            }
            catch (OleDbException e)
            {
                throw e;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                // The connection is closed here rather than disposed.
                if (cnn != null)
                {
                    if (cnn.State == ConnectionState.Open)
                    {
                        cnn.Close();
                    }
                }
            }
        }
        /// <summary>
        /// Compares the stored LastUpdated of one record with the caller's stamp. It returns true
        /// when they match, when the record is absent, or when the table name is not one of the
        /// listed ones, and false otherwise. Table names are matched case-insensitively.
        /// </summary>
        public static bool gf_CheckLastUpdate(string TableName, string PrimaryKeyValue, DateTime LastUpdated)
        {
            string pSQL;
            string Pvalue;
            try
            {
                switch (TableName.ToLower())
                {
                    case "activity":
                        pSQL = "SELECT LastUpdated FROM Activity WHERE ActivityID = '" + gf_CleanString(PrimaryKeyValue) + "';";
                        Pvalue = gf_ExecuteQueryScalar(pSQL);
                        break;
                    case "client":
                        pSQL = "SELECT LastUpdated FROM Client WHERE ClientID = '" + gf_CleanString(PrimaryKeyValue) + "';";
                        Pvalue = gf_ExecuteQueryScalar(pSQL);
                        break;
                    case "employee":
                        pSQL = "SELECT LastUpdated FROM Employee WHERE EmployeeID = '" + gf_CleanString(PrimaryKeyValue) + "';";
                        Pvalue = gf_ExecuteQueryScalar(pSQL);
                        break;
                    case "expense":
                        pSQL = "SELECT LastUpdated FROM Expense WHERE ExpID = '" + gf_CleanString(PrimaryKeyValue) + "';";
                        Pvalue = gf_ExecuteQueryScalar(pSQL);
                        break;
                    case "expenselog":
                        {
                            // The GUID-keyed tables turn a null key into empty and format it like
                            // gf_AppendSQLInsertString's guid case. The text-keyed branches pass
                            // the key to gf_CleanString as is.
                            string StrGUID = gf_CleanString(PrimaryKeyValue ?? "");
                            switch (gs_DataProvider)
                            {
                                case "JET":
                                    StrGUID = "{guid {" + StrGUID + "}}";
                                    break;
                                default:
                                    StrGUID = "'{" + StrGUID + "}'";
                                    break;
                            }
                            pSQL = "SELECT LastUpdated FROM ExpenseLog WHERE ELID = " + StrGUID + ";";
                            Pvalue = gf_ExecuteQueryScalar(pSQL);
                        }
                        break;
                    case "project":
                        pSQL = "SELECT LastUpdated FROM Project WHERE ProjectID = '" + gf_CleanString(PrimaryKeyValue) + "';";
                        Pvalue = gf_ExecuteQueryScalar(pSQL);
                        break;
                    case "timeentry":
                        {
                            string StrGUID = gf_CleanString(PrimaryKeyValue ?? "");
                            switch (gs_DataProvider)
                            {
                                case "JET":
                                    StrGUID = "{guid {" + StrGUID + "}}";
                                    break;
                                default:
                                    StrGUID = "'{" + StrGUID + "}'";
                                    break;
                            }
                            pSQL = "SELECT LastUpdated FROM TimeEntry WHERE TEID = " + StrGUID + ";";
                            Pvalue = gf_ExecuteQueryScalar(pSQL);
                        }
                        break;
                    default:
                        Pvalue = "";
                        break;
                }
                // An empty result also comes from a row whose LastUpdated is null.
                if (Pvalue.Equals(""))
                {
                    //record was not found
                    return true;
                }
                else
                {
                    // The comparison is on text, the scalar's ToString against
                    // LastUpdated.ToString(), so both sides use the current culture's format.
                    if (Pvalue.Equals(LastUpdated.ToString()))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Same literal rules as gf_AppendSQLUpdateString, but without the "field = " prefix, for
        /// an INSERT VALUES list.
        /// </summary>
        public static string gf_AppendSQLInsertString(string pValue, string pDataType, string pDataProvider)
        {
            string SQLString = "";
            if (pValue != null) SQLString = pValue;
            switch (pDataType.ToLower())
            {
                case "guid": //GUID fields
                    if (pDataProvider == "JET")
                    {
                        SQLString = "{guid {" + gf_CleanString(SQLString) + "}}";
                    }
                    else
                    {
                        SQLString = "'{" + gf_CleanString(SQLString) + "}'";
                    }
                    break;
                case "number":
                    if (SQLString == "")
                    {
                        SQLString = "NULL";
                    }
                    break;
                case "currency":
                    if (SQLString == "")
                    {
                        SQLString = "NULL";
                    }
                    break;
                case "date":
                // "date2" is accepted here as another date type, and is formatted exactly like
                // "date".
                case "date2":
                    if (SQLString == "")
                    {
                        SQLString = "NULL";
                    }
                    else
                    {
                        if (pDataProvider == "JET")
                        {
                            SQLString = "#" + SQLString + "#";
                        }
                        else
                        {
                            SQLString = "'" + gf_CleanString(SQLString) + "'";
                        }
                    }
                    break;
                default:
                    if (SQLString == "")
                    {
                        SQLString = "NULL";
                    }
                    else
                    {
                        SQLString = gf_CleanString(SQLString);
                        SQLString = "'" + SQLString + "'";
                    }
                    break;
            }

            return SQLString;
        }
        /// <summary>
        /// Returns pValue if no row of TableName has it in FieldName; otherwise it keeps trying
        /// candidates with a growing counter suffix until one is free. Each candidate is rebuilt
        /// from pValue, not from the previous one. The loop ends only when the COUNT comes back
        /// empty or "0".
        /// </summary>
        public static string gf_ValidateID(string TableName, string FieldName, short FieldLength, string pValue, string pIsUpdate)
        {
            string sNewValue = null;
            sNewValue = pValue;
            string pData = null;
            short Suffix = 0;
            string pSQL = null;
            bool Colon = false;
            while (true)
            {
                pSQL = "SELECT COUNT(" + FieldName + ") FROM " + TableName + " WHERE ";
                // A non-empty pIsUpdate excludes the row whose EmployeeID equals it, whatever
                // TableName is, so a record is not counted against its own ID.
                if (pIsUpdate != "")
                {
                    pSQL = pSQL + " EmployeeID <> '" + gf_CleanString(pIsUpdate ?? "") + "' AND ";
                }
                pSQL = pSQL + FieldName + "='" + gf_CleanString(sNewValue ?? "") + "';";
                pData = gf_ExecuteQueryScalar(pSQL);
                if (string.IsNullOrEmpty(pData) || pData == "0")
                {
                    break;
                }
                Suffix++;
                // A trailing colon is removed before the suffix is added and put back after it, so
                // "AB:" becomes "AB1:".
                if (pValue.EndsWith(":"))
                {
                    Colon = true;
                    sNewValue = pValue.Substring(0, pValue.Length - 1);
                }
                else
                {
                    Colon = false;
                    sNewValue = pValue;
                }
                // When pValue fills the field, room is cut for the suffix. With FieldLength 6,
                // "ABCDEF" gives "ABCD1" for suffix 1, and suffix 10 gives "ABC10".
                if (pValue.Length >= FieldLength)
                {
                    if (Suffix > 9)
                    {
                        sNewValue = sNewValue.Substring(0, FieldLength - 3);
                    }
                    else
                    {
                        sNewValue = sNewValue.Substring(0, FieldLength - 2);
                    }
                    sNewValue = sNewValue + Convert.ToString(Suffix) + (Colon ? ":" : "");
                }
                else
                {
                    // A shorter value is cut only when the suffix would not fit. With FieldLength
                    // 6, "AB" simply becomes "AB1".
                    if (Suffix > 9)
                    {
                        if (FieldLength - 2 <= sNewValue.Length)
                        {
                            sNewValue = sNewValue.Substring(0, FieldLength - 2);
                        }
                    }
                    else
                    {
                        if (FieldLength - 1 <= sNewValue.Length)
                        {
                            sNewValue = sNewValue.Substring(0, FieldLength - 1);
                        }
                    }

                    sNewValue = sNewValue + Convert.ToString(Suffix) + (Colon ? ":" : "");
                }
            }
            return sNewValue;
        }
    }
}
