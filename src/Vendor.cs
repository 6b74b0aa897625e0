using System;

namespace BillQuickSDK2012
{
	/// <summary>
	///  All the Vendor methods such as GetVendor and  AddVendor are returning EmployeeDataTable object. 
    /// </summary>
	/// <remarks>
	/// Extends Employee Class
	/// </remarks>
	/// 
	/// <example> A Sample Iteration through Vendor Class
	/// <code>
    /// [C#]
	/// 
    /// Vendor sObj = null;
    /// try {
    ///     sObj = new Vendor();
    ///     if (sObj.Connect()) {
    ///         // GetAll the Vendors
    ///         EmployeeDataTable[] vendorArray = sObj.GetVendor(EmployeeDataTable.EmpStatus.Active,"","",1);
    ///         // Iterate through the array
    ///         if (vendorArray!= null ) {
    ///             for(int count=0;count &lt;= vendorArray.GetUpperBound(0);count++) {
    ///             EmployeeDataTable vendor = vendorArray[count];
    ///                 Console.WriteLine("VendorID:" + vendor.EmployeeID);
    ///                 Console.WriteLine("FamilyName:" + vendor.EmpLName);
    ///                 // Modify and update
    ///                 vendor.EmpFName = "TempFirstName" + System.DateTime.Now.ToString();
    ///                 sObj.UpdateVendor(vendor,(System.DateTime)vendor.LastUpdated);
    ///             }
    ///         }
    ///         sObj.Close();
    ///     }
    /// }
    /// catch(BQSDKException ex) {
    ///     Console.WriteLine("i" + ex.Code + "|" + ex.EMessage + "|" + ex.detail);
    /// } catch(System.Exception ex) {
    ///     Console.WriteLine(ex.Message);
    /// } finally {
    ///     if(sObj != null) sObj.Close();
    /// }
	/// </code>
	/// </example>
	/// 
	/// <seealso cref="Connection"> 
    /// </seealso>
	/// <seealso cref="Employee"> 
    /// </seealso>
	
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public class Vendor:Employee
	{
		/// <summary>
		/// To get the Total Number of Vendors
		/// </summary>
        /// <returns> int
		/// </returns>
		/// 
        /// <exception cref="BQSDKException">For any other System Errors 
        /// </exception>
		
		
		public int GetTotalPages()
		{
			
			// Counts only rows whose IsSub is exactly -1, while the GetVendor queries select any
			// non-zero IsSub. A row with another non-zero IsSub is returned by GetVendor but not
			// counted here. Vendor is exposed to COM through an AutoDual class interface, so
			// reordering or removing its public members changes the interface layout seen by
			// early-bound COM clients.
			int NoOfPages = GlobalVars.NoOfRows("Employee", "IsSub=-1");
			return NoOfPages;
		} //End of GetTotalPages - (1)
		
		
		/// <summary>
		/// gets the Number of Vendors using a Search criterion
		/// </summary>
		/// <param name="strSearch">search Criterion
		/// </param>
		/// 
		/// <returns> int NoOfPages
		/// </returns>
		/// 
		/// <exception cref="BQSDKException">For any other System Errors 
        /// </exception>
		
		
		public int GetTotalPages(string strSearch)
		{
			
			int NoOfPages;
			string strWhere;
			strWhere = " IsSub=-1";
			// An empty strSearch leaves only the vendor condition. Otherwise strSearch is appended
			// verbatim: "EmpLName like 'a%'" gives " IsSub=-1 AND EmpLName like 'a%'". A null
			// strSearch throws NullReferenceException from Equals.
			if (!strSearch.Equals(string.Empty))
				strWhere = strWhere + " AND " + strSearch;
			
			NoOfPages = GlobalVars.NoOfRows("Employee", strWhere);
			return NoOfPages;
		} //End of Function GetTotalPages - (2)
		
		
		/// <summary>
		/// To Get the Vendor for a particular Vendor id
		/// </summary>
		/// <param name="VendorID">Vendor id as a String
		/// </param>
		/// <param name="PageNo">Record no. to be positioned
		/// </param>
		/// 
		/// <returns> EmployeeDataTable[]
		/// * 
		/// </returns> <exception cref="BQSDKException">For any other System Errors 
		/// 
		/// </exception>
		
		protected EmployeeDataTable[] GetVendor(string VendorID, int PageNo)
		{
			string SQLQuery;
			BQSDKException objExcp;
			
			// The connection flag is checked before any query text is built. Without a connection
			// the method throws BQSDKException code 1004, and nothing is sent to the database.
			if (GlobalVars.gb_AllowConnect)
			{
				// The ID goes through gf_CleanString before it is placed between single quotes in
				// the query.
				VendorID = GlobalVars.gf_CleanString(VendorID);
				//Build a SQL Query and Pass to the base Get Function
				SQLQuery = "SELECT * FROM EMPLOYEE WHERE IsSub<>0 AND EmployeeID = '" + VendorID + "'";
				return GetEmployeeBySQL(SQLQuery, PageNo);
			}
			else
			{
				objExcp = new BQSDKException("Connection not established"); objExcp.Code = 1004;
				throw objExcp;
			}
		}
		//GetVendor
		
		
		/// <summary>
		/// To get an array of Vendor based on a condition
		/// </summary>
		/// <param name="Status">Employee status like Active, Inactive or Terminated
		/// </param>
		/// <param name="SortOrder">Sort through a filed like  
		/// "EmployeeID Desc"" or ""EmpLName Asc"
		/// </param>
		/// <param name="FilterCreiteria">filter a result with 	criteria 
		/// "BillRate > 50";
		/// </param>
		/// <param name="PageNo">Record number of the first record 
		/// </param>
		/// <returns> EmployeeDataTable[] 
		/// </returns>
		
		/// <exception cref="BQSDKException">For any other System Errors 
        /// </exception>
		
		
		public EmployeeDataTable[] GetVendor(EmployeeDataTable.EmpStatus Status, string SortOrder, string FilterCreiteria, int PageNo)
		{
			string SQLQuery;
			BQSDKException objExcp;
			
			if (GlobalVars.gb_AllowConnect)
			{
				//Build a SQL Query and Pass to the base Get Function
				//if Additional  parameter are available;
				SQLQuery = "SELECT * FROM EMPLOYEE WHERE IsSub<>0 AND status = '" + Status.ToString() + "'";
				// FilterCreiteria and SortOrder are added to the query unchanged; pass "" to leave
				// either out. The filter must be appended before ORDER BY for the statement to be
				// valid SQL. Example: Active, "BillRate > 50", "EmpLName Asc" gives SELECT * FROM
				// EMPLOYEE WHERE IsSub<>0 AND status = 'Active' AND BillRate > 50 ORDER BY
				// EmpLName Asc.
				if (FilterCreiteria != "")
				{
					SQLQuery = SQLQuery + " AND ";
					SQLQuery = SQLQuery + FilterCreiteria;
				}
				
				if (SortOrder != "")
				{
					SQLQuery = SQLQuery + " ORDER BY ";
					SQLQuery = SQLQuery + SortOrder;
				}
				
				return GetEmployeeBySQL(SQLQuery, PageNo);
			}
			else
			{
				
				objExcp = new BQSDKException("Connection not established"); objExcp.Code = 1004;
				throw objExcp;
			}
		}
		
		
		/// <summary>
		/// To get an EmployeeList between two vendorid's 
		/// </summary>
		/// <param name="FromID">start vendor id as a String
		/// </param>
		/// <param name="ToID">end vendor id as a String
		/// </param>
		/// <param name="SortOrder">Sort through a filed like  
		/// "EmployeeID Desc"" or ""EmpLName Asc"
		/// </param>
		/// <param name="FilterCreiteria">filter a result with criteria 
		/// "EmpLName like 'a%'"
		/// * 
		/// </param>
		/// <param name="PageNo">Record number of the first record
		/// 
		/// </param>
		/// <returns> EmployeeDataTable[]
		/// </returns>
		/// <exception cref="BQSDKException">For any other System Errors 
		/// 
		/// </exception>
		
		
		public EmployeeDataTable[] GetVendor(string FromID, string ToID, string SortOrder, string FilterCreiteria, int PageNo)
		{
			string SQLQuery;
			BQSDKException objExcp;
			
			if (GlobalVars.gb_AllowConnect)
			{
				// BETWEEN includes both ends and compares the IDs as text. Under the usual
				// collation, "A" to "C" returns "A", "B1" and "C" but not "C1". A FromID that
				// sorts after ToID returns no rows. Both IDs are cleaned with gf_CleanString; the
				// filter and sort text that follow are not.
				SQLQuery = "SELECT * FROM EMPLOYEE WHERE IsSub<>0 AND EmployeeID BETWEEN '" + GlobalVars.gf_CleanString(FromID) + "' AND '" + GlobalVars.gf_CleanString(ToID) + "'";
				// Same order as the status overload: the filter comes first, then ORDER BY, and
				// each is skipped when it is "".
				if (FilterCreiteria != "")
				{
					SQLQuery = SQLQuery + " AND ";
					SQLQuery = SQLQuery + FilterCreiteria;
				}
				
				if (SortOrder != "")
				{
					SQLQuery = SQLQuery + " ORDER BY ";
					SQLQuery = SQLQuery + SortOrder;
				}
				
				return GetEmployeeBySQL(SQLQuery, PageNo);
			}
			else
			{
				
				objExcp = new BQSDKException("Connection not established"); objExcp.Code = 1004;
				throw objExcp;
			}
		}
		
		
		/// <summary>
		/// To get an array of all Vendor
		/// </summary>
		/// <param name="PageNo">Record no. to be positioned
		/// </param>
        /// <returns> EmployeeDataTable[]
		/// </returns> 
		/// <exception cref="BQSDKException">For any other System Errors
        /// </exception>
		
		
		public EmployeeDataTable[] GetVendor(int PageNo)
		{
			string SQLQuery;
			BQSDKException objExcp;
			
			if (GlobalVars.gb_AllowConnect)
			{
				//Build a SQL Query and Pass to the base Get Function
				SQLQuery = "SELECT * FROM EMPLOYEE WHERE IsSub<>0";
				return GetEmployeeBySQL(SQLQuery, PageNo);
			}
			else
			{
				
				objExcp = new BQSDKException("Connection not established"); objExcp.Code = 1004;
				throw objExcp;
			}
		} //End of GetVendor -(5)
		
		
		/// <summary>
		/// Add a Vendor object. 
		/// </summary>
		/// <param name="EmpData">EmployeeDataTable object with the required fields set 
		/// </param>
		/// <returns> int -1 if the Vendor was added successfully  
		/// If an identity columns is there it will return the 
		/// newly added id of identity column.
		/// (ex)SELECT @@IDENTITY;
		/// </returns>
        /// <exception cref="BQSDKException">For any other System Errors
        /// </exception>
		
		
		public int AddVendor(EmployeeDataTable EmpData)
		{
			
			// IsVendor is a GlobalVars value, not a per-instance one. It holds "-1" only while the
			// base AddEmployee call runs. The finally block puts back "0" even when AddEmployee
			// throws, so a later plain employee call does not run with the vendor flag still set.
			GlobalVars.IsVendor = "-1";
			try
			{
				return AddEmployee(EmpData);
			}
			finally
			{
				GlobalVars.IsVendor = "0";
			}
		} //End of AddVendor -(6)
		
		
		/// <summary>
		/// To Update Vendor details
		/// </summary>
		/// <param name="EmpData">EmployeeDataTable object with the required fields set 
		/// </param>
		/// <param name="LastUpdated">Contains the LastUpdated field of the record to be updated. 
		/// Set LastUpdated = EmpData.LastUpdated
		/// </param>
		/// <returns> int  1 for success
		/// </returns>
		/// <exception cref="BQSDKException">For any other System Errors
		/// 
		/// </exception>
		
		
		public int UpdateVendor(EmployeeDataTable EmpData, System.DateTime LastUpdated)
		{
			// Same bracketing as AddVendor: IsVendor is "-1" only while UpdateEmployee runs. It is
			// back to "0" afterwards, whether the call returns or throws.
			GlobalVars.IsVendor = "-1";
			try
			{
				return UpdateEmployee(EmpData, LastUpdated);
			}
			finally
			{
				GlobalVars.IsVendor = "0";
			}
		} //End of UpdateVendor -(7)
		
		
		/// <summary>
		/// To Delete the given Vendor
		/// </summary>
		/// <param name="VendorID">employee id as a String
		/// </param>
		/// <returns> int 1 on success
		/// </returns>
		/// 
		/// <exception cref="BQSDKException">For any other System Errors
		/// </exception>
		
		public int DeleteVendor(string VendorID)
		{
			
			string UsedFlag;
			BQSDKException objExcp;
			
			// The usage check runs before DeleteEmployee, so a vendor still referenced by vendor
			// bills or purchase orders never reaches the delete. The refusal text becomes the
			// exception message, with code 1013.
			UsedFlag = CanDeleteVendor(GlobalVars.gf_CleanString(VendorID));
			if ((UsedFlag != ""))
			{
				objExcp = new BQSDKException(UsedFlag);
				// Code 1013 marks a vendor still in use. It is separate from the 1000 validation
				// code and the 1004 connection code used in this file.
				objExcp.Code = 1013;
				throw objExcp;
			}
			
			return DeleteEmployee(VendorID);
		} //End of DeleteVendor -(8)
		
		
		private string CanDeleteVendor(string VendorID)
		{
			
			string ssSQL;
			
			// GlobalVars.Version is a string such as "9.00", parsed with the current culture.
			// Below 9 no usage check is made, and an empty string comes back, so the vendor always
			// counts as deletable.
			double DBVersion = Convert.ToDouble(GlobalVars.Version);// conversion string to double
			if (DBVersion >= 9)
			{
                // VendorBill is checked before PurchaseOrder. When both tables hold rows for this
                // vendor, only the vendor bill message is returned.
                ssSQL = "SELECT Count(*) FROM VendorBill WHERE VendorID = '" + VendorID + "';";
				if (Convert.ToDouble(GlobalVars.gf_ExecuteQueryScalar(ssSQL)) > 0)
				{
                    return "The Vendor has currently some vendor bills associated and cannot be deleted.";
				} // if VendorID exists in VendorBill then it is being used so return
				
				ssSQL = "SELECT Count(*) FROM PurchaseOrder WHERE VendorID = '" + VendorID + "';";
				if (Convert.ToDouble(GlobalVars.gf_ExecuteQueryScalar(ssSQL)) > 0)
				{
                    return "The Vendor has currently some purchase orders associated and cannot be deleted.";
				} // if VendorID exists in PurchaseOrder then it is being used so return
				
			} // end of if DBVesion is >= 9
			// An empty string is the "can delete" result. DeleteVendor treats any other text as
			// the reason to refuse.
			return "";
		}// end of CanDeleteVendor
	}//End of Class  VendorClass
	
