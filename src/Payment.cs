/*
 * Reads and writes payment records by building SQL strings and running them through GlobalVars,
 * pairing each Payment row with a TransactionTable row that shares its PayID. Counts and paged
 * fetches can be filtered by client, invoice number or project, and string filters pass through
 * EscapeSqlValue before being placed in quoted literals. GetPaymentBySQL turns result rows into
 * PaymentDataTable objects with validation switched off. AddNewPaymentEntry checks its input,
 * resolves the client and project from the database, and inserts the Payment row and then its
 * TransactionTable row. The fetch, insert and delete methods throw BQSDKException with code 1004
 * unless GlobalVars.gb_AllowConnect is true.
 */
using System;
using Microsoft.Win32;
using System.Data;
using System.Xml.Schema;
using System.Runtime.InteropServices;


namespace BillQuickSDK2012
{
    /// <summary>
    /// AutoDual exposes the public methods to COM clients through a generated dual interface.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Payment
    {
        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, so it's
        /// becomes it''s. Null stays null, and C# concatenation treats it as an empty string.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Passes the table name and an empty query string, leaving what is counted to
        /// GlobalVars.NoOfRows.
        /// </summary>
        public int GetTotalPages()
        {
            int pageCount = GlobalVars.NoOfRows("Payment","");
            return pageCount;
        }

        /// <summary>
        /// The Invoice and Project cases join TransactionTable on PayID, as GetPayment(Type,
        /// string, int) does. The Client case counts Payment rows alone, so a payment with no
        /// TransactionTable row is counted here but not returned by the inner-joined fetch.
        /// </summary>
        public int GetTotalPages(Type FilterCriteria, string Field)
        {
            int pageCount;
            string sqlStr;
            switch (FilterCriteria)
            {
                case Type.Client:
                    sqlStr = "SELECT Count(*) FROM Payment WHERE ClientID = '" + EscapeSqlValue(Field.ToString()) + "'";
                    break;
                case Type.Invoice:
                    sqlStr = "SELECT Count(*) FROM Payment INNER JOIN TransactionTable ON Payment.PayID = TransactionTable.PayID ";
                    sqlStr = sqlStr + " WHERE (((TransactionTable.TransactionInvNum)='" + EscapeSqlValue(Field) + "'))";
                    break;               
                case Type.Project:
                    sqlStr = "SELECT Count(*) FROM Payment INNER JOIN TransactionTable ON Payment.PayID = TransactionTable.PayID";
                    sqlStr = sqlStr + " WHERE (((TransactionTable.ProjectID)='" + EscapeSqlValue(Field) + "'))";
                    break;
                // Any other value, which can only come from casting an integer to Type, counts
                // every payment.
                default:
                    sqlStr = "Select Count(*) FROM Payment";
                    break;
            }
            pageCount = GlobalVars.NoOfRows("Payment",sqlStr);
            return pageCount;
        }

        public PaymentDataTable[] GetPayment(int PageNo)
        {
            if(GlobalVars.gb_AllowConnect)
            {
                // Selects Payment.* plus the TransactionTable columns that GetPaymentBySQL reads
                // by name. Dropping any of them makes the DataRow lookup throw on the missing
                // column.
                string strSQL = "SELECT Payment.*, TransactionTable.TransactionID, TransactionTable.ProjectID, TransactionTable.TransactionInvNum, TransactionTable.invRetainerAmtApplied,";
                strSQL += " TransactionTable.TransactionPayAmtApplied, TransactionTable.TransactionPayLateFeeRecd, TransactionTable.InvoiceDate ";
                strSQL += " FROM TransactionTable INNER JOIN Payment ON TransactionTable.PayID = Payment.PayID ";
                return GetPaymentBySQL(strSQL, PageNo);
            }
            else
            {
                BQSDKException objExcp = new BQSDKException("Connection not established");
                objExcp.Code = 1004;
                throw objExcp;
            }
        }

        /// <summary>
        /// Returns the raw DataTable for a caller-supplied query once GlobalVars.checkSQL accepts
        /// it, and otherwise throws code 1000. Unlike the public overloads, it does not test
        /// gb_AllowConnect.
        /// </summary>
        private DataTable GetPayment(string strSQL, int PageNo)
        {
            if(GlobalVars.checkSQL(strSQL))
            {
                return GlobalVars.GetDataTable(strSQL, PageNo);
            }
            else
            {
                BQSDKException objExcp = new BQSDKException("The SQL Query should only be a SELECT Query");
                objExcp.Code = 1000;
                throw objExcp;
            }
        }

        /// <summary>
        /// Uses the same join as the unfiltered overload and adds one WHERE clause per criterion.
        /// Client filters on Payment.ClientID, while Invoice and Project filter on TransactionTable
        /// columns.
        /// </summary>
        public PaymentDataTable[] GetPayment(Type FilterCriteria, string Field, int PageNo)
        {
            if(GlobalVars.gb_AllowConnect)
            {
                string strSQL;
                switch (FilterCriteria)
                {
                    case Type.Client:
                        strSQL = "SELECT Payment.*, TransactionTable.TransactionID, TransactionTable.ProjectID, TransactionTable.TransactionInvNum, TransactionTable.invRetainerAmtApplied,";
                        strSQL += " TransactionTable.TransactionPayAmtApplied, TransactionTable.TransactionPayLateFeeRecd, TransactionTable.InvoiceDate ";
                        strSQL = strSQL + " FROM TransactionTable INNER JOIN Payment ON TransactionTable.PayID = Payment.PayID WHERE Payment.ClientID = '" + EscapeSqlValue(Field.ToString()) + "'";
                        break;
                    case Type.Invoice:
                        strSQL = "SELECT Payment.*, TransactionTable.TransactionID, TransactionTable.ProjectID, TransactionTable.TransactionInvNum, TransactionTable.invRetainerAmtApplied,";
                        strSQL += " TransactionTable.TransactionPayAmtApplied, TransactionTable.TransactionPayLateFeeRecd, TransactionTable.InvoiceDate ";
                        strSQL = strSQL + " FROM TransactionTable INNER JOIN Payment ON TransactionTable.PayID = Payment.PayID WHERE TransactionTable.TransactionInvNum='" + EscapeSqlValue(Field) + "'";
                        break;
                    
                    case Type.Project:
                        strSQL = "SELECT Payment.*, TransactionTable.TransactionID, TransactionTable.ProjectID, TransactionTable.TransactionInvNum, TransactionTable.invRetainerAmtApplied, ";
                        strSQL += " TransactionTable.TransactionPayAmtApplied, TransactionTable.TransactionPayLateFeeRecd, TransactionTable.InvoiceDate ";
                        strSQL = strSQL + " FROM TransactionTable INNER JOIN Payment ON TransactionTable.PayID = Payment.PayID WHERE TransactionTable.ProjectID ='" + EscapeSqlValue(Field) + "'";
                        break;
                    // An out-of-range Type value falls back to the unfiltered query rather than
                    // throwing.
                    default:
                        strSQL = "SELECT Payment.*, TransactionTable.TransactionID, TransactionTable.ProjectID, TransactionTable.TransactionInvNum, TransactionTable.invRetainerAmtApplied,";
                        strSQL += " TransactionTable.TransactionPayAmtApplied, TransactionTable.TransactionPayLateFeeRecd, TransactionTable.InvoiceDate ";
                        strSQL += " FROM TransactionTable INNER JOIN Payment ON TransactionTable.PayID = Payment.PayID ";
                        break;
                }
                return GetPaymentBySQL(strSQL, PageNo);
            }
            else
            {
                BQSDKException objExcp = new BQSDKException("Connection not established");
                objExcp.Code = 1004;
                throw objExcp;
            }
        }

        /// <summary>
        /// Fetches one page for the given query and copies each row into a new PaymentDataTable. It
        /// is protected, so a derived class may pass its own SELECT, which must return every column
        /// the mapping below reads.
        /// </summary>
        protected PaymentDataTable[] GetPaymentBySQL(string strSQL, int PageNo)
        {
            if(!GlobalVars.gb_AllowConnect)
            {
                BQSDKException objExcp = new BQSDKException("Connection not established");
                objExcp.Code = 1004;
                throw objExcp;
            }
 
            DataTable dtResult;
            PaymentDataTable[] Payment;
            try
            {
                dtResult = GlobalVars.GetDataTable(strSQL, PageNo);       // Returns result (SELECT) query into DataTable
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // Holds one element per row, so an empty result gives an empty array, not null.
            Payment = new PaymentDataTable[dtResult.Rows.Count];

            GlobalVars.IsValidationOn = false;                // Switching off the Validation as we are just retrieving
            // Mapping runs inside this try so the finally block turns validation back on even when
            // parsing a row throws.
            try
            {
                for(int intCounter=0; intCounter < dtResult.Rows.Count; intCounter++)
                {
                    Payment[intCounter] = new PaymentDataTable();
                    // Text columns go through ToString, so a database NULL becomes an empty
                    // string. Numeric and date columns are assigned only when not DBNull and
                    // otherwise keep the PaymentDataTable defaults.
                    Payment[intCounter].ClientID = dtResult.Rows[intCounter]["ClientID"].ToString();
                    if (!Convert.IsDBNull(dtResult.Rows[intCounter]["InvoiceDate"])) Payment[intCounter].InvoiceDate = DateTime.Parse(dtResult.Rows[intCounter]["InvoiceDate"].ToString());
                    Payment[intCounter].InvoiceNum = dtResult.Rows[intCounter]["TransactionInvNum"].ToString();
                    if (!Convert.IsDBNull(dtResult.Rows[intCounter]["invRetainerAmtApplied"])) Payment[intCounter].InvRetainerAmtApplied = double.Parse(dtResult.Rows[intCounter]["invRetainerAmtApplied"].ToString());
                    if (!Convert.IsDBNull(dtResult.Rows[intCounter]["PayAmt"])) Payment[intCounter].PayAmt = double.Parse(dtResult.Rows[intCounter]["PayAmt"].ToString());
                    if (!Convert.IsDBNull(dtResult.Rows[intCounter]["PayDate"])) Payment[intCounter].PayDate = DateTime.Parse(dtResult.Rows[intCounter]["PayDate"].ToString());
                    // PayID has no null check, so new Guid throws FormatException on an empty or
                    // malformed value, and that aborts the whole fetch.
                    Payment[intCounter].PayID = new System.Guid(dtResult.Rows[intCounter]["PayID"].ToString());
                    Payment[intCounter].PayMemo = dtResult.Rows[intCounter]["PayMemo"].ToString();
                    Payment[intCounter].PayNotes = dtResult.Rows[intCounter]["PayNotes"].ToString();
                    Payment[intCounter].PayRef = dtResult.Rows[intCounter]["PayRef"].ToString();
                    Payment[intCounter].ProjectID = dtResult.Rows[intCounter]["ProjectID"].ToString();
                    if (!Convert.IsDBNull(dtResult.Rows[intCounter]["PayRetainer"])) Payment[intCounter].PayRetainer = int.Parse(dtResult.Rows[intCounter]["PayRetainer"].ToString());
                    if (!Convert.IsDBNull(dtResult.Rows[intCounter]["TransactionPayAmtApplied"])) Payment[intCounter].TransactionPayAmtApplied = double.Parse(dtResult.Rows[intCounter]["TransactionPayAmtApplied"].ToString());
                    if (!Convert.IsDBNull(dtResult.Rows[intCounter]["TransactionPayLateFeeRecd"])) Payment[intCounter].TransactionPayLateFeeRecd = double.Parse(dtResult.Rows[intCounter]["TransactionPayLateFeeRecd"].ToString());
                    // Maps the stored code back to PaymentType: the digits 1 to 9, and the letter
                    // A that AddNewPaymentEntry writes for UseRetainer. Any other text, including
                    // the empty string from NULL, falls back to Cash.
                    switch (dtResult.Rows[intCounter]["PayMethod"].ToString())
                    {
                        case "1":
                            Payment[intCounter].PayMethod = PaymentDataTable.PaymentType.Check;
                            break;
                        case "2":
                            Payment[intCounter].PayMethod = PaymentDataTable.PaymentType.Cash;
                            break;
                        case "3":
                            Payment[intCounter].PayMethod = PaymentDataTable.PaymentType.Credit;
                            break;
                        case "4":
                            Payment[intCounter].PayMethod = PaymentDataTable.PaymentType.WriteOff;
                            break;
                        case "5":
                            Payment[intCounter].PayMethod = PaymentDataTable.PaymentType.Other;
                            break;
                        case "6":
                            Payment[intCounter].PayMethod = PaymentDataTable.PaymentType.Debit;
                            break;
                        case "7":
                            Payment[intCounter].PayMethod = PaymentDataTable.PaymentType.CreditCard;
                            break;
                        case "8":
                            Payment[intCounter].PayMethod = PaymentDataTable.PaymentType.EFT;
                            break;
                        case "9":
                            Payment[intCounter].PayMethod = PaymentDataTable.PaymentType.MoneyOrder;
                            break;
                        case "A":
                            Payment[intCounter].PayMethod = PaymentDataTable.PaymentType.UseRetainer;
                            break;
                        default:
                            Payment[intCounter].PayMethod = PaymentDataTable.PaymentType.Cash;
                            break;
                    }
                    // A NULL LastUpdated is replaced with the current UTC time rather than left
                    // unset.
                    if (!Convert.IsDBNull(dtResult.Rows[intCounter]["LastUpdated"])) Payment[intCounter].LastUpdated = DateTime.Parse(dtResult.Rows[intCounter]["LastUpdated"].ToString()); else Payment[intCounter].LastUpdated = DateTime.UtcNow;
                    // Clears the flags raised by the assignments above, so a freshly loaded record
                    // reports no changes.
                    Payment[intCounter].IsDirtyReset();
                }
                return Payment;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (dtResult != null) dtResult = null;
                // Validation is set to true whatever its value was before this call.
                GlobalVars.IsValidationOn = true;                 // Switching back the validation on
            }
        }

        /// <summary>
        /// Checks the request, then inserts a Payment row followed by a matching TransactionTable
        /// row. Checks that fail throw before any SQL runs, with code 1004 for no connection and
        /// 1011 for missing or unknown data. Errors raised once inserting begins are reported as
        /// code 1010 or 9999.
        /// </summary>
        public int AddNewPaymentEntry(PaymentDataTable PaymentDetails)
        {
            BQSDKException objExcp;
            if(!GlobalVars.gb_AllowConnect)
            {
                objExcp = new BQSDKException("Connection not established");
                objExcp.Code = 1004;
                throw objExcp;
            }

            // A PayRetainer of -1 marks a retainer payment. The project must exist whenever the
            // payment is not a retainer or a ProjectID was supplied, so only a retainer without a
            // project skips this lookup.
            if(PaymentDetails.PayRetainer.ToString()!="-1" || ((PaymentDetails.ProjectID ?? "") !="" && PaymentDetails.ProjectID != null))
            {
                if(GlobalVars.IDExists("Project","ProjectID", PaymentDetails.ProjectID ?? "")==0)
                {
                    objExcp = new BQSDKException("ProjectID does not exist, please transfer its details first.");
                    objExcp.Code = 1011;
                    throw objExcp;
                }
            }

            if((PaymentDetails.InvoiceNum ?? "") =="")
            {
                objExcp = new BQSDKException("Invoice Number is required field.");
                objExcp.Code = 1011;
                throw objExcp;
            }

            // Only an amount of exactly zero is rejected, so negative amounts pass.
            if(PaymentDetails.PayAmt ==0)
            {
                objExcp = new BQSDKException("Payment Amount is required field.");
                objExcp.Code = 1011;
                throw objExcp;
            }

            // Rejects a PayDate that is null or that formats as an empty string.
            if(!(PaymentDetails.PayDate != null&& PaymentDetails.PayDate.ToString() !=""))
            {
                objExcp = new BQSDKException("Payment Date is required field.");
                objExcp.Code = 1011;
                throw objExcp;
            }

            // The invoice must exist unless the payment is a retainer whose InvoiceNum is "0". For
            // example, PayRetainer -1 with InvoiceNum "0" skips the lookup, while PayRetainer -1
            // with "1001" is still looked up.
            if(PaymentDetails.PayRetainer.ToString()!="-1" || PaymentDetails.InvoiceNum.ToString()!="0")
            {
                if(GlobalVars.IDExists("TransactionTable","TransactionInvNum", PaymentDetails.InvoiceNum)==0)
                {
                    objExcp = new BQSDKException("Invoice Number does not exist, please transfer its details first.");
                    objExcp.Code = 1011;
                    throw objExcp;
                }
            }
            // A retainer cannot be paid by Debit.
            if(PaymentDetails.PayRetainer.ToString() == "-1" && PaymentDetails.PayMethod == PaymentDataTable.PaymentType.Debit)
            {
                objExcp = new BQSDKException("Retainer cannot have Debit as Pay Method.");
                objExcp.Code = 1011;
                throw objExcp;
            }

            try
            {
                // Values are appended in the column order listed here, each through
                // gf_AppendSQLInsertString with a type hint and the data provider. A new column
                // therefore needs its value added at the same position.
                string strSQL = "Insert INTO Payment (PayID,PayDate,PayAmt,PayMethod,PayRef,PayMemo,PayNotes,PayRetainer,ClientID,PayEnteredBy,LastUpdated,PayLastModifiedOn) values ( ";
                string strLookupSQL;
                strSQL += GlobalVars.gf_AppendSQLInsertString(PaymentDetails.PayID.ToString(),"guid", GlobalVars.gs_DataProvider);
                strSQL += ",";
                strSQL += GlobalVars.gf_AppendSQLInsertString(GlobalVars.MakeUSDATE(PaymentDetails.PayDate.ToString()),"Date", GlobalVars.gs_DataProvider);
                strSQL += ",";
                // Replaces whatever TransactionPayAmtApplied held with PayAmt before either insert
                // uses it.
                PaymentDetails.TransactionPayAmtApplied = PaymentDetails.PayAmt;
                // Debit amounts are stored as negative whatever sign was given, so 150 and -150
                // both become -150.
                if (PaymentDetails.PayMethod == PaymentDataTable.PaymentType.Debit)
                {
                    strSQL += GlobalVars.gf_AppendSQLInsertString((Math.Abs(PaymentDetails.PayAmt) * (-1)).ToString(), "number", GlobalVars.gs_DataProvider);
                }
                else
                {
                    strSQL += GlobalVars.gf_AppendSQLInsertString(PaymentDetails.PayAmt.ToString(), "number", GlobalVars.gs_DataProvider);
                }
                strSQL += ",";
                // UseRetainer is stored as the letter A and every other method as the enum's
                // integer value, which an enum's GetHashCode returns. GetPaymentBySQL reverses
                // this mapping, so the two must stay in step.
                strSQL += GlobalVars.gf_AppendSQLInsertString(PaymentDetails.PayMethod == PaymentDataTable.PaymentType.UseRetainer ? "A" : (PaymentDetails.PayMethod).GetHashCode().ToString(), "", GlobalVars.gs_DataProvider);
                strSQL += ",";
                strSQL += GlobalVars.gf_AppendSQLInsertString(PaymentDetails.PayRef, "", GlobalVars.gs_DataProvider);
                strSQL += ",";
                strSQL += GlobalVars.gf_AppendSQLInsertString(PaymentDetails.PayMemo, "", GlobalVars.gs_DataProvider);
                strSQL += ",";
                strSQL += GlobalVars.gf_AppendSQLInsertString(PaymentDetails.PayNotes, "", GlobalVars.gs_DataProvider);
                strSQL += ",";
                strSQL += GlobalVars.gf_AppendSQLInsertString(PaymentDetails.PayRetainer.ToString(), "number", GlobalVars.gs_DataProvider);
                strSQL += ",";
                object objRes;
                // ClientID is always read from the database. It comes from the project when one is
                // given, otherwise from the unpaid invoice row (PayID NULL) with this number, and
                // otherwise from Client by matching the supplied ClientID.
                if(!string.IsNullOrEmpty(PaymentDetails.ProjectID))
                {
                    strLookupSQL = "Select ClientID from Project where ProjectID ='" + GlobalVars.gf_CleanString(PaymentDetails.ProjectID) + "'";
                }
                else
                {
                    if(PaymentDetails.InvoiceNum.ToString() != "0")
                        strLookupSQL = "Select ClientID from TransactionTable where TransactionInvNum ='" + EscapeSqlValue(PaymentDetails.InvoiceNum) + "' AND PayID is NULL";
                    else
                        strLookupSQL = "Select ClientID from Client where ClientID ='" + EscapeSqlValue(PaymentDetails.ClientID) + "'";
                }
                objRes = GlobalVars.gf_ExecuteQueryScalar(strLookupSQL);
                strSQL += GlobalVars.gf_AppendSQLInsertString(objRes.ToString(), "", GlobalVars.gs_DataProvider);
                strSQL += ",";
                // PayEnteredBy is fixed to SUPERVISOR, and the TransactionTable insert writes the
                // same value to EmployeeID.
                strSQL += GlobalVars.gf_AppendSQLInsertString("SUPERVISOR", "", GlobalVars.gs_DataProvider);
                strSQL += ",";
                // LastUpdated takes the current UTC time, while PayLastModifiedOn reuses PayDate.
                strSQL += GlobalVars.gf_AppendSQLInsertString(GlobalVars.MakeUSDATE(DateTime.UtcNow.ToString()), "Date", GlobalVars.gs_DataProvider);
                strSQL += ",";
                strSQL += GlobalVars.gf_AppendSQLInsertString(GlobalVars.MakeUSDATE(PaymentDetails.PayDate.ToString()), "Date", GlobalVars.gs_DataProvider);
                strSQL += ")";
                // The affected-row count from this Payment insert becomes the method's return
                // value.
                int intResult = GlobalVars.ExecuteNonQuery(strSQL);

                // This new key identifies the TransactionTable row, while PayID links that row
                // back to the Payment row just written.
                Guid TransactionID = Guid.NewGuid();

                // Insert into TransactionTable
                strSQL = "Insert INTO TransactionTable (PayID,TransactionID,EmployeeID,TransactionInvNum,InvRetainerAmtApplied,ProjectID,TransactionPayAmtApplied,TransactionPayLateFeeRecd,InvoiceDate,LastUpdated) Values (";
                strSQL += GlobalVars.gf_AppendSQLInsertString(PaymentDetails.PayID.ToString(),"GUID", GlobalVars.gs_DataProvider);
                strSQL += ",";
                strSQL += GlobalVars.gf_AppendSQLInsertString(TransactionID.ToString(), "GUID", GlobalVars.gs_DataProvider);
                strSQL += ",";
                strSQL += GlobalVars.gf_AppendSQLInsertString("SUPERVISOR", "", GlobalVars.gs_DataProvider);
                strSQL += ",";
                // A retainer payment stores invoice number "0" instead of InvoiceNum.
                if(PaymentDetails.PayRetainer.ToString()=="-1")
                    strSQL += GlobalVars.gf_AppendSQLInsertString("0", "", GlobalVars.gs_DataProvider);
                else
                    strSQL += GlobalVars.gf_AppendSQLInsertString(PaymentDetails.InvoiceNum, "", GlobalVars.gs_DataProvider);
                strSQL += ",";
                strSQL += GlobalVars.gf_AppendSQLInsertString(PaymentDetails.InvRetainerAmtApplied.ToString(),"number", GlobalVars.gs_DataProvider);
                strSQL += ",";
                if(!string.IsNullOrEmpty(PaymentDetails.ProjectID))
                {
                    objRes = PaymentDetails.ProjectID.ToString();
                }
                else
                {
                    // With no ProjectID, a retainer is filed under the literal project {CLIENT
                    // RETAINER}. Otherwise the project is read from the unpaid invoice row with
                    // this number.
                    if(PaymentDetails.PayRetainer.ToString()=="-1")
                    {
                            objRes = "{CLIENT RETAINER}";
                    }
                    else
                    {
                        strLookupSQL = "Select ProjectID from TransactionTable where TransactionInvNum ='" + EscapeSqlValue(PaymentDetails.InvoiceNum) + "' AND PayID is NULL";
                        objRes = GlobalVars.gf_ExecuteQueryScalar(strLookupSQL);
                    }
                }

                strSQL += GlobalVars.gf_AppendSQLInsertString(objRes.ToString(), "", GlobalVars.gs_DataProvider);
                strSQL += ",";
                // TransactionPayAmtApplied was set equal to PayAmt above, so this follows the same
                // sign rule used for PayAmt.
                if(PaymentDetails.PayMethod == PaymentDataTable.PaymentType.Debit)
                {
                    strSQL += GlobalVars.gf_AppendSQLInsertString((Math.Abs(PaymentDetails.TransactionPayAmtApplied) * (-1)).ToString(), "number", GlobalVars.gs_DataProvider);
                }
                else
                {
                    strSQL += GlobalVars.gf_AppendSQLInsertString(PaymentDetails.TransactionPayAmtApplied.ToString(), "number", GlobalVars.gs_DataProvider);
                }
                strSQL += ",";
                strSQL += GlobalVars.gf_AppendSQLInsertString(PaymentDetails.TransactionPayLateFeeRecd.ToString(),"number", GlobalVars.gs_DataProvider);
                strSQL += ",";
                // InvoiceDate is taken from the input as given and is not read from the invoice
                // row.
                strSQL += GlobalVars.gf_AppendSQLInsertString(GlobalVars.MakeUSDATE(PaymentDetails.InvoiceDate.ToString()), "Date", GlobalVars.gs_DataProvider);
                strSQL += ",";
                strSQL += GlobalVars.gf_AppendSQLInsertString(GlobalVars.MakeUSDATE(DateTime.UtcNow.ToString()), "Date", GlobalVars.gs_DataProvider);
                strSQL += ")";

                int intTransResult = GlobalVars.ExecuteNonQuery(strSQL);
                return intResult;
            }
            catch(Exception ex)
            {
                // Exceptions raised inside the try are rewrapped: a non-null
                // GlobalVars.gs_ErrMessage is reported with code 1010, and otherwise the original
                // message is reported with code 9999.
                if(GlobalVars.gs_ErrMessage !=null )
                {
                    objExcp=new BQSDKException(GlobalVars.gs_ErrMessage);
                    objExcp.Code = 1010;
                }
                else
                {
                    objExcp=new BQSDKException(ex.Message);
                    objExcp.Code =9999;
                }
                throw objExcp;
            }
        }

        /// <summary>
        /// Deletes the Payment row and then every TransactionTable row with the same PayID, and
        /// returns the product of the two counts. For example, 1 and 1 give 1, 1 and 2 give 2, and
        /// a 0 from either delete gives 0.
        /// </summary>
        public int DeletePaymentEntry(Guid PayID)
        {
            if(!GlobalVars.gb_AllowConnect)
            {
                BQSDKException objExcp = new BQSDKException("Connection not established");
                objExcp.Code = 1004;
                throw objExcp;
            }

            try
            {
                string strSQL = "DELETE FROM Payment WHERE Payment.PayID =" + GlobalVars.gf_AppendSQLInsertString(PayID.ToString(), "GUID", GlobalVars.gs_DataProvider);
                int intResult = GlobalVars.ExecuteNonQuery(strSQL);

                strSQL = "DELETE FROM TransactionTable WHERE TransactionTable.PayID =" + GlobalVars.gf_AppendSQLInsertString(PayID.ToString(), "GUID", GlobalVars.gs_DataProvider);
                int resDeleteTransaction = GlobalVars.ExecuteNonQuery(strSQL);

                return intResult*resDeleteTransaction;
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Lists the filter choices for the count and fetch overloads, with implicit values Project
        /// 0, Invoice 1 and Client 2. Inside Payment, this nested name hides System.Type.
        /// </summary>
        public enum Type
        {
            Project,
            Invoice,
            Client,
        }
    }	
}
