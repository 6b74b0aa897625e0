#region Using Directives

using System;
using System.Runtime.InteropServices;

#endregion
namespace BillQuickSDK2012
{
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class CurrencyMultiplierDataTable
	{
		#region enums
			/// <summary>
			/// Each value is an index into IsDirtyArray, so it must stay below the 16 slots that
			/// SetDirty allocates.
			/// </summary>
			internal enum IsDirtyenum
			{
				currencyID=0,
				country=1,
				currentMultiplier=2,
				currencySymbol=3,
				decimalChar=4,
				separatorChar=5,
				lastUpdated=6,
				countryCode=7				
			}
		#endregion
		#region Variables
			private Guid currencyID;
			private string country;
			private int currentMultiplier;
			private string currencySymbol;
			private string decimalChar;
			private string separatorChar;
			private DateTime? lastUpdated;
			private string countryCode;
			private BQSDKException objExcp;
		#endregion
		/// <summary>
		/// Array to maintain DIRTY flag of any column in the Datatable
		/// </summary>
			private bool[] IsDirtyArray;
		#region Private Member Functions
		/// <summary>
		/// Sets the DIRTY FLAG of any column in the Datatable
		/// </summary>
		/// <param name="arrayIndex">The Column Index of the Datatable</param>
		/// <param name="Flag">True or False</param>
			private void SetDirty(IsDirtyenum arrayIndex,Boolean Flag)
			{
				if (IsDirtyArray==null)
				{
					// The array is created on the first setter call. Until then every column
					// reports clean. Only indices 0 to 7 are used.
					IsDirtyArray=new bool[16];
				}
				IsDirtyArray[(int)arrayIndex]=Flag;	

			}
		#endregion
		#region Methods
		
		/// <summary>
		/// Gets the DIRTY Array to indicate that a field has been modified and call the appropriate method
		/// </summary>
		/// <param name="arrayIndex">The Column Index of the Datatable</param>
		/// <returns></returns>
			internal bool IsDirty(IsDirtyenum arrayIndex)
			{
				// A null array means no setter has run yet, so every column is clean.
				if(IsDirtyArray==null)
					return false;
				else
					return IsDirtyArray[(int)arrayIndex];
			}
			internal void IsDirtyReset()
			{
				// Nothing to clear when no setter has run.
				if(IsDirtyArray==null) return;
				for(int i=0;i<IsDirtyArray.Length;i++)
				{
					IsDirtyArray[i]=false;
				}
			}
		#endregion
		#region Public Properties
		/// <summary>
		/// Gets or Sets Currency ID
		/// </summary>
			public Guid CurrencyID
			{
				get
				{
					return currencyID;					
				}
				set
				{
					SetDirty(IsDirtyenum.currencyID,true) ;
					currencyID=value;
				}
			}
		/// <summary>
		/// Gets or Sets country
		/// </summary>
			public string Country
			{
				get
				{
					return country;					
				}
				set
				{
					SetDirty(IsDirtyenum.country,true) ;
					// The dirty flag is set before validation, so a rejected value leaves the flag
					// set and keeps the old value. With validation on, value must not be null
					// because its Length is read.
					if(GlobalVars.IsValidationOn)
					{
						// Length errors in this class use code 1000. 64 characters are accepted
						// and 65 throw.
						if(value.Length>64)
						{
							objExcp = new BQSDKException("Country can not exceed 64 characters");
							objExcp.Code = 1000;
							throw objExcp;
						}
						else
							country=value;
					}
					else
						country=value;					
				}
			}
		/// <summary>
		/// Gets or Sets current multiplier
		/// </summary>
			public int CurrentMultiplier
			{
				get
				{
					return currentMultiplier;					
				}
				set
				{
					SetDirty(IsDirtyenum.currentMultiplier,true) ;
					currentMultiplier=value;
				}
			}
		/// <summary>
		/// Gets or Sets currency symbol
		/// </summary>
			public string CurrencySymbol
			{
				get
				{
					return currencySymbol;					
				}
				set
				{
					SetDirty(IsDirtyenum.currencySymbol,true) ;
					if(GlobalVars.IsValidationOn)
					{
						if(value.Length>10)
						{
							objExcp = new BQSDKException("CurrencySymbol can not exceed 10 characters");
							objExcp.Code = 1000;
							throw objExcp;
						}
						else
							currencySymbol=value;
					}
					else
						currencySymbol=value;					
				}
			}
		/// <summary>
		/// Gets or Sets decimal char
		/// </summary>
			public string DecimalChar
			{
				get
				{
					return decimalChar;					
				}
				set
				{
					SetDirty(IsDirtyenum.decimalChar,true) ;
					if(GlobalVars.IsValidationOn)
					{
						// An empty string passes. At most one character is stored while validation
						// is on.
						if(value.Length>1)
						{
							objExcp = new BQSDKException("DecimalChar can not exceed 1 character");
							objExcp.Code = 1000;
							throw objExcp;
						}
						else
							decimalChar=value;
					}
					else
						decimalChar=value;					
				}
			}
		/// <summary>
		/// Gets or Sets separator char
		/// </summary>
			public string SeparatorChar
			{
				get
				{
					return separatorChar;					
				}
				set
				{
					SetDirty(IsDirtyenum.separatorChar,true) ;
					if(GlobalVars.IsValidationOn)
					{
						if(value.Length>1)
						{
							objExcp = new BQSDKException ("SeparatorChar can not exceed 1 character");
							objExcp.Code = 1000;
							throw objExcp;
						}
						else
							separatorChar=value;
					}
					else
						separatorChar=value;					
				}
			}
		/// <summary>
		/// Gets or Sets country code
		/// </summary>
			public string CountryCode
			{
				get
				{
					return countryCode;					
				}
				set
				{
					SetDirty(IsDirtyenum.countryCode,true);
					if(GlobalVars.IsValidationOn)
					{
						if(value.Length>5)
						{
							objExcp = new BQSDKException("CountryCode can not exceed 5 characters");
							objExcp.Code = 1000;
							throw objExcp;
						}
						else
							countryCode=value;
					}
					else
						countryCode=value;					
				}
			}
		/// <summary>
		/// Gets or Sets last updated
		/// </summary>
			public DateTime? LastUpdated
			{
				get
				{
					return this.lastUpdated;
				}
				// LastUpdated has a slot in IsDirtyenum, but this setter never marks it, so
				// changing it alone leaves the row clean.
				set
				{						
					this.lastUpdated = value;
				}
			}
		#endregion
	}
}