	/// <summary>
	/// This the DataTransferObject class used as parameter and return types in Employee Class Methods. 
	/// </summary> 
	/// <remarks>
	/// DataTransferObject class has EmployeeID, EmpLName,EmpMI,EmpFName 
	/// as its associated fields
	/// </remarks>
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public class EmployeeDataTable
	{
        /// <summary>
        /// Data object for one Employee row, also used for vendors. Every public setter except
        /// LastUpdated marks its field in IsDirtyArray. This lets callers tell which fields were
        /// assigned since creation or since the last IsDirtyReset. String setters throw
        /// BQSDKException code 1000 when GlobalVars.IsValidationOn is set and the value is longer
        /// than the field's limit. The class also has an AutoDual COM interface, so its public
        /// member order matters to early-bound COM clients.
        /// </summary>
        private string employeeID;
        private string empLName;
        private string empMI;
        private string empFName;

        private string empSSN;
        private string empTitle;
        private string empStreet;
        private string empStreet2;

        private string empCity;
        private string empState;
        private string empContact;
        private string empContactRelation;

        private DateTime? empDateHired;
        private double empBillRate;
        private double empPayRate;
        private string empMemo;

        private double empOTPayRate;
        private double empOTBillRate;
        private string empDepartment;

        private DateTime? empDateReleased;
        private string empContactPhone;
        private double ePSalary;
        private string ePPayPeriod;
        private DateTime? ePDateLastRaise;

        private string empSalt;
        private string empHPhone;
        private string empHFax;
        private string empEmail;
        private string status;
        private string empCountry;
        private string mobileNumber;
        private string empZip;

        private DateTime? lastUpdated;

        /// <summary>
        /// These defaults come from initializers, not setters, so they are never marked dirty. A
        /// new object reports LoginID "", DefaultGroupID "ALL", OverheadFactor 1 and both
        /// auto-approve counts 0, and IsDirty returns false for all of them.
        /// </summary>
        private string loginID = string.Empty;

        private int autoApproveTime = 0;

        private int autoApproveExpense = 0;

        private string reminderFor = string.Empty;

        private string defaultGroupID = "ALL";

        private Guid? currencyID;

        private double overheadFactor = 1;


        private bool[] IsDirtyArray = null;
        private BQSDKException objExcp;

        //"Active","InActive","Terminated"
        public enum EmpStatus
        {
            /// <summary>
            /// Active Equals field <c>Active</c>
            /// </summary>
            /// 
            Active,
            /// <summary> 
            /// Inactive Equals field <c>Inactive</c>
            ///  </summary>
            Inactive,
            /// <summary>
            ///  Terminated Equals field <c>Terminated</c>
            ///   </summary>
            Terminated
        }


        /// <summary>
        /// Each member's position is its slot in IsDirtyArray, so this order is the storage layout
        /// of the dirty flags. New members belong at the end, and the array size in SetDirty must
        /// grow with them.
        /// </summary>
        internal enum IsDirtyenum
        {
            employeeID,
            empLName,
            empMI,
            empFName,
            empSSN,
            empTitle,
            empStreet,
            empStreet2,
            empCity,
            empState,
            empContact,
            empContactRelation,

            empDateHired,
            empBillRate,
            empPayRate,
            empMemo,
            empOTPayRate,
            empOTBillRate,
            empDepartment,

            empDateReleased,

            empContactPhone,
            ePSalary,
            ePPayPeriod,
            ePDateLastRaise,


            empSalt,
            empHPhone,
            empHFax,
            empEmail,
            status,
            empCountry,
            mobileNumber,
            empZip,
            overheadFactor,
            loginID,
            autoApproveTime,
            autoApproveExpense,
            reminderFor,
            defaultGroupID,
            currencyID
        }

        private void SetDirty(IsDirtyenum arrayIndex, bool Flag)
        {
            // The array is created on the first setter call, not in a constructor. An object whose
            // setters were never called has no flag storage at all.
            if (IsDirtyArray == null)
            {
                // The size 39 must equal the number of IsDirtyenum members, from employeeID at
                // index 0 to currencyID at 38. If a member is added without raising this number,
                // SetDirty for the new member throws IndexOutOfRangeException.
                IsDirtyArray = new bool[39];
            }
            IsDirtyArray[(int)arrayIndex] = Flag;
        }

        internal bool IsDirty(IsDirtyenum arrayIndex)
        {
            // A null array means no setter has run yet, so every field reads as not dirty.
            if (IsDirtyArray == null)
            {
                return false;
            }
            else
            {
                return IsDirtyArray[(int)arrayIndex];
            }
        }

        internal void IsDirtyReset()
        {
            // Clears the flags in place and keeps the array allocated. An object that never had a
            // setter called has nothing to clear and returns at once.
            if (IsDirtyArray == null) return;
            for (int i = 0; i <= IsDirtyArray.GetUpperBound(0); i++)
            {
                IsDirtyArray[i] = false;
            }
        }

        /// <summary>
        /// Employee ID
        /// </summary>
        public string EmployeeID
        {

            set
            {
                // The dirty flag is set before the length check, so a value that is rejected still
                // marks the field dirty while the old value stays. With validation on, a null
                // value throws from value.Length. With validation off, null is stored as given.
                // Every length-checked string property below follows this pattern.
                SetDirty(IsDirtyenum.employeeID, true);
                if (GlobalVars.IsValidationOn)
                {
                    if (value.Length > 65)
                    {
                        objExcp = new BQSDKException("EmployeeID can not exceed 65 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    else
                    {
                        employeeID = value;
                    }
                }
                else
                    employeeID = value;
            }
            get
            {
                return employeeID;
            }
        }

        /// <summary>
        /// Login ID of the Employee.
        /// </summary>
        public string LoginID
        {
            get
            {
                return loginID;
            }
            set
            {
                SetDirty(IsDirtyenum.loginID, true);
                if (GlobalVars.IsValidationOn)
                {
                    if (value.Length > 50)
                    {
                        objExcp = new BQSDKException("LoginID can not exceed 50 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    else
                    {
                        loginID = value;
                    }
                }
                else
                    loginID = value;
            }
        }
        /// <summary>
        /// Employee last name
        /// </summary>
        public string EmpLName
        {

            set
            {
                SetDirty(IsDirtyenum.empLName, true);
                if (GlobalVars.IsValidationOn)
                {
                    if (value.Length > 45)
                    {
                        objExcp = new BQSDKException("LastName can not exceed 45 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    else
                    {
                        empLName = value;
                    }
                }
                else
                    empLName = value;
            }
            get
            {
                return empLName;
            }
        }


        /// <summary>
        /// Employee middle Intial
        /// </summary>
        public string EmpMI
        {

            set
            {
                SetDirty(IsDirtyenum.empMI, true);
                if (GlobalVars.IsValidationOn)
                {
                    // The limit is one character: "J" passes, "J." throws code 1000 when
                    // validation is on, and an empty string passes.
                    if (value.Length > 1)
                    {
                        objExcp = new BQSDKException("Middle Intial can not exceed 1 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    else
                    {
                        empMI = value;
                    }
                }
                else
                    empMI = value;
            }
            get
            {
                return empMI;
            }
        }


        /// <summary>
        /// Employee first name
        /// </summary>
        public string EmpFName
        {
            set
            {
                SetDirty(IsDirtyenum.empFName, true);
                if (GlobalVars.IsValidationOn)
                {
                    if (value.Length > 45)
                    {
                        objExcp = new BQSDKException("FirstName can not exceed 45 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    else
                    {
                        empFName = value;
                    }
                }
                else
                    empFName = value;
            }
            get
            {
                return empFName;
            }
        }

        /// <summary>
        /// Employee Social Security No
        /// </summary>
        public string EmpSSN
        {

            set
            {
                SetDirty(IsDirtyenum.empSSN, true);
                if (GlobalVars.IsValidationOn)
                {
                    // The 9-character limit applies only when Version is exactly the string
                    // "9.00". The comparison is textual, so any other version string, including
                    // "9.0", accepts an SSN of any length.
                    if ((GlobalVars.Version.Equals("9.00") && value.Length > 9))
                    {
                        objExcp = new BQSDKException("Social Security No. can not exceed 9 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    else
                    {
                        empSSN = value;
                    }
                }
                else
                    empSSN = value;
            }
            get
            {
                return empSSN;
            }
        }


        /// <summary>
        /// Employee Title
        /// </summary>
        public string EmpTitle
        {

            set
            {
                SetDirty(IsDirtyenum.empTitle, true);
                if (GlobalVars.IsValidationOn)
                {
                    if (value.Length > 30)
                    {
                        objExcp = new BQSDKException("Title can not exceed 30 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    else
                    {
                        empTitle = value;
                    }
                }
                else
                    empTitle = value;
            }
            get
            {
                return empTitle;
            }
        }


        /// <summary>
        /// Employee location of address1.
        /// </summary>
        public string EmpStreet
        {

            set
            {
                SetDirty(IsDirtyenum.empStreet, true);
                if (GlobalVars.IsValidationOn)
                {
                    if (value.Length > 55)
                    {
                        objExcp = new BQSDKException("Street1 can not exceed 55 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    else
                    {
                        empStreet = value;
                    }
                }
                else
                    empStreet = value;
            }
            get
            {
                return empStreet;
            }
        }


        /// <summary>
        /// Employee location of address2.
        /// </summary>
        public string EmpStreet2
        {

            set
            {
                SetDirty(IsDirtyenum.empStreet2, true);
                if (GlobalVars.IsValidationOn)
                {
                    if (value.Length > 55)
                    {
                        objExcp = new BQSDKException("Street2 can not exceed 55 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    else
                    {
                        empStreet2 = value;
                    }
                }
                else
                    empStreet2 = value;
            }
            get
            {
                return empStreet2;
            }
        }


        /// <summary>
        /// Employee location of city.
        /// </summary>
        public string EmpCity
        {

            set
            {
                SetDirty(IsDirtyenum.empCity, true);
                if (GlobalVars.IsValidationOn)
                {
                    if (value.Length > 45)
                    {
                        objExcp = new BQSDKException("City can not exceed 45 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    else
                    {
                        empCity = value;
                    }
                }
                else
                    empCity = value;
            }
            get
            {
                return empCity;
            }
        }


        /// <summary>
        /// Employee location of state
        /// </summary>
        public string EmpState
        {

            set
            {
                SetDirty(IsDirtyenum.empState, true);
                if (GlobalVars.IsValidationOn)
                {
                    // Three characters at most: "CA" or "NSW" pass, "Calif" throws code 1000 when
                    // validation is on.
                    if (value.Length > 3)
                    {
                        objExcp = new BQSDKException("State can not exceed 3 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    else
                    {
                        empState = value;
                    }
                }
                else
                    empState = value;
            }
            get
            {
                return empState;
            }
        }


        /// <summary>
        /// Employee's contact name for emergency.
        /// </summary>
        public string EmpContact
        {

            set
            {
                SetDirty(IsDirtyenum.empContact, true);
                if (GlobalVars.IsValidationOn)
                {
                    if (value.Length > 50)
                    {
                        objExcp = new BQSDKException("Contact can not exceed 50 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    else
                    {
                        empContact = value;
                    }
                }
                else
                    empContact = value;
            }
            get
            {
                return empContact;
            }
        }


        /// <summary>
        /// Employee's contact relation for emergency.
        /// </summary>
        public string EmpContactRelation
        {

            set
            {
                SetDirty(IsDirtyenum.empContactRelation, true);
                if (GlobalVars.IsValidationOn)
                {
                    if (value.Length > 22)
                    {
                        objExcp = new BQSDKException("ContactRelation can not exceed 22 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    else
                    {
                        empContactRelation = value;
                    }
                }
                else
                    empContactRelation = value;
            }
            get
            {
                return empContactRelation;
            }
        }



        /// <summary>
        /// Employee's date Employee's was hired.
        /// </summary>
        public DateTime? EmpDateHired
        {

            set
            {
                SetDirty(IsDirtyenum.empDateHired, true);
                // Dates are stored without any check, and null is accepted to mean no date.
                // Setting null still marks the field dirty.
                empDateHired = value;
            }
            get
            {
                return empDateHired;
            }
        }


        /// <summary>
        /// Employee's billable rates.
        /// </summary>
        public double EmpBillRate
        {

            set
            {
                SetDirty(IsDirtyenum.empBillRate, true);
                // Rates are stored without any range check, so zero and negative values are
                // accepted, unlike OverheadFactor.
                empBillRate = value;
            }
            get
            {
                return empBillRate;
            }
        }


        /// <summary>
        /// Employee's pay rates.
        /// </summary>
        public double EmpPayRate
        {

            set
            {
                SetDirty(IsDirtyenum.empPayRate, true);
                empPayRate = value;
            }
            get
            {
                return empPayRate;
            }
        }


        /// <summary>
        /// Memo
        /// </summary>
        public string EmpMemo
        {

            set
            {
                SetDirty(IsDirtyenum.empMemo, true);
                empMemo = value;
            }
            get
            {
                return empMemo;
            }
        }


        /// <summary>
        /// Specifies the overtime pay rate of the employee
        /// </summary>
        public double EmpOTPayRate
        {

            set
            {
                SetDirty(IsDirtyenum.empOTPayRate, true);
                empOTPayRate = value;
            }
            get
            {
                return empOTPayRate;
            }
        }
        
        /// <summary>
        /// Specifies the overtime bill rate of the employee
        /// </summary>
        public double EmpOTBillRate
        {

            set
            {
                SetDirty(IsDirtyenum.empOTBillRate, true);
                empOTBillRate = value;
            }
            get
            {
                return empOTBillRate;
            }
        }


        /// <summary>
        /// Employee's department.
        /// </summary>
        public string EmpDepartment
        {

            set
            {
                SetDirty(IsDirtyenum.empDepartment, true);
                if (GlobalVars.IsValidationOn)
                {
                    if (value.Length > 50)
                    {
                        objExcp = new BQSDKException("Department can not exceed 50 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    else
                    {
                        empDepartment = value;
                    }
                }
                else
                    empDepartment = value;
            }
            get
            {
                return empDepartment;
            }
        }



        /// <summary>
        /// Date the employee has left the firm.
        /// </summary>
        public DateTime? EmpDateReleased
        {

            set
            {
                SetDirty(IsDirtyenum.empDateReleased, true);
                empDateReleased = value;
            }
            get
            {
                return empDateReleased;
            }
        }


        /// <summary>
        /// Phone number for contact
        /// </summary>
        public string EmpContactPhone
        {

            set
            {
                SetDirty(IsDirtyenum.empContactPhone, true);
                if (GlobalVars.IsValidationOn)
                {
                    if (value.Length > 25)
                    {
                        objExcp = new BQSDKException("ContactPhone can not exceed 25 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    else
                    {
                        empContactPhone = value;
                    }
                }
                else
                    empContactPhone = value;
            }
            get
            {
                return empContactPhone;
            }
        }


        /// <summary>
        /// EPSalary rate - added V7
        /// </summary>
        public double EPSalary	
        {

            set
            {
                SetDirty(IsDirtyenum.ePSalary, true);
                ePSalary = value;
            }
            get
            {
                return ePSalary;
            }
        }


        /// <summary>
        /// EPPayPeriod - added V7
        /// </summary>
        public string EPPayPeriod
        {

            set
            {
                SetDirty(IsDirtyenum.ePPayPeriod, true);
                if (GlobalVars.IsValidationOn)
                {
                    if (value.Length > 25)
                    {
                        objExcp = new BQSDKException("PayPeriod can not exceed 25 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    else
                    {
                        ePPayPeriod = value;
                    }
                }
                else
                    ePPayPeriod = value;
            }
            get
            {
                return ePPayPeriod;
            }
        }



        /// <summary>
        /// EPDateLastRaise - added V7
        /// </summary>
        public DateTime? EPDateLastRaise
        {

            set
            {
                SetDirty(IsDirtyenum.ePDateLastRaise, true);
                ePDateLastRaise = value;
            }
            get
            {
                return ePDateLastRaise;
            }
        }



        /// <summary>
        /// Employee Salutation
        /// </summary>
        public string EmpSalt
        {

            set
            {
                SetDirty(IsDirtyenum.empSalt, true);
                if (GlobalVars.IsValidationOn)
                {
                    // Four characters at most: "Mrs." passes, "Miss." with five characters throws
                    // code 1000 when validation is on.
                    if (value.Length > 4)
                    {
                        objExcp = new BQSDKException("Employee Salutation can not exceed 4 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    else
                    {
                        empSalt = value;
                    }
                }
                else
                    empSalt = value;
            }
            get
            {
                return empSalt;
            }
        }


        /// <summary>
        /// Employee Phone
        /// </summary>
        public string EmpHPhone
        {

            set
            {
                SetDirty(IsDirtyenum.empHPhone, true);
                if (GlobalVars.IsValidationOn)
                {
                    if (value.Length > 25)
                    {
                        objExcp = new BQSDKException("Employee Phone can not exceed 25 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    else
                    {
                        empHPhone = value;
                    }
                }
                else
                    empHPhone = value;
            }
            get
            {
                return empHPhone;
            }
        }


        /// <summary>
        /// Employee Fax
        /// </summary>
        public string EmpHFax
        {

            set
            {
                SetDirty(IsDirtyenum.empHFax, true);
                if (GlobalVars.IsValidationOn)
                {
                    if (value.Length > 25)
                    {
                        objExcp = new BQSDKException("Employee FAX can not exceed 25 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    else
                    {
                        empHFax = value;
                    }
                }
                else
                    empHFax = value;
            }
            get
            {
                return empHFax;
            }
        }


        /// <summary>
        /// Employee Email
        /// </summary>
        public string EmpEmail
        {

            set
            {
                SetDirty(IsDirtyenum.empEmail, true);
                if (GlobalVars.IsValidationOn)
                {
                    // The 255-character limit counts the whole address text. No format check is
                    // made here, so any text up to that length is accepted.
                    if (value.Length > 255)
                    {
                        objExcp = new BQSDKException("Email can not exceed 255 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    else
                    {
                        empEmail = value;
                    }
                }
                else
                    empEmail = value;
            }
            get
            {
                return empEmail;
            }
        }

        

        /// <summary>
        /// Gets or sets Status 
        /// </summary>
        public EmpStatus Status
        {

            set
            {
                SetDirty(IsDirtyenum.status, true);
                status = value.ToString();
            }
            get
            {
                // Status text that is unknown or null reads back as Active. Both a record whose
                // status column holds other text and a new object whose Status was never set
                // report Active. Lowercase "inactive" is also read as Inactive. The setter always
                // writes the enum name: "Active", "Inactive" or "Terminated".
                switch (status)
                {
                    case "Active":
                        return EmployeeDataTable.EmpStatus.Active;
                    case "Inactive":
                    case "inactive":
                        return EmployeeDataTable.EmpStatus.Inactive;
                    case "Terminated":
                        return EmployeeDataTable.EmpStatus.Terminated;
                    default:
                        return EmployeeDataTable.EmpStatus.Active;
                }
            }
        }


        /// <summary>
        /// Employee location of country.
        /// </summary>
        public string EmpCountry
        {

            set
            {
                SetDirty(IsDirtyenum.empCountry, true);
                if (GlobalVars.IsValidationOn)
                {
                    if (value.Length > 35)
                    {
                        objExcp = new BQSDKException("Country can not exceed 35 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    else
                    {
                        empCountry = value;
                    }
                }
                else
                    empCountry = value;
            }
            get
            {
                return empCountry;
            }
        }


        /// <summary>
        /// Employee mobile number.
        /// </summary>
        public string MobileNumber
        {

            set
            {
                SetDirty(IsDirtyenum.mobileNumber, true);
                if (GlobalVars.IsValidationOn)
                {
                    if (value.Length > 25)
                    {
                        objExcp = new BQSDKException("Mobile Number can not exceed 25 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    else
                    {
                        mobileNumber = value;
                    }
                }
                else
                    mobileNumber = value;
            }
            get
            {
                return mobileNumber;
            }
        }


        /// <summary>
        /// Employee zip code.
        /// </summary>
        public string EmpZip
        {

            set
            {
                SetDirty(IsDirtyenum.empZip, true);
                if (GlobalVars.IsValidationOn)
                {
                    // Ten characters at most, so a hyphenated "12345-6789" fits exactly, and any
                    // longer text throws code 1000 when validation is on.
                    if (value.Length > 10)
                    {
                        objExcp = new BQSDKException("Zip can not exceed 10 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    else
                    {
                        empZip = value;
                    }
                }
                else
                    empZip = value;
            }
            get
            {
                return empZip;
            }
        }


        /// <summary>
        /// Timestamp when the employee record is Updated
        /// </summary>
        public DateTime? LastUpdated
        {

            set
            {
                // LastUpdated is the only property that never marks a dirty flag and has no
                // IsDirtyenum member. UpdateVendor receives this timestamp as a separate
                // parameter, e.g. (System.DateTime)vendor.LastUpdated.
                lastUpdated = value;
            }
            get
            {
                return lastUpdated;
            }
        }


        /// <summary>
        /// Overhead factor 
        /// </summary>
        public double OverheadFactor
        {
            set
            {
                // Unlike the string limits, this check runs whether or not
                // GlobalVars.IsValidationOn is set. So 0 or -1.5 always throws code 1000, while
                // 0.5 or 2 is stored. As in the other setters, the dirty flag is set first, so a
                // rejected value leaves the field marked dirty with its previous value kept.
                SetDirty(IsDirtyenum.overheadFactor, true);
                if (value <= 0)
                {
                    objExcp = new BQSDKException("Zero or negative OverheadFactor not allowed");
                    objExcp.Code = 1000;
                    throw objExcp;
                }
                else
                {
                    overheadFactor = value;
                }
            }
            get
            {
                return overheadFactor;
            }
        }
        /// <summary>
        /// Number of hours after which the timeratecard will be auto approved..
        /// </summary>
        public int AutoApproveTime
        {

            set
            {
                SetDirty(IsDirtyenum.autoApproveTime, true);
                // No range check: zero, the default, and negative counts are both stored as given.
                autoApproveTime = value;
            }
            get
            {
                return autoApproveTime;
            }
        }


        /// <summary>
        /// Number of hours after which the expense will be auto approved..
        /// </summary>
        public int AutoApproveExpense
        {

            set
            {
                SetDirty(IsDirtyenum.autoApproveExpense, true);
                autoApproveExpense = value;
            }
            get
            {
                return autoApproveExpense;
            }
        }


        /// <summary>
        /// A list of Employeeids (seperated by ';') for whom employee wants to get the timeratecard reminders.
        /// </summary>
        public string ReminderFor
        {

            set
            {
                SetDirty(IsDirtyenum.reminderFor, true);
                if (GlobalVars.IsValidationOn)
                {
                    if (value.Length > 65)
                    {
                        objExcp = new BQSDKException("ReminderFor can not exceed 65 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    else
                    {
                        reminderFor = value;
                    }
                }
                else
                    reminderFor = value;
            }
            get
            {
                return reminderFor;
            }
        }


        /// <summary>
        /// DefaultgroupID which will be selected by default to view thier time enteries / expense enteries ,in time register .
        /// </summary>
        public string DefaultGroupID
        {

            set
            {
                SetDirty(IsDirtyenum.defaultGroupID, true);
                if (GlobalVars.IsValidationOn)
                {
                    // The default "ALL" is within the 15-character limit. It is set by the
                    // initializer, so this check never sees it.
                    if (value.Length > 15)
                    {
                        objExcp = new BQSDKException("DefaultGroupID can not exceed 15 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    else
                    {
                        defaultGroupID = value;
                    }
                }
                else
                    defaultGroupID = value;
            }
            get
            {
                return defaultGroupID;
            }
        }

        /// <summary>
        /// CurrencyID
        /// </summary>
        public Guid? CurrencyID
        {

            set
            {
                // Null is accepted and still marks the field dirty, so a caller can clear the
                // currency explicitly.
                SetDirty(IsDirtyenum.currencyID, true);
                currencyID = value;
            }
            get
            {
                return currencyID;
            }
        }
	}//End of Class EmployeeDataTable
}//End of namespace BillQuickSDK2012
