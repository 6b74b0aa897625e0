/*
 * Reads rows of the AccountList table into AccountListDataTable arrays, one page of
 * GlobalVars.maxRowsReturned rows at a time. The public GetAccountList overloads need
 * GlobalVars.gb_AllowConnect to be set. They build a SELECT from optional filter and sort text and
 * hand it to GetAccountListBySQL. That method runs it through the private overload (checkSQL, then
 * GlobalVars.GetDataTable) and copies each row into a typed object. GetTotalPages gives the page
 * count that bounds PageNo, and GlobalVars.IsValidationOn is held false while the objects are
 * filled.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;

namespace BillQuickSDK2012
{
    /// <summary>
    /// AutoDual makes the runtime generate a dual class interface, so COM clients can call these
    /// public methods by name or through the vtable.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class AccountList
    {
        /// <summary>
        /// Returns the number of maxRowsReturned-sized pages in the whole table. It is 1 for an
        /// empty or small table and 0 if the count query fails, with the reason left in
        /// GlobalVars.gs_ErrMessage.
        /// </summary>
        public int GetTotalPages()
        {
            int i;
            i = GlobalVars.NoOfRows("AccountList", "");
            return i;
        }
        /// <summary>
        /// sFilter is the body of a WHERE clause without the keyword; NoOfRows adds " WHERE "
        /// itself. An empty string counts the whole table.
        /// </summary>
        public int GetTotalPages(string sFilter)
        {
            int i;
            i = GlobalVars.NoOfRows("AccountList", sFilter);
            return i;
        }
        /// <summary>
        /// Every SQL string reaches the database through here. A string that checkSQL rejects
        /// raises BQSDKException code 1000 before any query runs.
        /// </summary>
        private DataTable GetAccountList(string strSQL, int PageNo)
        {
            if (GlobalVars.checkSQL(strSQL))
            {
                return GlobalVars.GetDataTable(strSQL, PageNo);
            }
            else
            {
                BQSDKException ex = new BQSDKException("The SQL Query should only be a SELECT Query");
                ex.Code = 1000;
                throw ex;
            }
        }
        /// <summary>
        /// An empty FilterCreiteria or SortOrder leaves out its clause, and any other text is
        /// appended as given. PageNo is zero-based: page 0 is the first maxRowsReturned rows.
        /// </summary>
        public AccountListDataTable[] GetAccountList(string FilterCreiteria, string SortOrder, int PageNo)
        {
            string strSQL;
            if (GlobalVars.gb_AllowConnect)
            {
                strSQL = "SELECT * FROM AccountList ";
                if (FilterCreiteria != "")
                {
                    strSQL += " WHERE ";
                    strSQL += FilterCreiteria;
                }
                if (SortOrder != "")
                {
                    strSQL += " ORDER BY ";
                    strSQL += SortOrder;
                }

                return GetAccountListBySQL(strSQL, PageNo);
            }
            else
            {
                BQSDKException ex = new BQSDKException("Connection not established");
                ex.Code = 1004;
                throw ex;
            }

        }

        /// <summary>
        /// Same as the filtered overload with both clauses empty, so rows come back in whatever
        /// order the provider returns them.
        /// </summary>
        public AccountListDataTable[] GetAccountList(int PageNo)
        {
            if (GlobalVars.gb_AllowConnect)
            {
                string strSQL = "SELECT * FROM AccountList ";
                return GetAccountListBySQL(strSQL, PageNo);
            }
            else
            {
                BQSDKException ex = new BQSDKException("Connection not established");
                ex.Code = 1004;
                throw ex;
            }
        }
        /// <summary>
        /// The connect flag is checked again here because a derived class can call this protected
        /// method directly, without going through the public overloads.
        /// </summary>
        protected AccountListDataTable[] GetAccountListBySQL(string strSQL, int PageNo)
        {
            if (GlobalVars.gb_AllowConnect == false)
            {
                BQSDKException ex = new BQSDKException("Connection not established");
                ex.Code = 1004;
                throw ex;
            }

            DataTable dt;
            AccountListDataTable[] AccountListList;

            dt = GetAccountList(strSQL, PageNo);
            // The array is one longer than the page. Slot 0 is a fixed "None" entry with an empty
            // AccountID, so a 500-row page gives 501 elements.
            AccountListList = new AccountListDataTable[dt.Rows.Count + 1];
            GlobalVars.IsValidationOn = false;                      //don't want validation yet

            //create a default lookup for blank value
            AccountListList[0] = new AccountListDataTable();
            AccountListList[0].AccountID = string.Empty;
            AccountListList[0].AccountName = "None";
            AccountListList[0].AccountDesc = "None";

            try
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    AccountListList[i + 1] = new AccountListDataTable();
                    // Text columns go through ToString, so a DBNull value arrives as an empty
                    // string rather than null.
                    AccountListList[i + 1].AccountID = dt.Rows[i]["accountID"].ToString();
                    AccountListList[i + 1].AccountName = dt.Rows[i]["accountName"].ToString();
                    AccountListList[i + 1].AccountDesc = dt.Rows[i]["accountDesc"].ToString();
                    // isInActive has no DBNull check, so a null there makes int.Parse throw and
                    // ends the whole call.
                    AccountListList[i + 1].IsInActive = int.Parse(dt.Rows[i]["isInActive"].ToString());
                    // Nullable numeric and date columns are assigned only when not DBNull, so
                    // those properties keep their defaults for null rows.
                    if (!Convert.IsDBNull(dt.Rows[i]["accountTypeID"])) AccountListList[i + 1].AccountTypeID = int.Parse(dt.Rows[i]["accountTypeID"].ToString());
                    AccountListList[i + 1].ParentAccountID = dt.Rows[i]["parentAccountID"].ToString();
                    if (!Convert.IsDBNull(dt.Rows[i]["openBalance"])) AccountListList[i + 1].OpenBalance = double.Parse(dt.Rows[i]["openBalance"].ToString());
                    if (!Convert.IsDBNull(dt.Rows[i]["openBalanceDate"])) AccountListList[i + 1].OpenBalanceDate = DateTime.Parse(dt.Rows[i]["openBalanceDate"].ToString());
                    AccountListList[i + 1].IsDirtyReset();
                }
            
                return AccountListList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (dt != null) dt = null; //CLEAN UP
                // Sits in finally so validation is switched back on even when a Parse call throws
                // partway through the rows.
                GlobalVars.IsValidationOn = true;                   //turn back on
            }
        }
    }
}
