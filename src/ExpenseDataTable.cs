/*
 * Holds one expense item's fields as a COM-visible data object and records which fields have been
 * assigned. Each tracked setter marks its own slot in a bool array indexed by IsDirtyenum, and the
 * rest of the SDK can read or clear those marks through IsDirty and IsDirtyReset. When
 * GlobalVars.IsValidationOn is set, the string setters enforce maximum lengths and throw
 * BQSDKException with Code 1000 on overflow.
 */
using System;
using System.Runtime.InteropServices;

namespace BillQuickSDK2012
{
#region ExpenseDataTable

	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class ExpenseDataTable
	{

		#region Enum
		/// <summary>
		/// Each member's value is its slot in IsDirtyArray, 0 through 15 in declaration order.
		/// Adding a member also means raising the array size in SetDirty, or setting the new field
		/// would index past the end.
		/// </summary>
		internal enum IsDirtyenum
		{
			expID=0,
			expCode,
			expSub,
			expDescription,
			expCost,
			expMarkup,
			expBillable,
			tax1_Rate,
			tax2_Rate,
			tax3_Rate,
			reimbursable,
			exp_Memo,
			isInActive,
			isProduct,
            purchaseTaxRate,
            defaultGroupID,
		}
		#endregion
		/// <summary>
		/// The array is created on the first write, so before any tracked setter runs the object
		/// reports every field as clean.
		/// </summary>
		private void SetDirty(IsDirtyenum arrayIndex, bool Flag)
		{
			if(IsDirtyArray==null)
			{
				// Sixteen slots, one for each IsDirtyenum member from expID (0) to defaultGroupID
				// (15).
				IsDirtyArray = new bool[16];
			}
			IsDirtyArray[(int)arrayIndex] = Flag;
		}
		
		/// <summary>
		/// Returns false while the array is still null, that is, until some tracked setter has run.
		/// </summary>
		internal bool IsDirty(IsDirtyenum arrayIndex)
		{
			if(IsDirtyArray == null)
			{
				return false;
			}
			else
			{
				return IsDirtyArray[(int)arrayIndex];
			}
		}
		
		/// <summary>
		/// Clears the flags in place and keeps the same array.
		/// </summary>
		internal void IsDirtyReset()
		{
			for (int dirtyIndex = 0; dirtyIndex <= IsDirtyArray.Length-1; dirtyIndex++) 
			{
				IsDirtyArray[dirtyIndex] = false;
			}
		}
		/// <summary>
		/// Null until the first SetDirty call.
		/// </summary>
		bool[] IsDirtyArray;

		#region Private Variables
		private string expID;
		/// <summary>
		/// Holds the exception a setter builds so Code can be set before it is thrown.
		/// </summary>
		private BQSDKException objExcp;
		private string expCode;
		private string expSub;
		private string expDescription;
		private double expCost;
		private double expMarkup;
		private int expBillable;
		private double tax1_Rate;
		private double tax2_Rate;
		private double tax3_Rate;
		private int reimbursable;
		private string exp_Memo;
		private int isInActive;
		private int isProduct;		
		private DateTime? lastUpdated;
        /// <summary>
        /// These initial values are field initializers, not setter calls, so a new object does not
        /// count them as dirty.
        /// </summary>
        private double purchaseTaxRate = 0;
        private string defaultGroupID = "ALL";
		#endregion
		#region Public Properties
		
		public string ExpID
		{
			get
			{
				return expID;
			}
			set
			{
				// The flag is set before the length check, so a rejected value still leaves ExpID
				// marked dirty while the old value is kept.
				SetDirty(IsDirtyenum.expID,true);

				// With validation off, a value of any length is stored.
				if(GlobalVars.IsValidationOn)
				{
					// The limit is inclusive: 31 characters are accepted and 32 throw with Code
					// 1000.
					if(value.Length > 31)
					{
						objExcp = new BQSDKException("ExpID can not exceed 31 characters");
						objExcp.Code = 1000;
						throw objExcp;
					}
					expID = value;
				}
				else
					expID = value;
			}
		}
		public string ExpCode
		{
			get
			{
				return expCode;
			}
			set
			{
				SetDirty(IsDirtyenum.expCode,true);

				if(GlobalVars.IsValidationOn)
				{
					// For example, a 15-character code is stored and a 16-character one throws.
					if(value.Length > 15)
					{
						objExcp = new BQSDKException("ExpCode can not exceed 15 characters");
						objExcp.Code = 1000;
						throw objExcp;
					}
					expCode = value;
				}
				else
					expCode = value;
			}
		}
		public string ExpSub
		{
			get
			{
				return expSub;
			}
			set
			{
				SetDirty(IsDirtyenum.expSub,true);

				if(GlobalVars.IsValidationOn)
				{
					if(value.Length > 15)
					{
						objExcp = new BQSDKException("ExpSub can not exceed 15 characters");
						objExcp.Code = 1000;
						throw objExcp;
					}
					expSub = value;
				}
				else
					expSub = value;
			}
		}
		public string ExpDescription
		{
			get
			{
				return expDescription;
			}
			set
			{
				SetDirty(IsDirtyenum.expDescription,true);

				if(GlobalVars.IsValidationOn)
				{
					// Descriptions of up to 100 characters are accepted.
					if(value.Length > 100)
					{
						objExcp = new BQSDKException("ExpDescription can not exceed 100 characters");
						objExcp.Code = 1000;
						throw objExcp;
					}
					expDescription = value;
				}
				else
					expDescription = value;
			}
		}
		public double ExpCost
		{
			get
			{
				return expCost;
			}
			set
			{
				// The numeric and memo setters only mark the flag and store the value, with no
				// range or length check.
				SetDirty(IsDirtyenum.expCost,true);
				expCost = value;
			}
		}
		public double ExpMarkup
		{
			get
			{
				return expMarkup;
			}
			set
			{
				SetDirty(IsDirtyenum.expMarkup,true);
				expMarkup = value;
			}
		}
		public int ExpBillable
		{
			get
			{
				return expBillable;
			}
			set
			{
				SetDirty(IsDirtyenum.expBillable,true);
				expBillable = value;
			}
		}
		public double Tax1_Rate
		{
			get
			{
				return tax1_Rate;
			}
			set
			{
				SetDirty(IsDirtyenum.tax1_Rate,true);
				tax1_Rate = value;
			}
		}
		public double Tax2_Rate
		{
			get
			{
				return tax2_Rate;
			}
			set
			{
				SetDirty(IsDirtyenum.tax2_Rate,true);
				tax2_Rate = value;
			}
		}
		public double Tax3_Rate
		{
			get
			{
				return tax3_Rate;
			}
			set
			{
				SetDirty(IsDirtyenum.tax3_Rate,true);
				tax3_Rate = value;
			}
		}
		public int Reimbursable
		{
			get
			{
				return reimbursable;
			}
			set
			{
				SetDirty(IsDirtyenum.reimbursable,true);
				reimbursable = value;
			}
		}
		public string Exp_Memo
		{
			get
			{
				return exp_Memo;
			}
			set
			{
				SetDirty(IsDirtyenum.exp_Memo,true);
				exp_Memo = value;
			}
		}
		public int IsInActive
		{
			get
			{
				return isInActive;
			}
			set
			{
				SetDirty(IsDirtyenum.isInActive,true);
				isInActive = value;
			}
		}
		public int IsProduct
		{
			get
			{
				return isProduct;
			}
			set
			{
				SetDirty(IsDirtyenum.isProduct,true);
				isProduct = value;
			}
		}		
		
		/// <summary>
		/// LastUpdated has no dirty slot, so assigning it never shows up in IsDirty.
		/// </summary>
		public DateTime? LastUpdated
		{
			get
			{
				return lastUpdated;
			}
            set
            {
                lastUpdated = value;
            }
		}
        public double PurchaseTaxRate
        {
            get
            {
                return purchaseTaxRate;
            }
            set
            {
                SetDirty(IsDirtyenum.purchaseTaxRate, true);
                purchaseTaxRate = value;
            }
        }
        public string DefaultGroupID
        {
            get
            {
                return defaultGroupID;
            }
            set
            {
                SetDirty(IsDirtyenum.defaultGroupID, true);
                // Like the other string setters, this marks the field dirty before validating, and
                // it uses the same 15-character inclusive limit.
                if (GlobalVars.IsValidationOn)
                {
                    if (value.Length > 15)
                    {
                        objExcp = new BQSDKException("Client DefaultGroupID can not exceed 15 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    defaultGroupID = value;
                }
                else
                    defaultGroupID = value;
            }
        }
		#endregion

	}					
#endregion

}
