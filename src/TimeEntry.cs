/*
 * Reads, inserts, updates and deletes rows of the TimeEntry table by building SQL strings and
 * handing them to static helpers on GlobalVars. The public GetTimeEntry overloads each build a
 * SELECT and pass it to GetTimeEntryBySQL, which runs it through the private string overload and
 * copies every returned row into a TimeEntryDataTable whose dirty flags are then cleared.
 * AddTimeEntry validates required fields and referenced IDs, fills in missing rates and derived
 * hours, rounds hours with ff_RedoHours and emits one INSERT, while UpdateTimeEntry checks
 * concurrency and bill status and then writes only the fields whose dirty flag is set.
 * ff_RedoHours calls fp_TimeIncr on every call, which reloads the four private fields from the
 * settings table through gf_GetSettings. Every public method needs GlobalVars.gb_AllowConnect to
 * be true, and GlobalVars.Version decides whether the columns gated at 10, 12 and 13 are read or
 * written.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Runtime.InteropServices;



namespace BillQuickSDK2012
{
    /// <summary>
    /// Makes COM generate a dual interface for the class, so both late-bound and early-bound COM
    /// clients can call its public methods.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class TimeEntry
    {
        /// <summary>
        /// Hours increment that ff_RedoHours rounds up to. fp_TimeIncr reloads it from the
        /// FRMTIMECARD_TIMEINCR setting before each rounding, and 0 means hours are not snapped to
        /// an increment.
        /// </summary>
        private double fdbl_TimeIncr;
        /// <summary>
        /// Day limit that fp_TimeIncr loads from the FRMTIMECARD TEDATELIMIT setting, with 365 in
        /// its fallback branch.
        /// </summary>
        private int fi_TEDateLimit;
        /// <summary>
        /// Set by fp_TimeIncr to true whenever the FRMTIMECARD B_HOURS_ONLY setting is nonzero.
        /// </summary>
        private bool flv_IsOnlyBHours;
        /// <summary>
        /// Holds the unrounded hours most recently passed to ff_RedoHours, saved before rounding is
        /// applied.
        /// </summary>
        private double flv_AHours;

        /// <summary>
        /// Picks the column that GetTimeEntry(Type, ...) matches Field against: Project to
        /// ProjectID, Employee to EmployeeID, Expense to ExpID. None, or any other value, adds no
        /// ID condition.
        /// </summary>
        public enum Type : int
        {
            /// <summary>
            /// The values are fixed explicitly so that integer-based callers get a stable mapping.
            /// Only the first three have a case in the filter switch.
            /// </summary>
            Project = 0,  Employee = 1, Expense = 2, None = 3
        }

         ///-------------------------------------------
        /// <summary>
        /// This function will retrieve total no of pages for FilterExpression
        /// </summary>
        /// <returns>
        /// Returns the Number of Pages
        /// </returns>
        ///--------------------------------------------
        public int GetTotalPages()
        {
            int returnvalue;
            // The empty filter string applies no restriction, so the count covers the whole
            // TimeEntry table as NoOfRows computes it.
            returnvalue = GlobalVars.NoOfRows("TimeEntry", "");
            return returnvalue;
        }

        ///-------------------------------------------
        /// <summary>
        /// This function will retrieve total no of pages for FilterExpression
        /// </summary>
        /// <param name="sFilter">
        /// Filter Criteria 
        /// Example : "ProjectName = 'PROJECT1'"
        /// </param>
        /// <returns>
        /// Returns the Number of Pages
        /// </returns>
        ///--------------------------------------------
        public int GetTotalPages(string sFilter)
        {
            int returnvalue;
            // The filter text is forwarded to NoOfRows unchanged, so it should use the same column
            // syntax as a WHERE clause, as in the example above.
            returnvalue = GlobalVars.NoOfRows("TimeEntry", sFilter);
            return returnvalue;
        }
        ///-------------------------------------------------------
        /// <summary>
        /// Retrieves the list of Time Entry details based PageNo
        /// </summary>
        /// <param name="PageNo">
        /// Records are retrieved based on pagination 
        /// </param>
        /// <returns>
        /// Returns the Time Entry details from BillQuick
        /// </returns>
        ///------------------ ------------------------------------

        public TimeEntryDataTable[] GetTimeEntry(int PageNo)
        {

                string strSQL;
                // The connection flag is tested before any SQL is built. Without a connection the
                // caller gets BQSDKException code 1004, the code every method here uses for a
                // missing connection.
                if (GlobalVars.gb_AllowConnect)
                {
                    // No WHERE clause is added; paging by PageNo is left to
                    // GlobalVars.GetDataTable through GetTimeEntryBySQL.
                    strSQL = "SELECT * FROM TimeEntry";
                    return GetTimeEntryBySQL(strSQL, PageNo);
                }
                else
                {
                    // Code 1004 signals a missing connection here and in every other public
                    // method, so callers can test for it by number.
                    BQSDKException Ex = new BQSDKException("Connection not established");
                    Ex.Code = 1004;
                    throw Ex;
                }
        

        }
        ///-------------------------------------------------------
        /// <summary>
        /// Retrieves the list of time entry details based on 3 input parameters 
        /// Please refer GetTimeEntry(PageNo) for retrieving all the timeentry details 
        /// </summary>
        /// <param name="FilterCriteria">
        /// Type of Filter Criteria 
        /// </param>
        /// <param name="Field"> 
        /// Field based on which we retrieve Time Entry Details like Project, Expense Etc
        /// </param>
        /// <param name="FilterCriteria2">
        /// Retrieve Data Based on  FilterCriteria2. 
        /// similar to SQL Query ( WHERE ) 
        /// Example : if Field = "PROJECT1"; FilterCriteria = Project; FilterCriteria2 = "TEBill = 1"
        /// Only those records of Time Entry of PROJECT1 with TEBill = 1 are displayed 
        /// </param>
        /// <param name="PageNo">
        /// It retrieves records based on pagination 
        /// </param>
        /// <returns>
        /// Returns the list of time entry details 
        /// </returns>
        ///------------------ ------------------------------------

        public TimeEntryDataTable[] GetTimeEntry(Type FilterCriteria, string Field, string FilterCriteria2, int PageNo)
        {

                string strSQL;
                if (GlobalVars.gb_AllowConnect)
                {
                    // Field is passed through gf_CleanString before it is placed between single
                    // quotes in the ID condition below.
                    Field = GlobalVars.gf_CleanString(Field);
                    // Worked example: Project with Field PROJECT1 and FilterCriteria2 "TEBill = 1"
                    // gives SELECT * FROM TimeEntry WHERE ProjectID='PROJECT1' AND (TEBill = 1).
                    // None with the same filter gives SELECT * FROM TimeEntry  WHERE TEBill = 1.
                    switch (FilterCriteria)
                    {
                        case Type.Employee:
                            strSQL = "SELECT * FROM TimeEntry WHERE EmployeeID='" + Field + "'";
                            break;
                        case Type.Expense:
                            strSQL = "SELECT * FROM TimeEntry WHERE ExpID='" + Field + "'";
                            break;
                        case Type.Project:
                            strSQL = "SELECT * FROM TimeEntry WHERE ProjectID='" + Field + "'";
                            break;
                        default:
                            strSQL = "SELECT * FROM TimeEntry " ;
                            break;
                    }

                    // An empty secondary filter leaves the query as the switch built it, which for
                    // None means every row.
                    if (FilterCriteria2 != "")
                    {
                        // This mirrors the switch default. When no ID condition was written the
                        // filter needs its own WHERE. Otherwise it is joined with AND inside
                        // parentheses, so an OR in FilterCriteria2 stays grouped and cannot widen
                        // the ID match.
                        if (FilterCriteria != Type.Employee && FilterCriteria != Type.Expense && FilterCriteria != Type.Project)
                        {
                            strSQL = strSQL + " WHERE " + FilterCriteria2;
                        }
                        else
                        {
                            strSQL = strSQL + " AND (" + FilterCriteria2 + ")";
                        }
                    }
                    // Filtered and unfiltered queries take the same path, so the SELECT check and
                    // the row mapping apply equally to every overload.
                    return GetTimeEntryBySQL(strSQL, PageNo);
                }
                else
                {
                    BQSDKException Ex = new BQSDKException("Connection not established");
                    Ex.Code = 1004;
                    throw Ex;
                }
            
        }

        ///-------------------------------------------
        ///<summary>
        /// Used internally to retrieves the data from database 
        /// </summary>
        /// <param name="strSQL">
        /// it holds the SQL string 
        /// </param>
        /// <param name="PageNo">
        /// it retrieves data based on pagination 
        /// </param>
        /// <returns>
        /// All the time entry data will be retrieved
        /// </returns>
        ///------------------------------------------------------
        private DataTable GetTimeEntry(string strSQL, int PageNo)
        {
            // Every query reaches the database only after GlobalVars.checkSQL accepts it. A
            // rejected string raises code 1000 and nothing is executed.
            if (GlobalVars.checkSQL(strSQL))
            {
                // PageNo goes straight to GetDataTable, which chooses which slice of the result
                // set is returned.
                return GlobalVars.GetDataTable(strSQL, PageNo);
            }
            else
            {
                BQSDKException Ex = new BQSDKException("The SQL Query should only be a SELECT Query");
                // Code 1000 is kept for queries refused by checkSQL, so it can be told apart from
                // the connection error 1004.
                Ex.Code = 1000;
                throw Ex;
            }
        }

        ///-------------------------------------------
        /// <summary>
        /// Retrieves the data from the TimeEntry table 
        /// </summary>
        /// <param name="strSQL"> 
        /// Based on the SQL Statement results are retrieved 
        /// </param>
        /// <param name="PageNo"> 
        /// Records are retreived based on Query Paging 
        /// </param>
        /// <returns> Returns time entry details based on SQL </returns>
        ///------------------ ------------------------------------

        private TimeEntryDataTable[] GetTimeEntryBySQL(string strSQL, int PageNo)
        {
            // The connection check from the public callers is repeated here, so this method raises
            // the same 1004 error whatever reaches it.
            if (!GlobalVars.gb_AllowConnect)
            {
                BQSDKException Ex = new BQSDKException("Connection not established");
                Ex.Code = 1004;
                throw Ex;
            }
            DataTable dt;
            TimeEntryDataTable[] TimeEntries;

            try
            {
                // The private string overload of GetTimeEntry runs the SELECT check, so a refused
                // query surfaces here as code 1000.
                dt = GetTimeEntry(strSQL, PageNo);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }

             // The array has exactly one slot per returned row, so a query that matches nothing
             // yields a zero-length array rather than null.
             TimeEntries= new TimeEntryDataTable[dt.Rows.Count];
            // Validation is switched off while database values are copied into the objects. The
            // finally block switches it back on whether the loop completes or a parse throws.
            GlobalVars.IsValidationOn=false;    

                  
                  // Move the retrieved records to the time entry objects 
            try
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    TimeEntries[i] = new TimeEntryDataTable();
                    // TEID is rebuilt from its string form. A null column turns into an empty
                    // string, which the Guid constructor rejects with a FormatException, and that
                    // aborts the whole call.
                    TimeEntries[i].TEID = new Guid(dt.Rows[i]["TEID"].ToString());
                    // Text columns are copied through ToString, so a database null becomes an
                    // empty string instead of null.
                    TimeEntries[i].ApprovedBy = dt.Rows[i]["ApprovedBy"].ToString();

                    // Numeric and date columns are parsed only when not DBNull. A null column
                    // leaves the property at whatever the new TimeEntryDataTable holds by default.
                    if (!Convert.IsDBNull(dt.Rows[i]["TEBill"])) TimeEntries[i].TEBill = Int32.Parse(dt.Rows[i]["TEBill"].ToString());                    
                    if (!Convert.IsDBNull(dt.Rows[i]["TEBillRate"])) TimeEntries[i].TEBillRate = double.Parse(dt.Rows[i]["TEBillRate"].ToString());                    
                    if (!Convert.IsDBNull(dt.Rows[i]["TECostRate"])) TimeEntries[i].TECostRate = double.Parse(dt.Rows[i]["TECostRate"].ToString());                                                   
                    TimeEntries[i].TEDescription = dt.Rows[i]["TEDescription"].ToString();  
                    
                    if (!Convert.IsDBNull(dt.Rows[i]["TEHours"])) TimeEntries[i].TEHours = double.Parse(dt.Rows[i]["TEHours"].ToString());
                    // TEDate is parsed back from the string form of the column value rather than
                    // cast from it.
                    if (!Convert.IsDBNull(dt.Rows[i]["TEDate"])) TimeEntries[i].TEDate = DateTime.Parse(dt.Rows[i]["TEDate"].ToString());
                    TimeEntries[i].TEMemo = dt.Rows[i]["TEMemo"].ToString();
                    if (!Convert.IsDBNull(dt.Rows[i]["TEPosted"])) TimeEntries[i].TEPosted = int.Parse(dt.Rows[i]["TEPosted"].ToString());
                    // The aHours column feeds the Hours property, which AddTimeEntry and
                    // UpdateTimeEntry later write back to aHours.
                    if (!Convert.IsDBNull(dt.Rows[i]["aHours"])) TimeEntries[i].Hours = double.Parse(dt.Rows[i]["aHours"].ToString());
                    // ID columns are trimmed of surrounding blanks, so padded values from the
                    // table compare equal to the IDs a caller typed.
                    TimeEntries[i].EmployeeID = dt.Rows[i]["EmployeeID"].ToString().Trim();                    
                    TimeEntries[i].ActivityID = dt.Rows[i]["ActivityID"].ToString().Trim();
                    TimeEntries[i].ProjectID = dt.Rows[i]["ProjectID"].ToString().Trim();

                    // Only the texts 0, 1 and 2 set a status. Any other value, including the empty
                    // string from a null column, leaves the property untouched.
                    switch (dt.Rows[i]["ApprovalStatus"].ToString())
                    {
                        case "0": TimeEntries[i].ApprovalStatus = TimeEntryDataTable.approveStatus.NotSubmitted;
                            break;
                        case "1": TimeEntries[i].ApprovalStatus = TimeEntryDataTable.approveStatus.Submitted;
                            break;
                        case "2": TimeEntries[i].ApprovalStatus = TimeEntryDataTable.approveStatus.Approved;
                            break;
                    }


                  
                    TimeEntries[i].ProjectName = dt.Rows[i]["ProjectName"].ToString().Trim();
                    // Only N, P and L are mapped; other values leave TEBillStatus at its default.
                    // UpdateTimeEntry refuses to change rows whose stored status is P.
                    switch (dt.Rows[i]["TEBillStatus"].ToString())
                    {
                        case "N": TimeEntries[i].TEBillStatus = TimeEntryDataTable.Billed.N;
                            break;
                        case "P": TimeEntries[i].TEBillStatus = TimeEntryDataTable.Billed.P;
                            break;
                        case "L": TimeEntries[i].TEBillStatus = TimeEntryDataTable.Billed.L;
                            break;

                    }
                   
                    // A missing LastUpdated is replaced with the current UTC time. UpdateTimeEntry
                    // takes a LastUpdated argument that gf_CheckLastUpdate compares against the
                    // stored row.
                    if(!Convert.IsDBNull(dt.Rows[i]["LastUpdated"])) TimeEntries[i].LastUpdated = DateTime.Parse(dt.Rows[i]["LastUpdated"].ToString());
                    else TimeEntries[i].LastUpdated = DateTime.UtcNow;
                    
                    if (!Convert.IsDBNull(dt.Rows[i]["ShowMemoOnInvoice"])) TimeEntries[i].ShowMemoOnInvoice = Int32.Parse(dt.Rows[i]["ShowMemoOnInvoice"].ToString());
                    if (!Convert.IsDBNull(dt.Rows[i]["StartTime"]))
                    {
                        // StartTime and StopTime are stored as integers and turned into display
                        // strings by GetTimeString. AddTimeEntry turns them back with
                        // convertTimeStringToInt and divides the stop minus start difference by 60
                        // to get hours.
                        TimeEntries[i].StartTime = GlobalVars.GetTimeString(
                                                                            Int32.Parse(dt.Rows[i]["StartTime"].ToString()));
                    } 
                    if (!Convert.IsDBNull(dt.Rows[i]["StopTime"]))
                    {
                        TimeEntries[i].StopTime = GlobalVars.GetTimeString(
                                                                            Int32.Parse(dt.Rows[i]["StopTime"].ToString()));
                    }
                    // GlobalVars.Version is converted to a number on every row. Classification is
                    // read only from version 12 on and the two account columns only from 13 on, so
                    // older versions leave those properties unset.
                    if (Convert.ToDouble(GlobalVars.Version) >= 12)
                    {
                            TimeEntries[i].Classification = dt.Rows[i]["Classification"].ToString();
                    }
                     if (Convert.ToDouble(GlobalVars.Version) >= 13)
                     {
                         TimeEntries[i].IncomeAccountID = dt.Rows[i]["IncomeAccountID"].ToString();
                         TimeEntries[i].ExpenseAccountID = dt.Rows[i]["ExpenseAccountID"].ToString();
                     }
                     // Dirty flags are cleared after the copy so that only changes the caller
                     // makes afterwards count as dirty, which UpdateTimeEntry relies on to decide
                     // which columns to write.
                     TimeEntries[i].IsDirtyReset();
                }
                return TimeEntries;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                // Only the local reference is dropped; the array returned by the try block keeps
                // its own copies of the values.
                if (dt != null) dt = null;
                // Runs on both success and failure, so a row that fails to parse does not leave
                // validation switched off for later callers.
                GlobalVars.IsValidationOn=true;
            }

        }

        ///-------------------------------------------
        /// <summary>
        /// Retrieves the data from the TimeEntry table 
        /// </summary>
        /// <param name="dateForm"> Get data beteween dtm_start and dtm_end</param>
        /// <param name="dateTo"> Get data beteween dtm_start and dtm_end</param>
        /// <param name="PageNo"> Records are retreived based on Query Paging </param>
        /// <returns> Returns time entry details </returns>
        ///------------------ ------------------------------------

        public TimeEntryDataTable[] GetTimeEntry(DateTime dateForm, DateTime dateTo, int PageNo)
        {

                String strSQL;
                if (GlobalVars.gb_AllowConnect)
                {
                    // The provider name is compared in upper case. JET gets # around each date,
                    // and every other provider gets single quotes.
                    if (GlobalVars.gs_DataProvider.ToUpper() == "JET")
                    {
                        // BETWEEN includes both ends, so entries dated exactly dateForm or dateTo
                        // are returned. Both bounds are formatted by MakeUSDATE.
                        strSQL = "SELECT * FROM TimeEntry where TEDate Between #" + GlobalVars.MakeUSDATE(dateForm) + "# AND #" + GlobalVars.MakeUSDATE(dateTo) + "#";
                      

                    }
                    else
                    {
                        // Same range as the JET branch, written as quoted date literals for the
                        // other providers.
                        strSQL = "SELECT * FROM TimeEntry where TEDate Between '" + GlobalVars.MakeUSDATE(dateForm) + "' AND '" + GlobalVars.MakeUSDATE(dateTo) + "'";
                    }

                    // The date query goes through the same SELECT check and row mapping as the
                    // other overloads.
                    return GetTimeEntryBySQL(strSQL, PageNo);
                    
                }
                else
                {
                    BQSDKException Ex = new BQSDKException("Connection not established");
                    Ex.Code = 1004;
                    throw Ex;
                }
            
        }

        //-------------------------------------------
        /// <summary>
        /// Adds a new Time Entry detail used by client and also used internally
        /// </summary>
        /// <param name="TimeEntry">
        /// TimeEntryStructure holds TimeEntry details
        /// Please make sure that all the Mandatory fields are filled
        /// All primary keys should be given
        /// </param>
        /// <returns>
        /// Returns -1 if the record is not inserted / 1 if success 
        /// </returns>
        ///--------------------------------------------

        public int AddTimeEntry(TimeEntryDataTable TimeEntry)
        {

                // Checks run in a fixed order, and the first one that fails throws: connection
                // (1004), the five required text fields, existence of project, employee and
                // activity (all 1011), then account cleanup, times and hours.
                if (!GlobalVars.gb_AllowConnect)
                {
                    BQSDKException Ex = new BQSDKException("Connection not established");
                    Ex.Code = 1004;
                    throw Ex;
                }
                // Both null and empty count as missing. The same pair of tests is used for each
                // required text field below.
                if (TimeEntry.EmployeeID == "" || TimeEntry.EmployeeID == null)
                {
                    BQSDKException Ex = new BQSDKException("EmployeeID is a required field");
                    Ex.Code = 1011;
                    throw Ex;
                }
                
                if (TimeEntry.ProjectID == "" || TimeEntry.ProjectID == null)
                {
                    BQSDKException Ex = new BQSDKException("Project ID is required field");
                    Ex.Code = 1011;
                    throw Ex;
                }

                if (TimeEntry.ActivityID == "" || TimeEntry.ActivityID == null)
                {
                    BQSDKException Ex = new BQSDKException("ActivityID is required field");
                    Ex.Code = 1011;
                    throw Ex;
                }
                if (TimeEntry.TEDescription == "" || TimeEntry.TEDescription == null)
                {
                    BQSDKException Ex = new BQSDKException("Description is required field");
                    Ex.Code = 1011;
                    throw Ex;
                }
                if (TimeEntry.ProjectName == "" || TimeEntry.ProjectName == null)
                {
                    BQSDKException Ex = new BQSDKException("ProjectName is required field");
                    Ex.Code = 1011;
                    throw Ex;
                }
                // The referenced project, employee and activity rows must already exist, since the
                // insert later reads ProjectName and isSub from them.
                if (GlobalVars.IDExists("Project", "ProjectID", TimeEntry.ProjectID) == 0)
                {
                    BQSDKException Ex = new BQSDKException("ProjectID does not exist, please transfer its details first.");
                    Ex.Code = 1011;
                    throw Ex;
                }
                if (GlobalVars.IDExists("Employee", "EmployeeID", TimeEntry.EmployeeID) == 0)
                {
                    BQSDKException Ex = new BQSDKException("EmployeeID or VendorID does not exist, please transfer its details first.");
                    Ex.Code = 1011;
                    throw Ex;
                }
                if (GlobalVars.IDExists("Activity", "ActivityID", TimeEntry.ActivityID) == 0)
                {
                    BQSDKException Ex = new BQSDKException("ActivityID does not exist, please transfer its details first.");
                    Ex.Code = 1011;
                    throw Ex;
                }
                // An account ID is checked only when the caller marked it dirty. An ID not found
                // in AccountList is cleared to an empty string instead of raising an error, so the
                // insert still goes ahead.
                if (Convert.ToDouble(GlobalVars.Version) >= 13)
                {
                    if (TimeEntry.IsDirty(TimeEntryDataTable.IsDirtyenum.incomeAccountID))
                    {
                        if (GlobalVars.IDExists("AccountList", "AccountID", TimeEntry.IncomeAccountID.ToString()) > 0)
                        {
                            // good!
                        }
                        else
                        {
                            // It doesn't exist. Just leave null.
                            TimeEntry.IncomeAccountID = "";
                        }
                    }
                }

                // Same cleanup for the expense account, applied independently of the income
                // account.
                if (Convert.ToDouble(GlobalVars.Version) >= 13)
                {
                    if (TimeEntry.IsDirty(TimeEntryDataTable.IsDirtyenum.expenseAccountID))
                    {
                        if (GlobalVars.IDExists("AccountList", "AccountID", TimeEntry.ExpenseAccountID.ToString()) > 0)
                        {
                            // good!
                        }
                        else
                        {
                            // It doesn't exist. Just leave null.
                            TimeEntry.ExpenseAccountID = "";
                        }
                    }
                }
                // -1 marks a time that was not supplied. The insert below then writes an empty
                // numeric value for that column.
                int intStartTime = 0;
                int intStopTime = 0;
                double dblAHours = 0;

                if (TimeEntry.StartTime != null && TimeEntry.StartTime != "")
                {
                    intStartTime = GlobalVars.convertTimeStringToInt(TimeEntry.StartTime);
                }
                else
                    intStartTime = -1;
                if (TimeEntry.StopTime != null && TimeEntry.StopTime != "")
                {
                    intStopTime = GlobalVars.convertTimeStringToInt(TimeEntry.StopTime);
                }
                else
                    intStopTime = -1;
                // Stop before start is rejected only when a stop time exists. For example, a
                // converted start of 540 and stop of 480 throws 1011, while a missing stop (-1)
                // never does.
                if (intStopTime > -1 && intStopTime < intStartTime)
                {
                    BQSDKException Ex = new BQSDKException("Stop Time should be greater than Start Time");
                    Ex.Code = 1011;
                    throw Ex;
                }
                // Hours are derived only when the caller left them at 0 and both times are
                // present; stop must be above 0. For example, start 540 and stop 630 give (630 -
                // 540) / 60.0 = 1.5.
                if (TimeEntry.Hours == 0)
                {
                    if (intStartTime >= 0 && intStopTime > 0)
                    {
                        // Dividing by 60.0 rather than 60 keeps the fractional part that integer
                        // division would drop.
                        dblAHours = (intStopTime - intStartTime) / 60.0;
                        TimeEntry.Hours = dblAHours;
                    }
                }

                // An entry with neither hours nor a usable start and stop pair is refused with
                // 1011.
                if (TimeEntry.Hours == 0)
                {
                    BQSDKException Ex = new BQSDKException("A Hours not assigned");
                    Ex.Code = 1011;
                    throw Ex;
                }
                // TEHours defaults to Hours, so a caller that sets only Hours, or only start and
                // stop times, still gets both columns filled.
                if (TimeEntry.TEHours == 0)
                {
                    TimeEntry.TEHours = TimeEntry.Hours;
                }
                if (TimeEntry.TEHours == 0)
                {
                    BQSDKException Ex = new BQSDKException("Time Entry Hours not assigned");
                    Ex.Code = 1011;
                    throw Ex;
                }
                try
                {
                    // A fresh GUID is always assigned, replacing any TEID the caller set. It is
                    // stored on the passed object, so the caller can read the new key after the
                    // call.
                    TimeEntry.TEID = Guid.NewGuid();
// The column list and the value list below must stay in the same order. The version-gated columns
// are appended last, in the same 10, 12, 13 order in both lists.
String strSQL ="Insert INTO TimeEntry ( TEID,ActivityID,ApprovalStatus,ApprovedBy,EmployeeID,ProjectID,ProjectName,TEBill";
strSQL+=",TEBillRate,TEBillStatus,TECostRate,TEDate,TEDescription,TEMemo";
 strSQL+= ",TEPosted, isSub ,LastUpdated,ShowMemoOnInvoice,StartTime,StopTime,aHours,TEHours";


// CreatedOn exists only from version 10 on. Its value is appended after TEHours under the same
// test.
if (Convert.ToDouble(GlobalVars.Version) >= 10)
{
    strSQL += ",CreatedOn";
}
if (Convert.ToDouble(GlobalVars.Version) >= 12)
{
    strSQL += ",Classification";
}
if (Convert.ToDouble(GlobalVars.Version) >= 13)
{
    strSQL += ",IncomeAccountID,ExpenseAccountID";
}
 strSQL+=") values ( ";
                  // Each value passes through gf_AppendSQLInsertString with a type hint (guid,
                  // number, Date, or empty for text) and the provider name, and a comma is added
                  // between consecutive values.
                  strSQL+= GlobalVars.gf_AppendSQLInsertString(TimeEntry.TEID.ToString(), "guid", GlobalVars.gs_DataProvider);
                  strSQL+=",";
                strSQL+= GlobalVars.gf_AppendSQLInsertString(TimeEntry.ActivityID, "", GlobalVars.gs_DataProvider);
                strSQL+=",";
                // GetHashCode of an int-based enum yields its numeric value, so the approval
                // status is stored as its number.
                strSQL+= GlobalVars.gf_AppendSQLInsertString(TimeEntry.ApprovalStatus.GetHashCode().ToString(), "NUMBER", GlobalVars.gs_DataProvider);
                strSQL+=",";
                strSQL+= GlobalVars.gf_AppendSQLInsertString(TimeEntry.ApprovedBy, "", GlobalVars.gs_DataProvider);
                strSQL+=",";
                strSQL+= GlobalVars.gf_AppendSQLInsertString(TimeEntry.EmployeeID, "", GlobalVars.gs_DataProvider);
                strSQL+=",";
                strSQL+= GlobalVars.gf_AppendSQLInsertString(TimeEntry.ProjectID, "", GlobalVars.gs_DataProvider);
                strSQL+=",";
                // ProjectName is written from the Project table row for this ProjectID, not from
                // TimeEntry.ProjectName, which only has to be non-empty to pass validation. The
                // project's existence was confirmed above.
                string strSQL1 = "Select ProjectName from Project where ProjectID =" + GlobalVars.gf_AppendSQLInsertString(TimeEntry.ProjectID, "", GlobalVars.gs_DataProvider) + ";";
                    object TRetVal = GlobalVars.gf_ExecuteQueryScalar(strSQL1);
                    strSQL += GlobalVars.gf_AppendSQLInsertString(TRetVal.ToString(), "", GlobalVars.gs_DataProvider);
                strSQL+=",";
                strSQL+= GlobalVars.gf_AppendSQLInsertString(TimeEntry.TEBill.ToString(), "number", GlobalVars.gs_DataProvider);
                strSQL += ",";


                // When the bill rate is null or renders as empty, the employee's EmpBillRate is
                // read and stored back on the entry before it is written.
                if (TimeEntry.TEBillRate == null || TimeEntry.TEBillRate.ToString() == "")
                {
                    string strSQL2, CostRetVal;
                    strSQL2 = "SELECT EmpBillRate From Employee WHere EmployeeID = " + GlobalVars.gf_AppendSQLInsertString(TimeEntry.EmployeeID, "", GlobalVars.gs_DataProvider) + ";";
                    CostRetVal = GlobalVars.gf_ExecuteQueryScalar(strSQL2);
                    TimeEntry.TEBillRate = Convert.ToDouble(CostRetVal);
                }

                // Whatever bill rate is in place after the fallback is written, so the inserted
                // row and the caller's object agree.
                strSQL += GlobalVars.gf_AppendSQLInsertString(TimeEntry.TEBillRate.ToString(), "number", GlobalVars.gs_DataProvider);
                strSQL += ",";
               
                
                
                // The enum's name (N, P or L) is stored as text, matching the strings
                // GetTimeEntryBySQL maps back.
                strSQL+= GlobalVars.gf_AppendSQLInsertString(TimeEntry.TEBillStatus.ToString(), "", GlobalVars.gs_DataProvider);

                strSQL+=",";
                
                // The cost-rate fallback multiplies the employee's cost rate by their overhead
                // factor. For example, 40 with a factor of 1.5 stores 60.
                if (TimeEntry.TECostRate == null || TimeEntry.TECostRate.ToString() == "")
                {
                    string strSQL2, CostRetVal;
                    strSQL2 = "SELECT EmpCostRate * OverheadFactor as TECostRate From Employee WHere EmployeeID = " + GlobalVars.gf_AppendSQLInsertString(TimeEntry.EmployeeID, "", GlobalVars.gs_DataProvider) + ";";
                    CostRetVal = GlobalVars.gf_ExecuteQueryScalar(strSQL2);
                    TimeEntry.TECostRate = Convert.ToDouble(CostRetVal);
                }

               strSQL+= GlobalVars.gf_AppendSQLInsertString(TimeEntry.TECostRate.ToString(), "number", GlobalVars.gs_DataProvider);
                strSQL+=",";
                

                  // TEDate is turned into a string and reformatted by MakeUSDATE before the
                  // provider-specific date formatting is applied.
                  strSQL+= GlobalVars.gf_AppendSQLInsertString(GlobalVars.MakeUSDATE(TimeEntry.TEDate.ToString()), "Date", GlobalVars.gs_DataProvider);
                strSQL+=",";

                /*Get the default by using activity name */
                if (TimeEntry.TEDescription == null || TimeEntry.TEDescription == "")
                {
                    // Reads the activity's description as the default text for an entry that has
                    // no description of its own.
                    string strSQL5 = "Select ActivityDescription from Activity where ActivityID =" + GlobalVars.gf_AppendSQLInsertString(TimeEntry.ActivityID, "", GlobalVars.gs_DataProvider) + ";";
                    object Ret = GlobalVars.gf_ExecuteQueryScalar(strSQL5);
                    TimeEntry.TEDescription = Ret.ToString();
                }
                    strSQL += GlobalVars.gf_AppendSQLInsertString(TimeEntry.TEDescription, "", GlobalVars.gs_DataProvider);

                strSQL+=",";
                strSQL+= GlobalVars.gf_AppendSQLInsertString(TimeEntry.TEMemo, "", GlobalVars.gs_DataProvider);
                strSQL+=",";
                strSQL+= GlobalVars.gf_AppendSQLInsertString(TimeEntry.TEPosted.ToString(), "number", GlobalVars.gs_DataProvider);
                strSQL+=",";
                //issub from Employee
                string strSQL4 = "Select issub from Employee where EmployeeID =" + GlobalVars.gf_AppendSQLInsertString(TimeEntry.EmployeeID, "", GlobalVars.gs_DataProvider) + ";";
                    // isSub is copied from the employee row at insert time rather than taken from
                    // the caller's object.
                    object RetVal = GlobalVars.gf_ExecuteQueryScalar(strSQL4);
                strSQL+= GlobalVars.gf_AppendSQLInsertString(RetVal.ToString(), "number", GlobalVars.gs_DataProvider);
               
                strSQL+=",";
                // LastUpdated is stamped with the current UTC time, which is the value
                // gf_CheckLastUpdate later compares against.
                strSQL+= GlobalVars.gf_AppendSQLInsertString(GlobalVars.MakeUSDATE(DateTime.UtcNow), "Date", GlobalVars.gs_DataProvider);
                strSQL+=",";
                strSQL+= GlobalVars.gf_AppendSQLInsertString(TimeEntry.ShowMemoOnInvoice.ToString(), "number", GlobalVars.gs_DataProvider);
                // A start time marked -1 is written as an empty value with a numeric type hint,
                // leaving the column without a number.
                if (intStartTime > -1)
                {
                    strSQL += ",";
                    strSQL += GlobalVars.gf_AppendSQLInsertString(intStartTime.ToString(), "number", GlobalVars.gs_DataProvider);
                }
                else
                {
                    strSQL += ",";
                    strSQL += GlobalVars.gf_AppendSQLInsertString("", "number", GlobalVars.gs_DataProvider);
                }
                if (intStopTime > -1)
                {
                    strSQL += ",";
                    strSQL += GlobalVars.gf_AppendSQLInsertString(intStopTime.ToString(), "number", GlobalVars.gs_DataProvider);
                }
                else
                {
                    strSQL += ",";
                    strSQL += GlobalVars.gf_AppendSQLInsertString("", "number", GlobalVars.gs_DataProvider);
                }
                strSQL += ",";
                // Hours and TEHours are rounded to the configured increment just before they are
                // written, and the rounded values are stored back on the caller's object.
                TimeEntry.Hours = ff_RedoHours(TimeEntry.Hours);
                strSQL+= GlobalVars.gf_AppendSQLInsertString(TimeEntry.Hours.ToString(), "Number", GlobalVars.gs_DataProvider);
                strSQL += ",";
                TimeEntry.TEHours = ff_RedoHours(TimeEntry.TEHours);
                strSQL += GlobalVars.gf_AppendSQLInsertString(TimeEntry.TEHours.ToString(), "number", GlobalVars.gs_DataProvider);

