/*
 * Reads unpaid, non-draft invoice rows from TransactionTable into InvoiceDataTable objects, and
 * also counts them, reports an invoice's payment status, and deletes or inserts invoice rows, all
 * by building SQL text that GlobalVars helpers run. Each GetInvoice overload checks
 * GlobalVars.gb_AllowConnect, builds a SELECT limited to IsDraft = 0 and PayID Is Null, and passes
 * it to GetInvoiceBySQL. That method checks the text with GlobalVars.checkSQL, fetches one page
 * and copies the columns into objects. GlobalVars.IsValidationOn is shared state: it is switched
 * off during that copy and set back to true afterwards. A closed connection raises BQSDKException
 * with Code 1004.
 */
#region Using directives

using System;
using System.Data;
using System.Data.Common;
using System.Runtime.InteropServices;


#endregion

namespace BillQuickSDK2012
{
	/// <summary>
	/// Summary description for Invoice.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class Invoice
	{
		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal; for example
		/// O'Brien becomes O''Brien. Null is returned unchanged, and no other character is altered.
		/// </summary>
		private static string EscapeSqlText(string value)
		{
			if (value == null)
				return value;
			return value.Replace("'", "''");
		}

		/// <summary>
		/// Returns whatever GlobalVars.NoOfRows reports for TransactionTable under the same unpaid,
		/// non-draft filter that the GetInvoice overloads use.
		/// </summary>
		public int GetTotalPages()
		{
			int i = GlobalVars.NoOfRows("TransactionTable", "(((TransactionTable.IsDraft) = 0) And ((TransactionTable.PayID) Is Null))"); 
			return i;
		}

		public int GetTotalPages(string strSearch)
		{
			int i;
			string strWhereClause;
			strWhereClause = "((TransactionTable.IsDraft = 0) And (TransactionTable.PayID Is Null))";
			
			// strSearch is appended as raw SQL, so it must be a complete condition. For example,
			// ClientID='C1' yields ...(TransactionTable.PayID Is Null)) AND ClientID='C1'. An
			// empty string leaves the base filter alone, and a null strSearch throws at Equals.
			if (! strSearch.Equals(string.Empty))
				strWhereClause = strWhereClause + " AND " + strSearch;

			i = GlobalVars.NoOfRows("TransactionTable", strWhereClause); 
			return i;
		}

		/// <summary>
		/// Produces one row per TransactionInvNum: amounts are summed over that invoice's
		/// transaction rows, while the invoice number, date, client, project and manual flag come
		/// from Max.
		/// </summary>
		private DataTable GetInvoiceDataTable(int PageNo)
		{
			string strSQL = "";
			strSQL = "SELECT  SUM(TransactionTable.InvRetainerAmtApplied) AS InvRetainerAmtApplied,  Max(TransactionTable.TransactionManInvMiscAmt) AS TransactionManInvMiscAmt,  Sum(TransactionTable.TransactionInvDiscount) AS TransactionInvDiscount,  Sum(TransactionTable.ServiceAmt) AS ServiceAmt, Sum(TransactionTable.ServiceTaxAmt) AS ServiceTaxAmt,Sum(TransactionTable.ExpAmt) AS ExpAmt, Sum(TransactionTable.ExpTaxAmt) AS ExpTaxAmt, Sum(TransactionTable.MainServiceTaxAmt) AS MainServiceTaxAmt, Sum(TransactionTable.MainExpenseTaxAmt) AS MainExpenseTaxAmt, Max(TransactionTable.TransactionInvNum) AS TransactionInvNum, Sum(TransactionTable.TransactionInvBillAmt) AS TransactionInvBillAmt, Max(TransactionTable.InvoiceDate) AS InvoiceDate, Max(TransactionTable.ClientID) AS ClientID, Max(TransactionTable.ProjectID) AS ProjectID,  Max(TransactionTable.TransactionManInv) AS TransactionManInv";
			    
		    strSQL=strSQL + " FROM TransactionTable";
		    strSQL=strSQL + " WHERE(((TransactionTable.IsDraft) = 0) And ((TransactionTable.PayID) Is Null))";
		    strSQL=strSQL + " GROUP BY TransactionTable.TransactionInvNum";

			// The PageNo argument is handed straight to GlobalVars.GetDataTable, which selects the
			// page.
			return GlobalVars.GetDataTable(strSQL,PageNo);
		}
 		/// <summary>
 		/// Turns any SELECT over TransactionTable into InvoiceDataTable objects. The result must
 		/// contain every column read below; a missing one makes the DataRow indexer throw.
 		/// </summary>
 		protected InvoiceDataTable[] GetInvoiceBySQL(string strSQL,int PageNo)
		{
			if(! GlobalVars.gb_AllowConnect)
			{
				BQSDKException objExcp = new BQSDKException("Connection not established");
				objExcp.Code = 1004;
				throw objExcp;
			}	
			else
			{
				DataTable InvoiceData;
				try
				{
					// Goes through the string overload, so any text that checkSQL rejects raises
					// Code 1000 before a query runs.
					InvoiceData = GetInvoiceDataTable(strSQL,PageNo);
				}
				catch(Exception ex)
				{
					throw ex;					
				}

				// One array slot per returned row, so an empty result gives a zero-length array.
				InvoiceDataTable[] Invoice = new InvoiceDataTable[InvoiceData.Rows.Count] ;
				// Switched off so that any setter consulting GlobalVars.IsValidationOn accepts
				// stored values as they are; the finally block turns it back on even when a parse
				// below throws.
				GlobalVars.IsValidationOn = false;
				try
				{   
					for(int r=0;r<InvoiceData.Rows.Count;r++)
					{   
						Invoice[r] = new InvoiceDataTable();						

						Invoice[r].TransactionInvNum = InvoiceData.Rows[r]["TransactionInvNum"].ToString();
						// TransactionID must hold a Guid string. A DBNull becomes an empty string,
						// which new Guid rejects with a FormatException that stops the whole load.
						Invoice[r].TransactionID = new Guid(InvoiceData.Rows[r]["TransactionID"].ToString());

						// Each nullable column is copied only when not DBNull, leaving the
						// object's default otherwise; values go through ToString and then Parse,
						// so the parse follows the current culture.
						if (!Convert.IsDBNull(InvoiceData.Rows[r]["TransactionDate"]))
							Invoice[r].TransactionDate = DateTime.Parse(InvoiceData.Rows[r]["TransactionDate"].ToString());

						if (!Convert.IsDBNull(InvoiceData.Rows[r]["TransactionInvBillAmt"]))
							Invoice[r].TransactionInvBillAmt = double.Parse(InvoiceData.Rows[r]["TransactionInvBillAmt"].ToString());

						if (!Convert.IsDBNull(InvoiceData.Rows[r]["TransactionInvDateFrom"]))
							Invoice[r].TransactionInvDateFrom = DateTime.Parse(InvoiceData.Rows[r]["TransactionInvDateFrom"].ToString());

						if (!Convert.IsDBNull(InvoiceData.Rows[r]["TransactionInvDateTo"]))
							Invoice[r].TransactionInvDateTo = DateTime.Parse(InvoiceData.Rows[r]["TransactionInvDateTo"].ToString());

						if (!Convert.IsDBNull(InvoiceData.Rows[r]["ServiceAmt"]))
							Invoice[r].ServiceAmt= double.Parse(InvoiceData.Rows[r]["ServiceAmt"].ToString());

						if (!Convert.IsDBNull(InvoiceData.Rows[r]["InvoiceDate"]))
							Invoice[r].InvoiceDate = DateTime.Parse(InvoiceData.Rows[r]["InvoiceDate"].ToString());

						// These text columns are not checked for DBNull, and a DBNull reaches the
						// object as an empty string.
						Invoice[r].ClientID = InvoiceData.Rows[r]["ClientID"].ToString();
						Invoice[r].ProjectID = InvoiceData.Rows[r]["ProjectID"].ToString();
						if (!Convert.IsDBNull(InvoiceData.Rows[r]["ExpAmt"]))
							Invoice[r].ExpAmt= double.Parse(InvoiceData.Rows[r]["ExpAmt"].ToString());

						if (!Convert.IsDBNull(InvoiceData.Rows[r]["ExpTaxAmt"]))
							Invoice[r].ExpTaxAmt= double.Parse(InvoiceData.Rows[r]["ExpTaxAmt"].ToString());

						if (!Convert.IsDBNull(InvoiceData.Rows[r]["MainExpenseTaxAmt"]))
							Invoice[r].MainExpenseTaxAmt= double.Parse(InvoiceData.Rows[r]["MainExpenseTaxAmt"].ToString());

						if (!Convert.IsDBNull(InvoiceData.Rows[r]["ServiceTaxAmt"]))
							Invoice[r].ServiceTaxAmt= double.Parse(InvoiceData.Rows[r]["ServiceTaxAmt"].ToString());

						if (!Convert.IsDBNull(InvoiceData.Rows[r]["MainServiceTaxAmt"]))
							Invoice[r].MainServiceTaxAmt= double.Parse(InvoiceData.Rows[r]["MainServiceTaxAmt"].ToString());

						Invoice[r].TransactionInvSendBillFlag = InvoiceData.Rows[r]["TransactionInvSendBillFlag"].ToString();
						if (!Convert.IsDBNull(InvoiceData.Rows[r]["TransactionJointInv"]))
							Invoice[r].TransactionJointInv= Int32.Parse(InvoiceData.Rows[r]["TransactionJointInv"].ToString());

						if (!Convert.IsDBNull(InvoiceData.Rows[r]["TransactionManInv"]))
							Invoice[r].TransactionManInv = Int32.Parse(InvoiceData.Rows[r]["TransactionManInv"].ToString());

						if (!Convert.IsDBNull(InvoiceData.Rows[r]["TransactionManInvPaidToday"]))
							Invoice[r].TransactionManInvPaidToday = double.Parse(InvoiceData.Rows[r]["TransactionManInvPaidToday"].ToString());

						// A row with no LastUpdated gets the current UTC time instead.
						if (!Convert.IsDBNull(InvoiceData.Rows[r]["LastUpdated"]))
							Invoice[r].LastUpdated = DateTime.Parse(InvoiceData.Rows[r]["LastUpdated"].ToString());
						else
							Invoice[r].LastUpdated =DateTime.UtcNow;

						// Databases whose GlobalVars.Version parses to 12.0 or more carry four
						// extra columns; for example, a version of 12.1 reads them, while 11.0
						// skips them and leaves those fields at their defaults.
						if(Convert.ToDouble(GlobalVars.Version)>=12.0)
						{
							Invoice[r].ReferenceNum=InvoiceData.Rows[r]["ReferenceNum"].ToString();
							Invoice[r].RFNumber=InvoiceData.Rows[r]["RFNumber"].ToString();

							if (!Convert.IsDBNull(InvoiceData.Rows[r]["LastPrintedOn"]))
								Invoice[r].LastPrintedOn = DateTime.Parse(InvoiceData.Rows[r]["LastPrintedOn"].ToString()); 

							if (!Convert.IsDBNull(InvoiceData.Rows[r]["LastEmailedOn"]))
								Invoice[r].LastEmailedOn = DateTime.Parse(InvoiceData.Rows[r]["LastEmailedOn"].ToString()); 
						}

						// Called after all fields are filled, so the flags raised by the setter
						// calls during loading are cleared.
						Invoice[r].IsDirtyReset();
					}
					return Invoice;
				}
				catch(Exception ex)
				{
					throw ex;
				}
				finally
				{
					if (InvoiceData != null)
					{
						InvoiceData = null;
					}
					// Always restores true, not whatever value the flag held before this call.
					GlobalVars.IsValidationOn = true;
				}
			}	
		}

		/// <summary>
		/// Only text that GlobalVars.checkSQL accepts is run; anything else raises BQSDKException
		/// Code 1000.
		/// </summary>
		private DataTable GetInvoiceDataTable(string strSQL,int PageNo)
		{
			if(GlobalVars.checkSQL(strSQL))
			{
				return GlobalVars.GetDataTable(strSQL,PageNo);
			}
			else
			{
				BQSDKException objExcp = new BQSDKException("The SQL Query should only be a SELECT Query");
				objExcp.Code = 1000;
				throw objExcp;
			}
		}
		
		/// <summary>
		/// Returns one page of every unpaid, non-draft invoice row.
		/// </summary>
		public InvoiceDataTable[] GetInvoice(int PageNo)
		{
			if(GlobalVars.gb_AllowConnect)
			{
				string strSQL="SELECT * ";
				strSQL=strSQL + " FROM TransactionTable ";
				strSQL=strSQL + " WHERE(((TransactionTable.IsDraft) = 0) And ((TransactionTable.PayID) Is Null));";
				return GetInvoiceBySQL(strSQL,PageNo);
			}
			
			else
			{
				BQSDKException objExcp = new BQSDKException("Connection not established");
				objExcp.Code = 1004;
				throw objExcp;
			}
		}

		public InvoiceDataTable[] GetInvoice(string TransactionID,int PageNo)
		{
			if (GlobalVars.gb_AllowConnect) 
			{
				string strSQL="SELECT * FROM TransactionTable ";
				strSQL=strSQL + " WHERE(((TransactionTable.IsDraft) = 0) And ((TransactionTable.PayID) Is Null))";
				// SQL Server takes the Guid as a quoted literal, '{id}', while any other provider
				// gets the {guid {id}} escape form. EscapeSqlText only doubles quotes, so the id
				// is not checked to be a Guid.
				if(GlobalVars.gs_DataProvider == "SQL")
				{
					strSQL = strSQL + "  AND TransactionID = '{" + EscapeSqlText(TransactionID) + "}'";
				}
				else
				{
					strSQL = strSQL + "  AND TransactionID = {guid {" + EscapeSqlText(TransactionID) + "}}";
				}
				return GetInvoiceBySQL(strSQL,PageNo);			
			}
			else 
			{
				BQSDKException objExcp = new BQSDKException("Connection not established");
				objExcp.Code = 1004;
				throw objExcp;
			}
		}

		public InvoiceDataTable[] GetInvoice(string FromInvoiceNum,string ToInvoiceNum,string FilterCriteria,int PageNo)
		{
			if (GlobalVars.gb_AllowConnect) 
			{
				string strSQL="SELECT * ";
				strSQL=strSQL + " FROM TransactionTable";
				strSQL=strSQL + " WHERE(((TransactionTable.IsDraft) = 0) And ((TransactionTable.PayID) Is Null))";
				// The range applies only when both bounds are non-empty. BETWEEN compares text
				// here, so a range from '10' to '9' also includes '100'. A null bound gets past
				// this test and becomes an empty literal.
				if(FromInvoiceNum!="" && ToInvoiceNum!="")
				{
					strSQL = strSQL + "  AND TransactionInvNum BETWEEN '" +EscapeSqlText(FromInvoiceNum)+ "' AND '"+ EscapeSqlText(ToInvoiceNum)+"'";
				}

				// FilterCriteria is wrapped in parentheses and appended verbatim, so an OR inside
				// it stays bound to the caller's own condition.
				if(FilterCriteria!="")
				{
					strSQL=strSQL + " AND (";
					strSQL = strSQL + FilterCriteria+ ")";
				}
				return GetInvoiceBySQL(strSQL,PageNo);					
			}
			else 
			{
				BQSDKException objExcp = new BQSDKException("Connection not established");
				objExcp.Code = 1004;
				throw objExcp;
			}
		}

		/// <summary>
		/// Returns a status message instead of throwing for the ordinary cases: a missing number,
		/// an unknown invoice, Not Paid, Paid, or the balance.
		/// </summary>
		public string IsInvoiceFullyPaid(string InvoiceNum)
		{
			if(GlobalVars.gb_AllowConnect)
			{
				if(InvoiceNum=="")
					return "Please specify invoice number";
				else
				{
					try
					{
						string strData="SELECT Count(*) FROM TransactionTable WHERE TransactionTable.TransactionInvNum  = '" + EscapeSqlText(InvoiceNum) + "';";
						strData =  GlobalVars.gf_ExecuteQueryScalar(strData);
						// The scalar result comes back as text, so an empty string or "0" both
						// mean that no row carries this invoice number.
						if(strData =="" || strData=="0")
						{
							return "Invoice does not exist";
						}

						strData="SELECT Sum(TransactionTable.TransactionInvBillAmt) AS cAmount, Sum(TransactionTable.TransactionPayAmtApplied) AS TotPaid";
						// Rows whose invoice number is '0' are excluded. So for InvoiceNum "0" the
						// count above passes, the sums are null, and the method answers Not Paid.
						strData=strData + " FROM TransactionTable WHERE  (TransactionTable.TransactionInvNum)<>'0' AND TransactionTable.TransactionInvNum  = '" + EscapeSqlText(InvoiceNum) + "' ;";

						DataTable dtData=GlobalVars.GetDataTable(strData);
						if(dtData.Rows.Count>0)
						{
							// Column 1 is TotPaid; a null sum converts to an empty string, so an
							// invoice with no applied payments is reported as Not Paid.
							if(Convert.ToString(dtData.Rows[0][1])==""||Convert.ToString(dtData.Rows[0][1])=="0" || dtData.Rows[0][1]== null)
							{
								return "Not Paid";
							}
							if(Convert.ToDouble(dtData.Rows[0][0])-Convert.ToDouble(dtData.Rows[0][1])==0)
							{
								return "Paid";
							}
							else
							{
								// The balance is the billed total minus the paid total. For
								// example, billed 500 and paid 200 gives Balance is: 300, and paid
								// 600 gives Balance is: -100.
								return "Balance is: "+Convert.ToString(Convert.ToDouble(dtData.Rows[0][0])-Convert.ToDouble(dtData.Rows[0][1]));
							}
						
						}
					}

					catch(Exception ex)
					{
						throw ex;
					}
					return "";
					
				}
			}
			else
			{
				BQSDKException objExcp = new BQSDKException("Connection not established");
				objExcp.Code = 1004;
				throw objExcp;
			}
		}



		public int DeleteInvoice(string InvoiceNo)
		{
			if(!GlobalVars.gb_AllowConnect)
			{
				BQSDKException objExcp = new BQSDKException("Connection not established");
				objExcp.Code = 1004;
				throw objExcp;
			}

			// COUNT(PayID) counts only rows whose PayID is not null. Any nonzero count means a
			// payment is attached to the invoice, and the delete is refused with Code 1011.
			string strSQL = "SELECT COUNT(PayID) from TransactionTable WHERE TransactionInvNum='" + EscapeSqlText(InvoiceNo) +"'";
			if(GlobalVars.gf_ExecuteQueryScalar(strSQL)!="0")
			{
				BQSDKException objExcp = new BQSDKException("You cannot delete an Invoice having an associated Payment");
				objExcp.Code = 1011;
				throw objExcp;
			}
			try
			{
				// Removes every TransactionTable row carrying this invoice number and returns the
				// count that ExecuteNonQuery reports.
				strSQL="DELETE FROM TransactionTable WHERE TransactionInvNum='" + EscapeSqlText(InvoiceNo) +"'";
				return GlobalVars.ExecuteNonQuery(strSQL);
			}
			catch(Exception ex)
			{
				throw ex;
			}													
		}
		/// <summary>
		/// Validates in a fixed order (connection, project, client, invoice number, dates,
		/// duplicate number) and then inserts one TransactionTable row, returning the
		/// ExecuteNonQuery result.
		/// </summary>
		public int AddInvoice(InvoiceDataTable InvoiceData)
		{				

			if(!GlobalVars.gb_AllowConnect)
			{
				BQSDKException objExcp = new BQSDKException("Connection not established");
				objExcp.Code = 1004;
				throw objExcp;
			}	

			if(GlobalVars.IDExists("Project","ProjectID",InvoiceData.ProjectID) ==0)
			{
				BQSDKException objExcp = new BQSDKException("ProjectID does not exist, please transfer its details first."); 
				objExcp.Code = 1011;
				throw objExcp;
			}

			if(GlobalVars.IDExists("Client","ClientID",InvoiceData.ClientID) ==0)
			{
				BQSDKException objExcp = new BQSDKException("ClientID does not exist, please transfer its details first."); 
				objExcp.Code = 1011;
				throw objExcp;
			}

			if(InvoiceData.TransactionInvNum.ToString().Trim()=="")
			{
				BQSDKException objExcp = new BQSDKException("Invoice number is required field");
				objExcp.Code = 1011;
				throw objExcp;
			}

			// Only a value whose ToString is blank is rejected here, such as a null nullable date;
			// any real date passes.
			if(InvoiceData.InvoiceDate.ToString().Trim()=="")
			{
				BQSDKException objExcp = new BQSDKException("Invoice Date is required field");
				objExcp.Code = 1011;
				throw objExcp;
			}
			if(InvoiceData.TransactionDate.ToString().Trim()=="")
			{
				BQSDKException objExcp = new BQSDKException("Transaction Date is required field");
				objExcp.Code = 1011;
				throw objExcp;
			}
			// With TransactionJointInv at -1, the duplicate-number check runs only when
			// GlobalVars.InvoiceExists returns 0 for this number and client. Otherwise any
			// existing row with the same number rejects the insert with Code 1011.
			if(InvoiceData.TransactionJointInv==-1)
			{
				if(GlobalVars.InvoiceExists(InvoiceData.TransactionInvNum,InvoiceData.ClientID)==0)
				{
					if(GlobalVars.IDExists("TransactionTable","TransactionInvNum",InvoiceData.TransactionInvNum)>0)
					{
						BQSDKException objExcp = new BQSDKException("Invoice number already exists");
						objExcp.Code = 1011;
						throw objExcp;
					}
				}
			}
			else
			{
				if(GlobalVars.IDExists("TransactionTable","TransactionInvNum",InvoiceData.TransactionInvNum)>0)
				{
					BQSDKException objExcp = new BQSDKException("Invoice number already exists");
					objExcp.Code = 1011;
					throw objExcp;
				}
			}

			string strSQL="";
			try
			{
				// The column list and the VALUES list must stay in the same order. The four
				// version-12 columns are added to both lists under the same Version test, so that
				// test must stay identical in the two places.
				strSQL = @"INSERT INTO TransactionTable(TransactionID,ClientID,ProjectID,TransactionDate,InvoiceDate,";
				strSQL =strSQL + "TransactionInvBillAmt,TransactionInvNum,TransactionManInvPaidToday,";
				strSQL=strSQL + "TransactionInvDateFrom,TransactionInvDateTo,";
				strSQL=strSQL + "TransactionManInv,TransactionJointInv,ServiceTaxAmt,ExpTaxAmt,";
				strSQL=strSQL + "ServiceAmt, ExpAmt,MainServiceTaxAmt,MainExpenseTaxAmt, TransactionInvSendBillFlag";
				strSQL=strSQL +",LastUpdated,EmployeeID";
				if(Convert.ToDouble(GlobalVars.Version)>=12.0)
				{
					strSQL=strSQL + ",ReferenceNum,RFNumber, LastPrintedOn, LastEmailedOn";
				}
				strSQL =strSQL + ") VALUES (";	

				// Each value is rendered by gf_AppendSQLInsertString according to its type tag and
				// the provider; dates are passed through MakeUSDATE first.
				strSQL=strSQL + GlobalVars.gf_AppendSQLInsertString(InvoiceData.TransactionID.ToString(),"Guid", GlobalVars.gs_DataProvider) + ",";
				strSQL=strSQL + GlobalVars.gf_AppendSQLInsertString(InvoiceData.ClientID,"", GlobalVars.gs_DataProvider) + ",";
				strSQL=strSQL + GlobalVars.gf_AppendSQLInsertString(InvoiceData.ProjectID,"", GlobalVars.gs_DataProvider) + ",";
				strSQL=strSQL + GlobalVars.gf_AppendSQLInsertString(GlobalVars.MakeUSDATE(InvoiceData.TransactionDate.ToString()),"Date", GlobalVars.gs_DataProvider) + ",";
				strSQL=strSQL + GlobalVars.gf_AppendSQLInsertString(GlobalVars.MakeUSDATE(InvoiceData.InvoiceDate.ToString()),"Date", GlobalVars.gs_DataProvider) + ",";
				strSQL=strSQL + GlobalVars.gf_AppendSQLInsertString(InvoiceData.TransactionInvBillAmt.ToString(),"number", GlobalVars.gs_DataProvider)+ ",";
				strSQL=strSQL + GlobalVars.gf_AppendSQLInsertString(InvoiceData.TransactionInvNum,"", GlobalVars.gs_DataProvider) + ",";
				strSQL=strSQL + GlobalVars.gf_AppendSQLInsertString(InvoiceData.TransactionManInvPaidToday.ToString(),"number", GlobalVars.gs_DataProvider)+ ",";
				strSQL=strSQL + GlobalVars.gf_AppendSQLInsertString(GlobalVars.MakeUSDATE(InvoiceData.TransactionInvDateFrom.ToString()),"Date", GlobalVars.gs_DataProvider)+ ",";
				strSQL=strSQL + GlobalVars.gf_AppendSQLInsertString(GlobalVars.MakeUSDATE(InvoiceData.TransactionInvDateTo.ToString()),"Date", GlobalVars.gs_DataProvider)+ ",";
				strSQL=strSQL + GlobalVars.gf_AppendSQLInsertString(InvoiceData.TransactionManInv.ToString(),"Number", GlobalVars.gs_DataProvider) + ",";

				// Only 0 or -1 is stored as the joint flag; any other value, such as 3, is written
				// as 0.
				if((InvoiceData.TransactionJointInv.ToString()=="0"|InvoiceData.TransactionJointInv.ToString()=="-1"))
				{
					strSQL=strSQL + GlobalVars.gf_AppendSQLInsertString(InvoiceData.TransactionJointInv.ToString(),"Number", GlobalVars.gs_DataProvider) + ",";
				}
				else
				{
					strSQL=strSQL + GlobalVars.gf_AppendSQLInsertString("0","Number", GlobalVars.gs_DataProvider) + ",";
				}

				strSQL=strSQL + GlobalVars.gf_AppendSQLInsertString(InvoiceData.ServiceTaxAmt.ToString(),"Number", GlobalVars.gs_DataProvider) + ",";
				strSQL=strSQL + GlobalVars.gf_AppendSQLInsertString(InvoiceData.ExpTaxAmt.ToString(),"Number", GlobalVars.gs_DataProvider) + ",";
				strSQL=strSQL + GlobalVars.gf_AppendSQLInsertString(InvoiceData.ServiceAmt.ToString(),"Number", GlobalVars.gs_DataProvider)+ ",";
				strSQL=strSQL + GlobalVars.gf_AppendSQLInsertString(InvoiceData.ExpAmt.ToString(),"Number", GlobalVars.gs_DataProvider) + ",";
				strSQL=strSQL + GlobalVars.gf_AppendSQLInsertString(InvoiceData.MainServiceTaxAmt.ToString(),"Number", GlobalVars.gs_DataProvider)+ ",";
				strSQL=strSQL + GlobalVars.gf_AppendSQLInsertString(InvoiceData.MainExpenseTaxAmt.ToString(),"Number", GlobalVars.gs_DataProvider)+ ",";
				// TransactionInvSendBillFlag is always "B", LastUpdated is the current UTC time
				// and EmployeeID is "SUPERVISOR", whatever InvoiceData holds.
				strSQL=strSQL + GlobalVars.gf_AppendSQLInsertString("B","", GlobalVars.gs_DataProvider);
				strSQL=strSQL +",";
				strSQL=strSQL + GlobalVars.gf_AppendSQLInsertString(GlobalVars.MakeUSDATE(DateTime.UtcNow.ToString()),"Date", GlobalVars.gs_DataProvider);
				strSQL=strSQL +",";
				strSQL=strSQL + GlobalVars.gf_AppendSQLInsertString("SUPERVISOR","",GlobalVars.gs_DataProvider);
				if(Convert.ToDouble(GlobalVars.Version)>=12.0)
				{
					strSQL=strSQL + ",";
					strSQL=strSQL + GlobalVars.gf_AppendSQLInsertString(InvoiceData.ReferenceNum,"",GlobalVars.gs_DataProvider) + ",";
					strSQL=strSQL + GlobalVars.gf_AppendSQLInsertString(InvoiceData.RFNumber,"",GlobalVars.gs_DataProvider) + ",";
					strSQL=strSQL+GlobalVars.gf_AppendSQLInsertString(GlobalVars.MakeUSDATE(InvoiceData.LastPrintedOn.ToString()),"Date",GlobalVars.gs_DataProvider)+",";
					strSQL=strSQL+GlobalVars.gf_AppendSQLInsertString(GlobalVars.MakeUSDATE(InvoiceData.LastEmailedOn.ToString()),"Date",GlobalVars.gs_DataProvider);
				}
				// Closes the VALUES list in both the version-12 and the older layout.
				strSQL =strSQL + ");";

				return GlobalVars.ExecuteNonQuery(strSQL);
			}
			catch(Exception ex)
			{
				throw ex;
			}													
		}	
	}
}
