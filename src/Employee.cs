/*
 * Reads, adds, updates and deletes rows of the Employee table by building SQL text and handing it
 * to the shared GlobalVars helpers to run. Reads start in a public GetEmployee overload that
 * assembles a SELECT. They pass through GetEmployeeBySQL to the private GetEmployee(string, int),
 * which runs only text that checkSQL accepts, and each returned row is copied into an
 * EmployeeDataTable record. Writes validate the record first and then send one INSERT or UPDATE;
 * adding also inserts a group row, and deleting also clears related tables. The methods read
 * shared state on GlobalVars (gb_AllowConnect, Version, IsVendor and the data provider name), and
 * the numeric Code on each BQSDKException tells the failures apart.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Security;
namespace BillQuickSDK2012
{
	/// <summary>
	/// This is a class for Adding, Updating, Deleting, Fetching employee information.
	/// </summary>
	[ClassInterface (ClassInterfaceType.AutoDual)]
	public class Employee
	{
		/// <summary>
		/// Returns the number NoOfRows reports for Employee rows whose IsSub is not -1; the
		/// GetEmployee queries select IsSub=0, so the two filters are not the same condition.
		/// </summary>
		public int GetTotalPages()
		{
			int nUpto;
            nUpto = GlobalVars.NoOfRows("Employee", "IsSub<>-1");
            return nUpto;
		}

        /// <summary>
        /// Gives the same count as the parameterless overload, narrowed by strSearch when it is not
        /// empty. Example: strSearch "EmpState='NY'" gives the clause " IsSub&lt;&gt;-1 AND
        /// EmpState='NY'".
        /// </summary>
        public int GetTotalPages(String strSearch)
		{
			int nUpto;
			String strWhere = " IsSub<>-1";
			// An empty strSearch leaves only the IsSub condition; any other text is appended as
			// written, so it must be a complete SQL condition over Employee columns.
			if ( !strSearch.Equals(String.Empty) )
			{
				strWhere = strWhere + " AND " + strSearch;
			}
			nUpto = GlobalVars.NoOfRows("Employee", strWhere);
			return nUpto;
        }

		/// <summary>
		/// Every read query runs through this gate: text that checkSQL accepts goes to GetDataTable
		/// with the page number, and anything else throws code 1000. GetEmployeeBySQL reaches this
		/// overload because its (string, int) arguments match it rather than the public overloads.
		/// </summary>
		private System.Data.DataTable GetEmployee(string strSQL, int PageNo)
		{
			if (GlobalVars.checkSQL(strSQL))
			{
				return GlobalVars.GetDataTable (strSQL, PageNo);
			}
			else
			{
				BQSDKException bqsdkException = new BQSDKException("The SQL Query should only be a SELECT Query");
				bqsdkException.Code = 1000;
				throw bqsdkException;
			}
		}

		/// <summary>
		/// This method gets the employees by filtering them on employee status.
		/// </summary>
		/// <param name="Status">The status as defined in EmployeeDataTable.EmpStatus</param>
		/// <param name="SortOrder">The sorting columns and the sorting order (ASC/DESC), e.g.: EmployeeID ASC, EmpFName DESC</param>
		/// <param name="FilterCreiteria">A SQL WHERE clause constructed from the Columns in Employee table. It is combined with the status filter</param>
		/// <param name="PageNo">The page of records to return</param>
		/// <returns>Returns EmployeeDataTable array</returns>
		/// <remarks>
		/// Here is an example how to call this function<br />
		/// EmployeeDataTable[] emp = objEmployee.GetEmployee (EmployeeDataTable.EmpStatus.Active, "EmpFName, empMI, EmpLName",
		/// "EmpBillRate > 2", 1);
		/// </remarks>
		public EmployeeDataTable[] GetEmployee(EmployeeDataTable.EmpStatus Status, string SortOrder, string FilterCreiteria, int PageNo)
		{
			// Each public read checks gb_AllowConnect first and throws code 1004 without building
			// any SQL when it is false.
			if (GlobalVars.gb_AllowConnect)
			{
				// Status.ToString() gives the enum member name, so EmpStatus.Active becomes
				// 'Active', the same text the switch in GetEmployeeBySQL maps back to the enum.
				// Example: Active, filter "EmpBillRate > 2" and sort "EmpFName" build SELECT *
				// FROM EMPLOYEE WHERE IsSub=0 AND status = 'Active' AND EmpBillRate > 2 ORDER BY
				// EmpFName.
				string strSQL = "SELECT * FROM EMPLOYEE WHERE IsSub=0 AND status = '" + Status.ToString() + "'";
	
				// The filter is appended after AND as raw SQL, so it must be a complete condition
				// over Employee columns.
				if (FilterCreiteria != "")
				{
					strSQL = strSQL + " AND ";
					strSQL = strSQL + FilterCreiteria;
				}
	    
				// ORDER BY is added after the filter because SQL requires it to follow the WHERE
				// clause. An empty SortOrder leaves the row order to the database.
				if (SortOrder != "")
				{
					strSQL = strSQL + " ORDER BY ";
					strSQL = strSQL + SortOrder;
				}
				return GetEmployeeBySQL (strSQL, PageNo);
			}
			else
			{
				BQSDKException bqsdkException = new BQSDKException("Connection not established");
				bqsdkException.Code = 1004;
				throw bqsdkException;
			}
		}

		/// <summary>
		/// This methods gets the employees in the give range.
		/// </summary>
		/// <param name="FromID">This is the starting employee ID</param>
		/// <param name="ToID">This is the upper limit employee ID</param>
		/// <param name="SortOrder">The sorting columns and the sorting order (ASC/DESC), e.g.: EmployeeID ASC, EmpFName DESC</param>
		/// <param name="FilterCreiteria">A SQL WHERE clause constructed from the Columns in Employee table. It is combined with the employee ID range,
		/// therefore filtering on status has to be done here explicitly</param>
		/// <param name="PageNo">The page of records to return</param>
		/// <remarks>
		/// Here is an example how to call this function<br />
		/// EmployeeDataTable[] emp = obj.GetEmployee(
		///  "SA", "SAZZZ", "EmpFName DESC", "", 1);
		/// </remarks>
		/// <returns>Returns EmployeeDataTable array</returns>
		public EmployeeDataTable[] GetEmployee(string FromID, string ToID, string SortOrder, string FilterCreiteria, int PageNo)
		{
			if (GlobalVars.gb_AllowConnect)
			{
				// BETWEEN includes both ends and compares the IDs as text under the database's
				// collation, so "SA" to "SAZZZ" takes SA, SA1 and SAB but not SB. Both bounds go
				// through gf_CleanString before they are quoted, while the filter and the sort are
				// appended as given.
				string strSQL = "SELECT * FROM EMPLOYEE WHERE IsSub=0 AND EmployeeID BETWEEN '" + GlobalVars.gf_CleanString(FromID) + "' AND '" + GlobalVars.gf_CleanString(ToID) + "'";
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
				return GetEmployeeBySQL (strSQL,PageNo);
			}
			else
			{
				BQSDKException bqsdkException = new BQSDKException("Connection not established");
				bqsdkException.Code = 1004;
				throw bqsdkException;
			}
		}
		
		/// <summary>
		/// This methods gets all the employees.
		/// </summary>
		/// <param name="PageNo">The page of records to return</param>
		/// <remarks> Here is an example how to call this function <br />
		/// EmployeeDataTable[] emp = obj.GetEmployee(PageNo);
		/// </remarks>
		/// <returns>Returns EmployeeDataTable array</returns>
		public EmployeeDataTable[] GetEmployee(int PageNo)
		{
			if (GlobalVars.gb_AllowConnect)
			{
				// There is no filter or order here: the query returns every IsSub=0 row on page
				// PageNo, in whatever order the database gives.
				string strSQL = "SELECT * FROM EMPLOYEE WHERE IsSub=0";
				return GetEmployeeBySQL (strSQL,PageNo);
			}
			else
			{
				BQSDKException bqsdkException = new BQSDKException("Connection not established");
				bqsdkException.Code = 1004;
				throw bqsdkException;
			}
		}

		/// <summary>
		/// Runs a SELECT through the private GetEmployee gate and copies each DataTable row into a
		/// new EmployeeDataTable. The array has the same length as the page's row count, so an
		/// empty page gives an empty array rather than null. Some column names differ from the
		/// property names: EmpCostRate feeds EmpPayRate and EmpOTCostRate feeds EmpOTPayRate, which
		/// are the columns AddEmployee and UpdateEmployee write those properties back to.
		/// </summary>
		protected EmployeeDataTable[] GetEmployeeBySQL(string strSQL, int PageNo)
		{
			// The connection is checked again here because this protected method can be called
			// from derived code, not only through the public GetEmployee overloads.
			if (!GlobalVars.gb_AllowConnect)
			{
				BQSDKException bqsdkException = new BQSDKException("Connection not established");
				bqsdkException.Code = 1004;
				throw bqsdkException;
			}
	
			DataTable EmployeeData;
			EmployeeDataTable[] Employee;
			try
			{
				// Any exception from the gate, such as code 1000 for text that is not a SELECT, is
				// thrown again to the caller before the array is allocated.
				EmployeeData = GetEmployee(strSQL, PageNo);
			}
			catch (Exception ex)
			{
				throw ex;
			}
			Employee = new EmployeeDataTable[EmployeeData.Rows.Count];
			// Validation is turned off while the fields are assigned from stored values. The
			// finally block sets it back to true, and that block runs whether the loop finishes or
			// a parse throws.
			GlobalVars.IsValidationOn = false;	
			try
			{
				for (int i=0;i<EmployeeData.Rows.Count;i++)
				{
					Employee[i] = new EmployeeDataTable();
					Employee[i].EmployeeID = EmployeeData.Rows[i]["EmployeeID"].ToString();
					// Numeric and date columns are parsed only when they are not DBNull, so a null
					// column leaves the property at the default the new record holds. Values are
					// parsed from their ToString text, and both steps use the current culture.
					if (!Convert.IsDBNull(EmployeeData.Rows[i]["EmpBillRate"])) Employee[i].EmpBillRate = double.Parse(EmployeeData.Rows[i]["EmpBillRate"].ToString());
					// Text columns are copied with ToString, so a DBNull column becomes an empty
					// string rather than null.
					Employee[i].EmpCity = EmployeeData.Rows[i]["EmpCity"].ToString();
					Employee[i].EmpContact = EmployeeData.Rows[i]["EmpContact"].ToString();
					Employee[i].EmpContactPhone = EmployeeData.Rows[i]["EmpContactPhone"].ToString();
					Employee[i].EmpContactRelation = EmployeeData.Rows[i]["EmpContactRelation"].ToString();
					if (!Convert.IsDBNull(EmployeeData.Rows[i]["EmpCostRate"])) Employee[i].EmpPayRate = double.Parse(EmployeeData.Rows[i]["EmpCostRate"].ToString());
					Employee[i].EmpCountry = EmployeeData.Rows[i]["EmpCountry"].ToString();
					if (!Convert.IsDBNull(EmployeeData.Rows[i]["EmpDateHired"])) Employee[i].EmpDateHired = DateTime.Parse(EmployeeData.Rows[i]["EmpDateHired"].ToString());
					if (!Convert.IsDBNull(EmployeeData.Rows[i]["EmpDateReleased"])) Employee[i].EmpDateReleased = DateTime.Parse(EmployeeData.Rows[i]["EmpDateReleased"].ToString());
					Employee[i].EmpDepartment = EmployeeData.Rows[i]["EmpDepartment"].ToString();
					Employee[i].EmpEmail = EmployeeData.Rows[i]["EmpEmail"].ToString();
					Employee[i].EmpFName = EmployeeData.Rows[i]["EmpFName"].ToString();
					Employee[i].EmpHFax = EmployeeData.Rows[i]["EmpHFax"].ToString();
					Employee[i].EmpHPhone = EmployeeData.Rows[i]["EmpHPhone"].ToString();
					Employee[i].EmpLName = EmployeeData.Rows[i]["EmpLName"].ToString();
					Employee[i].EmpMI = EmployeeData.Rows[i]["EmpMI"].ToString();
					Employee[i].EmpMemo = EmployeeData.Rows[i]["empMemo"].ToString();
					if (!Convert.IsDBNull(EmployeeData.Rows[i]["EmpOTBillRate"])) Employee[i].EmpOTBillRate = double.Parse(EmployeeData.Rows[i]["EmpOTBillRate"].ToString());
					if (!Convert.IsDBNull(EmployeeData.Rows[i]["EmpOTCostRate"])) Employee[i].EmpOTPayRate = double.Parse( EmployeeData.Rows[i]["EmpOTCostRate"].ToString());
					Employee[i].EmpSalt = EmployeeData.Rows[i]["EmpSalt"].ToString();
					Employee[i].EmpSSN = EmployeeData.Rows[i]["EmpSSN"].ToString();
					Employee[i].EmpState = EmployeeData.Rows[i]["EmpState"].ToString();
					Employee[i].EmpStreet = EmployeeData.Rows[i]["EmpStreet"].ToString();
					Employee[i].EmpStreet2 = EmployeeData.Rows[i]["EmpStreet2"].ToString();
					Employee[i].EmpTitle = EmployeeData.Rows[i]["EmpTitle"].ToString();
					Employee[i].EmpZip = EmployeeData.Rows[i]["EmpZip"].ToString();
					if (!Convert.IsDBNull(EmployeeData.Rows[i]["EPDateLastRaise"])) Employee[i].EPDateLastRaise = DateTime.Parse( EmployeeData.Rows[i]["EPDateLastRaise"].ToString());
					Employee[i].EPPayPeriod = EmployeeData.Rows[i]["EPPayPeriod"].ToString();
					if (!Convert.IsDBNull(EmployeeData.Rows[i]["EPSalary"])) Employee[i].EPSalary = double.Parse(EmployeeData.Rows[i]["EPSalary"].ToString());
					Employee[i].MobileNumber = EmployeeData.Rows[i]["MobileNumber"].ToString();
					// Any text other than the three names maps to Active, and that includes the
					// empty string a null Status column gives.
					switch (EmployeeData.Rows[i]["Status"].ToString())
					{
						case "Active":
							Employee[i].Status = EmployeeDataTable.EmpStatus.Active;
							break;
						case "Inactive":
							Employee[i].Status = EmployeeDataTable.EmpStatus.Inactive;
							break;
						case "Terminated":
							Employee[i].Status = EmployeeDataTable.EmpStatus.Terminated;
							break;
						default:
							Employee[i].Status =EmployeeDataTable.EmpStatus.Active;
							break;
               		 }
					if (!Convert.IsDBNull(EmployeeData.Rows[i]["OverheadFactor"])) Employee[i].OverheadFactor = double.Parse(EmployeeData.Rows[i]["OverheadFactor"].ToString());
					// A row with no LastUpdated gets the current UTC time, so every loaded record
					// carries a value that can be passed to UpdateEmployee.
					if (!Convert.IsDBNull(EmployeeData.Rows[i]["LastUpdated"])) 
						Employee[i].LastUpdated = DateTime.Parse(EmployeeData.Rows[i]["LastUpdated"].ToString());
                    else
                        Employee[i].LastUpdated = DateTime.UtcNow;
					// Version is converted to a double at each check. The version-12 columns are
					// read only when it is 12 or more, and CurrencyID only from 13, because
					// indexing a DataTable row by a column it lacks throws ArgumentException.
					if (Convert.ToDouble(GlobalVars.Version) >= 12)
					{
						// LoginID, ReminderFor and DefaultGroupID are copied as text, while the
						// two auto-approve columns are parsed with int.Parse when they are not
						// null.
						Employee[i].LoginID = EmployeeData.Rows[i]["LoginID"].ToString();
						if (!Convert.IsDBNull(EmployeeData.Rows[i]["AutoApproveTime"])) Employee[i].AutoApproveTime = int.Parse(EmployeeData.Rows[i]["AutoApproveTime"].ToString());
						if (!Convert.IsDBNull(EmployeeData.Rows[i]["AutoApproveExpense"])) Employee[i].AutoApproveExpense = int.Parse(EmployeeData.Rows[i]["AutoApproveExpense"].ToString());
						Employee[i].ReminderFor = EmployeeData.Rows[i]["ReminderFor"].ToString();
						Employee[i].DefaultGroupID = EmployeeData.Rows[i]["DefaultGroupID"].ToString();
					}
					// The second if is the only statement governed by the first, so CurrencyID is
					// set only for version 13 or more and only when the column is not null. The
					// stored text must parse as a Guid.
					if (Convert.ToDouble(GlobalVars.Version) >= 13)
					if ( !Convert.IsDBNull(EmployeeData.Rows[i]["CurrencyID"]))
						Employee[i].CurrencyID = new Guid(EmployeeData.Rows[i]["CurrencyID"].ToString()) ;
					
					// Resets the record's dirty state after loading, so UpdateEmployee, which
					// writes only the fields IsDirty reports, starts from what was read.
					Employee[i].IsDirtyReset();
				}
				return Employee;
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				EmployeeData = null;
				GlobalVars.IsValidationOn = true;
			}
		}


       		
		/// <summary>
		/// This method adds an employee.
		/// </summary>
		/// <param name="EmpData">It is an EmployeeDataTable record</param>
		/// <remarks>
		/// It takes an EmployeeDataTable object as an argument.
		/// </remarks>
		/// <returns>Returns an integer specifying the number of rows affected by the operations</returns>
		public int AddEmployee(EmployeeDataTable EmpData)
		{
			// Checks run in a fixed order before any write: connection, EmployeeID, LoginID,
			// names, rates, currency, default group and then the duplicate ID. The first failure
			// throws and nothing is inserted. A Version of exactly 12 passes both the <= 12 and
			// the >= 12 tests.
			if (!GlobalVars.gb_AllowConnect)
			{
				BQSDKException bqsdkException = new BQSDKException("Connection not established");
				bqsdkException.Code = 1004;
				throw bqsdkException;
			}

			// An empty ID and a null ID are both rejected with code 1011, the same code used for
			// missing names and for a duplicate ID.
			if (EmpData.EmployeeID == "" || EmpData.EmployeeID == null)
			{
				BQSDKException bqsdkException = new BQSDKException("EmployeeID is required field");
				bqsdkException.Code = 1011;
				throw bqsdkException;
			}
			// From version 12 a LoginID is always set, using the supplied one or, when it is
			// empty, the EmployeeID. Either value goes through gf_ValidateID with 50 as its
			// numeric argument, and the result replaces LoginID. The last argument is empty here,
			// while UpdateEmployee passes the EmployeeID in that place.
			if (Convert.ToDouble(GlobalVars.Version) >= 12)
			{
				if (!EmpData.LoginID.Equals(String.Empty))
				{
					EmpData.LoginID = GlobalVars.gf_ValidateID("Employee", "LoginID", 50, EmpData.LoginID, String.Empty);
				}
				else
				{
					EmpData.LoginID = GlobalVars.gf_ValidateID("Employee", "LoginID", 50, EmpData.EmployeeID, String.Empty);
				}
			}
			
			//If IsVendor return -1 everything else is a valid response
			if (GlobalVars.IsVendor != "-1")
			{
				// First and last names are required only when IsVendor is not "-1". They are
				// checked for empty or null, not for whitespace.
				if (EmpData.EmpFName == "" || EmpData.EmpFName == null)
				{
					BQSDKException bqsdkException = new BQSDKException("Employee First Name is required field");
					bqsdkException.Code = 1011;
					throw bqsdkException;
				}
				if (EmpData.EmpLName == "" || EmpData.EmpLName == null)
				{
					BQSDKException bqsdkException = new BQSDKException("Employee Last Name is required field");
					bqsdkException.Code = 1011;
					throw bqsdkException;
				}
			}

			// Up to version 12, and only when IsVendor is not "-1", the bill rate must be above
			// zero. Example: at version 12 with IsVendor "0", an EmpBillRate of 0 throws 1013; the
			// same call at version 13 never reaches this test.
			if (Convert.ToDouble(GlobalVars.Version) <= 12)
			{
				if (GlobalVars.IsVendor != "-1" )
				{
					if (EmpData.EmpBillRate <= 0)
					{
						BQSDKException bqsdkException = new BQSDKException("Employee Bill Rate is required field and must be greater than 0");
						bqsdkException.Code = 1013;
						throw bqsdkException;
					}
				}
			}

            // From version 13 the rule changes: it applies only when IsVendor is "-1", and it asks
            // only that the bill rate was set on the record, so an explicit 0 passes. A version
            // such as 12.5 falls between the two branches and meets neither rate test.
            if (Convert.ToDouble(GlobalVars.Version) >= 13)
            {
                if ((GlobalVars.IsVendor == "-1") && (!EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.empBillRate)))
                {
                    BQSDKException bqsdkException = new BQSDKException("Employee Bill Rate is required field");
                    bqsdkException.Code = 1013;
                    throw bqsdkException;
                }
            }

			// The pay rate follows the same version and IsVendor rules as the bill rate above and
			// throws the same code 1013.
			if (Convert.ToDouble(GlobalVars.Version) <= 12)
			{
				if (GlobalVars.IsVendor != "-1" )
				{
					if (EmpData.EmpPayRate <= 0)
					{
						BQSDKException bqsdkException = new BQSDKException("Employee Pay Rate is required field and must be greater than 0");
						bqsdkException.Code = 1013;
						throw bqsdkException;
					}
				}
			}

            if (Convert.ToDouble(GlobalVars.Version) >= 13)
            {
                if ((GlobalVars.IsVendor == "-1") && (!EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.empPayRate)))
                {
                    BQSDKException bqsdkException = new BQSDKException("Employee Pay Rate is required field");
                    bqsdkException.Code = 1013;
                    throw bqsdkException;
                }
            }

			// If a CurrencyID was set but IDExists finds no CurrencyMultiplier row for it, the ID
			// is replaced with null instead of being rejected, and the later insert writes that
			// null value.
			if (Convert.ToDouble(GlobalVars.Version) >= 13)
				if ( EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.currencyID) )
					if ( GlobalVars.IDExists ( "CurrencyMultiplier", "CurrencyID", EmpData.CurrencyID.ToString() ) <= 0 )
						EmpData.CurrencyID = null;

			// When IsVendor is "-1" and no DefaultGroupID was set, the group defaults to "All
			// Vendors"; a value the caller set is kept.
			if (Convert.ToDouble(GlobalVars.Version) >= 12)
			{
				if (GlobalVars.IsVendor == "-1")
				{
					if (!EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.defaultGroupID))
					{
						EmpData.DefaultGroupID = "All Vendors";
					}
				}
			}

			// The duplicate check comes after the field checks, so a record with a taken ID and a
			// missing name reports the name first when IsVendor is not "-1". A count above zero
			// counts as taken.
			if (GlobalVars.IDExists("Employee", "EmployeeID", EmpData.EmployeeID) > 0)
			{
				BQSDKException bqsdkException = new BQSDKException("EmployeeID already exist.");
				bqsdkException.Code = 1011;
				throw bqsdkException;
			}
			// Overtime rates the caller did not set copy the base rates. Example: EmpBillRate 120
			// with EmpOTBillRate untouched inserts 120 in both columns, while an EmpOTBillRate set
			// to 180 keeps 180.
			if (!EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.empOTBillRate))
			{
				EmpData.EmpOTBillRate = EmpData.EmpBillRate;
			}
			if (!EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.empOTPayRate))
			{
				EmpData.EmpOTPayRate =EmpData.EmpPayRate;
			}

			try
			{	
				// The column list and the value list below must keep the same order and count,
				// including the tails added by version. A column added to one list without the
				// other shifts every value after it into the wrong column.
				string strVendor = GlobalVars.IsVendor;
				string strSQLInsert = "INSERT INTO Employee(EmployeeID,EmpLName,EmpMI,EmpFName,EmpSSN,EmpTitle,EmpStreet,EmpStreet2,EmpCity";
				strSQLInsert += ",EmpState,EmpContact,EmpContactRelation,EmpDateHired,EmpBillRate,EmpCostRate,EmpMemo,EmpOTCostRate,EmpOTBillRate,";
				strSQLInsert += "EmpDepartment,EmpDateReleased,EmpContactPhone,EPSalary,EPPayPeriod,EPDateLastRaise,EmpSalt,EmpHPhone,EmpHFax,";
				strSQLInsert += "EmpEmail,Status,EmpCountry,MobileNumber,EmpZip,IsSub,OverheadFactor,LastUpdated,EmpNSS";

				if (Convert.ToDouble(GlobalVars.Version) >= 12)
				{
					strSQLInsert += ",LoginID,AutoApproveTime, AutoApproveExpense, ReminderFor, DefaultGroupID";
				}

				if (Convert.ToDouble(GlobalVars.Version) >= 13)
				{
					strSQLInsert += ",CurrencyID";
				}

				strSQLInsert += ") VALUES (";
				// gf_AppendSQLInsertString formats each value with a type hint: empty for text,
				// "number" for numeric values, and "Date" or "date" for dates. It also receives
				// the data provider name.
				strSQLInsert += GlobalVars.gf_AppendSQLInsertString(EmpData.EmployeeID, "", GlobalVars.gs_DataProvider);
				strSQLInsert += ",";
				strSQLInsert += GlobalVars.gf_AppendSQLInsertString(EmpData.EmpLName, "", GlobalVars.gs_DataProvider);
				strSQLInsert += ",";
				strSQLInsert += GlobalVars.gf_AppendSQLInsertString(EmpData.EmpMI, "", GlobalVars.gs_DataProvider);
				strSQLInsert += ",";
				strSQLInsert += GlobalVars.gf_AppendSQLInsertString(EmpData.EmpFName, "", GlobalVars.gs_DataProvider);
				strSQLInsert += ",";
				strSQLInsert += GlobalVars.gf_AppendSQLInsertString(EmpData.EmpSSN, "", GlobalVars.gs_DataProvider);
				strSQLInsert += ",";
				strSQLInsert += GlobalVars.gf_AppendSQLInsertString(EmpData.EmpTitle, "", GlobalVars.gs_DataProvider);
				strSQLInsert += ",";
				strSQLInsert += GlobalVars.gf_AppendSQLInsertString(EmpData.EmpStreet, "", GlobalVars.gs_DataProvider);
				strSQLInsert += ",";
				strSQLInsert += GlobalVars.gf_AppendSQLInsertString(EmpData.EmpStreet2, "", GlobalVars.gs_DataProvider);
				strSQLInsert += ",";
				strSQLInsert += GlobalVars.gf_AppendSQLInsertString(EmpData.EmpCity, "", GlobalVars.gs_DataProvider);
				strSQLInsert += ",";
				strSQLInsert += GlobalVars.gf_AppendSQLInsertString(EmpData.EmpState, "", GlobalVars.gs_DataProvider);
				strSQLInsert += ",";
				strSQLInsert += GlobalVars.gf_AppendSQLInsertString(EmpData.EmpContact, "", GlobalVars.gs_DataProvider);
				strSQLInsert += ",";
				strSQLInsert += GlobalVars.gf_AppendSQLInsertString(EmpData.EmpContactRelation, "", GlobalVars.gs_DataProvider);
				strSQLInsert += ",";
				// Each date goes through MakeUSDATE on its ToString text before formatting.
				// EmpDateReleased, EPDateLastRaise and the LastUpdated stamp are handled the same
				// way.
				strSQLInsert += GlobalVars.gf_AppendSQLInsertString(GlobalVars.MakeUSDATE(EmpData.EmpDateHired.ToString()), "Date", GlobalVars.gs_DataProvider);
				strSQLInsert += ",";
				strSQLInsert += GlobalVars.gf_AppendSQLInsertString(EmpData.EmpBillRate.ToString(), "number", GlobalVars.gs_DataProvider);
				strSQLInsert += ",";
				strSQLInsert += GlobalVars.gf_AppendSQLInsertString(EmpData.EmpPayRate.ToString(), "number", GlobalVars.gs_DataProvider);		
				strSQLInsert += ",";
				strSQLInsert += GlobalVars.gf_AppendSQLInsertString(EmpData.EmpMemo, "", GlobalVars.gs_DataProvider);
				strSQLInsert += ",";
				strSQLInsert += GlobalVars.gf_AppendSQLInsertString(EmpData.EmpOTPayRate.ToString(), "number", GlobalVars.gs_DataProvider);
				strSQLInsert += ",";
				strSQLInsert += GlobalVars.gf_AppendSQLInsertString(EmpData.EmpOTBillRate.ToString(), "number", GlobalVars.gs_DataProvider);
				strSQLInsert += ",";
				strSQLInsert += GlobalVars.gf_AppendSQLInsertString(EmpData.EmpDepartment, "", GlobalVars.gs_DataProvider);
				strSQLInsert += ",";
				strSQLInsert += GlobalVars.gf_AppendSQLInsertString(GlobalVars.MakeUSDATE(EmpData.EmpDateReleased.ToString()), "Date", GlobalVars.gs_DataProvider);
				strSQLInsert += ",";
				strSQLInsert += GlobalVars.gf_AppendSQLInsertString(EmpData.EmpContactPhone, "", GlobalVars.gs_DataProvider);
				strSQLInsert += ",";
				strSQLInsert += GlobalVars.gf_AppendSQLInsertString(EmpData.EPSalary.ToString(), "number", GlobalVars.gs_DataProvider);
				strSQLInsert += ",";
				strSQLInsert += GlobalVars.gf_AppendSQLInsertString(EmpData.EPPayPeriod, "", GlobalVars.gs_DataProvider);
				strSQLInsert += ",";
				strSQLInsert += GlobalVars.gf_AppendSQLInsertString(GlobalVars.MakeUSDATE(EmpData.EPDateLastRaise.ToString()), "date", GlobalVars.gs_DataProvider);
				strSQLInsert += ",";
				strSQLInsert += GlobalVars.gf_AppendSQLInsertString(EmpData.EmpSalt, "", GlobalVars.gs_DataProvider);
				strSQLInsert += ",";
				strSQLInsert += GlobalVars.gf_AppendSQLInsertString(EmpData.EmpHPhone, "", GlobalVars.gs_DataProvider);
				strSQLInsert += ",";
				strSQLInsert += GlobalVars.gf_AppendSQLInsertString(EmpData.EmpHFax, "", GlobalVars.gs_DataProvider);
				strSQLInsert += ",";
				strSQLInsert += GlobalVars.gf_AppendSQLInsertString(EmpData.EmpEmail, "", GlobalVars.gs_DataProvider);
				strSQLInsert += ",";
				strSQLInsert += GlobalVars.gf_AppendSQLInsertString(EmpData.Status.ToString(), "", GlobalVars.gs_DataProvider);
				strSQLInsert += ",";
				strSQLInsert += GlobalVars.gf_AppendSQLInsertString(EmpData.EmpCountry, "", GlobalVars.gs_DataProvider);	
				strSQLInsert += ",";
				strSQLInsert += GlobalVars.gf_AppendSQLInsertString(EmpData.MobileNumber, "", GlobalVars.gs_DataProvider);
				strSQLInsert += ",";
				strSQLInsert += GlobalVars.gf_AppendSQLInsertString(EmpData.EmpZip, "", GlobalVars.gs_DataProvider);		
				strSQLInsert += ",";
				// IsSub receives strVendor as a number; that is the IsVendor value, read once
				// before the statement was started.
				strSQLInsert += GlobalVars.gf_AppendSQLInsertString(strVendor, "number", GlobalVars.gs_DataProvider);
				strSQLInsert += ",";
				strSQLInsert += GlobalVars.gf_AppendSQLInsertString(EmpData.OverheadFactor.ToString(), "number", GlobalVars.gs_DataProvider);
				strSQLInsert += ",";
				// LastUpdated is written from the current UTC time, not from the record.
				strSQLInsert += GlobalVars.gf_AppendSQLInsertString(GlobalVars.MakeUSDATE(DateTime.UtcNow.ToString()), "Date", GlobalVars.gs_DataProvider);
				strSQLInsert += ",";
				// EmpNSS always receives the literal text "Default".
				strSQLInsert += GlobalVars.gf_AppendSQLInsertString("Default", "", GlobalVars.gs_DataProvider);
				// These five values match the five columns added under the same version-12 test in
				// the column list.
				if (Convert.ToDouble(GlobalVars.Version) >= 12)
				{
					strSQLInsert += ",";
					strSQLInsert += GlobalVars.gf_AppendSQLInsertString(EmpData.LoginID, "", GlobalVars.gs_DataProvider);
					strSQLInsert += ",";
					strSQLInsert += GlobalVars.gf_AppendSQLInsertString(EmpData.AutoApproveTime.ToString(), "number", GlobalVars.gs_DataProvider);
					strSQLInsert += ",";
					strSQLInsert += GlobalVars.gf_AppendSQLInsertString(EmpData.AutoApproveExpense.ToString() , "number", GlobalVars.gs_DataProvider);
					strSQLInsert += ",";
					strSQLInsert += GlobalVars.gf_AppendSQLInsertString(EmpData.ReminderFor, "", GlobalVars.gs_DataProvider);
					strSQLInsert += ",";
					strSQLInsert += GlobalVars.gf_AppendSQLInsertString(EmpData.DefaultGroupID, "", GlobalVars.gs_DataProvider);
				}
				
				// This value matches the CurrencyID column that is added to the column list for
				// version 13 or more.
				if (Convert.ToDouble(GlobalVars.Version) >= 13)
				{
					strSQLInsert += ",";
					strSQLInsert += GlobalVars.gf_AppendSQLInsertString(EmpData.CurrencyID.ToString(), "", GlobalVars.gs_DataProvider);
				}

				strSQLInsert += ")";

				int nRowsAffected;
				// The row count of this Employee insert is the value the method returns; the count
				// from the group insert below is not used.
				nRowsAffected = GlobalVars.ExecuteNonQuery(strSQLInsert);

				// Each new employee also gets an EmployeeGroupDetail row with a fresh GUID key,
				// EGID "ALL" and the current UTC time. It is a separate statement and runs only if
				// the Employee insert did not throw.
				string strSQLInsert2 = "INSERT INTO EmployeeGroupDetail(EGDetailID,EmployeeID,EGID, LastUpdated) VALUES( ";
				strSQLInsert2 += GlobalVars.gf_AppendSQLInsertString(Guid.NewGuid().ToString(), "guid", GlobalVars.gs_DataProvider);
				strSQLInsert2 += ",";
				strSQLInsert2 += GlobalVars.gf_AppendSQLInsertString(EmpData.EmployeeID, "", GlobalVars.gs_DataProvider);
				strSQLInsert2 += ",";
				strSQLInsert2 += GlobalVars.gf_AppendSQLInsertString("ALL", "", GlobalVars.gs_DataProvider);
				strSQLInsert2 += ",";
				strSQLInsert2 += GlobalVars.gf_AppendSQLInsertString(GlobalVars.MakeUSDATE(DateTime.UtcNow.ToString()), "Date", GlobalVars.gs_DataProvider);
				strSQLInsert2 += ")";
				
				GlobalVars.ExecuteNonQuery(strSQLInsert2);

				return(nRowsAffected);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		
		/// <summary>
		/// This method updates the Employee Information based on the EmployeeID field which 
		/// should be a valid EmployeeID in Database.
		/// </summary>
		/// <param name="EmpData">This is a Record structure of the Employee</param>
		/// <param name="LastUpdated">To check the integrity of the data</param>
		/// <remarks>
		/// It takes an Employee Record as an argument.
		/// </remarks>
		/// <returns>Returns an integer specifying the number of rows affected by the operations
		/// </returns>
		public int UpdateEmployee(EmployeeDataTable EmpData, System.DateTime LastUpdated)
		{
			// Checks run in this order: EmployeeID present, the ID exists (code 1012 when IDExists
			// finds no row), LoginID, names, rates and then the LastUpdated comparison. Each
			// failure throws before any SQL is built.
			if (EmpData.EmployeeID=="" || EmpData.EmployeeID==null)
			{
				BQSDKException bqsdkException = new BQSDKException("EmployeeID is required field");
				bqsdkException.Code = 1011;
				throw bqsdkException;
			}
			if ( GlobalVars.IDExists("Employee", "EmployeeID", EmpData.EmployeeID) <= 0 )
			{
				BQSDKException bqsdkException = new BQSDKException("EmployeeID " + EmpData.EmployeeID + " does not exist. Please provide a valid EmployeeID");
				bqsdkException.Code = 1012;
				throw bqsdkException;
			}

			// LoginID is validated again only when the caller changed it, and an emptied LoginID
			// is rebuilt from the EmployeeID. Unlike AddEmployee, this call passes the EmployeeID
			// as the last gf_ValidateID argument when a LoginID is given.
			if (Convert.ToDouble(GlobalVars.Version) >= 12)
			{
				if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.loginID))
				{
					if (!EmpData.LoginID.Equals(String.Empty))
					{
						EmpData.LoginID = GlobalVars.gf_ValidateID("Employee", "LoginID", 50, EmpData.LoginID, EmpData.EmployeeID);
					}
					else
					{
						EmpData.LoginID = GlobalVars.gf_ValidateID("Employee", "LoginID", 50, EmpData.EmployeeID, String.Empty);
					}
				}
			}

			//If IsVendor return -1 everything else is a valid response
			if (GlobalVars.IsVendor != "-1")
			{
				// Names are checked only when they were changed, so a record whose names were
				// never touched passes even if those properties are empty.
				if ((EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.empFName)))
				{
					if (EmpData.EmpFName == "" || EmpData.EmpFName == null)
					{
						BQSDKException bqsdkException = new BQSDKException("Employee First Name is required field");
						bqsdkException.Code = 1011;
						throw bqsdkException;
					}
				}
                if ((EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.empLName)))
                {
                    if (EmpData.EmpLName == "" || EmpData.EmpLName == null)
                    {
                        BQSDKException bqsdkException = new BQSDKException("Employee Last Name is required field");
                        bqsdkException.Code = 1011;
                        throw bqsdkException;
                    }
                }
			}

			// Rate checks here apply up to version 12, for an IsVendor other than "-1", and only
			// to rates that changed. This method has no version-13 rate check.
			if (Convert.ToDouble(GlobalVars.Version) <= 12)
			{
				if ((GlobalVars.IsVendor != "-1" ) && (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.empBillRate)))
				{
					if (EmpData.EmpBillRate <= 0)
					{
						BQSDKException bqsdkException = new BQSDKException("Employee Bill Rate is required field and must be greater then zero");
						bqsdkException.Code = 1013;
						throw bqsdkException;
					}
				}
			}

			if (Convert.ToDouble(GlobalVars.Version) <= 12)
			{
				if ((GlobalVars.IsVendor != "-1" ) && (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.empPayRate)))
				{
					if (EmpData.EmpPayRate <= 0)
					{
						BQSDKException bqsdkException = new BQSDKException("Employee Pay Rate is required field and must be greater then zero");
						bqsdkException.Code = 1013;
						throw bqsdkException;
					}
				}
			}

			// Pass the LastUpdated value from the record GetEmployee returned; when
			// gf_CheckLastUpdate returns false, the update stops with code 1015. Every successful
			// update below writes a new LastUpdated, so the stored value changes with each one.
			if (!GlobalVars.gf_CheckLastUpdate("Employee", EmpData.EmployeeID, LastUpdated))
			{
				BQSDKException bqsdkException = new BQSDKException("The data for the EmployeeID (" + EmpData.EmployeeID + ") has been modified since the last time the data was retrieved by you.");
				bqsdkException.Code = 1015;
				throw bqsdkException;
			}

			// A CurrencyID that IDExists does not find in CurrencyMultiplier becomes null, the
			// same as in AddEmployee.
			if (Convert.ToDouble(GlobalVars.Version) >= 13)
				if ( EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.currencyID) )
					if ( GlobalVars.IDExists ( "CurrencyMultiplier", "CurrencyID", EmpData.CurrencyID.ToString() ) <= 0 )
						EmpData.CurrencyID = null;

			// An overtime rate follows a changed base rate only when the overtime rate itself was
			// not changed. Example: EmpBillRate changed to 150 with EmpOTBillRate untouched copies
			// 150 into the overtime property, while an untouched EmpBillRate leaves the overtime
			// rate alone.
			if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.empBillRate) && !EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.empOTBillRate))
			{
				EmpData.EmpOTBillRate = EmpData.EmpBillRate;
			}
			if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.empPayRate) && !EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.empOTPayRate))
			{
				EmpData.EmpOTPayRate = EmpData.EmpPayRate;
			}

			// The connection must hold before the UPDATE text is built and run; otherwise this
			// throws code 1004.
			if (!GlobalVars.gb_AllowConnect)
			{
				BQSDKException bqsdkException = new BQSDKException("Connection not established");
				bqsdkException.Code = 1004;
				throw bqsdkException;
			}
			
			try
			{	
				// The SET list is built only from changed fields. Every fragment except EmployeeID
				// is prefixed with a comma, and LastUpdated is always appended, so the list is
				// never empty.
				string strSQLUpdate = "";

				// EmployeeID
				if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.employeeID)) strSQLUpdate += GlobalVars.gf_AppendSQLUpdateString("EmployeeID", EmpData.EmployeeID, "",GlobalVars.gs_DataProvider);
				//EmpLName
				if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.empLName)) strSQLUpdate += "," + GlobalVars.gf_AppendSQLUpdateString("EmpLName", EmpData.EmpLName, "",GlobalVars.gs_DataProvider);
				//EmpMI
				if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.empMI)) strSQLUpdate += "," + GlobalVars.gf_AppendSQLUpdateString("EmpMI", EmpData.EmpMI, "",GlobalVars.gs_DataProvider);
				//EmpFName
				if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.empFName)) strSQLUpdate += "," + GlobalVars.gf_AppendSQLUpdateString("EmpFName", EmpData.EmpFName, "",GlobalVars.gs_DataProvider);
				//EmpSSN
				if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.empSSN)) strSQLUpdate += "," + GlobalVars.gf_AppendSQLUpdateString("EmpSSN", EmpData.EmpSSN, "",GlobalVars.gs_DataProvider);
				//EmpTitle
				if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.empTitle)) strSQLUpdate += "," + GlobalVars.gf_AppendSQLUpdateString("EmpTitle", EmpData.EmpTitle, "",GlobalVars.gs_DataProvider);
				//EmpStreet
				if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.empStreet)) strSQLUpdate += "," + GlobalVars.gf_AppendSQLUpdateString("EmpStreet", EmpData.EmpStreet, "",GlobalVars.gs_DataProvider);
				//EmpStreet2
				if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.empStreet2)) strSQLUpdate += "," + GlobalVars.gf_AppendSQLUpdateString("EmpStreet2", EmpData.EmpStreet2, "",GlobalVars.gs_DataProvider);
				//EmpCity
				if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.empCity)) strSQLUpdate += "," + GlobalVars.gf_AppendSQLUpdateString("EmpCity", EmpData.EmpCity, "",GlobalVars.gs_DataProvider);
				//EmpState
				if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.empState)) strSQLUpdate += "," + GlobalVars.gf_AppendSQLUpdateString("EmpState", EmpData.EmpState, "",GlobalVars.gs_DataProvider);
				//EmpContact
				if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.empContact)) strSQLUpdate += "," + GlobalVars.gf_AppendSQLUpdateString("EmpContact", EmpData.EmpContact, "",GlobalVars.gs_DataProvider);
				//EmpContactRelation
				if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.empContactRelation)) strSQLUpdate += "," + GlobalVars.gf_AppendSQLUpdateString("EmpContactRelation", EmpData.EmpContactRelation, "",GlobalVars.gs_DataProvider);
				//EmpDateHired
				if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.empDateHired)) strSQLUpdate += "," + GlobalVars.gf_AppendSQLUpdateString("EmpDateHired", GlobalVars.MakeUSDATE(EmpData.EmpDateHired.ToString()), "date",GlobalVars.gs_DataProvider);
				//EmpBillRate
				if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.empBillRate)) strSQLUpdate += "," + GlobalVars.gf_AppendSQLUpdateString("EmpBillRate", EmpData.EmpBillRate.ToString(), "number",GlobalVars.gs_DataProvider);
				//EmpPayRate
				if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.empPayRate)) strSQLUpdate += "," + GlobalVars.gf_AppendSQLUpdateString("EmpCostRate", EmpData.EmpPayRate.ToString(), "number",GlobalVars.gs_DataProvider);				
				//EmpMemo
				if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.empMemo)) strSQLUpdate += "," + GlobalVars.gf_AppendSQLUpdateString("EmpMemo", EmpData.EmpMemo, "",GlobalVars.gs_DataProvider);
				//EmpOTPayRate
				if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.empOTPayRate)) strSQLUpdate += "," + GlobalVars.gf_AppendSQLUpdateString("EmpOTCostRate", EmpData.EmpOTPayRate.ToString(), "number",GlobalVars.gs_DataProvider);
				//EmpOTBillRate
				if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.empOTBillRate)) strSQLUpdate += "," + GlobalVars.gf_AppendSQLUpdateString("EmpOTBillRate", EmpData.EmpOTBillRate.ToString(), "number",GlobalVars.gs_DataProvider);
				//EmpDepartment
				if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.empDepartment)) strSQLUpdate += "," + GlobalVars.gf_AppendSQLUpdateString("EmpDepartment", EmpData.EmpDepartment, "",GlobalVars.gs_DataProvider);
				//EmpDateReleased
				if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.empDateReleased)) strSQLUpdate += "," + GlobalVars.gf_AppendSQLUpdateString("EmpDateReleased", GlobalVars.MakeUSDATE(EmpData.EmpDateReleased.ToString()), "date",GlobalVars.gs_DataProvider);
				//EmpContactPhone
				if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.empContactPhone)) strSQLUpdate += "," + GlobalVars.gf_AppendSQLUpdateString("EmpContactPhone", EmpData.EmpContactPhone, "",GlobalVars.gs_DataProvider);
				//EPSalary
				if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.ePSalary)) strSQLUpdate += "," + GlobalVars.gf_AppendSQLUpdateString("EPSalary", EmpData.EPSalary.ToString(), "number",GlobalVars.gs_DataProvider);
				//EPPayPeriod
				if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.ePPayPeriod)) strSQLUpdate += "," + GlobalVars.gf_AppendSQLUpdateString("EPPayPeriod", EmpData.EPPayPeriod, "",GlobalVars.gs_DataProvider);
				//EPDateLastRaise
				if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.ePDateLastRaise)) strSQLUpdate += "," + GlobalVars.gf_AppendSQLUpdateString("EPDateLastRaise", GlobalVars.MakeUSDATE(EmpData.EPDateLastRaise.ToString()), "date",GlobalVars.gs_DataProvider);				
				//EmpSalt
				if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.empSalt)) strSQLUpdate += "," + GlobalVars.gf_AppendSQLUpdateString("EmpSalt", EmpData.EmpSalt, "",GlobalVars.gs_DataProvider);
				//EmpHPhone
				if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.empHPhone)) strSQLUpdate += "," + GlobalVars.gf_AppendSQLUpdateString("EmpHPhone", EmpData.EmpHPhone, "",GlobalVars.gs_DataProvider);
				//EmpHFax
				if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.empHFax)) strSQLUpdate += "," + GlobalVars.gf_AppendSQLUpdateString("EmpHFax", EmpData.EmpHFax, "",GlobalVars.gs_DataProvider);
				//EmpEmail
				if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.empEmail)) strSQLUpdate += "," + GlobalVars.gf_AppendSQLUpdateString("EmpEmail", EmpData.EmpEmail, "",GlobalVars.gs_DataProvider);
				//Status
				if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.status)) strSQLUpdate += "," + GlobalVars.gf_AppendSQLUpdateString("Status", EmpData.Status.ToString(), "",GlobalVars.gs_DataProvider);
				//EmpCountry
				if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.empCountry)) strSQLUpdate += "," + GlobalVars.gf_AppendSQLUpdateString("EmpCountry", EmpData.EmpCountry, "",GlobalVars.gs_DataProvider);
				//MobileNumber
				if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.mobileNumber)) strSQLUpdate += "," + GlobalVars.gf_AppendSQLUpdateString("MobileNumber", EmpData.MobileNumber, "",GlobalVars.gs_DataProvider);
				//EmpZip
				if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.empZip)) strSQLUpdate += "," + GlobalVars.gf_AppendSQLUpdateString("EmpZip", EmpData.EmpZip, "",GlobalVars.gs_DataProvider);
				//OverheadFactor
				if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.overheadFactor)) strSQLUpdate += "," + GlobalVars.gf_AppendSQLUpdateString("OverheadFactor", EmpData.OverheadFactor.ToString(), "number",GlobalVars.gs_DataProvider);
				//LastUpdated
				strSQLUpdate += "," + GlobalVars.gf_AppendSQLUpdateString("LastUpdated", GlobalVars.MakeUSDATE(DateTime.UtcNow.ToString()), "date", GlobalVars.gs_DataProvider);
				// Fields that exist from version 12 are added only for that version or later, and
				// each one only when it changed.
				if (Convert.ToDouble(GlobalVars.Version) >= 12)
				{
					//LoginID
					if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.loginID)) strSQLUpdate += "," + GlobalVars.gf_AppendSQLUpdateString("LoginID", EmpData.LoginID, "",GlobalVars.gs_DataProvider);
					//AutoApproveTime
					if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.autoApproveTime)) strSQLUpdate += "," + GlobalVars.gf_AppendSQLUpdateString("AutoApproveTime", EmpData.AutoApproveTime.ToString(), "number",GlobalVars.gs_DataProvider);
					//AutoApproveExpense
					if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.autoApproveExpense)) strSQLUpdate += "," + GlobalVars.gf_AppendSQLUpdateString("AutoApproveExpense", EmpData.AutoApproveExpense.ToString(), "number",GlobalVars.gs_DataProvider);
					//ReminderFor
					if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.reminderFor)) strSQLUpdate += "," + GlobalVars.gf_AppendSQLUpdateString("ReminderFor", EmpData.ReminderFor, "",GlobalVars.gs_DataProvider);
					//DefaultGroupID
					if (EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.defaultGroupID)) strSQLUpdate += "," + GlobalVars.gf_AppendSQLUpdateString("DefaultGroupID", EmpData.DefaultGroupID, "",GlobalVars.gs_DataProvider);
				}
				
				// CurrencyID joins the SET list only from version 13 and only when it changed.
				if (Convert.ToDouble(GlobalVars.Version) >= 13)
					if ( EmpData.IsDirty(EmployeeDataTable.IsDirtyenum.currencyID) )
					{
						strSQLUpdate += "," + GlobalVars.gf_AppendSQLUpdateString("CurrencyID", EmpData.CurrencyID.ToString(), "",GlobalVars.gs_DataProvider);
					}

					// This line runs for every version, because the if above governs only the
					// CurrencyID block despite the indentation. The WHERE clause uses the record's
					// current EmployeeID.
					strSQLUpdate += " WHERE EmployeeID='" + GlobalVars.gf_CleanString(EmpData.EmployeeID) + "'";
				// When EmployeeID was not changed, the text starts with a comma, which is removed
				// here. Example: with only EmpCity changed, ",EmpCity fragment,LastUpdated
				// fragment WHERE ..." becomes "EmpCity fragment,LastUpdated fragment WHERE ...",
				// and then "UPDATE Employee SET " is put in front.
				if (strSQLUpdate.StartsWith(","))
				{
					strSQLUpdate = strSQLUpdate.Substring(1);
				}
				strSQLUpdate = "UPDATE Employee SET " +strSQLUpdate;	

				int nUpdated = GlobalVars.ExecuteNonQuery(strSQLUpdate);
				// Dirty state is cleared only after the statement ran without throwing, so a
				// failed update leaves the changes marked and the same record can be sent again.
				EmpData.IsDirtyReset();
				return nUpdated;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// This method deletes an Employee from Database based on the EmployeeID.
		/// </summary>
		/// <param name="EmployeeID">The Employee ID to be deleted</param>
		/// <remarks>
		/// It takes EmployeeID as an argument.
		/// </remarks>
		/// <returns>
		/// It returns the number of rows affected by the operations.
		/// </returns>
		public int DeleteEmployee(string EmployeeID)
		{
			// The connection is checked first, then CanDeleteEmp. A non-empty message from it
			// becomes a BQSDKException with code 1013, and nothing is deleted.
			if (! GlobalVars.gb_AllowConnect)
			{
				BQSDKException bqsdkException = new BQSDKException("Connection not established");
				bqsdkException.Code = 1004;
				throw bqsdkException;
			}

			string strReturn = CanDeleteEmp(GlobalVars.gf_CleanString(EmployeeID));
			if (strReturn != "" )
			{
				BQSDKException bqsdkException = new BQSDKException(strReturn);
				bqsdkException.Code = 1013;
				throw bqsdkException;
			}
		
			try
			{
				int nRtn;
				// Three deletes run one after another on the same cleaned ID. The returned count
				// is only that of the Employee delete, so an ID with no Employee row returns 0
				// even if it removed SecurityTable rows.
				string strSQLDelete = "DELETE FROM Employee Where EmployeeID='" + GlobalVars.gf_CleanString(EmployeeID) + "'";
				nRtn=GlobalVars.ExecuteNonQuery(strSQLDelete);

				// SecurityTable rows for the ID are removed even when the Employee delete affected
				// no rows.
				strSQLDelete = "Delete from SecurityTable Where EmployeeID = '" + GlobalVars.gf_CleanString(EmployeeID) + "'";
				GlobalVars.ExecuteNonQuery(strSQLDelete);

				// EmployeeControl rows are removed only when Version is 9 or more.
				if (Convert.ToDouble(GlobalVars.Version) >= 9)
				{
					strSQLDelete = "DELETE FROM EmployeeControl Where EmployeeID = '" + GlobalVars.gf_CleanString(EmployeeID) + "'";
					GlobalVars.ExecuteNonQuery(strSQLDelete);
				}
				return(nRtn);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// This method can be used to check whether the employee id can be deleted
		/// </summary>
		/// <param name="EmployeeID">Employee ID</param>
		/// <returns>Returns a message if the employee is a client manager
		/// or a project manager and cannot be deleted,
		/// otherwise an empty string</returns>
		private string CanDeleteEmp (string EmployeeID)
		{
			// The ID arrives already passed through gf_CleanString by DeleteEmployee and goes
			// straight into the quoted condition. Client is counted before Project, so an ID that
			// manages both gets the Client Manager message, and zero in both returns the empty
			// string that lets the deletion go on.
			string strQuery = "";
			strQuery = "SELECT Count(*) FROM Client WHERE EmployeeID = '" + EmployeeID + "';";
			// The scalar result is converted to a double, and any count above zero blocks the
			// deletion.
			if ( Convert.ToDouble(GlobalVars.gf_ExecuteQueryScalar(strQuery)) > 0)
			{
				return "The ID is currently assigned as Client Manager and cannot be deleted.";
			}
			else
			{
				strQuery = "SELECT Count(*) FROM Project WHERE EmployeeID = '" + EmployeeID + "';";
				if (Convert.ToDouble(GlobalVars.gf_ExecuteQueryScalar(strQuery)) > 0)
				{
					return "The ID is currently assigned as Project Manager and cannot be deleted.";
				}
			}
			return "";
		}
	}
}
