/*
 * Reads, adds, deletes and updates rows of the Project table for COM callers, turning each stored
 * row into a ProjectDataTable and back. The four public GetProject overloads build SELECT text and
 * hand it to GetProjectBySQL, which fetches one page through the private GetProject(string, int)
 * and maps every column, then clears each object's dirty flags. UpdateProject relies on those
 * flags to send only the fields a caller changed afterwards, and it needs the LastUpdated value
 * read with the row. Shared GlobalVars state governs everything: gb_AllowConnect gates every
 * public method except GetTotalPages, and Version decides which column groups are read and
 * written.
 */
namespace BillQuickSDK2012
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// AutoDual exposes the class's public methods to COM through a dual interface, so COM clients
    /// see the overloaded GetTotalPages and GetProject methods under decorated names such as
    /// GetProject_2.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Project
    {
        /// <summary>
        /// Returns whatever GlobalVars.NoOfRows reports for the Project table with an empty filter;
        /// unlike the GetProject overloads it does not test gb_AllowConnect first.
        /// </summary>
        public int GetTotalPages()
        {
            return GlobalVars.NoOfRows("Project", "");
        }

        /// <summary>
        /// Same count, with sFilter forwarded to NoOfRows unchanged.
        /// </summary>
        public int GetTotalPages(string sFilter)
        {
            return GlobalVars.NoOfRows("Project", sFilter);
        }

        /// <summary>
        /// Unfiltered, unsorted read of one page; PageNo travels unchanged through GetProjectBySQL
        /// down to GlobalVars.GetDataTable.
        /// </summary>
        public ProjectDataTable[] GetProject(int PageNo)
        {
            // Each public reader repeats the connection test that GetProjectBySQL also makes, so a
            // closed connection surfaces as a BQSDKException whose Code is CONNECTION_ERROR before
            // any SQL is built.
            if (GlobalVars.gb_AllowConnect)
            {
                string strSQL = "SELECT * FROM Project ";
                return this.GetProjectBySQL(strSQL, PageNo);
            }
            else
            {
                // Failures are reported as BQSDKException with Code set to an SDKExceptionCode
                // value, which callers can test instead of parsing the message text.
                BQSDKException ex = new BQSDKException("Connection not established");
                ex.Code = (int)SDKExceptionCode.CONNECTION_ERROR;
                throw ex;
            }
        }

        /// <summary>
        /// Reads one page of projects with a given status, optionally narrowed by FilterCreiteria
        /// and ordered by SortOrder, both of which are raw SQL fragments.
        /// </summary>
        public ProjectDataTable[] GetProject(ProjectDataTable.Status ProjectStatus, string SortOrder, string FilterCreiteria, int PageNo)
        {
            if (GlobalVars.gb_AllowConnect)
            {
                // Status.ToString() yields the member name, for example Status.Hold becomes
                // 'Hold', the same text the status switch in GetProjectBySQL maps back to
                // Status.Hold.
                string strSQL = "SELECT * FROM Project WHERE ProjectStatus = '" + ProjectStatus.ToString() + "'";
                // An empty filter adds no condition; otherwise the text is appended verbatim after
                // AND, so it must be a complete SQL predicate on Project columns.
                if (FilterCreiteria != "")
                {
                    strSQL = strSQL + " AND ";
                    strSQL = strSQL + FilterCreiteria;
                }
                // SortOrder is placed after ORDER BY as written, for example Hold with SortOrder
                // "ProjectName DESC" gives "SELECT * FROM Project WHERE ProjectStatus = 'Hold'
                // ORDER BY ProjectName DESC".
                if (SortOrder != "")
                {
                    strSQL = strSQL + " ORDER BY ";
                    strSQL = strSQL + SortOrder;
                }
                return this.GetProjectBySQL(strSQL, PageNo);
            }
            else
            {
                BQSDKException ex = new BQSDKException("Connection not established");
                ex.Code = (int)SDKExceptionCode.CONNECTION_ERROR;
                throw ex;
            }
        }

        /// <summary>
        /// Reads one page of projects with a given contract type, with the same optional filter and
        /// sort handling as the status overload.
        /// </summary>
        public ProjectDataTable[] GetProject(ProjectDataTable.ProjectContractType ProjectContractType, string SortOrder, string FilterCreiteria, int PageNo)
        {
            if (GlobalVars.gb_AllowConnect)
            {
                // ContractTypeText is needed because several members are stored under different
                // text, for example CostPlusFixedFee is matched as 'Cost + Fixed Fee'; plain
                // ToString would compare against 'CostPlusFixedFee', which the reader's contract
                // switch does not recognise.
                string strSQL = "SELECT * FROM Project WHERE ProjectConType = '" + ContractTypeText(ProjectContractType) + "'";
                if (FilterCreiteria != "")
                {
                    strSQL = strSQL + " AND ";
                    strSQL = strSQL + FilterCreiteria;
                }
                if (SortOrder != "")
                {
                    strSQL = strSQL + " ORDER BY ";
                    strSQL = strSQL + SortOrder;
                }
                return this.GetProjectBySQL(strSQL, PageNo);
            }
            else
            {
                BQSDKException ex = new BQSDKException("Connection not established");
                ex.Code = (int)SDKExceptionCode.CONNECTION_ERROR;
                throw ex;
            }
        }

        /// <summary>
        /// Reads one page of projects whose ProjectID lies in a range, with the same optional
        /// filter and sort handling as the other overloads.
        /// </summary>
        public ProjectDataTable[] GetProject(string FromID, string ToID, string SortOrder, string FilterCreiteria, int PageNo)
        {
            if (GlobalVars.gb_AllowConnect)
            {
                // Both range ends pass through gf_CleanString before being placed between quotes
                // in the BETWEEN clause.
                FromID = GlobalVars.gf_CleanString(FromID);
                ToID = GlobalVars.gf_CleanString(ToID);
                // BETWEEN is inclusive and compares the IDs as text, so From 'A' To 'B' takes 'A:'
                // and 'AB:' but not 'B:', because 'B:' sorts after 'B'; to take every phase of
                // code B, the upper bound must sort after all of them.
                string strSQL = "SELECT * FROM Project WHERE  ProjectID BETWEEN '" + FromID + "' AND '" + ToID + "'";
                if (FilterCreiteria != "")
                {
                    strSQL = strSQL + " AND ";
                    strSQL = strSQL + FilterCreiteria;
                }
                if (SortOrder != "")
                {
                    strSQL = strSQL + " ORDER BY ";
                    strSQL = strSQL + SortOrder;
                }
                return this.GetProjectBySQL(strSQL, PageNo);
            }
            else
            {
                BQSDKException ex = new BQSDKException("Connection not established");
                ex.Code = (int)SDKExceptionCode.CONNECTION_ERROR;
                throw ex;
            }
        }

        /// <summary>
        /// Central reader for all public GetProject overloads: fetches one page for strSQL and maps
        /// each DataRow onto a new ProjectDataTable, converting stored text into enums and numbers.
        /// </summary>
        private ProjectDataTable[] GetProjectBySQL(string strSQL, int PageNo)
        {
            // This check is repeated because every public overload reaches here; it keeps the
            // method self-contained if another caller is added.
            if (!GlobalVars.gb_AllowConnect)
            {
                BQSDKException ex = new BQSDKException("Connection not established");
                ex.Code = (int)SDKExceptionCode.CONNECTION_ERROR;
                throw ex;
            }
            System.Data.DataTable mydt;
            ProjectDataTable[] rowDataTable;
            try
            {
                // Resolves to the private GetProject(string, int) overload, which refuses
                // non-SELECT text through checkSQL before any data is fetched.
                mydt = this.GetProject(strSQL, PageNo);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            // The array is sized to the rows actually returned for the page, so an empty page
            // yields a zero-length array rather than null.
            rowDataTable = new ProjectDataTable[mydt.Rows.Count];
            // Validation is switched off while the setters are fed stored values and switched back
            // on in the finally block, so the flag is restored even when a parse below throws.
            GlobalVars.IsValidationOn = false;
            try
            {
                for (int i = 0; i < mydt.Rows.Count; i++)
                {
                    rowDataTable[i] = new ProjectDataTable();
                    // Text columns are read with ToString, and DBNull.ToString() is an empty
                    // string, so a null ClientID arrives as "" rather than null.
                    rowDataTable[i].ClientID = mydt.Rows[i]["ClientID"].ToString();
                    // Dates are set only when the column is not DBNull; otherwise the property
                    // keeps whatever a new ProjectDataTable holds. The value round-trips through
                    // ToString and DateTime.Parse in the current culture.
                    if (!Convert.IsDBNull(mydt.Rows[i]["DueDate"])) rowDataTable[i].DueDate = DateTime.Parse(mydt.Rows[i]["DueDate"].ToString());
                    rowDataTable[i].EmployeeID = mydt.Rows[i]["EmployeeID"].ToString();
                    // Numeric pattern used for every amount: a DBNull column gives empty text and
                    // therefore 0, otherwise the text is parsed, for example a stored 8.25 becomes
                    // "8.25" and then 8.25.
                    rowDataTable[i].MainExpenseTax = mydt.Rows[i]["MainExpenseTax"].ToString() == "" ? 0 : Double.Parse(mydt.Rows[i]["MainExpenseTax"].ToString());
                    rowDataTable[i].MainServiceTax = mydt.Rows[i]["MainServiceTax"].ToString() == "" ? 0 : Double.Parse(mydt.Rows[i]["MainServiceTax"].ToString());
                    rowDataTable[i].ParentProjectID = mydt.Rows[i]["ParentProjectID"].ToString();
                    rowDataTable[i].PhaseDescription = mydt.Rows[i]["PhaseDescription"].ToString();
                    rowDataTable[i].ProjectCity = mydt.Rows[i]["ProjectCity"].ToString();
                    rowDataTable[i].ProjectCode = mydt.Rows[i]["ProjectCode"].ToString();
                    rowDataTable[i].ProjectConAmt = mydt.Rows[i]["ProjectConAmt"].ToString() == "" ? 0 : Double.Parse(mydt.Rows[i]["ProjectConAmt"].ToString());
                    rowDataTable[i].ProjectCost = mydt.Rows[i]["ProjectCost"].ToString() == "" ? 0 : Double.Parse(mydt.Rows[i]["ProjectCost"].ToString());
                    rowDataTable[i].ProjectCountry = mydt.Rows[i]["ProjectCountry"].ToString();
                    rowDataTable[i].ProjectExpAmt = mydt.Rows[i]["ProjectExpAmt"].ToString() == "" ? 0 : Double.Parse(mydt.Rows[i]["ProjectExpAmt"].ToString());
                    // The property RecurringBillAmt is filled from the column
                    // projectBillSchedRecurrAmt; AddProject and UpdateProject write the same
                    // column under the name ProjectBillSchedRecurrAmt.
                    rowDataTable[i].RecurringBillAmt = mydt.Rows[i]["projectBillSchedRecurrAmt"].ToString() == "" ? 0 : Double.Parse(mydt.Rows[i]["projectBillSchedRecurrAmt"].ToString());
                    rowDataTable[i].ProjectID = mydt.Rows[i]["ProjectID"].ToString();
                    rowDataTable[i].ProjectMemo = mydt.Rows[i]["ProjectMemo"].ToString();
                    rowDataTable[i].ProjectName = mydt.Rows[i]["ProjectName"].ToString();
                    rowDataTable[i].ProjectPhase = mydt.Rows[i]["ProjectPhase"].ToString();
                    rowDataTable[i].ProjectServAmt = mydt.Rows[i]["ProjectServAmt"].ToString() == "" ? 0 : Double.Parse(mydt.Rows[i]["ProjectServAmt"].ToString());

                    if (!Convert.IsDBNull(mydt.Rows[i]["ProjectStartDate"])) rowDataTable[i].ProjectStartDate = DateTime.Parse(mydt.Rows[i]["ProjectStartDate"].ToString());
                    rowDataTable[i].ProjectStreet = mydt.Rows[i]["ProjectStreet"].ToString();
                    rowDataTable[i].ProjectZip = mydt.Rows[i]["ProjectZip"].ToString();

                    // GlobalVars.Version is converted to a number for each comparison; FixedFee
                    // and FixedFeePercentage are read only when it is 10 or higher, matching the
                    // column groups AddProject and UpdateProject write.
                    if (Convert.ToDouble(GlobalVars.Version) >= 10)
                    {
                        rowDataTable[i].fixedfee = mydt.Rows[i]["FixedFee"].ToString() == "" ? 0 : Double.Parse(mydt.Rows[i]["FixedFee"].ToString());
                        rowDataTable[i].fixedfeePercentage = mydt.Rows[i]["FixedFeePercentage"].ToString() == "" ? 0 : Double.Parse(mydt.Rows[i]["FixedFeePercentage"].ToString());
                    }

                    // Maps stored status text to the enum; any text not listed, including the
                    // empty string from DBNull, becomes Active.
                    switch (mydt.Rows[i]["ProjectStatus"].ToString())
                    {
                        case "Active":
                            rowDataTable[i].ProjectStatus = ProjectDataTable.Status.Active;
                            break;
                        case "Archived":
                            rowDataTable[i].ProjectStatus = ProjectDataTable.Status.Archived;
                            break;
                        case "Completed":
                            rowDataTable[i].ProjectStatus = ProjectDataTable.Status.Completed;
                            break;
                        case "Hold":
                            rowDataTable[i].ProjectStatus = ProjectDataTable.Status.Hold;
                            break;
                        case "Inactive":
                            rowDataTable[i].ProjectStatus = ProjectDataTable.Status.Inactive;
                            break;
                        case "Main":
                            rowDataTable[i].ProjectStatus = ProjectDataTable.Status.Main;
                            break;
                        case "Canceled":
                            rowDataTable[i].ProjectStatus = ProjectDataTable.Status.Canceled;
                            break;
                        default:
                            rowDataTable[i].ProjectStatus = ProjectDataTable.Status.Active;
                            break;
                    }

                    // Inverse of ContractTypeText: stored "Marketing" becomes the member
                    // Marketting, and unknown or empty text becomes Hourly.
                    switch (mydt.Rows[i]["ProjectConType"].ToString())
                    {
                        case "Hourly Not to Exceed":
                            rowDataTable[i].ProjectConType = ProjectDataTable.ProjectContractType.HourlyNotToExceed;
                            break;
                        case "Fixed":
                            rowDataTable[i].ProjectConType = ProjectDataTable.ProjectContractType.Fixed;
                            break;
                        case "Hourly":
                            rowDataTable[i].ProjectConType = ProjectDataTable.ProjectContractType.Hourly;
                            break;
                        case "Percentage":
                            rowDataTable[i].ProjectConType = ProjectDataTable.ProjectContractType.Percentage;
                            break;
                        case "Overhead":
                            rowDataTable[i].ProjectConType = ProjectDataTable.ProjectContractType.Overhead;
                            break;
                        case "Marketing":
                            rowDataTable[i].ProjectConType = ProjectDataTable.ProjectContractType.Marketting;
                            break;
                        case "Recurring":
                            rowDataTable[i].ProjectConType = ProjectDataTable.ProjectContractType.Recurring;
                            break;
                        case "Recurring With Cap":
                            rowDataTable[i].ProjectConType = ProjectDataTable.ProjectContractType.RecurringWithCap;
                            break;
                        case "Recurring + Expense":
                            rowDataTable[i].ProjectConType = ProjectDataTable.ProjectContractType.RecurringExpense;
                            break;
                        case "Cost + Fixed Fee":
                            rowDataTable[i].ProjectConType = ProjectDataTable.ProjectContractType.CostPlusFixedFee;
                            break;
                        case "Cost + Percentage":
                            rowDataTable[i].ProjectConType = ProjectDataTable.ProjectContractType.CostPlusPercentage;
                            break;
                        default:
                            rowDataTable[i].ProjectConType = ProjectDataTable.ProjectContractType.Hourly;
                            break;
                    }

                    // Only "Semi-Annually" and "Upon Limit" differ from their member names,
                    // matching the two special cases when writing; unknown or empty text becomes
                    // Weekly.
                    switch (mydt.Rows[i]["projectBillSchedFreq"].ToString())
                    {
                        case "Weekly":
                            rowDataTable[i].ProjectFrequency = ProjectDataTable.Frequency.Weekly;
                            break;
                        case "Biweekly":
                            rowDataTable[i].ProjectFrequency = ProjectDataTable.Frequency.Biweekly;
                            break;
                        case "Semimonthly":
                            rowDataTable[i].ProjectFrequency = ProjectDataTable.Frequency.Semimonthly;
                            break;
                        case "Monthly":
                            rowDataTable[i].ProjectFrequency = ProjectDataTable.Frequency.Monthly;
                            break;
                        case "Bimonthly":
                            rowDataTable[i].ProjectFrequency = ProjectDataTable.Frequency.Bimonthly;
                            break;
                        case "Quarterly":
                            rowDataTable[i].ProjectFrequency = ProjectDataTable.Frequency.Quarterly;
                            break;
                        case "Semi-Annually":
                            rowDataTable[i].ProjectFrequency = ProjectDataTable.Frequency.SemiAnnually;
                            break;
                        case "Annually":
                            rowDataTable[i].ProjectFrequency = ProjectDataTable.Frequency.Annually;
                            break;
                        case "Upon Limit":
                            rowDataTable[i].ProjectFrequency = ProjectDataTable.Frequency.UponLimit;
                            break;
                        default:
                            rowDataTable[i].ProjectFrequency = ProjectDataTable.Frequency.Weekly;
                            break;
                    }

                    // A missing LastUpdated is replaced by the current UTC time, so the object
                    // always carries a value the caller can hand back to UpdateProject.
                    if (!Convert.IsDBNull(mydt.Rows[i]["LastUpdated"])) rowDataTable[i].LastUpdated = DateTime.Parse(mydt.Rows[i]["LastUpdated"].ToString());
                    else rowDataTable[i].LastUpdated = DateTime.UtcNow;

                    // Version 12 flags are read with int.Parse, so the stored text must be an
                    // integer such as 0 or -1; a parse failure leaves this loop and the page is
                    // not returned.
                    if (Convert.ToDouble(GlobalVars.Version) >= 12)
                    {
                        if (!Convert.IsDBNull(mydt.Rows[i]["TEMemoRequired"])) rowDataTable[i].TEMemoRequired = int.Parse(mydt.Rows[i]["TEMemoRequired"].ToString());
                        if (!Convert.IsDBNull(mydt.Rows[i]["ELMemoRequired"])) rowDataTable[i].ELMemoRequired = int.Parse(mydt.Rows[i]["ELMemoRequired"].ToString());
                        if (!Convert.IsDBNull(mydt.Rows[i]["PreventEL"])) rowDataTable[i].PreventEL = int.Parse(mydt.Rows[i]["PreventEL"].ToString());
                        if (!Convert.IsDBNull(mydt.Rows[i]["ShowACTSummary"])) rowDataTable[i].ShowACTSummary = int.Parse(mydt.Rows[i]["ShowACTSummary"].ToString());
                        if (!Convert.IsDBNull(mydt.Rows[i]["ShowGST"])) rowDataTable[i].ShowGST = int.Parse(mydt.Rows[i]["ShowGST"].ToString());
                        // DefaultGroupID is plain text; DBNull becomes an empty string, as with
                        // the other text columns.
                        rowDataTable[i].DefaultGroupID = mydt.Rows[i]["DefaultGroupID"].ToString();
                    }

                    if (Convert.ToDouble(GlobalVars.Version) >= 13)
                    {
                        // MinimumRetainer is a decimal, parsed from the column text only when it
                        // is not DBNull.
                        if (!Convert.IsDBNull(mydt.Rows[i]["MinimumRetainer"])) rowDataTable[i].MinimumRetainer = Decimal.Parse(mydt.Rows[i]["MinimumRetainer"].ToString());
                        if (!Convert.IsDBNull(mydt.Rows[i]["UseBudgetComparison"])) rowDataTable[i].UseBudgetComparison = int.Parse(mydt.Rows[i]["UseBudgetComparison"].ToString());
                    }
                    
                    // Every setter above may have marked its field dirty; resetting here makes a
                    // freshly read object report no changes, so a later UpdateProject sends only
                    // the fields the caller changes afterwards.
                    rowDataTable[i].IsDirtyReset();
                }
                return rowDataTable;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Only the local reference is dropped; the returned ProjectDataTable objects hold
                // copied values, not rows of mydt.
                if (mydt != null) mydt = null;
                GlobalVars.IsValidationOn = true;
            }
        }

        /// <summary>
        /// Gate between the readers and GlobalVars.GetDataTable: text that checkSQL rejects throws
        /// SQL_ERROR, otherwise the page of rows for PageNo is returned.
        /// </summary>
        private System.Data.DataTable GetProject(string strSQL, int PageNo)
        {
            if (GlobalVars.checkSQL(strSQL))
            {
                return (GlobalVars.GetDataTable(strSQL, PageNo));
            }
            else
            {
                BQSDKException ex = new BQSDKException("The SQL Query should only be a SELECT Query");
                ex.Code = (int)SDKExceptionCode.SQL_ERROR;
                throw ex;
            }
        }

        /// <summary>
        /// Inserts one project and its ProjectGroupDetail row. Validation runs first in a fixed
        /// order: connection, required fields, ProjectID derivation, client and duplicate checks,
        /// contract rules; only then are the two INSERTs executed. Returns the first INSERT's
        /// result.
        /// </summary>
        public int AddProject(ProjectDataTable ProjectData)
        {
            if (!GlobalVars.gb_AllowConnect)
            {
                BQSDKException ex = new BQSDKException("Connection not established");
                ex.Code = (int)SDKExceptionCode.CONNECTION_ERROR;
                throw ex;
            }

            // ProjectCode is checked first because the ProjectID built on the next lines depends
            // on it.
            if (ProjectData.ProjectCode == "" || ProjectData.ProjectCode == null)
            {
                BQSDKException ex = new BQSDKException("Project Code is required field");
                ex.Code = (int)SDKExceptionCode.MISSING_REQUIRED_FIELDS;
                throw ex;
            }

            // ProjectID is always derived and any caller-supplied value is overwritten: Code
            // "1001" with no phase gives "1001:", with phase "A" gives "1001:A". The change stays
            // on the caller's object even if a later check throws.
            if (ProjectData.ProjectPhase == "" || ProjectData.ProjectPhase == null)
                ProjectData.ProjectID = ProjectData.ProjectCode + ":";
            else
                ProjectData.ProjectID = ProjectData.ProjectCode + ":" + ProjectData.ProjectPhase;

            // Name, client, manager and status are required in that order; the first missing one
            // decides the message.
            if (ProjectData.ProjectName == "" || ProjectData.ProjectName == null)
            {
                BQSDKException ex = new BQSDKException("Project ProjectName is required field");
                ex.Code = (int)SDKExceptionCode.MISSING_REQUIRED_FIELDS;
                throw ex;
            }

            if (ProjectData.ClientID == "" || ProjectData.ClientID == null)
            {
                BQSDKException ex = new BQSDKException("Project ClientID is required field");
                ex.Code = (int)SDKExceptionCode.MISSING_REQUIRED_FIELDS;
                throw ex;
            }

            if (ProjectData.EmployeeID == "" || ProjectData.EmployeeID == null)
            {
                BQSDKException ex = new BQSDKException("Project EmployeeID (Project Manager) is required field");
                ex.Code = (int)SDKExceptionCode.MISSING_REQUIRED_FIELDS;
                throw ex;
            }

            if (ProjectData.ProjectStatus.ToString() == "" || ProjectData.ProjectStatus == null)
            {
                BQSDKException ex = new BQSDKException("Project Status is required field");
                ex.Code = (int)SDKExceptionCode.MISSING_REQUIRED_FIELDS;
                throw ex;
            }

            // The client must already exist; an IDExists result of 0 rejects the project with
            // MISSING_REQUIRED_FIELDS.
            if (GlobalVars.IDExists("Client", "ClientID", ProjectData.ClientID) == 0)
            {
                BQSDKException ex = new BQSDKException("ClientID does not exist, please transfer its details first.");
                ex.Code = (int)SDKExceptionCode.MISSING_REQUIRED_FIELDS;
                throw ex;
            }

            // Duplicate test on the derived ID, so adding Code "1001" with no phase twice fails
            // the second time because "1001:" is already present.
            if (GlobalVars.IDExists("Project", "ProjectID", ProjectData.ProjectID) > 0)
            {
                BQSDKException ex = new BQSDKException("ProjectID already exist.");
                ex.Code = (int)SDKExceptionCode.MISSING_REQUIRED_FIELDS;
                throw ex;
            }

            // Only 0 and -1 are kept for UseBudgetComparison; any other value, such as 1, is
            // silently changed to 0 before it is written.
            if (ProjectData.UseBudgetComparison != 0 && ProjectData.UseBudgetComparison != -1)
            {
                ProjectData.UseBudgetComparison = 0;
            }

            if (ProjectData.ProjectConType.ToString() == "" || ProjectData.ProjectConType == null)
            {
                BQSDKException ex = new BQSDKException("Project Contract Type is required field");
                ex.Code = (int)SDKExceptionCode.MISSING_REQUIRED_FIELDS;
                throw ex;
            }

            // Contract rules: Fixed, HourlyNotToExceed and Percentage need ProjectConAmt above 0;
            // RecurringWithCap also needs RecurringBillAmt above 0; both Cost-plus types need
            // Version 10 or higher, and CostPlusFixedFee also needs both amounts above 0; the
            // remaining five listed types need nothing.
            switch (ProjectData.ProjectConType)
            {
                case ProjectDataTable.ProjectContractType.Fixed:
                case ProjectDataTable.ProjectContractType.HourlyNotToExceed:
                case ProjectDataTable.ProjectContractType.Percentage:
                    {
                        if (ProjectData.ProjectConAmt <= 0)
                        {
                            BQSDKException ex = new BQSDKException("You need to specify Contract Amount greater then zero");
                            ex.Code = (int)SDKExceptionCode.VALIDATION_ERROR;
                            throw ex;
                        }
                        break;
                    }
                // For a capped recurring contract both the cap (ProjectConAmt) and the per-bill
                // amount are checked, contract amount first.
                case ProjectDataTable.ProjectContractType.RecurringWithCap:
                    {
                        if (ProjectData.ProjectConAmt <= 0)
                        {
                            BQSDKException ex = new BQSDKException("You need to specify Contract Amount greater then zero");
                            ex.Code = (int)SDKExceptionCode.VALIDATION_ERROR;
                            throw ex;
                        }
                        if (ProjectData.RecurringBillAmt <= 0)
                        {
                            BQSDKException ex = new BQSDKException("You need to specify Recurring Bill Amount greater then zero");
                            ex.Code = (int)SDKExceptionCode.VALIDATION_ERROR;
                            throw ex;
                        }
                        break;
                    }
                case ProjectDataTable.ProjectContractType.CostPlusFixedFee:
                    {
                        // The Cost-plus types depend on the FixedFee columns, which this class
                        // reads and writes only from Version 10 on.
                        if (Convert.ToDouble(GlobalVars.Version) < 10)
                        {
                            BQSDKException ex = new BQSDKException("This Contract type is not available for current Version of BillQuick");
                            ex.Code = (int)SDKExceptionCode.VALIDATION_ERROR;
                            throw ex;
                        }
                        // Either amount failing is enough, for example ProjectConAmt 5000 with
                        // fixedfee 0 is rejected.
                        if (ProjectData.ProjectConAmt <= 0 || ProjectData.fixedfee <= 0)
                        {
                            BQSDKException ex = new BQSDKException("You need to specify Contract Amount and Fixed Fee Amount greater then zero");
                            ex.Code = (int)SDKExceptionCode.VALIDATION_ERROR;
                            throw ex;
                        }
                        break;
                    }
                case ProjectDataTable.ProjectContractType.CostPlusPercentage:
                    {
                        if (Convert.ToDouble(GlobalVars.Version) < 10)
                        {
                            BQSDKException ex = new BQSDKException("This Contract type is not available for current Version of BillQuick");
                            ex.Code = (int)SDKExceptionCode.VALIDATION_ERROR;
                            throw ex;
                        }
                        break;
                    }
                case ProjectDataTable.ProjectContractType.Hourly:
                case ProjectDataTable.ProjectContractType.Marketting:
                case ProjectDataTable.ProjectContractType.Overhead:
                case ProjectDataTable.ProjectContractType.Recurring:
                case ProjectDataTable.ProjectContractType.RecurringExpense:
                    {
                        break;
                    }
                // Reached by numeric values outside the named members, which a COM caller can pass
                // as an enum.
                default:
                    {
                        BQSDKException ex = new BQSDKException("You need to select valid Contract Type");
                        ex.Code = (int)SDKExceptionCode.VALIDATION_ERROR;
                        throw ex;
                    }
            }

            try
            {
                // ProjectIsPhase is "-1" when a ParentProjectID is given and "0" when it is null
                // or empty; DeleteProject finds a project's phases by this flag together with
                // ParentProjectID.
                string isPhase = "-1";
                if (ProjectData.ParentProjectID == "" || ProjectData.ParentProjectID == null) isPhase = "0";
                // The column list and the VALUES list must stay in the same order one-to-one;
                // version-gated groups are appended in the same sequence in both halves:
                // LastUpdated, then Version 10, 12 and 13 columns.
                string strSQL = "INSERT INTO Project(ProjectIsPhase,ClientID,DueDate,EmployeeID,MainExpenseTax,MainServiceTax,ParentProjectID,PhaseDescription,";
                strSQL = strSQL + "ProjectCity,ProjectCode,ProjectConAmt,ProjectConType,ProjectCost,ProjectCountry,ProjectExpAmt,ProjectBillSchedRecurrAmt,ProjectID,";
                strSQL = strSQL + "ProjectMemo,ProjectName,ProjectPhase,ProjectServAmt,ProjectStartDate,ProjectStatus,ProjectStreet,ProjectZip,projectBillSchedFreq";
                strSQL += ",LastUpdated";
                if (Convert.ToDouble(GlobalVars.Version) >= 10)
                {
                    strSQL = strSQL + ",FixedFee,FixedFeePercentage";
                }
                if (Convert.ToDouble(GlobalVars.Version) >= 12)
                {
                    strSQL += ",TEMemoRequired,ELMemoRequired,PreventEL,ShowACTSummary,ShowGST,DefaultGroupID";
                }
                if (Convert.ToDouble(GlobalVars.Version) >= 13)
                {
                    strSQL += ",MinimumRetainer,UseBudgetComparison";
                }
                strSQL = strSQL + ") VALUES (";
                // Each value goes through gf_AppendSQLInsertString with a type tag ("number",
                // "Date", "guid" or "") and gs_DataProvider, which together produce the literal
                // text placed in the statement.
                strSQL = strSQL + GlobalVars.gf_AppendSQLInsertString(isPhase, "number", GlobalVars.gs_DataProvider);
                strSQL = strSQL + "," + GlobalVars.gf_AppendSQLInsertString(ProjectData.ClientID, "", GlobalVars.gs_DataProvider);
                // Dates are turned into text with ToString and passed through MakeUSDATE before
                // being formatted as a Date literal.
                strSQL = strSQL + "," + GlobalVars.gf_AppendSQLInsertString(GlobalVars.MakeUSDATE(ProjectData.DueDate.ToString()), "Date", GlobalVars.gs_DataProvider);
                strSQL = strSQL + "," + GlobalVars.gf_AppendSQLInsertString(ProjectData.EmployeeID, "", GlobalVars.gs_DataProvider);
                strSQL = strSQL + "," + GlobalVars.gf_AppendSQLInsertString(ProjectData.MainExpenseTax.ToString(), "number", GlobalVars.gs_DataProvider);
                strSQL = strSQL + "," + GlobalVars.gf_AppendSQLInsertString(ProjectData.MainServiceTax.ToString(), "number", GlobalVars.gs_DataProvider);
                strSQL = strSQL + "," + GlobalVars.gf_AppendSQLInsertString(ProjectData.ParentProjectID, "", GlobalVars.gs_DataProvider);
                strSQL = strSQL + "," + GlobalVars.gf_AppendSQLInsertString(ProjectData.PhaseDescription, "", GlobalVars.gs_DataProvider);
                strSQL = strSQL + "," + GlobalVars.gf_AppendSQLInsertString(ProjectData.ProjectCity, "", GlobalVars.gs_DataProvider);
                strSQL = strSQL + "," + GlobalVars.gf_AppendSQLInsertString(ProjectData.ProjectCode, "", GlobalVars.gs_DataProvider);
                strSQL = strSQL + "," + GlobalVars.gf_AppendSQLInsertString(ProjectData.ProjectConAmt.ToString(), "number", GlobalVars.gs_DataProvider);

                // Contract type is stored as ContractTypeText so that the reader's contract switch
                // and the contract-type GetProject overload find it again.
                strSQL = strSQL + "," + GlobalVars.gf_AppendSQLInsertString(ContractTypeText(ProjectData.ProjectConType), "", GlobalVars.gs_DataProvider);
                strSQL = strSQL + "," + GlobalVars.gf_AppendSQLInsertString(ProjectData.ProjectCost.ToString(), "number", GlobalVars.gs_DataProvider);
                strSQL = strSQL + "," + GlobalVars.gf_AppendSQLInsertString(ProjectData.ProjectCountry, "", GlobalVars.gs_DataProvider);
                strSQL = strSQL + "," + GlobalVars.gf_AppendSQLInsertString(ProjectData.ProjectExpAmt.ToString(), "number", GlobalVars.gs_DataProvider);
                // RecurringBillAmt is written to ProjectBillSchedRecurrAmt, the column
                // GetProjectBySQL reads back into the same property.
                strSQL = strSQL + "," + GlobalVars.gf_AppendSQLInsertString(ProjectData.RecurringBillAmt.ToString(), "number", GlobalVars.gs_DataProvider);
                // The ProjectID derived above, not any value the caller set, becomes the stored
                // key.
                strSQL = strSQL + "," + GlobalVars.gf_AppendSQLInsertString(ProjectData.ProjectID, "", GlobalVars.gs_DataProvider);
                strSQL = strSQL + "," + GlobalVars.gf_AppendSQLInsertString(ProjectData.ProjectMemo, "", GlobalVars.gs_DataProvider);
                strSQL = strSQL + "," + GlobalVars.gf_AppendSQLInsertString(ProjectData.ProjectName, "", GlobalVars.gs_DataProvider);
                strSQL = strSQL + "," + GlobalVars.gf_AppendSQLInsertString(ProjectData.ProjectPhase, "", GlobalVars.gs_DataProvider);
                strSQL = strSQL + "," + GlobalVars.gf_AppendSQLInsertString(ProjectData.ProjectServAmt.ToString(), "number", GlobalVars.gs_DataProvider);
                strSQL = strSQL + "," + GlobalVars.gf_AppendSQLInsertString(GlobalVars.MakeUSDATE(ProjectData.ProjectStartDate.ToString()), "Date", GlobalVars.gs_DataProvider);
                // Status is stored under its member name, for example Status.Hold as "Hold", the
                // text the status switch maps back.
                strSQL = strSQL + "," + GlobalVars.gf_AppendSQLInsertString(ProjectData.ProjectStatus.ToString(), "", GlobalVars.gs_DataProvider);
                strSQL = strSQL + "," + GlobalVars.gf_AppendSQLInsertString(ProjectData.ProjectStreet, "", GlobalVars.gs_DataProvider);
                strSQL = strSQL + "," + GlobalVars.gf_AppendSQLInsertString(ProjectData.ProjectZip, "", GlobalVars.gs_DataProvider);

                // Two frequencies are stored with a hyphen or space; every other member is stored
                // under its name, for example Quarterly as "Quarterly".
                switch (ProjectData.ProjectFrequency)
                {
                    case ProjectDataTable.Frequency.SemiAnnually:
                        strSQL = strSQL + "," + GlobalVars.gf_AppendSQLInsertString("Semi-Annually", "", GlobalVars.gs_DataProvider);
                        break;
                    case ProjectDataTable.Frequency.UponLimit:
                        strSQL = strSQL + "," + GlobalVars.gf_AppendSQLInsertString("Upon Limit", "", GlobalVars.gs_DataProvider);
                        break;
                    default:
                        strSQL = strSQL + "," + GlobalVars.gf_AppendSQLInsertString(ProjectData.ProjectFrequency.ToString(), "", GlobalVars.gs_DataProvider);
                        break;
                }

                // LastUpdated is stamped with the current UTC time at insert; any value on
                // ProjectData is not used.
                strSQL += "," + GlobalVars.gf_AppendSQLInsertString(GlobalVars.MakeUSDATE(DateTime.UtcNow.ToString()), "Date", GlobalVars.gs_DataProvider);


                if (Convert.ToDouble(GlobalVars.Version) >= 10)
                {
                    strSQL = strSQL + "," + GlobalVars.gf_AppendSQLInsertString(ProjectData.fixedfee.ToString(), "number", GlobalVars.gs_DataProvider);
                    strSQL = strSQL + "," + GlobalVars.gf_AppendSQLInsertString(ProjectData.fixedfeePercentage.ToString(), "number", GlobalVars.gs_DataProvider);
                }

                if (Convert.ToDouble(GlobalVars.Version) >= 12)
                {
                    strSQL = strSQL + "," + GlobalVars.gf_AppendSQLInsertString(ProjectData.TEMemoRequired.ToString(), "number", GlobalVars.gs_DataProvider);
                    strSQL = strSQL + "," + GlobalVars.gf_AppendSQLInsertString(ProjectData.ELMemoRequired.ToString(), "number", GlobalVars.gs_DataProvider);
                    strSQL = strSQL + "," + GlobalVars.gf_AppendSQLInsertString(ProjectData.PreventEL.ToString(), "number", GlobalVars.gs_DataProvider);
                    strSQL = strSQL + "," + GlobalVars.gf_AppendSQLInsertString(ProjectData.ShowACTSummary.ToString(), "number", GlobalVars.gs_DataProvider);
                    strSQL = strSQL + "," + GlobalVars.gf_AppendSQLInsertString(ProjectData.ShowGST.ToString(), "number", GlobalVars.gs_DataProvider);
                    strSQL = strSQL + "," + GlobalVars.gf_AppendSQLInsertString(ProjectData.DefaultGroupID, "", GlobalVars.gs_DataProvider);
                }

                if (Convert.ToDouble(GlobalVars.Version) >= 13)
                {
                    strSQL = strSQL + "," + GlobalVars.gf_AppendSQLInsertString(ProjectData.MinimumRetainer.ToString(), "number", GlobalVars.gs_DataProvider);
                    strSQL = strSQL + "," + GlobalVars.gf_AppendSQLInsertString(ProjectData.UseBudgetComparison.ToString(), "number", GlobalVars.gs_DataProvider);
                }

                strSQL = strSQL + ")";
                // The result of this first INSERT is the method's return value; the result of the
                // ProjectGroupDetail insert is not returned.
                int ret = GlobalVars.ExecuteNonQuery(strSQL);

                // Each new project is also linked to PGID "ALL" with a freshly generated GUID key.
                // This runs as a separate statement, so if it throws, the project row written
                // above is already in place.
                string sPGDetailSQL = "INSERT INTO ProjectGroupDetail(PGDetailID,ProjectID,PGID, LastUpdated) VALUES( ";
                sPGDetailSQL += GlobalVars.gf_AppendSQLInsertString(Guid.NewGuid().ToString(), "guid", GlobalVars.gs_DataProvider);
                sPGDetailSQL += "," + GlobalVars.gf_AppendSQLInsertString(ProjectData.ProjectID, "", GlobalVars.gs_DataProvider);
                sPGDetailSQL += "," + GlobalVars.gf_AppendSQLInsertString("ALL", "", GlobalVars.gs_DataProvider);
                sPGDetailSQL += "," + GlobalVars.gf_AppendSQLInsertString(GlobalVars.MakeUSDATE(DateTime.UtcNow.ToString()), "Date", GlobalVars.gs_DataProvider);
                sPGDetailSQL += ")";

                GlobalVars.ExecuteNonQuery(sPGDetailSQL);
                return ret;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Deletes one project only when no TimeEntry, ExpenseLog or TransactionTable row
        /// references it and no phase names it as parent; each blocker throws RECORD_DELETE_ERROR.
        /// Returns the DELETE's result.
        /// </summary>
        public int DeleteProject(string ProjectID)
        {
            if (!GlobalVars.gb_AllowConnect)
            {
                BQSDKException ex = new BQSDKException("Connection not established");
                ex.Code = (int)SDKExceptionCode.CONNECTION_ERROR;
                throw ex;
            }
            // From here on ProjectID holds the formatted literal produced by
            // gf_AppendSQLInsertString, not the raw ID, so it is concatenated into each WHERE
            // below without added quotes.
            ProjectID = GlobalVars.gf_AppendSQLInsertString(ProjectID, "", GlobalVars.gs_DataProvider);
            string strSQL = "";
            strSQL = "SELECT TimeEntry.ProjectID";
            strSQL = strSQL + " FROM TimeEntry";
            strSQL = strSQL + " WHERE TimeEntry.ProjectID = " + ProjectID + ";";
            // A non-empty scalar result is taken as proof that at least one referencing row
            // exists.
            if (GlobalVars.gf_ExecuteQueryScalar(strSQL) != "")
            {
                BQSDKException ex = new BQSDKException("You can not delete this project, associated Time Entries found.");
                ex.Code = (int)SDKExceptionCode.RECORD_DELETE_ERROR;
                throw ex;
            }
            strSQL = "SELECT ExpenseLog.ProjectID";
            strSQL = strSQL + " FROM ExpenseLog";
            strSQL = strSQL + " WHERE ExpenseLog.ProjectID = " + ProjectID + ";";
            if (GlobalVars.gf_ExecuteQueryScalar(strSQL) != "")
            {
                BQSDKException ex = new BQSDKException("You can not delete this project, associated Expense Entries found.");
                ex.Code = (int)SDKExceptionCode.RECORD_DELETE_ERROR;
                throw ex;
            }
            strSQL = "SELECT TransactionTable.ProjectID";
            strSQL = strSQL + " FROM TransactionTable";
            strSQL = strSQL + " WHERE TransactionTable.ProjectID = " + ProjectID + ";";
            if (GlobalVars.gf_ExecuteQueryScalar(strSQL) != "")
            {
                BQSDKException ex = new BQSDKException("You can not delete this project, associated Invoices/Payments found.");
                ex.Code = (int)SDKExceptionCode.RECORD_DELETE_ERROR;
                throw ex;
            }
            // The phase count comes back as text and is compared with "0", so any other text,
            // including a count above zero, blocks the delete.
            strSQL = "SELECT Count(ProjectID) FROM Project WHERE ParentProjectID = " + ProjectID + " AND ProjectIsPhase = -1;";
            if (GlobalVars.gf_ExecuteQueryScalar(strSQL) != "0")
            {
                // Collects the phase IDs for the message, using the GetDataTable overload that
                // takes no page number.
                strSQL = "SELECT ProjectID FROM Project WHERE ParentProjectID = " + ProjectID + " AND ProjectIsPhase = -1;";
                System.Data.DataTable dt = GlobalVars.GetDataTable(strSQL);
                string sProjects = string.Empty;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    sProjects += dt.Rows[i]["ProjectID"].ToString();
                    // A separator is added after every ID except the last, so phases "1001:A" and
                    // "1001:B" give "[1001:A ,1001:B]".
                    if (i != (dt.Rows.Count - 1)) sProjects += " ,";
                }
                BQSDKException ex = new BQSDKException("You can not delete this project unless you delete all its phases [" + sProjects + "]");
                ex.Code = (int)SDKExceptionCode.RECORD_DELETE_ERROR;
                throw ex;
            }
            try
            {
                // Only the Project row with this ID is removed; the ProjectGroupDetail row written
                // by AddProject is not touched by this statement.
                strSQL = "DELETE FROM Project Where ProjectID=" + ProjectID;
                return GlobalVars.ExecuteNonQuery(strSQL);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Writes the caller's changes to one project. LastUpdated is the timestamp the caller read
        /// with the row; the update is refused if gf_CheckLastUpdate reports the row as changed
        /// since then. Only fields flagged dirty are written.
        /// </summary>
        public int UpdateProject(ProjectDataTable ProjectData, DateTime LastUpdated)
        {

            if (!GlobalVars.gb_AllowConnect)
            {
                BQSDKException ex = new BQSDKException("Connection not established");
                ex.Code = (int)SDKExceptionCode.CONNECTION_ERROR;
                throw ex;
            }
            // ProjectID names the row being updated and is used in the WHERE clause, so it must be
            // the existing key even when ProjectCode or ProjectPhase are being changed.
            if (ProjectData.ProjectID == "" || ProjectData.ProjectID == null)
            {
                BQSDKException ex = new BQSDKException("ProjectID is required field");
                ex.Code = (int)SDKExceptionCode.MISSING_REQUIRED_FIELDS;
                throw ex;
            }

            // An ID with no matching row is rejected with RECORD_DO_NOT_EXIST before any other
            // check.
            if (GlobalVars.IDExists("Project", "ProjectID", ProjectData.ProjectID) <= 0)
            {
                BQSDKException ex = new BQSDKException("ProjectID " + ProjectData.ProjectID + " does not exist. Please provide a valid ProjectID");
                ex.Code = (int)SDKExceptionCode.RECORD_DO_NOT_EXIST;
                throw ex;
            }

            // Same normalisation as AddProject: values other than 0 and -1 become 0.
            if (ProjectData.UseBudgetComparison != 0 && ProjectData.UseBudgetComparison != -1)
            {
                ProjectData.UseBudgetComparison = 0;
            }

            // When the timestamp check fails, the update stops with RECORD_ALREADY_UPDATED and
            // nothing is written.
            if (!GlobalVars.gf_CheckLastUpdate("Project", ProjectData.ProjectID, LastUpdated))
            {
                BQSDKException ex = new BQSDKException("The data for the ProjectID (" + ProjectData.ProjectID + ") has been modified since the last time the data was retrieved by you.");
                ex.Code = (int)SDKExceptionCode.RECORD_ALREADY_UPDATED;
                throw ex;
            }
            // Contract rules are the same as in AddProject and are applied on every update,
            // whether or not any contract field is dirty.
            switch (ProjectData.ProjectConType)
            {
                case ProjectDataTable.ProjectContractType.Fixed:
                case ProjectDataTable.ProjectContractType.HourlyNotToExceed:
                case ProjectDataTable.ProjectContractType.Percentage:
                    {
                        if (ProjectData.ProjectConAmt <= 0)
                        {
                            BQSDKException ex = new BQSDKException("You need to specify Contract Amount greater then zero");
                            ex.Code = (int)SDKExceptionCode.VALIDATION_ERROR;
                            throw ex;
                        }
                        break;
                    }
                case ProjectDataTable.ProjectContractType.RecurringWithCap:
                    {
                        if (ProjectData.ProjectConAmt <= 0)
                        {
                            BQSDKException ex = new BQSDKException("You need to specify Contract Amount greater then zero");
                            ex.Code = (int)SDKExceptionCode.VALIDATION_ERROR;
                            throw ex;
                        }
                        if (ProjectData.RecurringBillAmt <= 0)
                        {
                            BQSDKException ex = new BQSDKException("You need to specify Recurring Bill Amount greater then zero");
                            ex.Code = (int)SDKExceptionCode.VALIDATION_ERROR;
                            throw ex;
                        }
                        break;
                    }
                case ProjectDataTable.ProjectContractType.CostPlusFixedFee:
                    {
                        if (Convert.ToDouble(GlobalVars.Version) < 10)
                        {
                            BQSDKException ex = new BQSDKException("This Contract type is not available for current Version of BillQuick");
                            ex.Code = (int)SDKExceptionCode.VALIDATION_ERROR;
                            throw ex;
                        }
                        if (ProjectData.ProjectConAmt <= 0 || ProjectData.fixedfee <= 0)
                        {
                            BQSDKException ex = new BQSDKException("You need to specify Contract Amount and Fixed Fee Amount greater then zero");
                            ex.Code = (int)SDKExceptionCode.VALIDATION_ERROR;
                            throw ex;
                        }
                        break;
                    }
                case ProjectDataTable.ProjectContractType.CostPlusPercentage:
                    {
                        if (Convert.ToDouble(GlobalVars.Version) < 10)
                        {
                            BQSDKException ex = new BQSDKException("This Contract type is not available for current Version of BillQuick");
                            ex.Code = (int)SDKExceptionCode.VALIDATION_ERROR;
                            throw ex;
                        }
                        break;
                    }
                case ProjectDataTable.ProjectContractType.Hourly:
                case ProjectDataTable.ProjectContractType.Marketting:
                case ProjectDataTable.ProjectContractType.Overhead:
                case ProjectDataTable.ProjectContractType.Recurring:
                case ProjectDataTable.ProjectContractType.RecurringExpense:
                    {
                        break;
                    }
                default:
                    {
                        BQSDKException ex = new BQSDKException("You need to select valid Contract Type");
                        ex.Code = (int)SDKExceptionCode.VALIDATION_ERROR;
                        throw ex;
                    }
            }


            // checkProjectID returns an empty string when the key is unchanged or may be changed;
            // any other text is a reason to refuse and becomes the exception message.
            string checkPID = checkProjectID(ProjectData.ProjectID, ProjectData.ProjectCode, ProjectData.ProjectPhase);
            if (!checkPID.Equals(string.Empty))
            {
                BQSDKException ex = new BQSDKException(checkPID);
                ex.Code = (int)SDKExceptionCode.MISSING_REQUIRED_FIELDS;
                throw ex;
            }

            try
            {
                // The SET list is assembled as comma-prefixed fragments, one per dirty field;
                // ProjectIsPhase is the only one without a leading comma, and it appears only when
                // parentProjectID is dirty.
                string isPhase = "-1";
                string strSQL = "";
                if (ProjectData.IsDirty(ProjectDataTable.IsDirtyenum.parentProjectID))
                {
                    if (ProjectData.ParentProjectID == "" || ProjectData.ParentProjectID == null) isPhase = "0";
                    strSQL = strSQL + GlobalVars.gf_AppendSQLUpdateString("ProjectIsPhase", isPhase, "number", GlobalVars.gs_DataProvider);
                }

                // Each line appends a fragment only when IsDirty reports that field changed since
                // the last IsDirtyReset, so untouched columns keep their stored values.
                if (ProjectData.IsDirty(ProjectDataTable.IsDirtyenum.clientID)) strSQL += "," + GlobalVars.gf_AppendSQLUpdateString("ClientID", ProjectData.ClientID, "", GlobalVars.gs_DataProvider);
                if (ProjectData.IsDirty(ProjectDataTable.IsDirtyenum.dueDate)) strSQL += "," + GlobalVars.gf_AppendSQLUpdateString("DueDate", GlobalVars.MakeUSDATE(ProjectData.DueDate.ToString()), "Date", GlobalVars.gs_DataProvider);
                if (ProjectData.IsDirty(ProjectDataTable.IsDirtyenum.employeeID)) strSQL += "," + GlobalVars.gf_AppendSQLUpdateString("EmployeeID", ProjectData.EmployeeID, "", GlobalVars.gs_DataProvider);
                if (ProjectData.IsDirty(ProjectDataTable.IsDirtyenum.mainExpenseTax)) strSQL += "," + GlobalVars.gf_AppendSQLUpdateString("MainExpenseTax", ProjectData.MainExpenseTax.ToString(), "number", GlobalVars.gs_DataProvider);
                if (ProjectData.IsDirty(ProjectDataTable.IsDirtyenum.mainServiceTax)) strSQL += "," + GlobalVars.gf_AppendSQLUpdateString("MainServiceTax", ProjectData.MainServiceTax.ToString(), "number", GlobalVars.gs_DataProvider);
                if (ProjectData.IsDirty(ProjectDataTable.IsDirtyenum.parentProjectID)) strSQL += "," + GlobalVars.gf_AppendSQLUpdateString("ParentProjectID", ProjectData.ParentProjectID, "", GlobalVars.gs_DataProvider);
                if (ProjectData.IsDirty(ProjectDataTable.IsDirtyenum.phaseDescription)) strSQL += "," + GlobalVars.gf_AppendSQLUpdateString("PhaseDescription", ProjectData.PhaseDescription, "", GlobalVars.gs_DataProvider);
                if (ProjectData.IsDirty(ProjectDataTable.IsDirtyenum.projectCity)) strSQL += "," + GlobalVars.gf_AppendSQLUpdateString("ProjectCity", ProjectData.ProjectCity, "", GlobalVars.gs_DataProvider);
                if (ProjectData.IsDirty(ProjectDataTable.IsDirtyenum.projectCode)) strSQL += "," + GlobalVars.gf_AppendSQLUpdateString("ProjectCode", ProjectData.ProjectCode, "", GlobalVars.gs_DataProvider);
                if (ProjectData.IsDirty(ProjectDataTable.IsDirtyenum.projectConAmt)) strSQL += "," + GlobalVars.gf_AppendSQLUpdateString("ProjectConAmt", ProjectData.ProjectConAmt.ToString(), "number", GlobalVars.gs_DataProvider);
                if (ProjectData.IsDirty(ProjectDataTable.IsDirtyenum.projectBillSchedRecurrAmt)) strSQL += "," + GlobalVars.gf_AppendSQLUpdateString("ProjectBillSchedRecurrAmt", ProjectData.RecurringBillAmt.ToString(), "number", GlobalVars.gs_DataProvider);

                if (ProjectData.IsDirty(ProjectDataTable.IsDirtyenum.projectConType)) strSQL += "," + GlobalVars.gf_AppendSQLUpdateString("ProjectConType", ContractTypeText(ProjectData.ProjectConType), "", GlobalVars.gs_DataProvider);
                if (ProjectData.IsDirty(ProjectDataTable.IsDirtyenum.projectCost)) strSQL += "," + GlobalVars.gf_AppendSQLUpdateString("ProjectCost", ProjectData.ProjectCost.ToString(), "number", GlobalVars.gs_DataProvider);
                if (ProjectData.IsDirty(ProjectDataTable.IsDirtyenum.projectCountry)) strSQL += "," + GlobalVars.gf_AppendSQLUpdateString("ProjectCountry", ProjectData.ProjectCountry, "", GlobalVars.gs_DataProvider);
                if (ProjectData.IsDirty(ProjectDataTable.IsDirtyenum.projectExpAmt)) strSQL += "," + GlobalVars.gf_AppendSQLUpdateString("ProjectExpAmt", ProjectData.ProjectExpAmt.ToString(), "number", GlobalVars.gs_DataProvider);
                // ProjectID is rebuilt as Code:Phase when the ID, code or phase is dirty, for
                // example code "1001" with phase changed to "B" gives "1001:B", and an empty phase
                // gives "1001:" as in AddProject.
                if (ProjectData.IsDirty(ProjectDataTable.IsDirtyenum.projectID) || ProjectData.IsDirty(ProjectDataTable.IsDirtyenum.projectCode) || ProjectData.IsDirty(ProjectDataTable.IsDirtyenum.projectPhase)) strSQL += "," + GlobalVars.gf_AppendSQLUpdateString("ProjectID", ProjectData.ProjectCode + ":" + ProjectData.ProjectPhase, "", GlobalVars.gs_DataProvider);
                if (ProjectData.IsDirty(ProjectDataTable.IsDirtyenum.projectMemo)) strSQL += "," + GlobalVars.gf_AppendSQLUpdateString("ProjectMemo", ProjectData.ProjectMemo, "", GlobalVars.gs_DataProvider);
                if (ProjectData.IsDirty(ProjectDataTable.IsDirtyenum.projectName)) strSQL += "," + GlobalVars.gf_AppendSQLUpdateString("ProjectName", ProjectData.ProjectName, "", GlobalVars.gs_DataProvider);
                if (ProjectData.IsDirty(ProjectDataTable.IsDirtyenum.projectPhase)) strSQL += "," + GlobalVars.gf_AppendSQLUpdateString("ProjectPhase", ProjectData.ProjectPhase, "", GlobalVars.gs_DataProvider);
                if (ProjectData.IsDirty(ProjectDataTable.IsDirtyenum.projectServAmt)) strSQL += "," + GlobalVars.gf_AppendSQLUpdateString("ProjectServAmt", ProjectData.ProjectServAmt.ToString(), "number", GlobalVars.gs_DataProvider);
                if (ProjectData.IsDirty(ProjectDataTable.IsDirtyenum.projectStartDate)) strSQL += "," + GlobalVars.gf_AppendSQLUpdateString("ProjectStartDate", GlobalVars.MakeUSDATE(ProjectData.ProjectStartDate.ToString()), "Date", GlobalVars.gs_DataProvider);
                if (ProjectData.IsDirty(ProjectDataTable.IsDirtyenum.projectStatus)) strSQL += "," + GlobalVars.gf_AppendSQLUpdateString("ProjectStatus", ProjectData.ProjectStatus.ToString(), "", GlobalVars.gs_DataProvider);
                if (ProjectData.IsDirty(ProjectDataTable.IsDirtyenum.projectStreet)) strSQL += "," + GlobalVars.gf_AppendSQLUpdateString("ProjectStreet", ProjectData.ProjectStreet, "", GlobalVars.gs_DataProvider);
                if (ProjectData.IsDirty(ProjectDataTable.IsDirtyenum.projectZip)) strSQL += "," + GlobalVars.gf_AppendSQLUpdateString("ProjectZip", ProjectData.ProjectZip, "", GlobalVars.gs_DataProvider);
                if (Convert.ToDouble(GlobalVars.Version) >= 10)
                {
                    if (ProjectData.IsDirty(ProjectDataTable.IsDirtyenum.FixedFee)) strSQL += "," + GlobalVars.gf_AppendSQLUpdateString("FixedFee", ProjectData.fixedfee.ToString(), "number", GlobalVars.gs_DataProvider);
                    if (ProjectData.IsDirty(ProjectDataTable.IsDirtyenum.FixedFeePercentage)) strSQL += "," + GlobalVars.gf_AppendSQLUpdateString("FixedFeePercentage", ProjectData.fixedfeePercentage.ToString(), "number", GlobalVars.gs_DataProvider);
                }

                // The comma is added before the switch because each branch writes the fragment
                // without one; the two special texts match those used in AddProject.
                if (ProjectData.IsDirty(ProjectDataTable.IsDirtyenum.projectBillSchedFreq))
                {
                    strSQL = strSQL + ",";
                    switch (ProjectData.ProjectFrequency)
                    {
                        case ProjectDataTable.Frequency.SemiAnnually:
                            strSQL = strSQL + GlobalVars.gf_AppendSQLUpdateString("ProjectBillSchedFreq", "Semi-Annually", "", GlobalVars.gs_DataProvider);
                            break;
                        case ProjectDataTable.Frequency.UponLimit:
                            strSQL = strSQL + GlobalVars.gf_AppendSQLUpdateString("ProjectBillSchedFreq", "Upon Limit", "", GlobalVars.gs_DataProvider);
                            break;
                        default:
                            strSQL = strSQL + GlobalVars.gf_AppendSQLUpdateString("ProjectBillSchedFreq", ProjectData.ProjectFrequency.ToString(), "", GlobalVars.gs_DataProvider);
                            break;
                    }
                }

                if (Convert.ToDouble(GlobalVars.Version) >= 12)
                {
                    if (ProjectData.IsDirty(ProjectDataTable.IsDirtyenum.teMemoRequired)) strSQL = strSQL + "," + GlobalVars.gf_AppendSQLUpdateString("TEMemoRequired", ProjectData.TEMemoRequired.ToString(), "number", GlobalVars.gs_DataProvider);
                    if (ProjectData.IsDirty(ProjectDataTable.IsDirtyenum.elMemoRequired)) strSQL = strSQL + "," + GlobalVars.gf_AppendSQLUpdateString("ELMemoRequired", ProjectData.ELMemoRequired.ToString(), "number", GlobalVars.gs_DataProvider);
                    if (ProjectData.IsDirty(ProjectDataTable.IsDirtyenum.preventEL)) strSQL = strSQL + "," + GlobalVars.gf_AppendSQLUpdateString("PreventEL", ProjectData.PreventEL.ToString(), "number", GlobalVars.gs_DataProvider);
                    if (ProjectData.IsDirty(ProjectDataTable.IsDirtyenum.showACTSummary)) strSQL = strSQL + "," + GlobalVars.gf_AppendSQLUpdateString("ShowACTSummary", ProjectData.ShowACTSummary.ToString(), "number", GlobalVars.gs_DataProvider);
                    if (ProjectData.IsDirty(ProjectDataTable.IsDirtyenum.showGST)) strSQL = strSQL + "," + GlobalVars.gf_AppendSQLUpdateString("ShowGST", ProjectData.ShowGST.ToString(), "number", GlobalVars.gs_DataProvider);
                    if (ProjectData.IsDirty(ProjectDataTable.IsDirtyenum.defaultGroupID)) strSQL = strSQL + "," + GlobalVars.gf_AppendSQLUpdateString("DefaultGroupID", ProjectData.DefaultGroupID, "", GlobalVars.gs_DataProvider);
                }

                if (Convert.ToDouble(GlobalVars.Version) >= 13)
                {
                    if (ProjectData.IsDirty(ProjectDataTable.IsDirtyenum.minimumRetainer)) strSQL = strSQL + "," + GlobalVars.gf_AppendSQLUpdateString("MinimumRetainer", ProjectData.MinimumRetainer.ToString(), "number", GlobalVars.gs_DataProvider);
                    if (ProjectData.IsDirty(ProjectDataTable.IsDirtyenum.useBudgetComparison)) strSQL = strSQL + "," + GlobalVars.gf_AppendSQLUpdateString("UseBudgetComparison", ProjectData.UseBudgetComparison.ToString(), "number", GlobalVars.gs_DataProvider);
                }

                // LastUpdated is always written with the current UTC time, so the SET list is
                // never empty even when no field is dirty.
                strSQL += "," + GlobalVars.gf_AppendSQLUpdateString("LastUpdated", GlobalVars.MakeUSDATE(DateTime.UtcNow.ToString()), "date", GlobalVars.gs_DataProvider);
                // The WHERE uses the incoming ProjectID, the old key, even when the SET list moves
                // the row to a new Code:Phase key.
                strSQL = strSQL + " WHERE ProjectID=" + GlobalVars.gf_AppendSQLInsertString(ProjectData.ProjectID, "", GlobalVars.gs_DataProvider) + ";";
                // Removes the leading comma left when ProjectIsPhase was not written, for example
                // when only ClientID is dirty the text starts ",ClientID..." and becomes
                // "ClientID...".
                if (strSQL.StartsWith(",")) strSQL = strSQL.Substring(1);
                // The prefix is added only after the comma strip, so the check above looks at the
                // start of the SET list itself.
                strSQL = "UPDATE Project SET " + strSQL;
                int i = GlobalVars.ExecuteNonQuery(strSQL);
                // Flags are cleared only after the statement runs, so a thrown exception leaves
                // them set for a retry. ProjectData.ProjectID is not changed here, so after a code
                // or phase change the object still holds the old key.
                ProjectData.IsDirtyReset();
                return i;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The text that the data file stores for a contract type: written by AddProject and UpdateProject, filtered on by GetProject.
        /// </summary>
        private static string ContractTypeText(ProjectDataTable.ProjectContractType ConType)
        {
            // Only the six members whose stored text differs are listed; Fixed, Hourly,
            // Percentage, Overhead and Recurring are stored under their member names through the
            // default branch.
            switch (ConType)
            {
                case ProjectDataTable.ProjectContractType.HourlyNotToExceed: return "Hourly Not to Exceed";
                case ProjectDataTable.ProjectContractType.Marketting: return "Marketing";
                case ProjectDataTable.ProjectContractType.RecurringWithCap: return "Recurring With Cap";
                case ProjectDataTable.ProjectContractType.RecurringExpense: return "Recurring + Expense";
                case ProjectDataTable.ProjectContractType.CostPlusFixedFee: return "Cost + Fixed Fee";
                case ProjectDataTable.ProjectContractType.CostPlusPercentage: return "Cost + Percentage";
                default: return ConType.ToString();
            }
        }

        /// <summary>
        /// Decides whether an update may change the key: returns an empty string when Code:Phase
        /// still equals ProjectID, or when the old key has no dependent rows and the new key is
        /// free; otherwise returns the reason as text.
        /// </summary>
        private string checkProjectID(string ProjectID, string ProjectCode, string ProjectPhase)
        {
            // All three values are cleaned before being compared and quoted into the queries
            // below.
            ProjectID = GlobalVars.gf_CleanString(ProjectID);
            ProjectCode = GlobalVars.gf_CleanString(ProjectCode);
            ProjectPhase = GlobalVars.gf_CleanString(ProjectPhase);
            // Unchanged key needs no queries, for example ID "1001:A" with code "1001" and phase
            // "A".
            if (ProjectID.Equals(ProjectCode + ":" + ProjectPhase)) return string.Empty;
            else
            {
                try
                {
                    // Dependent rows are counted under the old key; any result other than "0" in
                    // TimeEntry, ExpenseLog or TransactionTable blocks the change, checked in that
                    // order.
                    string strExists = GlobalVars.gf_ExecuteQueryScalar("SELECT COUNT(*) FROM TimeEntry where ProjectID = '" + ProjectID + "'");
                    if (!strExists.Equals("0")) return "The Project Code and Project Phase cannot be changed as there exists data in TimeEntry table which reference the old ProjectID " + ProjectID;

                    strExists = GlobalVars.gf_ExecuteQueryScalar("SELECT COUNT(*) FROM ExpenseLog where ProjectID = '" + ProjectID + "'");
                    if (!strExists.Equals("0")) return "The Project Code and Project Phase cannot be changed as there exists data in ExpenseLog table which reference the old ProjectID " + ProjectID;

                    strExists = GlobalVars.gf_ExecuteQueryScalar("SELECT COUNT(*) FROM TransactionTable where ProjectID = '" + ProjectID + "'");
                    if (!strExists.Equals("0")) return "The Project Code and Project Phase cannot be changed as there exists data in Transaction table which reference the old ProjectID " + ProjectID;

                    strExists = string.Empty;
                    // The new Code:Phase key must not already belong to another project, otherwise
                    // the UPDATE would give two rows the same ProjectID.
                    strExists = GlobalVars.gf_ExecuteQueryScalar("SELECT COUNT(*) FROM Project where ProjectID = '" + ProjectCode + ":" + ProjectPhase + "'");
                    if (!strExists.Equals("0")) return "The new ProjectID " + ProjectCode + ":" + ProjectPhase + " already exists in the Project table.";

                    return string.Empty;
                }
                catch (System.Data.OleDb.OleDbException ex)
                {
                    throw ex;
                }
                catch (System.Exception ex)
                {
                    throw ex;
                }
            }
        }
    }
}