// CreatedOn takes its own UtcNow reading, so it can differ from LastUpdated by the ticks elapsed
// between the two calls.
if (Convert.ToDouble(GlobalVars.Version)>=10)
{
    strSQL+=",";
    strSQL+= GlobalVars.gf_AppendSQLInsertString(GlobalVars.MakeUSDATE(DateTime.UtcNow), "Date", GlobalVars.gs_DataProvider); // CreatedOn
}
if (Convert.ToDouble(GlobalVars.Version)>=12)
{
    strSQL+=",";
    strSQL+= GlobalVars.gf_AppendSQLInsertString(TimeEntry.Classification, "", GlobalVars.gs_DataProvider);
}
if (Convert.ToDouble(GlobalVars.Version)>=13)
{
    strSQL+=",";
    strSQL+= GlobalVars.gf_AppendSQLInsertString(TimeEntry.IncomeAccountID, "", GlobalVars.gs_DataProvider);
    strSQL+=",";
    strSQL+= GlobalVars.gf_AppendSQLInsertString(TimeEntry.ExpenseAccountID, "", GlobalVars.gs_DataProvider);
}
// Closes the VALUES list after the last version-gated value, matching the column list opened
// above.
strSQL+=")";
int returnvalue;
// The count returned by ExecuteNonQuery is passed straight back to the caller.
returnvalue = GlobalVars.ExecuteNonQuery(strSQL);
return returnvalue;
                }
                catch (Exception Ex)
                {

                    throw Ex;
                }
        }
        /// <summary>
        /// Rounds a positive hours value up to the next multiple of fdbl_TimeIncr, working in whole
        /// hundredths. For example, with an increment of 0.25, 2.3 becomes 2.5 and 2.5 stays 2.5.
        /// The unrounded input is kept in flv_AHours.
        /// </summary>
        private double ff_RedoHours(double hours)
        {
            double returnhours;
            double fraction;
            double hundredths;
            int increments;
            double incrhundredths;
            double thishours = hours;
            /* fdbl_TImeIncr: Value is BillQuick! SETTINGS MANAGER >> CONTROL >> Set Hours Saved Increments  fp_Settings( "FRMTIMECARD", "TIMEINCR" ) */
            fp_TimeIncr();

            // 0 = None 
            if (fdbl_TimeIncr == 0)
            {
                // With no increment the value passes through here, though the final two-decimal
                // round below still applies.
                returnhours = hours;
            }

            // .01 to .016 which is really true .01 + .005 .
            else if (fdbl_TimeIncr <= 0.017)
            {
                // Increments of 0.017 or less are treated as hundredths, so the value is just
                // rounded to two decimals, for example 1.236 to 1.24. Math.Round uses to-even
                // rounding at exact midpoints.
                returnhours = Math.Round(hours, 2);
            }
            else
            {
                // The whole hours are kept aside and only the fractional part is snapped. The
                // fraction is first rounded to hundredths, so 2.004 becomes 2.00 and is never
                // pushed up a step.
                returnhours = Math.Truncate(hours);
                fraction = hours - Math.Truncate(hours);
                fraction = Math.Round(fraction, 2);
                // Increment and fraction are both expressed in hundredths. For 2.3 with 0.25 that
                // gives incrhundredths 25 and hundredths 30.
                incrhundredths = 100 * fdbl_TimeIncr;
                hundredths = Math.Round(100 * fraction);
                // Counts whole increments in the fraction: Truncate(30 / 25) = 1.
                increments = Convert.ToInt16(Math.Truncate(hundredths / incrhundredths));
                // The leftover hundredths: 30 % 25 = 5. Any nonzero leftover means the fraction
                // falls between two steps.
                hundredths = Convert.ToUInt16(hundredths % incrhundredths);
                /* Check for even match */
                if (hundredths == 0)
                {
                    // Its a perfect match
                    fraction = increments * fdbl_TimeIncr;
                }
                else
                {
                    // A partial step is rounded up: (1 + 1) * 0.25 = 0.5, so 2.3 becomes 2 + 0.5 =
                    // 2.5.
                    fraction = (increments + 1) * fdbl_TimeIncr;
                }
                // Adds the snapped fraction back onto the whole hours kept aside earlier.
                returnhours = returnhours + fraction;
            }
            // Records the value as it came in, before any rounding.
            flv_AHours = thishours;

            // The final round removes floating-point residue from the increment arithmetic, for
            // example 3 * 0.1 = 0.30000000000000004 becoming 0.3.
            returnhours = Math.Round(returnhours, 2);
            return returnhours;
        }

        /// <summary>
        /// Reloads the timecard settings into the private fields on each call, so a setting changed
        /// in the table takes effect on the next ff_RedoHours call.
        /// </summary>
        private void fp_TimeIncr()
        {
            string tedatelimit;
            // Setting keys are built by gf_GetSettings as FRMTIMECARD plus an underscore plus the
            // key, for example FRMTIMECARD_TIMEINCR.
            double timeincr = gf_GetSettings("FRMTIMECARD", "TIMEINCR");
            double is_only_b_hours = gf_GetSettings("FRMTIMECARD", "B_HOURS_ONLY");
            // Any nonzero stored value counts as on; only exactly 0 sets the flag to false.
            if (is_only_b_hours == 0)
            {
                flv_IsOnlyBHours = false;
            }
            else
            {
                flv_IsOnlyBHours = true;
            }
            if (!(timeincr == 0))
            {
                fdbl_TimeIncr = timeincr;
            }
            else
            {
                fdbl_TimeIncr = 0;
            }
            // The numeric setting is converted back to a string here and then parsed as a 16-bit
            // integer.
            tedatelimit = Convert.ToString(gf_GetSettings("FRMTIMECARD", "TEDATELIMIT"));
            if (tedatelimit != "")
            {
                fi_TEDateLimit = Convert.ToInt16(tedatelimit);
            }
            else
            {
                fi_TEDateLimit = 365;
            }
        }

        /// <summary>
        /// Looks up one row of BQSTable by parameter name and converts its ParamValue to a double.
        /// A key of BQDBPASSWORD, or an empty AppName, is looked up by the bare key name.
        /// </summary>
        private double gf_GetSettings(string AppName, string KeyName)
        {
            string strSQL;
            double returnvalue;
            object val;
            // The non-short-circuit | evaluates both comparisons; since neither has side effects,
            // the outcome matches ||.
            if (KeyName == "BQDBPASSWORD" | AppName == "")
            {
                strSQL = "SELECT ParamValue FROM BQSTable WHERE ParamName = '" + KeyName + "';";
            }
            else
            {
                strSQL = "SELECT ParamValue FROM BQSTable WHERE ParamName = '" + AppName + "_" + KeyName + "';";
            }
            // The scalar is the first value of the result, or whatever gf_ExecuteQueryScalar
            // returns when the name has no row.
            val = GlobalVars.gf_ExecuteQueryScalar(strSQL);
            if (val == (object)"")
            {
                val = 0;
            }
            returnvalue = Convert.ToDouble(val);
            return returnvalue;
        }

        ///-------------------------------------------
        /// <summary>
        /// Updates the timeentry details used for both internal and external 
        /// </summary>
        /// <param name="TimeEntry">
        /// TimeEntryStruncture holds Time Entry details
        /// Please make sure that all the Mandatory fields are filled
        /// All primary keys should be given
        /// </param>
        /// <returns>Returns -1 if the record is not updated / 1 if success</returns>
        ///--------------------------------------------

        public int UpdateTimeEntry(TimeEntryDataTable TimeEntry, DateTime LastUpdated)
        {
                // Checks run in a fixed order: connection (1004), existence of the TEID (1012),
                // concurrency (1015), billed status (1011), then dirty required fields, account
                // cleanup and times.
                if (!GlobalVars.gb_AllowConnect)
                {
                    BQSDKException Ex = new BQSDKException("Connection not established");
                    Ex.Code = 1004;
                    throw Ex;
                }
                if (TimeEntry.TEID.ToString() == "" || TimeEntry.TEID.ToString() == null)
                {
                    BQSDKException Ex = new BQSDKException("TEID is a required field");
                    Ex.Code = 1011;
                    throw Ex;
                }
                
                // The row must already exist. A count of 0 or less raises 1012 and names the
                // missing TEID in the message.
                if (GlobalVars.IDExists("TimeEntry", "TEID", TimeEntry.TEID.ToString()) <= 0)
                {
                    BQSDKException Ex = new BQSDKException("TEID " + TimeEntry.TEID.ToString() + " does not exist. Please provide a valid TEID");
                    Ex.Code = 1012;
                    throw Ex;
                }
                // gf_CheckLastUpdate compares the caller's LastUpdated with the stored row. A
                // mismatch means someone else changed the row since it was read, and the update is
                // refused with 1015.
                if (!GlobalVars.gf_CheckLastUpdate("TimeEntry", TimeEntry.TEID.ToString(), LastUpdated))
                {
                    BQSDKException Ex = new BQSDKException("The data for the TEID (" + TimeEntry.TEID.ToString() + ") has been modified since the last time the data was retrieved by you.");
                    Ex.Code = 1015;
                    throw Ex;
                }
                // The stored status is read fresh from the table, not taken from the passed
                // object. Only P blocks the update; N and L may still be changed.
                if (checkBillStatus(TimeEntry.TEID.ToString()).Equals("P"))
                {
                    BQSDKException Ex = new BQSDKException("A billed time entry cannot be updated.");
                    Ex.Code = 1011;
                    throw Ex;
                }
                
               
                // Required-field checks apply only to dirty fields, so a blank value the caller
                // never touched does not block an update of other columns.
                if (TimeEntry.IsDirty(TimeEntryDataTable.IsDirtyenum.employeeID) && (TimeEntry.EmployeeID == "" || TimeEntry.EmployeeID == null))
                {
                    BQSDKException Ex = new BQSDKException("EmployeeID is a required field");
                    Ex.Code = 1011;
                    throw Ex;
                }
               
                if (TimeEntry.IsDirty(TimeEntryDataTable.IsDirtyenum.projectID) && (TimeEntry.ProjectID == "" || TimeEntry.ProjectID == null))
                {
                    BQSDKException Ex = new BQSDKException("Project ID is required field");
                    Ex.Code = 1011;
                    throw Ex;
                }
               
                if (TimeEntry.IsDirty(TimeEntryDataTable.IsDirtyenum.activityID) && (TimeEntry.ActivityID == "" || TimeEntry.ActivityID == null))
                {
                    BQSDKException Ex = new BQSDKException("ActivityID is required field");
                    Ex.Code = 1011;
                    throw Ex;
                }
               
                if (TimeEntry.IsDirty(TimeEntryDataTable.IsDirtyenum.tEDescription) && (TimeEntry.TEDescription == "" || TimeEntry.TEDescription == null))
                {
                    BQSDKException Ex = new BQSDKException("Description is required field");
                    Ex.Code = 1011;
                    throw Ex;
                }
               
                if (TimeEntry.IsDirty(TimeEntryDataTable.IsDirtyenum.projectName) && (TimeEntry.ProjectName == "" || TimeEntry.ProjectName == null))
                {
                    BQSDKException Ex = new BQSDKException("ProjectName is required field");
                    Ex.Code = 1011;
                    throw Ex;
                }

                // As in AddTimeEntry, a dirty account ID not found in AccountList is cleared to an
                // empty string rather than rejected.
                if (Convert.ToDouble(GlobalVars.Version) >= 13)
                {
                    if (TimeEntry.IsDirty(TimeEntryDataTable.IsDirtyenum.incomeAccountID))
                    {
                        if (GlobalVars.IDExists("AccountList", "AccountID", TimeEntry.IncomeAccountID.ToString()) > 0)
                        {
                            // good!
                        }
                        else
                        {
                            // It doesn't exist. Just leave null.
                            TimeEntry.IncomeAccountID = "";
                        }
                    }
                }

                if (Convert.ToDouble(GlobalVars.Version) >= 13)
                {
                    if (TimeEntry.IsDirty(TimeEntryDataTable.IsDirtyenum.expenseAccountID))
                    {
                        if (GlobalVars.IDExists("AccountList", "AccountID", TimeEntry.ExpenseAccountID.ToString()) > 0)
                        {
                            // good!
                        }
                        else
                        {
                            // It doesn't exist. Just leave null.
                            TimeEntry.ExpenseAccountID = "";
                        }
                    }
                }

                // Times stay 0 unless either one is dirty, so an update that leaves both alone
                // passes the stop-before-start check with 0 and 0.
                int intStartTime = 0;
                int intStopTime = 0;
                // When either time is dirty, both are converted, so a changed start is still
                // checked against the unchanged stop held on the object.
                if (TimeEntry.IsDirty(TimeEntryDataTable.IsDirtyenum.startTime) || TimeEntry.IsDirty(TimeEntryDataTable.IsDirtyenum.stopTime))
                {
                    if (TimeEntry.StartTime != null && TimeEntry.StartTime != string.Empty)
                    {
                        intStartTime = GlobalVars.convertTimeStringToInt(TimeEntry.StartTime);
                    }
                    else
                        intStartTime = -1;

                    if (TimeEntry.StopTime != null && TimeEntry.StopTime != string.Empty)
                    {
                        intStopTime = GlobalVars.convertTimeStringToInt(TimeEntry.StopTime);
                    }
                    else
                        intStopTime = -1;
                }
                // A stop time of -1, meaning none, skips the check. For example, dirty start 600
                // with an existing stop of 570 throws 1011.
                if (intStopTime > -1 && intStopTime < intStartTime)
                {
                    BQSDKException Ex = new BQSDKException("Stop Time should be greater than Start Time");
                    Ex.Code = 1011;
                    throw Ex;
                }
                try
                {

                    // Each dirty field adds a comma followed by a column assignment, and the
                    // leading comma is removed once the clause is built. For example, with only
                    // TEMemo dirty the clause becomes TEMemo, isSub and LastUpdated, followed by
                    // the WHERE.
                    string strSET = "";


                    // TEID is the only fragment written without a leading comma, because when
                    // dirty it is always first.
                    if (TimeEntry.IsDirty(TimeEntryDataTable.IsDirtyenum.teID))
                        strSET += GlobalVars.gf_AppendSQLUpdateString("TEID", TimeEntry.TEID.ToString(), "guid", GlobalVars.gs_DataProvider);
                    
                    if (TimeEntry.IsDirty(TimeEntryDataTable.IsDirtyenum.employeeID))
                    strSET += "," + GlobalVars.gf_AppendSQLUpdateString("EmployeeID", TimeEntry.EmployeeID, "", GlobalVars.gs_DataProvider);
                    
                    if (TimeEntry.IsDirty(TimeEntryDataTable.IsDirtyenum.projectID))
                    strSET += "," + GlobalVars.gf_AppendSQLUpdateString("ProjectID", TimeEntry.ProjectID, "", GlobalVars.gs_DataProvider);
                    
                    if (TimeEntry.IsDirty(TimeEntryDataTable.IsDirtyenum.projectName))
                    strSET += "," + GlobalVars.gf_AppendSQLUpdateString("ProjectName", TimeEntry.ProjectName, "", GlobalVars.gs_DataProvider);
                    
                    if (TimeEntry.IsDirty(TimeEntryDataTable.IsDirtyenum.activityID))
                    strSET += "," + GlobalVars.gf_AppendSQLUpdateString("ActivityID", TimeEntry.ActivityID, "", GlobalVars.gs_DataProvider);
                    
                    // TEHours is rounded to the configured increment only when dirty, and the
                    // rounded value is written back to the object.
                    if (TimeEntry.IsDirty(TimeEntryDataTable.IsDirtyenum.tEHours))
                    {
                        TimeEntry.TEHours = ff_RedoHours(TimeEntry.TEHours);
                        strSET += "," + GlobalVars.gf_AppendSQLUpdateString("TEHours", TimeEntry.TEHours.ToString(), "number", GlobalVars.gs_DataProvider);
                    }
                    if (TimeEntry.IsDirty(TimeEntryDataTable.IsDirtyenum.tEDescription))
                        strSET += "," + GlobalVars.gf_AppendSQLUpdateString("TEDescription", TimeEntry.TEDescription, "", GlobalVars.gs_DataProvider);
                    // Dates go through ToString and MakeUSDATE before the provider-specific date
                    // formatting, as in the insert.
                    if (TimeEntry.IsDirty(TimeEntryDataTable.IsDirtyenum.tEDate))
                        strSET += "," + GlobalVars.gf_AppendSQLUpdateString("TEDate", GlobalVars.MakeUSDATE(TimeEntry.TEDate.ToString()), "Date", GlobalVars.gs_DataProvider);
                    if (TimeEntry.IsDirty(TimeEntryDataTable.IsDirtyenum.tEBill))
                        strSET += "," + GlobalVars.gf_AppendSQLUpdateString("TEBill", TimeEntry.TEBill.ToString(), "number", GlobalVars.gs_DataProvider);
                    if (TimeEntry.IsDirty(TimeEntryDataTable.IsDirtyenum.tEBillRate))
                        strSET += "," + GlobalVars.gf_AppendSQLUpdateString("TEBillRate", TimeEntry.TEBillRate.ToString(), "number", GlobalVars.gs_DataProvider);

                    if (TimeEntry.IsDirty(TimeEntryDataTable.IsDirtyenum.tEBillStatus))
                        strSET += "," + GlobalVars.gf_AppendSQLUpdateString("TEBillStatus", TimeEntry.TEBillStatus.ToString(), "", GlobalVars.gs_DataProvider);
                    if (TimeEntry.IsDirty(TimeEntryDataTable.IsDirtyenum.tEMemo))
                        strSET += "," + GlobalVars.gf_AppendSQLUpdateString("TEMemo", TimeEntry.TEMemo, "", GlobalVars.gs_DataProvider);
                    if (TimeEntry.IsDirty(TimeEntryDataTable.IsDirtyenum.tECostRate))
                        strSET += "," + GlobalVars.gf_AppendSQLUpdateString("TECostRate", TimeEntry.TECostRate.ToString(), "Number", GlobalVars.gs_DataProvider);
                    if (TimeEntry.IsDirty(TimeEntryDataTable.IsDirtyenum.tEPosted))
                        strSET += "," + GlobalVars.gf_AppendSQLUpdateString("TEPosted", TimeEntry.TEPosted.ToString(), "number", GlobalVars.gs_DataProvider);
                    // The Hours property maps to the aHours column and is rounded the same way as
                    // TEHours.
                    if (TimeEntry.IsDirty(TimeEntryDataTable.IsDirtyenum.aHours))
                    {
                        TimeEntry.Hours = ff_RedoHours(TimeEntry.Hours);
                        strSET += "," + GlobalVars.gf_AppendSQLUpdateString("aHours", TimeEntry.Hours.ToString(), "number", GlobalVars.gs_DataProvider);
                    }

                    // isSub is refreshed from the Employee table on every update, dirty or not,
                    // using the EmployeeID currently on the object.
                    string SQL = "Select issub from Employee where EmployeeID=" + GlobalVars.gf_AppendSQLInsertString(TimeEntry.EmployeeID, "", GlobalVars.gs_DataProvider);
                    string RetVal = GlobalVars.gf_ExecuteQueryScalar(SQL);
                    strSET += "," + GlobalVars.gf_AppendSQLUpdateString("isSub", RetVal, "number", GlobalVars.gs_DataProvider);

                    if (TimeEntry.IsDirty(TimeEntryDataTable.IsDirtyenum.approvedBy))
                        strSET += "," + GlobalVars.gf_AppendSQLUpdateString("ApprovedBy", TimeEntry.ApprovedBy, "", GlobalVars.gs_DataProvider);
                    // Stored as the enum's numeric value, as in the insert.
                    if (TimeEntry.IsDirty(TimeEntryDataTable.IsDirtyenum.approvalStatus))
                        strSET += "," + GlobalVars.gf_AppendSQLUpdateString("ApprovalStatus", TimeEntry.ApprovalStatus.GetHashCode().ToString(), "number", GlobalVars.gs_DataProvider);
                    //This gets placed regardless of whether dirty or not because it is used for security checking when updating the time entry.
                    strSET += "," + GlobalVars.gf_AppendSQLUpdateString("LastUpdated", GlobalVars.MakeUSDATE(DateTime.UtcNow.ToString()), "date", GlobalVars.gs_DataProvider);


                    if (TimeEntry.IsDirty(TimeEntryDataTable.IsDirtyenum.showMemoOnInvoice))
                        strSET += "," + GlobalVars.gf_AppendSQLUpdateString("ShowMemoOnInvoice", TimeEntry.ShowMemoOnInvoice.ToString(), "number", GlobalVars.gs_DataProvider);
                    // A dirty start time marked -1 is written as an empty numeric value, leaving
                    // the column without a number.
                    if (TimeEntry.IsDirty(TimeEntryDataTable.IsDirtyenum.startTime))
                    {
                        if (intStartTime > -1)
                            strSET += "," + GlobalVars.gf_AppendSQLUpdateString("StartTime", intStartTime.ToString(), "number", GlobalVars.gs_DataProvider);
                        else
                            strSET += "," + GlobalVars.gf_AppendSQLUpdateString("StartTime", "", "number", GlobalVars.gs_DataProvider);
                    }
                    if (TimeEntry.IsDirty(TimeEntryDataTable.IsDirtyenum.stopTime))
                    {
                        if (intStopTime > -1)
                            strSET += "," + GlobalVars.gf_AppendSQLUpdateString("StopTime", intStopTime.ToString(), "number", GlobalVars.gs_DataProvider);
                        else
                            strSET += "," + GlobalVars.gf_AppendSQLUpdateString("StopTime", "", "number", GlobalVars.gs_DataProvider);
                    }
                    // The gated columns are written only when dirty and when the version supports
                    // them; below 12 or 13 the dirty flags for those fields are ignored.
                    if (Convert.ToDouble(GlobalVars.Version) >= 12)
                    {
                        if (TimeEntry.IsDirty(TimeEntryDataTable.IsDirtyenum.classification))
                            strSET += "," + GlobalVars.gf_AppendSQLUpdateString("Classification", TimeEntry.Classification, "", GlobalVars.gs_DataProvider);
                    }
                    if (Convert.ToDouble(GlobalVars.Version) >= 13)
                    {
                        if (TimeEntry.IsDirty(TimeEntryDataTable.IsDirtyenum.incomeAccountID))
                            strSET += "," + GlobalVars.gf_AppendSQLUpdateString("IncomeAccountID", TimeEntry.IncomeAccountID, "", GlobalVars.gs_DataProvider);
                        if (TimeEntry.IsDirty(TimeEntryDataTable.IsDirtyenum.expenseAccountID))
                            strSET += "," + GlobalVars.gf_AppendSQLUpdateString("ExpenseAccountID", TimeEntry.ExpenseAccountID, "", GlobalVars.gs_DataProvider);
                    }
                    // The WHERE clause is appended before the comma strip, which only ever looks
                    // at the start of the string.
                    strSET += " WHERE TEID=" + GlobalVars.gf_AppendSQLInsertString(TimeEntry.TEID.ToString(), "Guid", GlobalVars.gs_DataProvider);

                    // Removes the comma in front of the first fragment. For example,
                    // ",EmployeeID=..." becomes "EmployeeID=...".
                    if (strSET.StartsWith(",")) strSET = strSET.Substring(1);

                    string strSQL = "UPDATE TimeEntry SET " + strSET;
                    int returnvalue = GlobalVars.ExecuteNonQuery(strSQL);
                    // Dirty flags are cleared only after the statement ran without an exception,
                    // so a failed update keeps them for a retry.
                    TimeEntry.IsDirtyReset();
                    return returnvalue;
                }
                catch
                {
                    // Any exception inside the try, including those from rounding, the isSub
                    // lookup or the statement, is replaced by code 1010 carrying
                    // GlobalVars.gs_ErrMessage.
                    BQSDKException Ex = new BQSDKException(GlobalVars.gs_ErrMessage);
                    Ex.Code = 1010;
                    throw Ex;
                }
          
        }

        /// <summary>
        /// Returns the stored TEBillStatus text for one TEID. UpdateTimeEntry compares it with P.
        /// </summary>
        private string checkBillStatus(string TEID)
        {
            string SQL = "SELECT TEBillStatus FROM TimeEntry WHERE TEID = " + GlobalVars.gf_AppendSQLInsertString(TEID,"GUID",GlobalVars.gs_DataProvider) + ";";
            string returnvalue = GlobalVars.gf_ExecuteQueryScalar(SQL);
            return returnvalue;
        }

        ///-------------------------------------------
        /// <summary>
        /// Deletes a Timeentry detail
        /// </summary>
        /// <param name="TEID">
        /// ID of the time entry to delete
        /// </param>
        /// <returns> Returns the number of deleted records</returns>
        /// ----------------------- ------------------------------------

        public int DeleteTimeEntry(Guid TEID)
        {
            int returnvalue;
            if (!GlobalVars.gb_AllowConnect)
            {
                BQSDKException Ex = new BQSDKException("Connection not established");
                Ex.Code = 1004;
                throw Ex;
            }
            // An empty string means deletion is allowed. Any other text is used as the message of
            // a 1013 error, and nothing is deleted.
            string strCanDelete = CanDeleteTimeEntry(TEID);
            if (strCanDelete != "")
            {
                BQSDKException Ex = new BQSDKException(strCanDelete);
                Ex.Code = 1013;
                throw Ex;
            }
            try
            {

                // The row is matched by its GUID, formatted for the current provider by
                // gf_AppendSQLInsertString.
                string strSQL = "DELETE FROM TimeEntry Where TEID=" + GlobalVars.gf_AppendSQLInsertString(TEID.ToString(), "GUID", GlobalVars.gs_DataProvider);
                returnvalue = GlobalVars.ExecuteNonQuery(strSQL);
                return returnvalue;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Refuses deletion when the row's VendorBillID is set. It returns the message to show, or
        /// an empty string when the row is free to delete.
        /// </summary>
        private string CanDeleteTimeEntry(Guid TEID)
        {
            string SQL = "";
            SQL = "SELECT Count(*) From TimeEntry WHERE VendorBillID IS NOT NULL AND TEID=" + GlobalVars.gf_AppendSQLInsertString(TEID.ToString(), "GUID", GlobalVars.gs_DataProvider);
            // The count comes back as a scalar converted to a double. Any count above 0, meaning
            // the row is linked, blocks the delete.
            if (Convert.ToDouble(GlobalVars.gf_ExecuteQueryScalar(SQL)) > 0)
            {
                return "The TimeEntry is linked to VendorBill and hence it cannot be deleted.";
            }
            return "";
        }
    }
}
