using System;
using System.Data;
using System.Data.OleDb;
using BillQuickSDK2012;
using System.Runtime.InteropServices;


namespace BillQuickSDK2012
{
    /// <summary>
    /// This Class represents the ExpenseLog table of the BQ Data
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ExpenseLog
    {
        /// This enum specifies the filter criteria to be used for retrieving ExpenseEntries.
        public enum Type { Project = 0, Employee = 1, Expense = 2, None = 3 };

        /// <summary>
        /// Returns the pagecount of the Expense Log.
        /// </summary>
        public int GetTotalPages()
        {
            int pageCount;
            // An empty filter counts over the whole ExpenseLog table.
            pageCount = GlobalVars.NoOfRows("ExpenseLog", "");
            return pageCount;
        }

        public int GetTotalPages(string sFilter)
        {
            int pageCount;
            // sFilter is passed unchanged to NoOfRows.
            pageCount = GlobalVars.NoOfRows("ExpenseLog", sFilter);
            return pageCount;
        }

        #region GetExpenseEntry()

        /// <summary>
        /// This function retrieved the expenses saved in the database along with all the details about each expense. This method retrieves the data for the specified page specified as parameter.
        /// </summary>
        /// <param name="PageNo">
        /// If this parameter is passed without any value or set as -1 it will retrieve all the data for all the pages. If nothing is set for this parameter, SDK will set it at -1 and will all the data. 
        /// If this is set with any value greater than 0, it will return the data only for that page. However there are some issues with this property if it is set as -1 and the function is called multiple times. 
        /// Therefore it is advised not to set it as -1, it will not affect the results of the function. Thus this parameter should be set as See <see cref="GetTotalPages"/> before using this function
        /// </param>
        /// <returns>
        /// RetVal[] is an array containing all the information about the retrieved expense entry. 
        /// </returns>
        public ExpenseLogDataTable[] GetExpenseEntry( int PageNo)
        {
            // Every public call checks gb_AllowConnect first and raises code 1004 when it is
            // false.
            if (GlobalVars.gb_AllowConnect == true)
            {
                string strSQL;

                strSQL = "SELECT * FROM ExpenseLog";
                return GetExpenseLogBySQL(strSQL, PageNo);
            }
            else
            {
                BQSDKException ex = new BQSDKException("Connection not established");
                ex.Code = 1004;
                throw ex;
            }

        }

        /// <summary>
        /// This function retrieved the expenses saved in the database along with all the details about each expense. This method retrieves the data for the specified page specified as parameter.
        /// </summary>
        /// <param name="FilterCriteria">
        /// This parameter is of type enum {Employee, Project, Expense} and specifies the filter criteria for the expenses Employee filter will only return Expenses which have the specified EmployeeID, Project filter will only return Expenses which have the specified ProjectID and Expense filter will only return Expenses which have the specified ExpenseID
        /// </param>
        /// <param name="Field">
        /// This parameter is a string containing the EmployeeID or the ProjectID or the ExpenseID. Which will be chosen is specified by the FilterCriteria parameter.
        /// </param>
        /// <param name="PageNo">
        /// If this parameter is passed without any value or set as -1 it will retrieve all the data for all the pages. If nothing is set for this parameter, SDK will set it at -1 and will all the data. 
        /// If this is set with any value greater than 0, it will return the data only for that page. However there are some issues with this property if it is set as -1 and the function is called multiple times. 
        /// Therefore it is advised not to set it as -1, it will not affect the results of the function. Thus this parameter should be set as See <see cref="GetTotalPages"/> before using this function
        /// </param>
        /// <returns>
        /// RetVal[] is an array containing all the information about the retrieved expense entry. 
        /// </returns>
        public ExpenseLogDataTable[] GetExpenseEntry(Type FilterCriteria, string Field, int PageNo)
        {
            if (GlobalVars.gb_AllowConnect == true)
            {
                // Field is cleaned before it is placed inside the quotes of the ID filter.
                Field = GlobalVars.gf_CleanString(Field);
                string strSQL;
                switch (FilterCriteria)
                {
                    case Type.Employee:
                        // Field is compared as quoted text in all three ID cases.
                        strSQL = "SELECT * FROM ExpenseLog where EmployeeID='" + Field + "'";
                        break;
                    case Type.Expense:
                        strSQL = "SELECT * FROM ExpenseLog where ExpID='" + Field + "'";
                        break;
                    case Type.Project:
                        strSQL = "SELECT * FROM ExpenseLog where ProjectID='" + Field + "'";
                        break;
                    default:
                        // Type.None and any out-of-range value return the whole table.
                        strSQL = "SELECT * FROM ExpenseLog ";
                        break;
                }
                return GetExpenseLogBySQL(strSQL, PageNo);
            }
            else
            {
                BQSDKException ex = new BQSDKException("Connection not established");
                ex.Code = 1004;
                throw ex;
            }
        }

        /// <summary>
        /// This function retrieved the expenses saved in the database along with all the details about each expense. This method retrieves the data for the specified page specified as parameter.
        /// </summary>
        /// <param name="FilterCriteria">
        /// This parameter is of type enum {Employee, Project, Expense} and specifies the filter criteria for the expenses Employee filter will only return Expenses which have the specified EmployeeID, Project filter will only return Expenses which have the specified ProjectID and Expense filter will only return Expenses which have the specified ExpenseID
        /// </param>
        /// <param name="Field">
        /// This parameter is a string containing the EmployeeID or the ProjectID or the ExpenseID. Which will be chosen is specified by the FilterCriteria parameter.
        /// </param>
        /// <param name="PageNo">
        /// If this parameter is passed without any value or set as -1 it will retrieve all the data for all the pages. If nothing is set for this parameter, SDK will set it at -1 and will all the data. 
        /// If this is set with any value greater than 0, it will return the data only for that page. However there are some issues with this property if it is set as -1 and the function is called multiple times. 
        /// Therefore it is advised not to set it as -1, it will not affect the results of the function. Thus this parameter should be set as See <see cref="GetTotalPages"/> before using this function
        /// </param>
        /// <param name="FilterCriteria2">
        /// This is a string which specifies additional filter to be used for the records to be retrieved 
        /// </param>
        /// <returns>
        /// RetVal[] is an array containing all the information about the retrieved expense entry. 
        /// </returns>       
        public ExpenseLogDataTable[] GetExpenseEntry(Type FilterCriteria, string Field, string FilterCriteria2, int PageNo)
        {
            if (GlobalVars.gb_AllowConnect == true)
            {
                Field = GlobalVars.gf_CleanString(Field);
                string strSQL;
                switch (FilterCriteria)
                {
                    case Type.Employee:
                        strSQL = "SELECT * FROM ExpenseLog WHERE EmployeeID='" + Field + "'";
                        break;
                    case Type.Expense:
                        strSQL = "SELECT * FROM ExpenseLog WHERE ExpID='" + Field + "'";
                        break;
                    case Type.Project:
                        strSQL = "SELECT * FROM ExpenseLog WHERE ProjectID='" + Field + "'";
                        break;
                    default:
                        strSQL = "SELECT * FROM ExpenseLog ";
                        break;
                }
                // With no ID filter (None, or any value outside the three ID cases), the extra
                // filter becomes the whole WHERE clause. Otherwise it is AND-ed in parentheses, so
                // an OR inside it stays inside the ID filter. For example, a Project filter with
                // "ELCost > 5 OR ELPaid = 1" gives "ProjectID='X' AND (ELCost > 5 OR ELPaid = 1)".
                if (!string.IsNullOrEmpty(FilterCriteria2))
                {
                    // This test matches the default branch of the switch above, so " WHERE " is
                    // used exactly when no WHERE was produced.
                    if (FilterCriteria != Type.Employee && FilterCriteria != Type.Expense && FilterCriteria != Type.Project)
                        strSQL += " WHERE " + FilterCriteria2;
                    else
                        strSQL += " AND (" + FilterCriteria2 + ")";
                }

                // checkSQL runs on the finished statement, after the extra filter is appended, so
                // the added text is checked together with the rest.
                if (!GlobalVars.checkSQL(strSQL))
                {
                    BQSDKException sqlEx = new BQSDKException("The SQL Query should only be a SELECT Query");
                    sqlEx.Code = 1000;
                    throw sqlEx;
                }

                return GetExpenseLogBySQL(strSQL, PageNo);
            }
            else
            {
                BQSDKException ex = new BQSDKException("Connection not established");
                ex.Code = 1004;
                throw ex;
            }
        }

        /// <summary>
        /// This function retrieves the expenses which fall within the specified date limits along with all additional information about the expense. This method retrieves the data for the specified page specified as parameter.
        /// </summary>
        /// <param name="dateForm">
        /// This parameter specifies the start date from which the started Expenses should be retrieved
        /// </param>
        /// <param name="dateTo">
        /// This parameter specifies the End date from which the retrieved Expenses should be retrieved
        /// </param>
        /// <param name="PageNo">
        /// If this parameter is passed without any value or set as -1 it will retrieve all the data for all the pages. If nothing is set for this parameter, SDK will set it at -1 and will all the data. 
        /// If this is set with any value greater than 0, it will return the data only for that page. However there are some issues with this property if it is set as -1 and the function is called multiple times. 
        /// Therefore it is advised not to set it as -1, it will not affect the results of the function. Thus this parameter should be set as See <see cref="GetTotalPages"/> before using this function
        /// </param>
        /// <returns>
        /// RetVal[] is an array containing all the information about the retrieved expense entry. 
        /// </returns>

        public ExpenseLogDataTable[] GetExpenseEntry(DateTime dateForm, DateTime dateTo, int PageNo)
        {

            if ( GlobalVars.gb_AllowConnect == true)
            {
                string strSQL;
                // The provider name decides how date literals are delimited.
                switch (GlobalVars.gs_DataProvider.ToUpper())
                {
                    case "JET":
                        // Jet needs dates wrapped in # signs, while other providers take quoted
                        // strings. ToUpper makes the provider name match regardless of case.
                        // BETWEEN includes both end dates.
                        strSQL = "SELECT * FROM ExpenseLog where ELDate Between #" + GlobalVars.MakeUSDATE(dateForm) + "# AND #" + GlobalVars.MakeUSDATE(dateTo) + "#";
                        break;
                    default:
                        strSQL = "SELECT * FROM ExpenseLog where ELDate Between '" + GlobalVars.MakeUSDATE(dateForm) + "' AND '" + GlobalVars.MakeUSDATE(dateTo) + "'";
                        break;
                }
                return GetExpenseLogBySQL(strSQL, PageNo);
            }
            else
            {
                BQSDKException ex = new BQSDKException("Connection not established");
                ex.Code = 1004;
                throw ex;
            }
        }

        /// <summary>
        /// This function retrieves the expense data for the specified SELECT query. This method retrieves the data for the specified page specified as parameter.
        /// </summary>
        /// <param name="strSQL">
        /// This parameter is string and specifies the SQL for retrieving the expense. This SQL query should only be a SELECT query.
        /// </param>
        /// <param name="PageNo">
        /// If this parameter is passed without any value or set as -1 it will retrieve all the data for all the pages. If nothing is set for this parameter, SDK will set it at -1 and will all the data. 
        /// If this is set with any value greater than 0, it will return the data only for that page. However there are some issues with this property if it is set as -1 and the function is called multiple times. 
        /// Therefore it is advised not to set it as -1, it will not affect the results of the function. Thus this parameter should be set as See <see cref="GetTotalPages"/> before using this function
        /// This parameter is for pagination purposes.
        /// </param> 
        /// <returns>
        /// A DataTable containing the retrieved expense data.
        /// </returns>
        private DataTable GetExpenseEntry(string strSQL, int PageNo)
        {
            // Only statements accepted by checkSQL reach GetDataTable. Anything else raises code
            // 1000.
            if (GlobalVars.checkSQL(strSQL))
                return GlobalVars.GetDataTable(strSQL, PageNo);
            else
            {
                BQSDKException ex = new BQSDKException("The SQL Query should only be a SELECT Query");
                ex.Code = 1000;
                throw ex;
            }
        }

        /// <summary>
        /// This returns the expenses according to the SQL passed
        /// </summary>
        /// <param name="strSQL">Sql for the query</param>
        /// <param name="PageNo">Page for which to return data;-1 for all pages</param>
        /// <returns></returns>
        private ExpenseLogDataTable[] GetExpenseLogBySQL(string strSQL, int PageNo)
        {
            // The connection is checked again here, because this is the point every retrieval
            // passes through.
            if (GlobalVars.gb_AllowConnect == false)
            {
                BQSDKException ex = new BQSDKException("Connection not established");
                ex.Code = 1004;
                throw ex;
            }

            DataTable dt;
            ExpenseLogDataTable[] tempArr;

            try { dt = GlobalVars.GetDataTable(strSQL, PageNo); }
            catch (Exception ex) { throw ex; }

            // The array has one slot per row, so an empty result gives an empty array, never null.
            tempArr = new ExpenseLogDataTable[dt.Rows.Count];
            // Validation is switched off while row values are copied into the entries. The finally
            // block switches it back on even when a parse throws partway through the rows.
            GlobalVars.IsValidationOn = false;
            try
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    tempArr[i] = new ExpenseLogDataTable();

                    // ELID must hold GUID text; otherwise the Guid constructor throws and no
                    // entries are returned.
                    tempArr[i].ELID = new Guid(dt.Rows[i]["ELID"].ToString());
                    tempArr[i].ApprovedBy = dt.Rows[i]["ApprovedBy"].ToString().Trim();
                    // Columns that are DBNull are skipped, so those fields keep the defaults of a
                    // new ExpenseLogDataTable.
                    if (!Convert.IsDBNull(dt.Rows[i]["ELBillable"])) tempArr[i].ELBillable = Int32.Parse(dt.Rows[i]["ELBillable"].ToString());
                    if (!Convert.IsDBNull(dt.Rows[i]["ELChgAmt"])) tempArr[i].ELChgAmt = Double.Parse(dt.Rows[i]["ELChgAmt"].ToString());
                    if (!Convert.IsDBNull(dt.Rows[i]["ELCost"])) tempArr[i].ELCost = Double.Parse(dt.Rows[i]["ELCost"].ToString());
                    tempArr[i].ELDescription = dt.Rows[i]["ELDescription"].ToString();
                    if (!Convert.IsDBNull(dt.Rows[i]["ELMarkup"])) tempArr[i].ELMarkup = Double.Parse(dt.Rows[i]["ELMarkup"].ToString());
                    // A date whose text is "{}" becomes DateTime.MinValue. Any other text must be
                    // parseable by DateTime.Parse under the current culture.
                    tempArr[i].ELDate = dt.Rows[i]["ELDate"].ToString() == "{}" ? default(DateTime) : DateTime.Parse(dt.Rows[i]["ELDate"].ToString());
                    tempArr[i].ELMemo = dt.Rows[i]["ELMemo"].ToString();
                    if (!Convert.IsDBNull(dt.Rows[i]["ELPaid"])) tempArr[i].ELPaid = Int32.Parse(dt.Rows[i]["ELPaid"].ToString());
                    tempArr[i].EmployeeID = dt.Rows[i]["EmployeeID"].ToString().Trim();
                    tempArr[i].ExpenseID = dt.Rows[i]["ExpID"].ToString().Trim();
                    // An empty or blank IsProduct becomes 0. Any other text must parse as an
                    // integer, or the whole call throws.
                    tempArr[i].IsProduct = ((dt.Rows[i]["IsProduct"].ToString().Trim() != "" && dt.Rows[i]["IsProduct"].ToString().Trim() != null)) ? Int32.Parse(dt.Rows[i]["IsProduct"].ToString()) : 0;

                    tempArr[i].ProjectID = dt.Rows[i]["ProjectID"].ToString().Trim();
                    if(!Convert.IsDBNull(dt.Rows[i]["Reimbursable"])) tempArr[i].Reimbursable = Int32.Parse(dt.Rows[i]["Reimbursable"].ToString());
                    // Only "0", "1" and "2" are recognised. Any other text, including an empty
                    // value, falls back to NotSubmitted.
                    switch (dt.Rows[i]["ApprovalStatus"].ToString())
                    {
                        case "2":
                            tempArr[i].ApprovalStatus = ExpenseLogDataTable.approveStatus.Approved;
                            break;
                        case "0":
                            tempArr[i].ApprovalStatus = ExpenseLogDataTable.approveStatus.NotSubmitted;
                            break;
                        case "1":
                            tempArr[i].ApprovalStatus = ExpenseLogDataTable.approveStatus.Submitted;
                            break;
                        default:
                            tempArr[i].ApprovalStatus = ExpenseLogDataTable.approveStatus.NotSubmitted;
                            break;
                    }
                    // Only "N", "L" and "P" are mapped. Any other value leaves ELBilled at the
                    // default of a new ExpenseLogDataTable.
                    switch (dt.Rows[i]["ELBilled"].ToString())
                    {
                        case "N":
                            tempArr[i].ELBilled = ExpenseLogDataTable.Billed.N;
                            break;
                        case "L":
                            tempArr[i].ELBilled = ExpenseLogDataTable.Billed.L;
                            break;
                        case "P":
                            tempArr[i].ELBilled = ExpenseLogDataTable.Billed.P;
                            break;
                    }
                    if (!Convert.IsDBNull(dt.Rows[i]["ELUnits"])) tempArr[i].ELUnits = Double.Parse(dt.Rows[i]["ELUnits"].ToString());
                    if (!Convert.IsDBNull(dt.Rows[i]["ELPosted"])) tempArr[i].ELPosted = Int32.Parse(dt.Rows[i]["ELPosted"].ToString());
                    if (!Convert.IsDBNull(dt.Rows[i]["ELTax1"])) tempArr[i].ELTax1 = Double.Parse(dt.Rows[i]["ELTax1"].ToString());
                    if (!Convert.IsDBNull(dt.Rows[i]["ELTax2"])) tempArr[i].ELTax2 = Double.Parse(dt.Rows[i]["ELTax2"].ToString());
                    if (!Convert.IsDBNull(dt.Rows[i]["ELTax3"])) tempArr[i].ELTax3 = Double.Parse(dt.Rows[i]["ELTax3"].ToString());

                    if (!Convert.IsDBNull(dt.Rows[i]["TransactionID"])) tempArr[i].TransactionID = new Guid(dt.Rows[i]["TransactionID"].ToString());
                    // A row with no LastUpdated gets the current UTC time at the moment of
                    // reading, not a stored value.
                    if (!Convert.IsDBNull(dt.Rows[i]["LastUpdated"])) tempArr[i].LastUpdated = DateTime.Parse(dt.Rows[i]["LastUpdated"].ToString()); 
                    else tempArr[i].LastUpdated = DateTime.UtcNow;
                    if (!Convert.IsDBNull(dt.Rows[i]["ShowMemoOnInvoice"])) tempArr[i].ShowMemoOnInvoice = Int32.Parse(dt.Rows[i]["ShowMemoOnInvoice"].ToString());
                    // Classification and PurchaseTaxRate are read only when Version is 12 or
                    // above. The currency and account columns below are read only from 13 up, the
                    // same thresholds used when writing.
                    if (Convert.ToDouble(GlobalVars.Version) >= 12.0)
                    {
                        tempArr[i].Classification = dt.Rows[i]["Classification"].ToString();
                        if (!Convert.IsDBNull(dt.Rows[i]["PurchaseTaxRate"])) tempArr[i].PurchaseTaxRate = Double.Parse(dt.Rows[i]["PurchaseTaxRate"].ToString());
                    }
                    if (Convert.ToDouble(GlobalVars.Version) >= 13.0)
                    {
                        if (!Convert.IsDBNull(dt.Rows[i]["CurrencyID"])) tempArr[i].CurrencyID = new Guid(dt.Rows[i]["CurrencyID"].ToString());
                        if (!Convert.IsDBNull(dt.Rows[i]["CurrencyMultiplier"])) tempArr[i].CurrencyMultiplier = Double.Parse(dt.Rows[i]["CurrencyMultiplier"].ToString());
                        tempArr[i].IncomeAccountID = dt.Rows[i]["IncomeAccountID"].ToString();
                        tempArr[i].ExpenseAccountID = dt.Rows[i]["ExpenseAccountID"].ToString();
                    }
                    // Resetting the dirty flags here means the values just loaded from the row do
                    // not count as changes. A later UpdateExpenseEntry then writes only the fields
                    // the caller sets after retrieval.
                    tempArr[i].IsDirtyReset();
                }
                return tempArr;
            }
            catch (Exception ex) { throw ex; }
            finally
            {
                if (dt != null) dt = null;
                GlobalVars.IsValidationOn = true;
            }

        }
        #endregion

        #region AddExpenseEntry

        /// <summary>
        /// This function will add information for the specified expense to the database.
        /// </summary>
        /// <param name="ExpenseEntry">
        /// The properties of structure ExpenseEntry which need to be set before calling this function are EmployeeID, ProjectID and ExpenseID. However its best to set all the fields valid and correctly.
        /// </param>
        /// <returns>
        /// It returns an integer value specifying whether the function completed sucessfully or not. If it is 1 it means it completed sucessfully. If it was 0 it means that it did not process the transaction.
        /// </returns>
        public int AddExpenseEntry(ExpenseLogDataTable ExpenseEntry)
        {
            if (GlobalVars.gb_AllowConnect == false)
            {
                BQSDKException ex = new BQSDKException("Connection not established");
                ex.Code = 1004;
                throw ex;
            }

            // Required IDs are checked first, then each ID must already exist in its own table.
            // Every failure raises code 1011 and stops before anything is written.
            if (ExpenseEntry.EmployeeID == "" || ExpenseEntry.EmployeeID == null)
            {
                BQSDKException ex = new BQSDKException("Employee ID is a required field");
                ex.Code = 1011;
                throw ex;
            }
            if (ExpenseEntry.ProjectID == "" || ExpenseEntry.ProjectID == null)
            {
                BQSDKException ex = new BQSDKException("Project ID is required field");
                ex.Code = 1011;
                throw ex;
            }
            if (ExpenseEntry.ExpenseID == "" || ExpenseEntry.ExpenseID == null)
            {
                BQSDKException ex = new BQSDKException("Expense ID is required field");
                ex.Code = 1011;
                throw ex;
            }


            //Check for the presence of IDs.
            if (GlobalVars.IDExists("Project", "ProjectID", ExpenseEntry.ProjectID) == 0)
            {
                BQSDKException ex = new BQSDKException("ProjectID does not exist, please transfer its details first.");
                ex.Code = 1011;
                throw ex;
            }

            if (GlobalVars.IDExists("Employee", "EmployeeID", ExpenseEntry.EmployeeID) == 0)
            {
                BQSDKException ex = new BQSDKException("EmployeeID or VendorID does not exist, please transfer its details first.");
                ex.Code = 1011;
                throw ex;
            }

            if (GlobalVars.IDExists("Expense", "ExpID", ExpenseEntry.ExpenseID) == 0)
            {
                BQSDKException ex = new BQSDKException("ExpID does not exist, please transfer its details first.");
                ex.Code = 1011;
                throw ex;
            }

            //Check to ensure that the curreny id and the income and expenses accounts exists. If not clear the data
            if (Convert.ToDouble(GlobalVars.Version) >= 13.0)
            {
                // A dirty CurrencyID that is not found in CurrencyMultiplier is cleared to null
                // instead of being rejected. Any count of zero or below counts as missing. After
                // this, the insert writes CurrencyID.ToString(), which for a null Guid? is an
                // empty string.
                if (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.currencyID) == true && GlobalVars.IDExists("CurrencyMultiplier", "CurrencyID", ExpenseEntry.CurrencyID.ToString()) <= 0) ExpenseEntry.CurrencyID = null;
                if (Convert.ToDouble(GlobalVars.Version) >= 13.0)
                {
                    // Unknown income or expense account IDs are cleared to an empty string rather
                    // than raising an exception. Only dirty fields are checked.
                    if (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.incomeAccountID) == true && GlobalVars.IDExists("AccountList", "AccountID", ExpenseEntry.IncomeAccountID.ToString()) <= 0)
                        ExpenseEntry.IncomeAccountID = "";
                }
                if (Convert.ToDouble(GlobalVars.Version) >= 13.0)
                {
                    if (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.expenseAccountID) == true && GlobalVars.IDExists("AccountList", "AccountID", ExpenseEntry.ExpenseAccountID.ToString()) <= 0)
                        ExpenseEntry.ExpenseAccountID = "";
                }
                // An unset multiplier defaults to 1.0 before the insert, so ELCostForeign equals
                // ELCost for entries without a currency.
                if (Convert.ToDouble(GlobalVars.Version) >= 13.0  && !ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.currencyMultiplier))
                    ExpenseEntry.CurrencyMultiplier = 1.0;
            }

            // The new ELID is written onto the caller's entry before the insert runs. If the
            // insert throws, the entry still carries this ID.
            Guid ELID = Guid.NewGuid();
            ExpenseEntry.ELID = ELID;
            try
            {
                // This starts at -1 and is set to 0 only for an empty or null memo.
                int memoflag = -1;
                int taxflag = 0;
                string ELIDString = ELID.ToString();

                string sSql;
                sSql = "INSERT INTO ExpenseLog(ELID,EmployeeID,ProjectID,ExpID,ELDescription,ELCost,ELMarkup,ELBillable,ELChgAmt";
                sSql += ",ELMemo,ELBilled,ELDate,ELUnits,ELMemoFlag,ELPosted,ELTax1,ELTax2,ELTax3,";
                sSql += "ELTaxFlag,Reimbursable,ELPaid,isSub,IsProduct,ApprovedBy,ApprovalStatus,LastUpdated,ShowMemoOnInvoice";
                // The column list here and the value list below must stay in the same order and
                // behind the same version tests. A column added to one list without the other
                // shifts every value after it.
                if (Convert.ToDouble(GlobalVars.Version) >= 10.0) sSql += ",CreatedOn";
                if (Convert.ToDouble(GlobalVars.Version) >= 12.0) 
                    sSql += ",Classification,PurchaseTaxRate";
                if (Convert.ToDouble(GlobalVars.Version) >= 13.0) 
                    sSql += ",CurrencyID,CurrencyMultiplier,IncomeAccountID,ExpenseAccountID,ELCostForeign";
                sSql += ") values ( ";
                sSql += GlobalVars.gf_AppendSQLInsertString(ELIDString, "guid", GlobalVars.gs_DataProvider);
                sSql += ",";
                sSql += GlobalVars.gf_AppendSQLInsertString(ExpenseEntry.EmployeeID, "", GlobalVars.gs_DataProvider);
                sSql += ",";
                sSql += GlobalVars.gf_AppendSQLInsertString(ExpenseEntry.ProjectID, "", GlobalVars.gs_DataProvider);
                sSql += ",";
                sSql += GlobalVars.gf_AppendSQLInsertString(ExpenseEntry.ExpenseID, "", GlobalVars.gs_DataProvider);
                sSql += ",";
                sSql += GlobalVars.gf_AppendSQLInsertString(ExpenseEntry.ELDescription, "", GlobalVars.gs_DataProvider);
                sSql += ",";
                sSql += GlobalVars.gf_AppendSQLInsertString(ExpenseEntry.ELCost.ToString(), "number", GlobalVars.gs_DataProvider);
                sSql += ",";
                sSql += GlobalVars.gf_AppendSQLInsertString(ExpenseEntry.ELMarkup.ToString(), "number", GlobalVars.gs_DataProvider);
                sSql += ",";
                sSql += GlobalVars.gf_AppendSQLInsertString(ExpenseEntry.ELBillable.ToString(), "number", GlobalVars.gs_DataProvider);
                sSql += ",";
                sSql += GlobalVars.gf_AppendSQLInsertString(ExpenseEntry.ELChgAmt.ToString(), "number", GlobalVars.gs_DataProvider);
                sSql += ",";
                sSql += GlobalVars.gf_AppendSQLInsertString(ExpenseEntry.ELMemo, "", GlobalVars.gs_DataProvider);
                sSql += ",";
                // The Billed enum name is stored as text, so it is "N", "L" or "P", the same
                // letters read back in GetExpenseLogBySQL.
                sSql += GlobalVars.gf_AppendSQLInsertString(ExpenseEntry.ELBilled.ToString(), "", GlobalVars.gs_DataProvider);
                sSql += ",";
                sSql += GlobalVars.gf_AppendSQLInsertString(GlobalVars.MakeUSDATE(ExpenseEntry.ELDate.ToString()), "Date", GlobalVars.gs_DataProvider);
                sSql += ",";
                sSql += GlobalVars.gf_AppendSQLInsertString(ExpenseEntry.ELUnits.ToString(), "number", GlobalVars.gs_DataProvider);
                sSql += ",";
                // ELMemoFlag is -1 when the entry has memo text and 0 when the memo is empty or
                // null.
                if (ExpenseEntry.ELMemo == "" || ExpenseEntry.ELMemo == null) memoflag = 0;
                sSql += GlobalVars.gf_AppendSQLInsertString(memoflag.ToString(), "number", GlobalVars.gs_DataProvider);
                sSql += ",";
                // ELPosted is always inserted as 0; the entry's own ELPosted is not used on
                // insert. Only an update can change it.
                sSql += GlobalVars.gf_AppendSQLInsertString("0", "number", GlobalVars.gs_DataProvider);
                sSql += ",";
                sSql += GlobalVars.gf_AppendSQLInsertString(ExpenseEntry.ELTax1.ToString(), "number", GlobalVars.gs_DataProvider);
                sSql += ",";
                sSql += GlobalVars.gf_AppendSQLInsertString(ExpenseEntry.ELTax2.ToString(), "number", GlobalVars.gs_DataProvider);
                sSql += ",";
                sSql += GlobalVars.gf_AppendSQLInsertString(ExpenseEntry.ELTax3.ToString(), "number", GlobalVars.gs_DataProvider);
                sSql += ",";
                // ELTaxFlag becomes -1 if any of the three taxes is nonzero, and stays 0
                // otherwise. For example, taxes of 0, 0 and 2.5 give -1.
                if (ExpenseEntry.ELTax1 != 0 || ExpenseEntry.ELTax2 != 0 || ExpenseEntry.ELTax3 != 0) taxflag = -1;
                sSql += GlobalVars.gf_AppendSQLInsertString(taxflag.ToString(), "number", GlobalVars.gs_DataProvider);
                sSql += ",";
                sSql += GlobalVars.gf_AppendSQLInsertString(ExpenseEntry.Reimbursable.ToString(), "number", GlobalVars.gs_DataProvider);
                sSql += ",";
                sSql += GlobalVars.gf_AppendSQLInsertString(ExpenseEntry.ELPaid.ToString(), "number", GlobalVars.gs_DataProvider);
                sSql += ",";
                // isSub comes from the Employee table, not from the entry, so the caller cannot
                // set it directly.
                string sSql1 = "Select issub from Employee where EmployeeID=" + GlobalVars.gf_AppendSQLInsertString(ExpenseEntry.EmployeeID, "", GlobalVars.gs_DataProvider) + ";";
                string isSub = GlobalVars.gf_ExecuteQueryScalar(sSql1);
                sSql += GlobalVars.gf_AppendSQLInsertString(isSub, "number", GlobalVars.gs_DataProvider);
                sSql += ",";
                sSql += GlobalVars.gf_AppendSQLInsertString(ExpenseEntry.IsProduct.ToString(), "number", GlobalVars.gs_DataProvider);
                sSql += ",";
                sSql += GlobalVars.gf_AppendSQLInsertString(ExpenseEntry.ApprovedBy, "", GlobalVars.gs_DataProvider);
                sSql += ",";
                // ApprovalStatus is stored as the enum's integer value. The read side maps the
                // text "0", "1" and "2" back to NotSubmitted, Submitted and Approved.
                sSql += GlobalVars.gf_AppendSQLInsertString(((int)ExpenseEntry.ApprovalStatus).ToString(), "number", GlobalVars.gs_DataProvider);
                sSql += ",";
                // LastUpdated is set to the current UTC time here, and CreatedOn below gets the
                // same kind of value.
                sSql += GlobalVars.gf_AppendSQLInsertString(GlobalVars.MakeUSDATE(DateTime.UtcNow.ToString()), "Date", GlobalVars.gs_DataProvider);
                sSql += ",";
                sSql += GlobalVars.gf_AppendSQLInsertString(ExpenseEntry.ShowMemoOnInvoice.ToString(), "number", GlobalVars.gs_DataProvider);
                if (Convert.ToDouble(GlobalVars.Version) >= 10.0)
                {
                    sSql += ",";
                    sSql += GlobalVars.gf_AppendSQLInsertString(GlobalVars.MakeUSDATE(DateTime.UtcNow.ToString()), "Date", GlobalVars.gs_DataProvider);
                }
                if (Convert.ToDouble(GlobalVars.Version) >= 12.0)
                {
                    sSql += ",";
                    sSql += GlobalVars.gf_AppendSQLInsertString(ExpenseEntry.Classification, "", GlobalVars.gs_DataProvider);
                    sSql += ",";
                    sSql += GlobalVars.gf_AppendSQLInsertString(ExpenseEntry.PurchaseTaxRate.ToString(), "number", GlobalVars.gs_DataProvider);
                }
                if (Convert.ToDouble(GlobalVars.Version) >= 13.0)
                {
                    sSql += ",";
                    sSql += GlobalVars.gf_AppendSQLInsertString(ExpenseEntry.CurrencyID.ToString(), "", GlobalVars.gs_DataProvider);
                    sSql += ",";
                    sSql += GlobalVars.gf_AppendSQLInsertString(ExpenseEntry.CurrencyMultiplier.ToString(), "number", GlobalVars.gs_DataProvider);
                    sSql += ",";
                    sSql += GlobalVars.gf_AppendSQLInsertString(ExpenseEntry.IncomeAccountID, "", GlobalVars.gs_DataProvider);
                    sSql += ",";
                    sSql += GlobalVars.gf_AppendSQLInsertString(ExpenseEntry.ExpenseAccountID, "", GlobalVars.gs_DataProvider);
                    sSql += ",";
                    // ELCostForeign is always ELCost times CurrencyMultiplier. For example, 100 *
                    // 0.85 gives 85. If the caller never set the multiplier, it was forced to 1.0
                    // above, so 100 * 1.0 gives 100.
                    sSql += GlobalVars.gf_AppendSQLInsertString((ExpenseEntry.ELCost * ExpenseEntry.CurrencyMultiplier).ToString(), "number", GlobalVars.gs_DataProvider);
                }
                sSql += ")";

                return GlobalVars.ExecuteNonQuery(sSql);
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }

        #endregion

        #region UpdateExpenseEntry

        /// <summary>
        /// This function will update the details of the specified expenses.
        /// </summary>
        /// <param name="ExpenseEntry">
        /// The only field that should be changed for the is the ELID. It has to be a valid ELID otherwise the function will raise error and not updated the expense. The individual fields which has to be changed should be set only, this function only updates the details of the fields set with values.
        /// </param>
        /// <param name="LastUpdated"> It determines the time when the record was last updated. To ensure that record is updated or not </param>
        /// <returns>
        /// It returns an integer value specifying whether the function completed sucessfully or not. If it is 1 it means it completed sucessfully. If it was 0 it means that it did not process the transaction.
        /// </returns>
        public int UpdateExpenseEntry(ExpenseLogDataTable ExpenseEntry, DateTime LastUpdated)
        {
            if (GlobalVars.gb_AllowConnect == false)
            {
                BQSDKException ex = new BQSDKException("Connection not established");
                ex.Code = 1004;
                throw ex;
            }

            // The ELID must already exist. Otherwise code 1012 is raised before the LastUpdated
            // and bill status checks.
            if (GlobalVars.IDExists("ExpenseLog", "ELID", ExpenseEntry.ELID.ToString()) == 0)
            {
                BQSDKException ex = new BQSDKException("ELID " + ExpenseEntry.ELID + " does not exist. Please provide a valid ELID");
                ex.Code = 1012;
                throw ex;
            }

            // The caller must pass the LastUpdated value that came with the entry when it was
            // read. This runs before anything is written, so a stale copy leaves the row untouched
            // and raises code 1015.
            if (GlobalVars.gf_CheckLastUpdate("ExpenseLog", ExpenseEntry.ELID.ToString(), LastUpdated) == false)
            {
                BQSDKException ex = new BQSDKException("The data for the ELID (" + ExpenseEntry.ELID + ") has been modified since the last time the data was retrieved by you.");
                ex.Code = 1015;
                throw ex;
            }

            // The update is refused only when ELBilled is exactly "P". Rows with "N", "L" or any
            // other value go through. This runs after the existence check, so it always queries an
            // ELID that was found.
            if (checkBillStatus(ExpenseEntry.ELID.ToString()).Equals("P"))
            {
                BQSDKException ex = new BQSDKException("A billed Expense entry cannot be updated.");
                ex.Code = 1011;
                throw ex;
            }

            //Regardless of whether the fields have been changed or not the following fields should present. This is because we cannot have activity without these fields.
            if ((ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.employeeID) && ExpenseEntry.EmployeeID == "") || ExpenseEntry.EmployeeID == null)
            {
                BQSDKException ex = new BQSDKException("Employee ID is a required field");
                ex.Code = 1011;
                throw ex;
            }
            if ((ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.projectID) && ExpenseEntry.ProjectID == "") || ExpenseEntry.ProjectID == null)
            {
                BQSDKException ex = new BQSDKException("Project ID is required field");
                ex.Code = 1011;
                throw ex;
            }
            if ((ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.expID) && ExpenseEntry.ExpenseID == "") || ExpenseEntry.ExpenseID == null)
            {
                BQSDKException ex = new BQSDKException("Expense ID is required field");
                ex.Code = 1011;
                throw ex;
            }

            //Check to ensure that the curreny id and the income and expenses accounts exists. If not clear the data
            if (Convert.ToDouble(GlobalVars.Version) >= 13.0)
            {
                // The same clearing rules as on insert apply. An invalid currency or account is
                // dropped instead of rejected.
                if (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.currencyID) == true &&  GlobalVars.IDExists("CurrencyMultiplier", "CurrencyID", ExpenseEntry.CurrencyID.ToString()) <= 0) ExpenseEntry.CurrencyID = null;
                if (Convert.ToDouble(GlobalVars.Version) >= 13.0)
                {
                    if (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.incomeAccountID) == true && GlobalVars.IDExists("AccountList", "AccountID", ExpenseEntry.IncomeAccountID.ToString()) <= 0)
                        ExpenseEntry.IncomeAccountID = "";
                }
                if (Convert.ToDouble(GlobalVars.Version) >= 13.0)
                {
                    if (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.expenseAccountID) == true && GlobalVars.IDExists("AccountList", "AccountID", ExpenseEntry.ExpenseAccountID.ToString()) <= 0)
                        ExpenseEntry.ExpenseAccountID = "";
                }
            }


            try
            {
                // This starts at -1, as on insert, and is set to 0 only for an empty or null memo.
                int memoflag = -1;
                // This starts at 0, as on insert, and becomes -1 when any tax is nonzero.
                int taxflag = 0;
                // Clauses are collected here without the UPDATE prefix, which is added only after
                // the leading comma is removed.
                string SET = "";

                // A dirty ELID is written with the same value used in the WHERE clause, so the
                // row's key does not change.
                if (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.eLID)) SET += GlobalVars.gf_AppendSQLUpdateString("ELID", ExpenseEntry.ELID.ToString(), "guid", GlobalVars.gs_DataProvider);
                if (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.employeeID)) SET += "," + GlobalVars.gf_AppendSQLUpdateString("EmployeeID", ExpenseEntry.EmployeeID, "", GlobalVars.gs_DataProvider);
                if (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.projectID)) SET += "," + GlobalVars.gf_AppendSQLUpdateString("ProjectID", ExpenseEntry.ProjectID, "", GlobalVars.gs_DataProvider);
                if (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.expID)) SET += "," + GlobalVars.gf_AppendSQLUpdateString("ExpID", ExpenseEntry.ExpenseID, "", GlobalVars.gs_DataProvider);
                if (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.eLDescription)) SET += "," + GlobalVars.gf_AppendSQLUpdateString("ELDescription", ExpenseEntry.ELDescription, "", GlobalVars.gs_DataProvider);
                if (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.eLCost)) SET += "," + GlobalVars.gf_AppendSQLUpdateString("ELCost", ExpenseEntry.ELCost.ToString(), "number", GlobalVars.gs_DataProvider);
                if (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.eLMarkup)) SET += "," + GlobalVars.gf_AppendSQLUpdateString("ELMarkup", ExpenseEntry.ELMarkup.ToString(), "number", GlobalVars.gs_DataProvider);
                if (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.eLBillable)) SET += "," + GlobalVars.gf_AppendSQLUpdateString("ELBillable", ExpenseEntry.ELBillable.ToString(), "number", GlobalVars.gs_DataProvider);
                if (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.eLChgAmt)) SET += "," + GlobalVars.gf_AppendSQLUpdateString("ELChgAmt", ExpenseEntry.ELChgAmt.ToString(), "number", GlobalVars.gs_DataProvider);
                if (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.eLMemo)) SET += "," + GlobalVars.gf_AppendSQLUpdateString("ELMemo", ExpenseEntry.ELMemo, "", GlobalVars.gs_DataProvider);
                if (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.eLBilled)) SET += "," + GlobalVars.gf_AppendSQLUpdateString("ELBilled", ExpenseEntry.ELBilled.ToString(), "", GlobalVars.gs_DataProvider);
                if (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.eLDate)) SET += "," + GlobalVars.gf_AppendSQLUpdateString("ELDate", GlobalVars.MakeUSDATE(ExpenseEntry.ELDate.ToString()), "Date", GlobalVars.gs_DataProvider);
                if (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.eLUnits)) SET += "," + GlobalVars.gf_AppendSQLUpdateString("ELUnits", ExpenseEntry.ELUnits.ToString(), "number", GlobalVars.gs_DataProvider);
                if (ExpenseEntry.ELMemo == "" || ExpenseEntry.ELMemo == null) memoflag = 0;
                // ELMemoFlag is written only when the memo itself changed. Its value follows the
                // rule used on insert: -1 for memo text, 0 for an empty or null memo.
                if (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.eLMemo)) SET += "," + GlobalVars.gf_AppendSQLUpdateString("ELMemoFlag", memoflag.ToString(), "number", GlobalVars.gs_DataProvider);
                if (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.eLPosted)) SET += "," + GlobalVars.gf_AppendSQLUpdateString("ELPosted", ExpenseEntry.ELPosted.ToString(), "number", GlobalVars.gs_DataProvider);
                if (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.eLTax1)) SET += "," + GlobalVars.gf_AppendSQLUpdateString("ELTax1", ExpenseEntry.ELTax1.ToString(), "number", GlobalVars.gs_DataProvider);
                if (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.eLTax2)) SET += "," + GlobalVars.gf_AppendSQLUpdateString("ELTax2", ExpenseEntry.ELTax2.ToString(), "number", GlobalVars.gs_DataProvider);
                if (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.eLTax3)) SET += "," + GlobalVars.gf_AppendSQLUpdateString("ELTax3", ExpenseEntry.ELTax3.ToString(), "number", GlobalVars.gs_DataProvider);
                // The flag is computed from all three current tax values. It is written when any
                // one of them is dirty, so changing ELTax1 to 0 can still leave the flag at -1 if
                // ELTax2 is nonzero.
                if (ExpenseEntry.ELTax1 != 0 || ExpenseEntry.ELTax2 != 0 || ExpenseEntry.ELTax3 != 0) taxflag = -1;
                if (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.eLTax1) || ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.eLTax2) || ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.eLTax3)) SET += "," + GlobalVars.gf_AppendSQLUpdateString("ELTaxFlag", taxflag.ToString(), "number", GlobalVars.gs_DataProvider);
                if (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.reimbursable)) SET += "," + GlobalVars.gf_AppendSQLUpdateString("Reimbursable", ExpenseEntry.Reimbursable.ToString(), "number", GlobalVars.gs_DataProvider);
                if (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.eLPaid)) SET += "," + GlobalVars.gf_AppendSQLUpdateString("ELPaid", ExpenseEntry.ELPaid.ToString(), "number", GlobalVars.gs_DataProvider);
                // isSub is always re-read from the Employee row and written, even when EmployeeID
                // did not change. This keeps it in step with the employee's current setting.
                string sSql1 = "Select issub from Employee where EmployeeID=" + GlobalVars.gf_AppendSQLInsertString(ExpenseEntry.EmployeeID, "", GlobalVars.gs_DataProvider) + ";";
                string isSub = GlobalVars.gf_ExecuteQueryScalar(sSql1);
                // Unlike the other columns, isSub is added on every update, regardless of dirty
                // flags.
                SET += "," + GlobalVars.gf_AppendSQLUpdateString("isSub", isSub, "number", GlobalVars.gs_DataProvider);
                if (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.isProduct)) SET += "," + GlobalVars.gf_AppendSQLUpdateString("IsProduct", ExpenseEntry.IsProduct.ToString(), "number", GlobalVars.gs_DataProvider);
                if (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.approvedBy)) SET += "," + GlobalVars.gf_AppendSQLUpdateString("ApprovedBy", ExpenseEntry.ApprovedBy, "", GlobalVars.gs_DataProvider);
                if (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.approvalStatus)) SET += "," + GlobalVars.gf_AppendSQLUpdateString("ApprovalStatus", ((int)ExpenseEntry.ApprovalStatus).ToString(), "number", GlobalVars.gs_DataProvider);
                if (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.transactionID)) SET += "," + GlobalVars.gf_AppendSQLUpdateString("TransactionID", ExpenseEntry.TransactionID.ToString(), "guid", GlobalVars.gs_DataProvider);

                // LastUpdated is written on every update, even when no other field is dirty. This
                // changes the stored value, so a copy read before this write no longer matches it.
                SET += "," + GlobalVars.gf_AppendSQLUpdateString("LastUpdated", GlobalVars.MakeUSDATE(DateTime.UtcNow.ToString()), "date", GlobalVars.gs_DataProvider);
                if (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.showMemoOnInvoice)) SET += "," + GlobalVars.gf_AppendSQLUpdateString("ShowMemoOnInvoice", ExpenseEntry.ShowMemoOnInvoice.ToString(), "number", GlobalVars.gs_DataProvider);

                if (Convert.ToDouble(GlobalVars.Version) >= 12.0)
                {
                    if (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.classification)) SET += "," + GlobalVars.gf_AppendSQLUpdateString("Classification", ExpenseEntry.Classification, "", GlobalVars.gs_DataProvider);
                    if (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.purchaseTaxRate)) SET += "," + GlobalVars.gf_AppendSQLUpdateString("PurchaseTaxRate", ExpenseEntry.PurchaseTaxRate.ToString(), "number", GlobalVars.gs_DataProvider);
                }
                if (Convert.ToDouble(GlobalVars.Version) >= 13.0)
                {
                    if (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.currencyID)) SET += "," + GlobalVars.gf_AppendSQLUpdateString("CurrencyID", ExpenseEntry.CurrencyID.ToString(), "", GlobalVars.gs_DataProvider);
                    if (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.currencyMultiplier)) SET += "," + GlobalVars.gf_AppendSQLUpdateString("CurrencyMultiplier", ExpenseEntry.CurrencyMultiplier.ToString(), "number", GlobalVars.gs_DataProvider);
                    if (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.incomeAccountID)) SET += "," + GlobalVars.gf_AppendSQLUpdateString("IncomeAccountID", ExpenseEntry.IncomeAccountID.ToString(), "", GlobalVars.gs_DataProvider);
                    if (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.expenseAccountID)) SET += "," + GlobalVars.gf_AppendSQLUpdateString("ExpenseAccountID", ExpenseEntry.ExpenseAccountID.ToString(), "", GlobalVars.gs_DataProvider);
                    // When only one side of ELCostForeign has changed, the column name is used for
                    // the unchanged side so the database multiplies by the stored value. For
                    // example, a new ELCost of 50 with an untouched multiplier gives "50 *
                    // CurrencyMultiplier". A new multiplier of 0.8 with an untouched cost gives
                    // "ELCost * 0.8".
                    if (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.eLCost) || ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.currencyMultiplier)) SET += "," + GlobalVars.gf_AppendSQLUpdateString("ELCostForeign", (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.eLCost) ? ExpenseEntry.ELCost.ToString() : "ELCost") + " * " + (ExpenseEntry.IsDirty(ExpenseLogDataTable.IsDirtyenum.currencyMultiplier) ? ExpenseEntry.CurrencyMultiplier.ToString() : "CurrencyMultiplier"), "number", GlobalVars.gs_DataProvider);
                }
                
                // The WHERE clause is appended before the leading comma is stripped. This does not
                // matter, because only the start of the string is trimmed.
                SET += " WHERE ELID=" + GlobalVars.gf_AppendSQLInsertString(ExpenseEntry.ELID.ToString(), "Guid", GlobalVars.gs_DataProvider);

                // Every clause after the first one starts with a comma, so the text begins with a
                // comma whenever ELID is not dirty. The WHERE clause is already appended at this
                // point, but only the front is trimmed. The result is never empty, because isSub
                // and LastUpdated are always added.
                if (SET.StartsWith(",")) SET = SET.Substring(1);
                SET = "UPDATE ExpenseLog SET " + SET;
                int updated = GlobalVars.ExecuteNonQuery(SET);
                // The flags are cleared only after ExecuteNonQuery returns. If the statement
                // throws, the entry keeps its dirty flags, and calling again writes the same set
                // of columns.
                ExpenseEntry.IsDirtyReset();
                return updated;
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }

        /// <summary>
        /// Returns the ELBilled text of the row as given by the scalar query. UpdateExpenseEntry
        /// compares this against "P".
        /// </summary>
        private string checkBillStatus(string ELID)
        {
            string q = "SELECT ELBilled FROM ExpenseLog WHERE ELID = " + GlobalVars.gf_AppendSQLInsertString(ELID, "GUID", GlobalVars.gs_DataProvider) + ";";
            string state = GlobalVars.gf_ExecuteQueryScalar(q);
            return state;
        }
        #endregion

        #region DeleteExpenseEntry

        /// <summary>
        /// This function will delete all the details of the specified expenses.
        /// </summary>
        /// <param name="ELID"> First parameter is the guid id of the expense to be deleted </param>
        /// <returns>
        /// It returns an integer value specifying whether the function completed sucessfully or not. If it is 1 it means it completed sucessfully. If it was 0 it means that it did not process the transaction.
        /// </returns>

        public int DeleteExpenseEntry(Guid ELID)
        {
            if (GlobalVars.gb_AllowConnect == false)
            {
                BQSDKException ex = new BQSDKException("Connection not established");
                ex.Code = 1004;
                throw ex;
            }

            try
            {
                // Unlike UpdateExpenseEntry, no existence or bill status check runs here. The
                // result of ExecuteNonQuery is returned as is.
                string sSql = "DELETE FROM ExpenseLog Where ELID=" + GlobalVars.gf_AppendSQLInsertString(ELID.ToString(), "GUID", GlobalVars.gs_DataProvider);

                return GlobalVars.ExecuteNonQuery(sSql);
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }
        #endregion
    }
}
