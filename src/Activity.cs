/*
 * Reads, adds, updates and deletes rows of the Activity table. Each method builds SQL text and
 * passes it to GlobalVars helpers, which hold the connection flag, the database version and the
 * data provider. Every read goes through GetActivityBySQL, which fetches one page into a
 * DataTable, copies each row into an ActivityDataTable and then clears that object's dirty flags.
 * AddActivity derives ActivityID from code and sub, then inserts the row plus a companion
 * ActivityGroupDetail row. UpdateActivity writes only fields whose dirty flags are set, after
 * checking the ID, required fields, the LastUpdated timestamp and whether the ID may change.
 * Failures raise BQSDKException with a numeric Code: 1000 non-SELECT query, 1004 no connection,
 * 1011 validation, 1012 unknown ID, 1013 delete blocked, 1015 stale data.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Data.OleDb;
using System.Runtime.InteropServices;
using System.Data.Odbc;

namespace BillQuickSDK2012
{
    /// <summary>
    /// AutoDual makes COM generate a dual interface from this class's public members, so COM
    /// clients can call them directly. Adding, removing or reordering public members changes that
    /// interface.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Activity
    {
        /// <summary>
        /// Passes an empty filter, so the result from GlobalVars.NoOfRows covers the whole Activity
        /// table.
        /// </summary>
        public int GetTotalPages()
        {
            int res = GlobalVars.NoOfRows("Activity", "");
            return res;
        }

        /// <summary>
        /// Give this the same filter text passed to GetActivity(FilterCreiteria, SortOrder,
        /// PageNo), so the count describes the same set of rows that the pages are cut from.
        /// </summary>
        public int GetTotalPages(string sFilter)
        {
            int res = GlobalVars.NoOfRows("Activity", sFilter);
            return res;
        }

        /// <summary>
        /// Returns the untyped DataTable for one page, but only when checkSQL accepts the text.
        /// Otherwise it throws code 1000 before any query runs.
        /// </summary>
        private DataTable GetActivity(string strSQL, int PageNo)
        {
            if (GlobalVars.checkSQL(strSQL))
            {
                return GlobalVars.GetDataTable(strSQL, PageNo);
            }
            else
            {
                BQSDKException objException = new BQSDKException("The SQL Query should only be a SELECT Query");
                objException.Code = 1000;

                throw objException;
            }
        }

        /// <summary>
        /// Appends " WHERE " plus the caller's filter and " ORDER BY " plus the sort, each only
        /// when that argument is not the empty string. Example: filter "IsInActive=0" and sort
        /// "ActivityCode" give "SELECT * FROM ACTIVITY  WHERE IsInActive=0 ORDER BY ActivityCode".
        /// The doubled space comes from the base string's trailing space.
        /// </summary>
        public ActivityDataTable[] GetActivity(string FilterCreiteria, string SortOrder, int PageNo)
        {
            if (GlobalVars.gb_AllowConnect)
            {
                string strSQL = "SELECT * FROM ACTIVITY ";
                if (FilterCreiteria != "")
                {
                    strSQL = strSQL + " WHERE ";
                    strSQL = strSQL + FilterCreiteria;
                }
                if (SortOrder != "")
                {
                    strSQL = strSQL + " ORDER BY ";
                    strSQL = strSQL + SortOrder;
                }

                // The assembled text, including the caller-supplied filter and sort, goes through
                // checkSQL. A rejection throws code 1000 before GetActivityBySQL is reached.
                if (!GlobalVars.checkSQL(strSQL))
                {
                    BQSDKException objSQLException = new BQSDKException("The SQL Query should only be a SELECT Query");
                    objSQLException.Code = 1000;

                    throw objSQLException;
                }
            
                return GetActivityBySQL(strSQL, PageNo);
            }
            else
            {
                BQSDKException objException = new BQSDKException("Connection not established");
                objException.Code = 1004; 

                throw objException;
            }
        }

        /// <summary>
        /// Fixed, unfiltered and unsorted query, so it goes straight to GetActivityBySQL without a
        /// checkSQL call.
        /// </summary>
        public ActivityDataTable[] GetActivity(int PageNo)
        {
            if (GlobalVars.gb_AllowConnect)
            {
                string strSQL = "SELECT * FROM ACTIVITY ";

                return GetActivityBySQL(strSQL, PageNo);
            }
            else
            {
                BQSDKException objException = new BQSDKException("Connection not established");
                objException.Code = 1004; 

                throw objException;
            }
        }


        /// <summary>
        /// Protected, so a derived class can call it with its own SQL without passing through the
        /// public overloads. That is why it checks the connection flag again itself.
        /// </summary>
        protected ActivityDataTable[] GetActivityBySQL(string strSQL, int PageNo)
        {
            if (!GlobalVars.gb_AllowConnect)
            {
                BQSDKException objException = new BQSDKException("Connection not established");
                objException.Code = 1004; 

                throw objException;
            }

            DataTable dt;

            try
            {
                // GlobalVars.GetDataTable uses PageNo to decide which rows come back. The result
                // array below is sized from whatever it returns.
                dt = GlobalVars.GetDataTable(strSQL, PageNo);
            }
            catch (Exception objException)
            {
                throw objException;
            }
            
            // One ActivityDataTable is created per returned row. An empty page gives a zero-length
            // array, not null.
            ActivityDataTable[] retData = new ActivityDataTable[dt.Rows.Count];
            // Validation is switched off while properties are filled from stored data. The finally
            // block switches it back on even when a parse throws. The flag lives in GlobalVars, so
            // it is off for all of this loop.
            GlobalVars.IsValidationOn = false;
            try
            {
                
                for (int ctr = 0; ctr < dt.Rows.Count; ctr++)
                {
                    retData[ctr] = new ActivityDataTable();

                    // Text columns use ToString, so a DBNull value becomes an empty string, not
                    // null.
                    retData[ctr].ActivityID = dt.Rows[ctr]["ActivityID"].ToString();
                    retData[ctr].ActivityCode = dt.Rows[ctr]["ActivityCode"].ToString();
                    retData[ctr].ActivitySub = dt.Rows[ctr]["ActivitySub"].ToString();

                    // Numeric columns are parsed from their string form only when they are not
                    // DBNull. A null column leaves the property at whatever the new
                    // ActivityDataTable already holds.
                    if (!Convert.IsDBNull(dt.Rows[ctr]["AC_BillRate"])) retData[ctr].AC_BillRate = double.Parse(dt.Rows[ctr]["AC_BillRate"].ToString());
                    if (!Convert.IsDBNull(dt.Rows[ctr]["AC_CostRate"])) retData[ctr].AC_CostRate = double.Parse(dt.Rows[ctr]["AC_CostRate"].ToString());
                    // The database column OTBR maps to the property OTBillRate. AddActivity and
                    // UpdateActivity use the same pairing.
                    if (!Convert.IsDBNull(dt.Rows[ctr]["OTBR"])) retData[ctr].OTBillRate = double.Parse(dt.Rows[ctr]["OTBR"].ToString());
                    if (!Convert.IsDBNull(dt.Rows[ctr]["ActivityBillable"])) retData[ctr].ActivityBillable = int.Parse(dt.Rows[ctr]["ActivityBillable"].ToString());
                    retData[ctr].AC_Memo = dt.Rows[ctr]["AC_Memo"].ToString();
                    retData[ctr].ActivityDescription = dt.Rows[ctr]["ActivityDescription"].ToString();
                    if (!Convert.IsDBNull(dt.Rows[ctr]["AC_MinHours"])) retData[ctr].AC_MinHours = double.Parse(dt.Rows[ctr]["AC_MinHours"].ToString());
                    if (!Convert.IsDBNull(dt.Rows[ctr]["IsInActive"])) retData[ctr].IsInActive = int.Parse(dt.Rows[ctr]["IsInActive"].ToString());
                    if (!Convert.IsDBNull(dt.Rows[ctr]["Tax1_Rate"])) retData[ctr].Tax1_Rate = double.Parse(dt.Rows[ctr]["Tax1_Rate"].ToString());
                    if (!Convert.IsDBNull(dt.Rows[ctr]["Tax2_Rate"])) retData[ctr].Tax2_Rate = double.Parse(dt.Rows[ctr]["Tax2_Rate"].ToString());
                    if (!Convert.IsDBNull(dt.Rows[ctr]["Tax3_Rate"])) retData[ctr].Tax3_Rate = double.Parse(dt.Rows[ctr]["Tax3_Rate"].ToString());
                    // A null LastUpdated is replaced with the current UTC time, so every returned
                    // record carries a timestamp. UpdateActivity takes a LastUpdated argument that
                    // gf_CheckLastUpdate compares with the stored row.
                    if (!Convert.IsDBNull(dt.Rows[ctr]["LastUpdated"])) retData[ctr].LastUpdated = DateTime.Parse(dt.Rows[ctr]["LastUpdated"].ToString());
                    else retData[ctr].LastUpdated = DateTime.UtcNow;
                    // ver12
                    if (Convert.ToDouble(GlobalVars.Version) >= 12)
                    {
                        // DefaultGroupID is read only when GlobalVars.Version converts to 12 or
                        // more. For lower versions the property is left unset.
                        retData[ctr].DefaultGroupID = dt.Rows[ctr]["DefaultGroupID"].ToString();
                    }
                    // Clearing the dirty flags after loading means a later UpdateActivity writes
                    // only the fields the caller changes afterwards, not every loaded value.
                    retData[ctr].IsDirtyReset();
                }

                return retData;
            }
            catch (Exception objException)
            {
                throw objException;
            }
            finally
            {
                if (dt != null) dt = null;
                // Runs after success and after any failure in the loop, so validation is always
                // restored before the method exits.
                GlobalVars.IsValidationOn = true;
            }
        }

        /// <summary>
        /// Returns the affected-row count from the Activity insert only; the ActivityGroupDetail
        /// insert's result is not returned. It also writes the derived ActivityID back into the
        /// caller's ActData.
        /// </summary>
        public int AddActivity(ActivityDataTable ActData)
        {
            if (!GlobalVars.gb_AllowConnect)
            {
                BQSDKException objException = new BQSDKException("Connection not established");
                objException.Code = 1004; 

                throw objException;
            }

            // ActivityCode is required because ActivityID is built from it in the next step.
            if (ActData.ActivityCode == "" || ActData.ActivityCode == null)
            {
                BQSDKException objException = new BQSDKException("ActivityCode is required field");
                objException.Code = 1011; 

                throw objException;
            }

            // ActivityID is always rebuilt as Code:Sub, overwriting any value the caller set. Code
            // "DES" with an empty or null sub gives "DES:". Code "DES" with sub "01" gives
            // "DES:01".
            if (ActData.ActivitySub == "" || ActData.ActivitySub == null)
                ActData.ActivityID = ActData.ActivityCode + ":";
            else
                ActData.ActivityID = ActData.ActivityCode + ":" + ActData.ActivitySub;

            // This check runs after ActivityID was already assigned, so a failure here still
            // leaves the derived ID on the caller's object.
            if (ActData.ActivityDescription == "" || ActData.ActivityDescription == null)
            {
                BQSDKException objException = new BQSDKException("Activity Description is required field");
                objException.Code = 1011;

                throw objException;
            }

            // The duplicate check uses the derived ID. Any count above zero rejects the add with
            // code 1011.
            if (GlobalVars.IDExists("Activity", "ActivityID", ActData.ActivityID) > 0)
            {
                BQSDKException objException = new BQSDKException("ActivityID already exist.");
                objException.Code = 1011; 

                throw objException;
            }

            try
            {
                string sSQL = "";
                // The column list and the value list below must stay in the same order. The
                // version test appears twice so that DefaultGroupID is added to both lists or to
                // neither.
                sSQL = "INSERT INTO Activity ( ActivityID, ActivityCode, ActivitySub, ActivityBillable, AC_CostRate, AC_BillRate,";
                sSQL = sSQL + "OTBR, ActivityDescription, AC_Memo, AC_MinHours, Tax1_Rate ,Tax2_Rate,Tax3_Rate,IsInActive,LastUpdated";
                // ver12
                if (Convert.ToDouble(GlobalVars.Version) >= 12)
                {
                    sSQL = sSQL + ",DefaultGroupID";
                }
                sSQL = sSQL + ") VALUES (";
                // gf_AppendSQLInsertString formats each value using the type hint ("" for text,
                // "number", "Date", "guid") and the provider in gs_DataProvider. Numeric
                // properties are turned into strings first with ToString.
                sSQL = sSQL + GlobalVars.gf_AppendSQLInsertString(ActData.ActivityID, "", GlobalVars.gs_DataProvider);
                sSQL = sSQL + ",";
                sSQL = sSQL + GlobalVars.gf_AppendSQLInsertString(ActData.ActivityCode, "", GlobalVars.gs_DataProvider);
                sSQL = sSQL + ",";
                sSQL = sSQL + GlobalVars.gf_AppendSQLInsertString(ActData.ActivitySub, "", GlobalVars.gs_DataProvider);
                sSQL = sSQL + ",";
                sSQL = sSQL + GlobalVars.gf_AppendSQLInsertString(ActData.ActivityBillable.ToString(), "number", GlobalVars.gs_DataProvider);
                sSQL = sSQL + ",";
                sSQL = sSQL + GlobalVars.gf_AppendSQLInsertString(ActData.AC_CostRate.ToString(), "number", GlobalVars.gs_DataProvider);
                sSQL = sSQL + ",";
                sSQL = sSQL + GlobalVars.gf_AppendSQLInsertString(ActData.AC_BillRate.ToString(), "number", GlobalVars.gs_DataProvider);
                sSQL = sSQL + ",";
                sSQL = sSQL + GlobalVars.gf_AppendSQLInsertString(ActData.OTBillRate.ToString(), "number", GlobalVars.gs_DataProvider);
                sSQL = sSQL + ",";
                sSQL = sSQL + GlobalVars.gf_AppendSQLInsertString(ActData.ActivityDescription, "", GlobalVars.gs_DataProvider);
                sSQL = sSQL + ",";
                sSQL = sSQL + GlobalVars.gf_AppendSQLInsertString(ActData.AC_Memo, "", GlobalVars.gs_DataProvider);
                sSQL = sSQL + ",";
                sSQL = sSQL + GlobalVars.gf_AppendSQLInsertString(ActData.AC_MinHours.ToString(), "number", GlobalVars.gs_DataProvider);
                sSQL = sSQL + ",";
                sSQL = sSQL + GlobalVars.gf_AppendSQLInsertString(ActData.Tax1_Rate.ToString(), "number", GlobalVars.gs_DataProvider);
                sSQL = sSQL + ",";
                sSQL = sSQL + GlobalVars.gf_AppendSQLInsertString(ActData.Tax2_Rate.ToString(), "number", GlobalVars.gs_DataProvider);
                sSQL = sSQL + ",";
                sSQL = sSQL + GlobalVars.gf_AppendSQLInsertString(ActData.Tax3_Rate.ToString(), "number", GlobalVars.gs_DataProvider);
                sSQL = sSQL + ",";
                sSQL = sSQL + GlobalVars.gf_AppendSQLInsertString(ActData.IsInActive.ToString(), "number", GlobalVars.gs_DataProvider);
                sSQL = sSQL + ",";
                // LastUpdated is stamped with the current UTC time through MakeUSDATE. Any
                // LastUpdated value on ActData is ignored.
                sSQL = sSQL + GlobalVars.gf_AppendSQLInsertString(GlobalVars.MakeUSDATE(DateTime.UtcNow.ToString()), "Date", GlobalVars.gs_DataProvider);
                // ver12
                if (Convert.ToDouble(GlobalVars.Version) >= 12)
                {
                    sSQL = sSQL + ",";
                    sSQL = sSQL + GlobalVars.gf_AppendSQLInsertString(ActData.DefaultGroupID, "", GlobalVars.gs_DataProvider);                 
                }
                sSQL = sSQL + ")";
                int retVal = GlobalVars.ExecuteNonQuery(sSQL);

                // Every new activity also gets an ActivityGroupDetail row linking its ID to AGID
                // "ALL", keyed by a fresh Guid. The two inserts are separate ExecuteNonQuery
                // calls. If the second one throws, the exception propagates after the Activity row
                // has already been written.
                string sSQLAGD = "INSERT INTO ActivityGroupDetail(AGDetailID,ActivityID,AGID, LastUpdated) VALUES( ";
                sSQLAGD += GlobalVars.gf_AppendSQLInsertString(Guid.NewGuid().ToString(), "guid", GlobalVars.gs_DataProvider);
                sSQLAGD = sSQLAGD + ",";
                sSQLAGD = sSQLAGD + GlobalVars.gf_AppendSQLInsertString(ActData.ActivityID, "", GlobalVars.gs_DataProvider);
                sSQLAGD = sSQLAGD + ",";
                sSQLAGD = sSQLAGD + GlobalVars.gf_AppendSQLInsertString("ALL", "", GlobalVars.gs_DataProvider);
                sSQLAGD = sSQLAGD + ",";
                sSQLAGD = sSQLAGD + GlobalVars.gf_AppendSQLInsertString(GlobalVars.MakeUSDATE(DateTime.UtcNow.ToString()), "Date", GlobalVars.gs_DataProvider);
                sSQLAGD = sSQLAGD + ")";
                GlobalVars.ExecuteNonQuery(sSQLAGD);

                return retVal;

            }
            catch (Exception objException)
            {
                throw objException;
            }
        }

        /// <summary>
        /// The ID is passed through gf_CleanString both for the usage check and before being placed
        /// between quotes in the DELETE. The affected-row count from ExecuteNonQuery is returned.
        /// </summary>
        public int DeleteActivity(string ActivityID)
        {
            if (!GlobalVars.gb_AllowConnect)
            {
                BQSDKException objException = new BQSDKException("Connection not established");
                objException.Code = 1004;

                throw objException;
            }

            // A non-empty message from CanDeleteActivity becomes the exception text, with code
            // 1013, and no DELETE is sent.
            string sCanDelete = CanDeleteActivity(GlobalVars.gf_CleanString(ActivityID));
            if (sCanDelete != "")
            {
                BQSDKException objException = new BQSDKException(sCanDelete);
                objException.Code = 1013;

                throw objException;
            }

            try
            {
                string sSQL = "DELETE FROM Activity Where ActivityID='" + GlobalVars.gf_CleanString(ActivityID) + "'";
                return GlobalVars.ExecuteNonQuery(sSQL);

            }
            catch (Exception objException)
            {
                throw objException;
            }
        }

        /// <summary>
        /// Runs a COUNT(*) over TimeEntry for the ID and returns a blocking message when the count
        /// is above zero, otherwise an empty string. The ID is concatenated as given, so callers
        /// pass it already cleaned, as DeleteActivity does.
        /// </summary>
        private string CanDeleteActivity(string ActivityID)
        {
            string sSQL = "";

            sSQL = "SELECT Count(*) From TimeEntry WHERE ActivityID='" + ActivityID + "';";

            if (Convert.ToDouble(GlobalVars.gf_ExecuteQueryScalar(sSQL)) > 0)
            {
                return "The ActivityID has been used in TimeEntry and hence it cannot be deleted.";
            }

            return "";
        }

        /// <summary>
        /// Checks in order: ID present, ID exists (1012), code present, description when changed,
        /// timestamp (1015), then whether the ID may be rewritten. Only after all of these pass
        /// does it build an UPDATE from the dirty fields.
        /// </summary>
        public int UpdateActivity(ActivityDataTable ActData, DateTime LastUpdated)
        {
            if (ActData.ActivityID == "" || ActData.ActivityID == null)
            {
                BQSDKException objException = new BQSDKException("ActivityID is required field");
                objException.Code = 1011; 

                throw objException;
            }

            if (GlobalVars.IDExists("Activity", "ActivityID", ActData.ActivityID) <= 0)
            {
                BQSDKException objException = new BQSDKException("ActivityID " + ActData.ActivityID + " does not exist. Please provide a valid ActivityID");
                objException.Code = 1012; 

                throw objException;
            }

            if (ActData.ActivityCode == "" || ActData.ActivityCode == null)
            {
                BQSDKException objException = new BQSDKException("ActivityCode is required field");
                objException.Code = 1011;

                throw objException;
            }

            // The description is required only when the caller changed it, because unchanged
            // fields are not written by this update.
            if (ActData.IsDirty(ActivityDataTable.IsDirtyenum.activityDescription) && (ActData.ActivityDescription == "" || ActData.ActivityDescription == null))
            {
                BQSDKException objException = new BQSDKException("Activity Description is required field");
                objException.Code = 1011;

                throw objException;
            }

            // gf_CheckLastUpdate compares the caller's LastUpdated with the stored row. A false
            // result means the row changed after the caller read it, and the update is refused
            // with 1015.
            if (!GlobalVars.gf_CheckLastUpdate("Activity", ActData.ActivityID, LastUpdated))
            {
                BQSDKException objException = new BQSDKException("The data for activity (" + ActData.ActivityID + ") has been modified since the last time the data was retrieved by you.");
                objException.Code = 1015;

                throw objException;
            }

            // checkActivity returns empty at once when ActivityID already equals Code:Sub.
            // Ordinary edits that keep the code and sub therefore pass without further queries.
            string result = checkActivity(ActData.ActivityID, ActData.ActivityCode, ActData.ActivitySub);
            if (!result.Equals(string.Empty))
            {
                BQSDKException objException = new BQSDKException(result);
                objException.Code = 1011;

                throw objException;
            }
            
            try
            {
                string sSQL = "";

                // If the ID, code or sub flag is dirty, the ActivityID column is rewritten to
                // Code:Sub. This is the only fragment without a leading comma; every later
                // fragment starts with one.
                if (ActData.IsDirty(ActivityDataTable.IsDirtyenum.activityID) || ActData.IsDirty(ActivityDataTable.IsDirtyenum.activityCode) || ActData.IsDirty(ActivityDataTable.IsDirtyenum.activitySub))
                    sSQL += GlobalVars.gf_AppendSQLUpdateString("ActivityID", ActData.ActivityCode + ":" + ActData.ActivitySub, "", GlobalVars.gs_DataProvider);

                if (ActData.IsDirty(ActivityDataTable.IsDirtyenum.activityDescription))
                    sSQL = sSQL + "," + GlobalVars.gf_AppendSQLUpdateString("ActivityDescription", ActData.ActivityDescription, "", GlobalVars.gs_DataProvider);

                if (ActData.IsDirty(ActivityDataTable.IsDirtyenum.aC_Memo))
                    sSQL = sSQL + "," + GlobalVars.gf_AppendSQLUpdateString("AC_Memo", ActData.AC_Memo, "", GlobalVars.gs_DataProvider);

                if (ActData.IsDirty(ActivityDataTable.IsDirtyenum.activityCode))
                    sSQL = sSQL + "," + GlobalVars.gf_AppendSQLUpdateString("ActivityCode", ActData.ActivityCode, "", GlobalVars.gs_DataProvider);

                if (ActData.IsDirty(ActivityDataTable.IsDirtyenum.activitySub))
                    sSQL = sSQL + "," + GlobalVars.gf_AppendSQLUpdateString("ActivitySub", ActData.ActivitySub, "", GlobalVars.gs_DataProvider);

                if (ActData.IsDirty(ActivityDataTable.IsDirtyenum.aC_BillRate))
                    sSQL = sSQL + "," + GlobalVars.gf_AppendSQLUpdateString("AC_BillRate", ActData.AC_BillRate.ToString(), "number", GlobalVars.gs_DataProvider);

                if (ActData.IsDirty(ActivityDataTable.IsDirtyenum.aC_CostRate))
                    sSQL = sSQL + "," + GlobalVars.gf_AppendSQLUpdateString("AC_CostRate", ActData.AC_CostRate.ToString(), "number", GlobalVars.gs_DataProvider);

                if (ActData.IsDirty(ActivityDataTable.IsDirtyenum.aC_MinHours))
                    sSQL = sSQL + "," + GlobalVars.gf_AppendSQLUpdateString("AC_MinHours", ActData.AC_MinHours.ToString(), "number", GlobalVars.gs_DataProvider);

                if (ActData.IsDirty(ActivityDataTable.IsDirtyenum.OTBR))
                    sSQL = sSQL + "," + GlobalVars.gf_AppendSQLUpdateString("OTBR", ActData.OTBillRate.ToString(), "number", GlobalVars.gs_DataProvider);

                if (ActData.IsDirty(ActivityDataTable.IsDirtyenum.isInActive))
                    sSQL = sSQL + "," + GlobalVars.gf_AppendSQLUpdateString("IsInActive", ActData.IsInActive.ToString(), "number", GlobalVars.gs_DataProvider);

                if (ActData.IsDirty(ActivityDataTable.IsDirtyenum.activityBillable))
                    sSQL = sSQL + "," + GlobalVars.gf_AppendSQLUpdateString("ActivityBillable", ActData.ActivityBillable.ToString(), "number", GlobalVars.gs_DataProvider);

                if (ActData.IsDirty(ActivityDataTable.IsDirtyenum.tax1_Rate))
                    sSQL = sSQL + "," + GlobalVars.gf_AppendSQLUpdateString("Tax1_Rate", ActData.Tax1_Rate.ToString(), "number", GlobalVars.gs_DataProvider);

                if (ActData.IsDirty(ActivityDataTable.IsDirtyenum.tax2_Rate))
                    sSQL = sSQL + "," + GlobalVars.gf_AppendSQLUpdateString("Tax2_Rate", ActData.Tax2_Rate.ToString(), "number", GlobalVars.gs_DataProvider);

                if (ActData.IsDirty(ActivityDataTable.IsDirtyenum.tax3_Rate))
                    sSQL = sSQL + "," + GlobalVars.gf_AppendSQLUpdateString("Tax3_Rate", ActData.Tax3_Rate.ToString(), "number", GlobalVars.gs_DataProvider);
                // ver12
                if (Convert.ToDouble(GlobalVars.Version) >= 12)
                {
                    if (ActData.IsDirty(ActivityDataTable.IsDirtyenum.defaultGroupID))
                        sSQL = sSQL + "," + GlobalVars.gf_AppendSQLUpdateString("DefaultGroupID", ActData.DefaultGroupID, "", GlobalVars.gs_DataProvider);
                }

                // LastUpdated is always appended with the current UTC time, so the SET list is
                // never empty, even when no flag is dirty.
                sSQL = sSQL + "," + GlobalVars.gf_AppendSQLUpdateString("LastUpdated", GlobalVars.MakeUSDATE(DateTime.UtcNow.ToString()), "date", GlobalVars.gs_DataProvider);

                // The WHERE uses ActData.ActivityID, which is the existing key. A rewritten ID is
                // set only through the ActivityID column in the SET list.
                sSQL = sSQL + " WHERE ActivityID='" + GlobalVars.gf_CleanString(ActData.ActivityID) + "'";

                // When the ID fragment was skipped, the text starts with a comma. Example: with
                // only the description dirty, ",ActivityDescription...,LastUpdated... WHERE ..."
                // loses its first character here.
                if (sSQL.StartsWith(",")) sSQL = sSQL.Substring(1);

                // The prefix is added after the comma strip, so the strip above looks at the first
                // SET fragment rather than at "UPDATE".
                sSQL = "UPDATE Activity SET " + sSQL;

                int res = GlobalVars.ExecuteNonQuery(sSQL);
                // Flags are cleared only after ExecuteNonQuery returns, so a failed update keeps
                // them set. After success the next update on this object writes only new changes.
                ActData.IsDirtyReset();
                return res;
                
            }
            catch (Exception objException)
            {
                throw objException;
            }
        }
        /// <summary>
        /// Checks whether the ActivityID may be changed to ActivityCode:ActivitySub
        /// </summary>
        /// <param name="ActivityID">ActivityID need to be cheked</param>
        /// <returns>an error message, or an empty string when the change is allowed</returns>
        private string checkActivity(string ActivityID, string ActivityCode, string ActivitySub)
        {
            // All three values are cleaned before they are compared and placed inside quoted SQL
            // literals below.
            ActivityID = GlobalVars.gf_CleanString(ActivityID);
            ActivityCode = GlobalVars.gf_CleanString(ActivityCode);
            ActivitySub = GlobalVars.gf_CleanString(ActivitySub);

            // Example: ID "DES:01", code "DES", sub "01" match, so nothing is renamed and no query
            // runs.
            if (ActivityID.Equals(ActivityCode + ":" + ActivitySub))
                return string.Empty;

            try
            {
                //Checking in TimeEntry
                string result = GlobalVars.gf_ExecuteQueryScalar("SELECT COUNT(*) FROM TimeEntry where ActivityID = '" + ActivityID + "'");
                // The scalar count comes back as a string and is compared with "0". Any TimeEntry
                // rows on the old ID block the rename, since they reference the old value.
                if (!result.Equals("0"))
                    return "The ActivityCode and ActivitySub cannot be changed as there exists data in TimeEntry which reference the old ActivityID " + ActivityID;

                result = string.Empty;
                //Checking in Activity
                result = GlobalVars.gf_ExecuteQueryScalar("SELECT COUNT(*) FROM Activity where ActivityID = '" + ActivityCode + ":" + ActivitySub + "'");
                // A second check refuses the rename when another Activity row already uses the new
                // Code:Sub value.
                if (!result.Equals("0"))
                    return "The new ActivityID " + ActivityCode + ":" + ActivitySub + " already exists in the Expense table.";

                // Both counts were "0", so the ID may be rewritten and UpdateActivity goes on to
                // build its UPDATE.
                return string.Empty;
            }
            catch (OleDbException objException)
            {
                throw objException;
            }
            catch (Exception objException)
            {
                throw objException;
            }
        }
    }
}
