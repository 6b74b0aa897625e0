using System;
using System.Data;
using System.Data.OleDb;
using System.Runtime.InteropServices;


// Business rules for the Expense table 

namespace BillQuickSDK2012
    {
        /// <summary>
        /// Member of BQ SDK library. Wrapper functions for the Expense Table
        /// </summary>
        [ClassInterface(ClassInterfaceType.AutoDual)]
        public class Expense        
        {
            /// <summary>
            /// NA
            /// </summary>
            /// <returns>Number of records in Expense table, not considering any filters.</returns>
            /// <exclude />
            public int GetTotalPages()
            {
                int iRetVal;
                // An empty filter counts every row in Expense. The result is a row count, not a
                // page count.
                iRetVal = GlobalVars.NoOfRows("Expense", "");
                return iRetVal;

            }

            /// <summary>
            /// NA
            /// </summary>
            /// <param name="sFilter"></param>
            /// <returns>Number of records in Expense table, considering filters.</returns>
            /// <exclude />
            public int GetTotalPages(string sFilter)
            {
                int iRetVal;
                // sFilter is passed to NoOfRows unchanged. An empty string counts every row, as
                // the overload above does.
                iRetVal = GlobalVars.NoOfRows("Expense", sFilter);
                return iRetVal;

            }

            /// <summary>
            /// This is the private overload taking a SQL string; the public GetExpense(int) is a
            /// different overload. It returns the requested page of rows. A query that checkSQL
            /// rejects throws BQSDKException with code SQLnotSELECT.
            /// </summary>
            private DataTable GetExpense(string strSQL, int PageNo)
            {
                if (GlobalVars.checkSQL(strSQL))
                {
                    return GlobalVars.GetDataTable(strSQL, PageNo);
                }
                else
                {
                    BQSDKException Be = new BQSDKException("The SQL Query should only be a SELECT Query");
                    Be.Code = (int)BQSDKExceptionMessages.SQLnotSELECT;
                    throw Be;
                }
            }

            /// <summary>
            /// Retrieves all the details of the product or service stored in the Expense table.
            /// <br />----------------------<br />
            /// </summary>
            /// <param name="PageNo">If the no of records returned exceed a predefined block size, then this parameter would return the requested block. Page0 would return the first block, Page1 would return the second and so on...</param>
            /// <returns>An array of one or more BQSDK2012.ExpenseDataTable structures containing details of the expense.</returns>
            /// <example>
            /// <br />
            /// API URL : Not Applicable<br /><br />
            /// Parameters : None
            /// <code lang="CS">
            ///
            /// using System;
            /// using System.Collections.Generic;
            /// using System.Linq;
            /// using System.Text;
            /// using BillQuickSDK2012;
            /// using System.Data;
            ///  
            /// <br />30: class Program
            /// <br />31: {
            /// <br />32:     static string gs_UserAuthentication = "";
            /// <br />33:     static string gs_AppToken = "";
            /// <br />34: 
            /// <br />35:     static void Main(string[] args)
            /// <br />36:     {
            /// <br />37:         try
            /// <br />38:         {
            /// <br />39:             Expense myExpense = new Expense();
            /// <br />40:             ExpenseDataTable[] ExpenseData;
            /// <br />41:             ExpenseData = myExpense.GetExpense(0);
            /// <br />42: 
            /// <br />43:             for (int i = 0; i < ExpenseData.Length; i++)
            /// <br />44:             {
            /// <br />45:                 Console.WriteLine("ExpCode : " + ExpenseData[i].ExpCode + System.Environment.NewLine +
            /// <br />46:                 "ExpSub : " + ExpenseData[i].ExpSub + System.Environment.NewLine +
            /// <br />47:                 "ExpCost : " + ExpenseData[i].ExpCost + System.Environment.NewLine +
            /// <br />48:                 "ExpMarkup : " + ExpenseData[i].ExpMarkup + System.Environment.NewLine +
            /// <br />49:                 "ExpBillable : " + ExpenseData[i].ExpBillable + System.Environment.NewLine +
            /// <br />50:                 "Exp_Memo : " + ExpenseData[i].Exp_Memo + System.Environment.NewLine +
            /// <br />51:                 "ExpDescription : " + ExpenseData[i].ExpDescription + System.Environment.NewLine +
            /// <br />52:                 "Tax1_Rate : " + ExpenseData[i].Tax1_Rate + System.Environment.NewLine +
            /// <br />53:                 "Tax2_Rate : " + ExpenseData[i].Tax2_Rate + System.Environment.NewLine +
            /// <br />54:                 "Tax3_Rate : " + ExpenseData[i].Tax3_Rate + System.Environment.NewLine +
            /// <br />55:                 "IsProduct : " + ExpenseData[i].IsProduct + System.Environment.NewLine +
            /// <br />56:                 "Reimbursable : " + ExpenseData[i].Reimbursable + System.Environment.NewLine +
            /// <br />57:                 "IsInAcrive : " + ExpenseData[i].IsInActive + System.Environment.NewLine);
            /// <br />58:             }
            /// <br />59:         }
            /// <br />60:         catch (Exception e1)
            /// <br />61:         {
            /// <br />62:             Console.WriteLine("ERROR : " + e1.Message + " :: "+ e1.GetType().ToString());
            /// <br />63:         }
            /// <br />64:     }
            /// <br />65: }
            /// <br />66:</code>
            /// </example>
            public ExpenseDataTable[] GetExpense(int PageNo)
            {
                // The connection is checked here so the error is raised before any SQL is built.
                // GetExpenseBySQL checks it again for callers that reach it directly.
                if (GlobalVars.gb_AllowConnect)
                {
                    // The trailing space matches the filtered overload, so the private overload
                    // sees the same base query.
                    string strSQL = "SELECT * FROM Expense ";
                    return GetExpenseBySQL(strSQL, PageNo);
                }
                else
                {
                    BQSDKException Be = new BQSDKException("Connection not established");
                    Be.Code = (int)BQSDKExceptionMessages.ConnectionNotEstablished;
                    throw Be;
                }

            }


            /// <summary>
            /// Retrieves the information related to the expenses specified in Expense table. This procedure also allows the user to filter the details by specifing criteria.
            /// <br />----------------------<br />
            /// </summary>
            /// <param name="PageNo">If the no of records returned exceed a predefined block size, then this parameter would return the requested block. Page0 would return the first block, Page1 would return the second and so on...</param>
            ///<param name="FilterCreiteria">The Criteria to filter the expenses</param>
            ///<param name="SortOrder"></param>
            /// <returns>An array of one or more BQSDK2012.ExpenseDataTable structures containing details of the expense.</returns>
            /// <example>
            /// <br />
            /// API URL : Not Applicable<br /><br />
            /// Parameters : None
            /// <code lang="CS">
            ///
            /// using System;
            /// using System.Collections.Generic;
            /// using System.Linq;
            /// using System.Text;
            /// using BillQuickSDK2012;
            /// using System.Data;
            ///  
            /// <br />30: class Program
            /// <br />31: {
            /// <br />32:     static string gs_UserAuthentication = "";
            /// <br />33:     static string gs_AppToken = "";
            /// <br />34: 
            /// <br />35:     static void Main(string[] args)
            /// <br />36:     {
            /// <br />37:         try
            /// <br />38:         {
            /// <br />39:             Expense myExpense = new Expense();
            /// <br />40:             ExpenseDataTable[] ExpenseData;
            /// <br />41:             //Get Data
            /// <br />42:             ExpenseData = myExpense.GetExpense("","",0);
            /// <br />43: 
            /// <br />44:             for (int i = 0; i < ExpenseData.Length; i++)
            /// <br />45:             {
            /// <br />46:                 Console.WriteLine("ExpCode : " + ExpenseData[i].ExpCode + System.Environment.NewLine +
            /// <br />47:                 "ExpSub : " + ExpenseData[i].ExpSub + System.Environment.NewLine +
            /// <br />48:                 "ExpCost : " + ExpenseData[i].ExpCost + System.Environment.NewLine +
            /// <br />49:                 "ExpMarkup : " + ExpenseData[i].ExpMarkup + System.Environment.NewLine +
            /// <br />50:                 "ExpBillable : " + ExpenseData[i].ExpBillable + System.Environment.NewLine +
            /// <br />51:                 "Exp_Memo : " + ExpenseData[i].Exp_Memo + System.Environment.NewLine +
            /// <br />52:                 "ExpDescription : " + ExpenseData[i].ExpDescription + System.Environment.NewLine +
            /// <br />53:                 "Tax1_Rate : " + ExpenseData[i].Tax1_Rate + System.Environment.NewLine +
            /// <br />54:                 "Tax2_Rate : " + ExpenseData[i].Tax2_Rate + System.Environment.NewLine +
            /// <br />55:                 "Tax3_Rate : " + ExpenseData[i].Tax3_Rate + System.Environment.NewLine +
            /// <br />56:                 "IsProduct : " + ExpenseData[i].IsProduct + System.Environment.NewLine +
            /// <br />57:                 "Reimbursable : " + ExpenseData[i].Reimbursable + System.Environment.NewLine +
            /// <br />58:                 "IsInAcrive : " + ExpenseData[i].IsInActive + System.Environment.NewLine);
            /// <br />59:             }
            /// <br />60:         }
            /// <br />61:         catch (Exception e1)
            /// <br />62:         {
            /// <br />63:             Console.WriteLine("ERROR : " + e1.Message + " :: "+ e1.GetType().ToString());
            /// <br />64:         }
            /// <br />65:     }
            /// <br />66: }
            /// <br />67:</code>
            /// </example>
            /// <example>
            /// 
            /// <code lang="CS">
            ///
            /// using System;
            /// using System.Collections.Generic;
            /// using System.Linq;
            /// using System.Text;
            /// using BillQuickSDK2012;
            /// using System.Data;
            ///  
            /// <br />30: class Program
            /// <br />31: {
            /// <br />32:     static string gs_UserAuthentication = "";
            /// <br />33:     static string gs_AppToken = "";
            /// <br />34: 
            /// <br />35:     static void Main(string[] args)
            /// <br />36:     {
            /// <br />37:         try
            /// <br />38:         {
            /// <br />39:             Expense myExpense = new Expense();
            /// <br />40:             ExpenseDataTable[] ExpenseData;
            /// <br />41:     
            /// <br />42:             //to filter on the ExpCode
            /// <br />43:             ExpenseData = myExpense.GetExpense("ExpCode = 'a'","",0);
            /// <br />44: 
            /// <br />45:             for (int i = 0; i < ExpenseData.Length; i++)
            /// <br />46:             {
            /// <br />47:                 Console.WriteLine("ExpCode : " + ExpenseData[i].ExpCode + System.Environment.NewLine +
            /// <br />48:                 "ExpSub : " + ExpenseData[i].ExpSub + System.Environment.NewLine +
            /// <br />49:                 "ExpCost : " + ExpenseData[i].ExpCost + System.Environment.NewLine +
            /// <br />50:                 "ExpMarkup : " + ExpenseData[i].ExpMarkup + System.Environment.NewLine +
            /// <br />51:                 "ExpBillable : " + ExpenseData[i].ExpBillable + System.Environment.NewLine +
            /// <br />52:                 "Exp_Memo : " + ExpenseData[i].Exp_Memo + System.Environment.NewLine +
            /// <br />53:                 "ExpDescription : " + ExpenseData[i].ExpDescription + System.Environment.NewLine +
            /// <br />54:                 "Tax1_Rate : " + ExpenseData[i].Tax1_Rate + System.Environment.NewLine +
            /// <br />55:                 "Tax2_Rate : " + ExpenseData[i].Tax2_Rate + System.Environment.NewLine +
            /// <br />56:                 "Tax3_Rate : " + ExpenseData[i].Tax3_Rate + System.Environment.NewLine +
            /// <br />57:                 "IsProduct : " + ExpenseData[i].IsProduct + System.Environment.NewLine +
            /// <br />58:                 "Reimbursable : " + ExpenseData[i].Reimbursable + System.Environment.NewLine +
            /// <br />59:                 "IsInAcrive : " + ExpenseData[i].IsInActive + System.Environment.NewLine);
            /// <br />60:             }
            /// <br />61:         }
            /// <br />62:         catch (Exception e1)
            /// <br />63:         {
            /// <br />64:             Console.WriteLine("ERROR : " + e1.Message + " :: "+ e1.GetType().ToString());
            /// <br />65:         }
            /// <br />66:     }
            /// <br />67: }
            /// <br />68:</code>
            /// </example>
            public ExpenseDataTable[] GetExpense(string FilterCreiteria, string SortOrder, int PageNo)
            {
                if (GlobalVars.gb_AllowConnect)
                {
                    // The trailing space keeps the table name apart from any WHERE or ORDER BY
                    // added after it.
                    string strSQL = "SELECT * FROM Expense ";
                    // An empty filter or sort adds no clause, and the text given is appended as
                    // is. For example, ("ExpCode = 'a'", "ExpCode", 0) builds "SELECT * FROM
                    // Expense  WHERE ExpCode = 'a' ORDER BY ExpCode". The built query still has to
                    // pass checkSQL.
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
                    return GetExpenseBySQL(strSQL, PageNo);
                }
                else
                {
                    BQSDKException Be = new BQSDKException("Connection not established");
                    Be.Code = (int)BQSDKExceptionMessages.ConnectionNotEstablished;
                    throw Be;
                }
            }

            protected ExpenseDataTable[] GetExpenseBySQL(string strSQL, int PageNo)
            {
                // GetExpenseBySQL is protected and can be reached without the public checks, so it
                // makes its own connection check.
                if (!GlobalVars.gb_AllowConnect)
                {
                    BQSDKException Be = new BQSDKException("Connection not established");
                    Be.Code = (int)BQSDKExceptionMessages.ConnectionNotEstablished;
                    throw Be;
                }

                DataTable oDataTable;
                ExpenseDataTable[] ExpData;

                try
                {
                    // This calls the private string overload, which lets the query through only if
                    // GlobalVars.checkSQL accepts it.
                    oDataTable = GetExpense(strSQL, PageNo);
                }
                catch (Exception Ex)
                {
                    throw Ex;
                }

                // The array is sized to the page returned. An empty page gives an empty array, not
                // null.
                ExpData = new ExpenseDataTable[oDataTable.Rows.Count];
                // Validation is off while the mapped fields are assigned. The finally block turns
                // it back on whether the mapping finishes or throws.
                GlobalVars.IsValidationOn = false;
                try
                {
                    for (int i = 0; i < oDataTable.Rows.Count; i++)
                    {
                        ExpData[i] = new ExpenseDataTable();

                        // String columns are not null-checked. DBNull.ToString gives an empty
                        // string, so a null column reads as "".
                        ExpData[i].ExpID = oDataTable.Rows[i]["ExpID"].ToString();
                        ExpData[i].ExpCode = oDataTable.Rows[i]["ExpCode"].ToString();
                        ExpData[i].ExpSub = oDataTable.Rows[i]["ExpSub"].ToString();
                        // A DBNull column is skipped, so the field keeps the value a new
                        // ExpenseDataTable holds. Non-null values are parsed from their ToString
                        // form.
                        if (!Convert.IsDBNull((oDataTable.Rows[i]["ExpCost"]))) ExpData[i].ExpCost = double.Parse(oDataTable.Rows[i]["ExpCost"].ToString());
                        if (!Convert.IsDBNull((oDataTable.Rows[i]["ExpMarkup"]))) ExpData[i].ExpMarkup = double.Parse(oDataTable.Rows[i]["ExpMarkup"].ToString());
                        if (!Convert.IsDBNull((oDataTable.Rows[i]["ExpBillable"]))) ExpData[i].ExpBillable = int.Parse(oDataTable.Rows[i]["ExpBillable"].ToString());
                        ExpData[i].Exp_Memo = oDataTable.Rows[i]["Exp_Memo"].ToString();
                        ExpData[i].ExpDescription = oDataTable.Rows[i]["ExpDescription"].ToString();
                        if (!Convert.IsDBNull((oDataTable.Rows[i]["IsInActive"]))) ExpData[i].IsInActive = int.Parse(oDataTable.Rows[i]["IsInActive"].ToString());
                        if (!Convert.IsDBNull((oDataTable.Rows[i]["Tax1_Rate"]))) ExpData[i].Tax1_Rate = double.Parse(oDataTable.Rows[i]["Tax1_Rate"].ToString());
                        if (!Convert.IsDBNull((oDataTable.Rows[i]["Tax2_Rate"]))) ExpData[i].Tax2_Rate = double.Parse(oDataTable.Rows[i]["Tax2_Rate"].ToString());
                        if (!Convert.IsDBNull((oDataTable.Rows[i]["Tax3_Rate"]))) ExpData[i].Tax3_Rate = double.Parse(oDataTable.Rows[i]["Tax3_Rate"].ToString());
                        if (!Convert.IsDBNull((oDataTable.Rows[i]["IsProduct"]))) ExpData[i].IsProduct = int.Parse(oDataTable.Rows[i]["IsProduct"].ToString());
                        if (!Convert.IsDBNull((oDataTable.Rows[i]["Reimbursable"]))) ExpData[i].Reimbursable = int.Parse(oDataTable.Rows[i]["Reimbursable"].ToString());
                        // A row with no stored LastUpdated gets the current UTC time, so
                        // LastUpdated is always set on a returned record.
                        if (!Convert.IsDBNull((oDataTable.Rows[i]["LastUpdated"]))) ExpData[i].LastUpdated = DateTime.Parse(oDataTable.Rows[i]["LastUpdated"].ToString());
                        else ExpData[i].LastUpdated = DateTime.UtcNow;


                        // The newer columns are only read when Version is 12 or higher. Reading
                        // them from an older table would fail because the column is not in the
                        // row.
                        if (Convert.ToDouble(GlobalVars.Version) >= 12)
                        {
                            if (!Convert.IsDBNull((oDataTable.Rows[i]["PurchaseTaxRate"]))) ExpData[i].PurchaseTaxRate = double.Parse(oDataTable.Rows[i]["PurchaseTaxRate"].ToString());
                            ExpData[i].DefaultGroupID = oDataTable.Rows[i]["DefaultGroupID"].ToString();
                        }


                        // Assigning every field above flags them all as changed. Clearing the
                        // flags here means a later UpdateExpense writes only the fields the caller
                        // changes after the read.
                        ExpData[i].IsDirtyReset();

                    }

                    return ExpData;
                }
                catch (Exception Ex)
                {
                    throw Ex;
                }
                finally
                {
                    // The table reference is dropped once mapping ends. The records returned hold
                    // copied values, not rows.
                    if (!(oDataTable == null)) oDataTable = null;
                    GlobalVars.IsValidationOn = true;
                }
            }

            /// <summary>
            /// Inserts the information related to an expense into the Expense table.
            /// <br />----------------------<br />
            /// <b>Note :</b> This procedure executes the following INSERT query :
            /// <br /> INSERT INTO Expense (ExpID, ExpCode, ExpSub, ExpBillable, ExpCost, ExpMarkup, IsProduct, ExpDescription, Exp_Memo,Reimbursable,  Tax1_Rate,Tax2_Rate,Tax3_Rate,IsInActive,LastUpdated)
            /// <br />VALUES (ExpID, ExpCode, ExpSub,...)
            /// </summary>
            /// <param name="ExpData">A structure of type  BQSDKExpenseData containing all the expense information to be added to the Expense table</param>
            /// <returns>Number of records inserted(should always be 1)</returns>
            /// <exception cref="BQSDKException">Thrown when one of the pre-requisites is missed.</exception>
            /// <exception cref="OleDbException">Thrown when he DB execution fails on any account</exception>
            /// <example>
            /// API URL : Not Applicable<br /><br />
            /// Parameters : All parameters that are sent in ExpData structure are inserted into this table
            /// <code lang="CS">
            ///
            /// using System;
            /// using System.Collections.Generic;
            /// using System.Linq;
            /// using System.Text;
            /// using BillQuickSDK2012;
            /// <br />7: 
            /// <br />8: class Program
            /// <br />9: {
            /// <br />10:     static string gs_UserAuthentication = "";
            /// <br />11:     static string gs_AppToken = "";
            /// <br />12: 
            /// <br />13:     static void Main(string[] args)
            /// <br />14:     {
            /// <br />15:         try
            /// <br />16:         {
            /// <br />17:             Expense myExpense = new Expense();
            /// <br />18:             ExpenseDataTable ExpenseData = new ExpenseDataTable();
            /// <br />19: 
            /// <br />20:             ExpenseData.ExpCode = "test";
            /// <br />21:             ExpenseData.ExpSub = "TestSub";
            /// <br />22:             ExpenseData.ExpDescription = "Description";
            /// <br />23:             ExpenseData.Exp_Memo = "Memo";
            /// <br />24:             ExpenseData.ExpCost = 5;
            /// <br />25:             ExpenseData.ExpMarkup = 7;
            /// <br />26:             ExpenseData.IsProduct = 0;
            /// <br />27:             ExpenseData.ExpBillable = 1;
            /// <br />28:             ExpenseData.Reimbursable = 1;
            /// <br />29:             ExpenseData.Tax1_Rate = 5.345;
            /// <br />30:             ExpenseData.Tax2_Rate = 0.00;
            /// <br />31:             ExpenseData.Tax3_Rate = 0.00;
            /// <br />32:             ExpenseData.IsInActive = 1;
            /// <br />33: 
            /// <br />34:             int iRetVal;
            /// <br />35:             iRetVal = myExpense.AddExpense(ExpenseData);
            /// <br />36:             Console.WriteLine("Inserted " + iRetVal.ToString() + " record");
            /// <br />37: 
            /// <br />38: 
            /// <br />39:         }
            /// <br />40:         catch (Exception e1)
            /// <br />41:         {
            /// <br />42:             Console.WriteLine("ERROR : " + e1.Message + " :: " + e1.GetType().ToString());
            /// <br />43:         }
            /// <br />44:     }
            /// <br />45: }
            /// <br />46: </code>
            /// </example>
            public int AddExpense(ExpenseDataTable ExpData)
            {
                if (!GlobalVars.gb_AllowConnect)
                {
                    BQSDKException Be = new BQSDKException("Connection not established");
                    Be.Code = (int)BQSDKExceptionMessages.ConnectionNotEstablished;
                    throw Be;
                }

                // ExpCode is checked before ExpID is built, because it forms the part of the key
                // before the colon.
                if (ExpData.ExpCode == "" || ExpData.ExpCode == null)
                {
                    BQSDKException Be = new BQSDKException("Expense Code is required field");
                    Be.Code = (int)BQSDKExceptionMessages.MandatoryFieldsNotSupplied;
                    throw Be;
                }

                // ExpID is always derived here and any value the caller set is overwritten. For
                // example, ExpCode "test" and ExpSub "TestSub" give "test:TestSub", and a null or
                // empty ExpSub gives "test:". The assignment happens before the description check,
                // so ExpData keeps the derived ID even when the call throws below.
                if (ExpData.ExpSub == "" || ExpData.ExpSub == null) ExpData.ExpID = ExpData.ExpCode + ":";
                else ExpData.ExpID = ExpData.ExpCode + ":" + ExpData.ExpSub;

                // Description is required on insert. On update, it is required only when the field
                // is flagged as changed.
                if (ExpData.ExpDescription == "" || ExpData.ExpDescription == null)
                {
                    BQSDKException Be = new BQSDKException("Expense Description is required field");
                    Be.Code = (int)BQSDKExceptionMessages.MandatoryFieldsNotSupplied;
                    throw Be;
                }



                // Duplicates are checked against the derived ExpID. A clash is reported with the
                // MandatoryFieldsNotSupplied code.
                if (GlobalVars.IDExists("Expense", "ExpID", ExpData.ExpID) > 0)
                {
                    BQSDKException Be = new BQSDKException("ExpenseID already exist.");
                    Be.Code = (int)BQSDKExceptionMessages.MandatoryFieldsNotSupplied;
                    throw Be;
                }

                try
                {
                    string sSQL = "";
                   
                    // The column list must stay in the same order as the values appended below:
                    // ExpID, ExpCode, ExpSub, ExpBillable, ExpCost, ExpMarkup, IsProduct,
                    // ExpDescription, Exp_Memo, Reimbursable, the three tax rates, IsInActive,
                    // LastUpdated.
                    sSQL = "INSERT INTO Expense ( ExpID, ExpCode, ExpSub, ExpBillable, ExpCost, ExpMarkup,";

                    sSQL = sSQL + "IsProduct, ExpDescription, Exp_Memo,Reimbursable,  Tax1_Rate ,Tax2_Rate,Tax3_Rate,IsInActive,LastUpdated";


                    // This gate and the one before the values must agree. Otherwise the column
                    // count and the value count differ.
                    if (Convert.ToDouble(GlobalVars.Version) >= 12)
                    {
                        sSQL = sSQL + ",PurchaseTaxRate,DefaultGroupID";
                    }

                    sSQL = sSQL + ") VALUES (";

                    // Text fields pass an empty type and numeric fields pass "number". Formatting
                    // and quoting are left to gf_AppendSQLInsertString for the current data
                    // provider.
                    sSQL = sSQL + GlobalVars.gf_AppendSQLInsertString(ExpData.ExpID, "", GlobalVars.gs_DataProvider);
                    sSQL = sSQL + "," + GlobalVars.gf_AppendSQLInsertString(ExpData.ExpCode, "", GlobalVars.gs_DataProvider);
                    sSQL = sSQL + "," + GlobalVars.gf_AppendSQLInsertString(ExpData.ExpSub, "", GlobalVars.gs_DataProvider);
                    sSQL = sSQL + "," + GlobalVars.gf_AppendSQLInsertString(ExpData.ExpBillable.ToString(), "number", GlobalVars.gs_DataProvider);
                    sSQL = sSQL + "," + GlobalVars.gf_AppendSQLInsertString(ExpData.ExpCost.ToString(), "number", GlobalVars.gs_DataProvider);
                    sSQL = sSQL + "," + GlobalVars.gf_AppendSQLInsertString(ExpData.ExpMarkup.ToString(), "number", GlobalVars.gs_DataProvider);
                    sSQL = sSQL + "," + GlobalVars.gf_AppendSQLInsertString(ExpData.IsProduct.ToString(), "number", GlobalVars.gs_DataProvider);
                    sSQL = sSQL + "," + GlobalVars.gf_AppendSQLInsertString(ExpData.ExpDescription, "", GlobalVars.gs_DataProvider);
                    sSQL = sSQL + "," + GlobalVars.gf_AppendSQLInsertString(ExpData.Exp_Memo, "", GlobalVars.gs_DataProvider);
                    sSQL = sSQL + "," + GlobalVars.gf_AppendSQLInsertString(ExpData.Reimbursable.ToString(), "number", GlobalVars.gs_DataProvider);
                    sSQL = sSQL + "," + GlobalVars.gf_AppendSQLInsertString(ExpData.Tax1_Rate.ToString(), "number", GlobalVars.gs_DataProvider);
                    sSQL = sSQL + "," + GlobalVars.gf_AppendSQLInsertString(ExpData.Tax2_Rate.ToString(), "number", GlobalVars.gs_DataProvider);
                    sSQL = sSQL + "," + GlobalVars.gf_AppendSQLInsertString(ExpData.Tax3_Rate.ToString(), "number", GlobalVars.gs_DataProvider);
                    sSQL = sSQL + "," + GlobalVars.gf_AppendSQLInsertString(ExpData.IsInActive.ToString(), "number", GlobalVars.gs_DataProvider);
                    // LastUpdated is stamped with the current UTC time. Any LastUpdated set on
                    // ExpData is not used.
                    sSQL = sSQL + "," + GlobalVars.gf_AppendSQLInsertString(GlobalVars.MakeUSDATE(DateTime.UtcNow.ToString()), "Date", GlobalVars.gs_DataProvider);


                    if (Convert.ToDouble(GlobalVars.Version) >= 12)
                    {
                       
                        sSQL = sSQL + "," + GlobalVars.gf_AppendSQLInsertString(ExpData.PurchaseTaxRate.ToString(), "number", GlobalVars.gs_DataProvider);
                        sSQL = sSQL + "," + GlobalVars.gf_AppendSQLInsertString(ExpData.DefaultGroupID, "", GlobalVars.gs_DataProvider);
                     }

                    sSQL = sSQL + ")";

                    // ret counts only the rows added to Expense. The ExpenseGroupDetail insert
                    // below does not change the returned value.
                    int ret = GlobalVars.ExecuteNonQuery(sSQL);


                    // Each new expense also gets one ExpenseGroupDetail row with a fresh GUID,
                    // linking its ExpID to group "ALL". It runs as a separate statement after the
                    // Expense insert has returned.
                    string sXGDetailSQL = "INSERT INTO ExpenseGroupDetail(XGDetailID,ExpID,XGID, LastUpdated) VALUES( ";
                    sXGDetailSQL = sXGDetailSQL + GlobalVars.gf_AppendSQLInsertString(Guid.NewGuid().ToString(), "guid", GlobalVars.gs_DataProvider);
                        sXGDetailSQL += "," + GlobalVars.gf_AppendSQLInsertString(ExpData.ExpID, "", GlobalVars.gs_DataProvider);
                        sXGDetailSQL = sXGDetailSQL + "," + GlobalVars.gf_AppendSQLInsertString("ALL", "", GlobalVars.gs_DataProvider);
                        sXGDetailSQL = sXGDetailSQL + "," + GlobalVars.gf_AppendSQLInsertString(GlobalVars.MakeUSDATE(DateTime.UtcNow.ToString()), "Date", GlobalVars.gs_DataProvider);
                        sXGDetailSQL = sXGDetailSQL + ")";
                        GlobalVars.ExecuteNonQuery(sXGDetailSQL);

                    // Returns the affected-row count of the Expense insert.
                    return ret;
                }
                catch (Exception Ex)
                {
                    throw Ex;
                }

            }

            /// <summary>
            /// Deletes the information from Expense table.
            /// <br />----------------------<br />
            /// <b>Note :</b> This procedure executes the following DELETE query :
            /// <br /> DELETE FROM Expense Where ExpID = ExpID
            /// </summary>
            /// <param name="ExpID">The unique ID of the expense that should be deleted.</param>
            /// <returns>Number of records deleted</returns>
            /// <exception cref="OleDbException">Thrown when is a DB exection exception occurs.</exception>
            /// <example>
            /// API URL : Not Applicable<br/><br/>
            /// Query String Parameters : None<br/><br/>
            /// Parameters : Deletes the expense record from the table, if the record exists .
            /// <code lang="CS">
            ///
            /// using System;
            /// using System.Collections.Generic;
            /// using System.Linq;
            /// using System.Text;
            /// using BillQuickSDK2012;
            /// <br />7: 
            /// <br />8: class Program
            /// <br />9: {
            /// <br />10:     static string gs_UserAuthentication = "";
            /// <br />11:     static string gs_AppToken = "";
            /// <br />12: 
            /// <br />13:     static void Main(string[] args)
            /// <br />14:     {
            /// <br />15:         try
            /// <br />16:         {
            /// <br />17:             Expense myExpense = new Expense();
            /// <br />18:             int iRetVal = myExpense.DeleteExpense("test:testSub");
            /// <br />19: 
            /// <br />20:             Console.WriteLine("Deleted " + iRetVal.ToString() + " record");
            /// <br />21: 
            /// <br />22:         }
            /// <br />23:         catch (Exception e1)
            /// <br />24:         {
            /// <br />25:             Console.WriteLine("ERROR : " + e1.Message + " :: " + e1.GetType().ToString());
            /// <br />26:         }
            /// <br />27:     }
            /// <br />28: }
            /// <br />29: </code>
            /// </example>
            public int DeleteExpense(string ExpID)
            {
                if (!GlobalVars.gb_AllowConnect)
                {
                    BQSDKException Be = new BQSDKException("Connection not established");
                    Be.Code = (int)BQSDKExceptionMessages.ConnectionNotEstablished;
                    throw Be;
                }

                try
                {
                    // The ExpID is passed through gf_CleanString before it is quoted. Only the
                    // Expense table is touched by this statement.
                    string sSQL = "DELETE FROM Expense Where ExpID='" + GlobalVars.gf_CleanString(ExpID) + "'";
                    
                    return GlobalVars.ExecuteNonQuery(sSQL);
                }
                catch (Exception Ex)
                {
                    throw Ex;
                }
            }

            /// <summary>
            /// Updates the information in the Expense table.
            ///<br />----------------------<br />
            /// <b>Note :</b> This procedure executes the following UPDATE query for the changed fields :
            /// <br /> UPDATE Expense SET ExpCode = ExpCode, ExpSub = ExpSub, ExpBillable  = ExpBillable, ExpMarkup = ExpMarkup, ExpCost = ExpCost, IsProduct = IsProduct, ExpDescription = ExpDescription, Exp_Memo = Exp_Memo,Reimbursable = Reimbursable,  Tax1_Rate  = Tax1_Rate ,Tax2_Rate = Tax2_Rate,Tax3_Rate = Tax3_Rate,IsInActive = IsInActive WHERE  ExpID = ExpID
            /// </summary>
            /// <param name="ExpData">A structure of type  BQSDKExpenseData containing all the expense information to be updated in the Expense table</param>
            /// <param name="LastUpdated">The Date and time of the last update that the user has seen since he last retrieved the data.</param>
            /// <returns>Number of records updated.</returns>
            /// <example>
            /// API URL : Not Applicable<br /><br />
            /// Parameters : All parameters that are sent in ExpData structure are updated from this table
            /// <code lang="CS">
            ///
            /// using System;
            /// using System.Collections.Generic;
            /// using System.Linq;
            /// using System.Text;
            /// using BillQuickSDK2012;
            /// <br />7: 
            /// <br />8: class Program
            /// <br />9: {
            /// <br />10:     static string gs_UserAuthentication = "";
            /// <br />11:     static string gs_AppToken = "";
            /// <br />12: 
            /// <br />13:     static void Main(string[] args)
            /// <br />14:     {
            /// <br />15:         try
            /// <br />16:         {
            /// <br />17:             Expense myExpense = new Expense();
            /// <br />18:             ExpenseDataTable ExpenseData = myExpense.GetExpense("ExpID = 'test:TestSub'", "", 0)[0];
            /// <br />19: 
            /// <br />20:             ExpenseData.ExpCode = "test";
            /// <br />21:             ExpenseData.ExpSub = "TestSub";
            /// <br />22:             ExpenseData.ExpDescription = "Updated Description";
            /// <br />23:             ExpenseData.Exp_Memo = "Memo";
            /// <br />24:             ExpenseData.ExpCost = 5;
            /// <br />25:             ExpenseData.ExpMarkup = 7;
            /// <br />26:             ExpenseData.IsProduct = 0;
            /// <br />27:             ExpenseData.ExpBillable = 1;
            /// <br />28:             ExpenseData.Reimbursable = 1;
            /// <br />29:             ExpenseData.Tax1_Rate = 5.345;
            /// <br />30:             ExpenseData.Tax2_Rate = 0.00;
            /// <br />31:             ExpenseData.Tax3_Rate = 0.00;
            /// <br />32:             ExpenseData.IsInActive = 1;
            /// <br />33: 
            /// <br />34:             int iRetVal;
            /// <br />35:             iRetVal = myExpense.UpdateExpense(ExpenseData, ExpenseData.LastUpdated.Value);
            /// <br />36:             Console.WriteLine("Updated " + iRetVal.ToString() + " record");
            /// <br />37: 
            /// <br />38: 
            /// <br />39:         }
            /// <br />40:         catch (Exception e1)
            /// <br />41:         {
            /// <br />42:             Console.WriteLine("ERROR : " + e1.Message + " :: " + e1.GetType().ToString());
            /// <br />43:         }
            /// <br />44:     }
            /// <br />45: }
            /// <br />46: </code>
            /// </example>
            public int UpdateExpense(ExpenseDataTable ExpData, DateTime LastUpdated)
            {

                // An empty ExpID is rejected only when its flag is set. The existence check below
                // still runs on whatever ExpID holds.
                if (ExpData.IsDirty(ExpenseDataTable.IsDirtyenum.expID) && (ExpData.ExpID == "" || ExpData.ExpID == null))
                {

                    BQSDKException Be = new BQSDKException("ExpID is required field");
                    Be.Code = (int)BQSDKExceptionMessages.MandatoryFieldsNotSupplied;
                    throw Be;

                }

                // The existence check uses the ExpID currently held, which is the old key, not a
                // rebuilt one.
                if (GlobalVars.IDExists("Expense", "ExpID", ExpData.ExpID) <= 0)
                {

                    BQSDKException Be = new BQSDKException("ExpID " + ExpData.ExpID + " does not exist. Please provide a valid ExpID");
                    Be.Code = (int)BQSDKExceptionMessages.RecordDoesnotExist;
                    throw Be;

                }

                // ExpCode may only be blanked if it is not flagged. When flagged, an empty value
                // would rebuild the key as ":sub".
                if ((ExpData.IsDirty(ExpenseDataTable.IsDirtyenum.expCode)) && (ExpData.ExpCode == "" || ExpData.ExpCode == null))
                {

                    BQSDKException Be = new BQSDKException("ExpCode is required field");
                    Be.Code = (int)BQSDKExceptionMessages.MandatoryFieldsNotSupplied;
                    throw Be;

                }

                //ExpSub can be blank

                if ((ExpData.IsDirty(ExpenseDataTable.IsDirtyenum.expDescription)) && (ExpData.ExpDescription == "" || ExpData.ExpDescription == null))
                {

                    BQSDKException Be = new BQSDKException("Expense Description is required field");
                    Be.Code = (int)BQSDKExceptionMessages.MandatoryFieldsNotSupplied;
                    throw Be;
                }

                // This is the concurrency check. The LastUpdated passed in is meant to be the
                // value the caller read, for example ExpData.LastUpdated from GetExpense. The
                // check runs before any SQL is built, so a stale caller changes nothing.
                if (!GlobalVars.gf_CheckLastUpdate("Expense", ExpData.ExpID, LastUpdated))
                {
                    BQSDKException Be = new BQSDKException("The data for the ExpID (" + ExpData.ExpID + ") has been modified since the last time the data was retrieved by you.");
                    Be.Code = (int)BQSDKExceptionMessages.DataHasBeenModified;
                    throw Be;
                }



                try
                {

                    string result;
                    // checkExpense returns an empty string when the update may go ahead, or
                    // otherwise a message to throw. It must run before the SQL is built, because
                    // the rebuilt ExpID may differ from the stored one.
                    result = checkExpense(ExpData.ExpID, ExpData.ExpCode, ExpData.ExpSub);
                    if (!result.Equals(string.Empty))
                    {
                        BQSDKException Be = new BQSDKException(result);
                        Be.Code = (int)BQSDKExceptionMessages.MandatoryFieldsNotSupplied;
                        throw Be;
                    }

                    string sSQL = "";

                    // ExpID is rebuilt from ExpCode and ExpSub whenever any of the three is
                    // flagged, so the key keeps the "code:sub" form AddExpense uses. For example,
                    // ExpCode "test" and ExpSub "TestSub" give "test:TestSub", and an empty ExpSub
                    // gives "test:". This clause comes first and so carries no leading comma;
                    // every clause after it starts with one.
                    if (ExpData.IsDirty(ExpenseDataTable.IsDirtyenum.expID) || ExpData.IsDirty(ExpenseDataTable.IsDirtyenum.expCode) || ExpData.IsDirty(ExpenseDataTable.IsDirtyenum.expSub))
                        sSQL = sSQL + GlobalVars.gf_AppendSQLUpdateString("ExpID", ExpData.ExpCode + ":" + ExpData.ExpSub, "", GlobalVars.gs_DataProvider);

					// Each optional clause starts with a comma, which relies on either the ExpID
					// clause or the comma strip further down.
					if (ExpData.IsDirty(ExpenseDataTable.IsDirtyenum.expDescription))
						sSQL = sSQL + "," + GlobalVars.gf_AppendSQLUpdateString("ExpDescription", ExpData.ExpDescription, "", GlobalVars.gs_DataProvider);

					if (ExpData.IsDirty(ExpenseDataTable.IsDirtyenum.exp_Memo))
						sSQL = sSQL + "," + GlobalVars.gf_AppendSQLUpdateString("Exp_Memo", ExpData.Exp_Memo, "", GlobalVars.gs_DataProvider);

					if (ExpData.IsDirty(ExpenseDataTable.IsDirtyenum.expCode))
						sSQL = sSQL + "," + GlobalVars.gf_AppendSQLUpdateString("ExpCode", ExpData.ExpCode, "", GlobalVars.gs_DataProvider);

					if (ExpData.IsDirty(ExpenseDataTable.IsDirtyenum.expSub))
						sSQL = sSQL + "," + GlobalVars.gf_AppendSQLUpdateString("ExpSub", ExpData.ExpSub, "", GlobalVars.gs_DataProvider);

					if (ExpData.IsDirty(ExpenseDataTable.IsDirtyenum.expCost))
						sSQL = sSQL + "," + GlobalVars.gf_AppendSQLUpdateString("ExpCost", ExpData.ExpCost.ToString(), "number", GlobalVars.gs_DataProvider);

					if (ExpData.IsDirty(ExpenseDataTable.IsDirtyenum.expMarkup))
						sSQL = sSQL + "," + GlobalVars.gf_AppendSQLUpdateString("ExpMarkup", ExpData.ExpMarkup.ToString(), "number", GlobalVars.gs_DataProvider);
					
					if (ExpData.IsDirty(ExpenseDataTable.IsDirtyenum.isProduct))
						sSQL = sSQL + "," + GlobalVars.gf_AppendSQLUpdateString("IsProduct", ExpData.IsProduct.ToString(), "number", GlobalVars.gs_DataProvider);

					if (ExpData.IsDirty(ExpenseDataTable.IsDirtyenum.reimbursable))
						sSQL = sSQL + "," + GlobalVars.gf_AppendSQLUpdateString("Reimbursable", ExpData.Reimbursable.ToString(), "number", GlobalVars.gs_DataProvider);

					if (ExpData.IsDirty(ExpenseDataTable.IsDirtyenum.isInActive))
						sSQL = sSQL + "," + GlobalVars.gf_AppendSQLUpdateString("IsInActive", ExpData.IsInActive.ToString(), "number", GlobalVars.gs_DataProvider);

					if (ExpData.IsDirty(ExpenseDataTable.IsDirtyenum.expBillable))
						sSQL = sSQL + "," + GlobalVars.gf_AppendSQLUpdateString("ExpBillable", ExpData.ExpBillable.ToString(), "number", GlobalVars.gs_DataProvider);

					if (ExpData.IsDirty(ExpenseDataTable.IsDirtyenum.tax1_Rate))
						sSQL = sSQL + "," + GlobalVars.gf_AppendSQLUpdateString("Tax1_Rate", ExpData.Tax1_Rate.ToString(), "number", GlobalVars.gs_DataProvider);

					if (ExpData.IsDirty(ExpenseDataTable.IsDirtyenum.tax2_Rate))
						sSQL = sSQL + "," + GlobalVars.gf_AppendSQLUpdateString("Tax2_Rate", ExpData.Tax2_Rate.ToString(), "number", GlobalVars.gs_DataProvider);
					
					if (ExpData.IsDirty(ExpenseDataTable.IsDirtyenum.tax3_Rate))
						sSQL = sSQL + "," + GlobalVars.gf_AppendSQLUpdateString("Tax3_Rate", ExpData.Tax3_Rate.ToString(), "number", GlobalVars.gs_DataProvider);


                    // LastUpdated is written on every update with the current UTC time, whether or
                    // not any other field changed.
                    sSQL = sSQL + "," + GlobalVars.gf_AppendSQLUpdateString("LastUpdated", GlobalVars.MakeUSDATE(DateTime.UtcNow.ToString()), "date", GlobalVars.gs_DataProvider);

                    // This gate must match the ones in GetExpenseBySQL and AddExpense. The two
                    // columns are read or written only when Version converts to 12 or higher, for
                    // example "12" or "12.5" but not "11".
                    if (Convert.ToDouble(GlobalVars.Version) >= 12)
                    {
                        if (ExpData.IsDirty(ExpenseDataTable.IsDirtyenum.purchaseTaxRate))
                            sSQL = sSQL + "," + GlobalVars.gf_AppendSQLUpdateString("PurchaseTaxRate", ExpData.PurchaseTaxRate.ToString(), "number", GlobalVars.gs_DataProvider);

                        if (ExpData.IsDirty(ExpenseDataTable.IsDirtyenum.defaultGroupID))
                            sSQL = sSQL + "," + GlobalVars.gf_AppendSQLUpdateString("DefaultGroupID", ExpData.DefaultGroupID, "", GlobalVars.gs_DataProvider);
                    }
                

                    // The row is matched by the ExpID held in ExpData, which is the stored key, so
                    // a rename made by the SET clause still finds the row it renames.
                    sSQL = sSQL + " WHERE ExpID='" + GlobalVars.gf_CleanString(ExpData.ExpID) + "'";
                    // If the ExpID clause was not written, the SET list starts with a comma, so it
                    // is dropped here. For example, with only ExpDescription changed,
                    // ",ExpDescription=...,LastUpdated=... WHERE ExpID='x'" becomes
                    // "ExpDescription=...,LastUpdated=... WHERE ExpID='x'". LastUpdated is always
                    // appended, so the SET list is never empty.
                    if (sSQL.StartsWith(","))
                        sSQL = sSQL.Substring(1);
                    sSQL = "UPDATE Expense SET " + sSQL;
                    int iRetVal = GlobalVars.ExecuteNonQuery(sSQL);
                    // The flags are cleared only after ExecuteNonQuery returns. If the statement
                    // throws, the changes stay flagged and the same object can be sent again.
                    // ExpData.LastUpdated is left as it was read.
                    ExpData.IsDirtyReset();
                    return iRetVal;
                }

                catch (BQSDKException Ex)
                {
                    throw Ex;
                }

                catch (Exception Ex)
                {
                    throw Ex;
                }

            }

            /// <summary>
            /// Returns string.Empty when the key is unchanged or may be renamed, and otherwise
            /// returns a reason. The inputs are cleaned first, so the comparison and both lookups
            /// use the same strings that get embedded in the queries.
            /// </summary>
            private string checkExpense(string ExpID, string ExpCode, string ExpSub)
            {
                // The ExpID may not be changed while the ExpID is referenced in ExpenseLog
                ExpID = GlobalVars.gf_CleanString(ExpID);
                ExpCode = GlobalVars.gf_CleanString(ExpCode);
                ExpSub = GlobalVars.gf_CleanString(ExpSub);

                // When the stored ExpID already equals "code:sub", nothing is renamed and no
                // database lookups are made.
                if (ExpID.Equals(ExpCode + ":" + ExpSub)) return string.Empty;
                else
                {
                    try
                    {
                        string result;
                        // A rename is refused while any ExpenseLog row still points at the old
                        // ExpID. The scalar result is compared as the text "0".
                        result = GlobalVars.gf_ExecuteQueryScalar("SELECT COUNT(*) FROM ExpenseLog where ExpID = '" + ExpID + "'");

                        if (!result.Equals("0")) return "The ExpCode and ExpSub cannot be changed as there exists data in ExpenseLog which reference the old ExpID";
                        result = string.Empty;

                        // The new "code:sub" key must not already belong to another Expense row,
                        // or the rename would produce a duplicate key.
                        result = GlobalVars.gf_ExecuteQueryScalar("SELECT COUNT(*) FROM Expense where ExpID = '" + ExpCode + ":" + ExpSub + "'");

                        if (!result.Equals("0")) return ("The new ExpID " + ExpCode + ":" + ExpSub + " already exists in the Expense table.");
                        
                        return string.Empty;

                    }

                    catch (OleDbException Ex)
                    {
                        throw Ex;
                    }
                    catch (Exception Ex)
                    {
                        throw Ex;
                    }

                }

            }

        }
    }
