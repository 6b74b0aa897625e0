#region Using Directive

using System;
using System.Runtime.InteropServices;

#endregion


namespace BillQuickSDK2012
{
	/// <summary>
	///This is one of the table classes of the SDK. This class corresponds to the PaymentTable in BillQuick
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class PaymentDataTable
	{
		#region enums 
		/// <summary>
		/// The Enumeration on payment types in BillQuick
		/// </summary>
		public enum PaymentType
		{
			Cash = 2,
			Check = 1,
			Credit = 3,
			CreditCard =7,
			Debit = 6,
			EFT = 8,
			MoneyOrder = 9,
			WriteOff =4,
			Other =5,
			UseRetainer = 10
		}

		/// <summary>
		///  Enumeration for Dirty Array Columns
		/// </summary>
		internal enum IsDirtyenum
		{
			payID=0,
			payDate=1,
			payAmt=2,
			transactionPayAmtApplied=3,
			payRetainer=4,
			payMethod=5,
			payRef=6,
			payNotes=7,
			payMemo=8,
			transactionInvNum=9,
			invRetainerAmtApplied=10,
			projectID=11,
			transactionPayLateFeeRecd=12,
			invoiceDate=13,
			clientID=14			
		}


		#endregion

		#region Variables

		/// <summary>
		/// Array to maintain DIRTY flag of any column in the Datatable
		/// </summary>
		private bool[] IsDirtyArray;

		private DateTime? payDate = null;
		private Guid payID;
		private double payAmt=0.00;
		private double transactionPayAmtApplied=0.00;
		private int payRetainer=0;
		/// <summary>
		/// Until set, payMethod is 0, which matches no PaymentType member.
		/// </summary>
		private PaymentType payMethod;
		private string payRef;
		private string payMemo;
		private string payNotes;
		private string transactionInvNum;
		private double invRetainerAmtApplied=0.00;
		private string projectID;
		private double transactionPayLateFeeRecd=0.0;
		private DateTime? invoiceDate= null;
		private string clientID;
		private DateTime? lastUpdated;
		#endregion

		#region Private Member Functions
		/// <summary>
		/// Sets the DIRTY FLAG of any column in the Datatable
		/// </summary>
		/// <param name="arrayIndex">The Column Index of the Datatable</param>
		/// <param name="Flag">True or False</param>
		private void SetDirty(IsDirtyenum arrayIndex,bool Flag)
		{
			if (IsDirtyArray==null)
			{
				// 15 matches the member count of IsDirtyenum.
				IsDirtyArray=new bool[15];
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
			// A null array means no setter has run, so every column is clean.
			if(IsDirtyArray==null)
				return false;
			else
				return IsDirtyArray[(int)arrayIndex];
		}

		/// <summary>
		/// Sets all the columns to not be DIRTY
		/// </summary>
		internal void IsDirtyReset()
		{
			// Requires that at least one setter has run, because the array is only created by
			// SetDirty.
			for(int i= 0; i<IsDirtyArray.Length; i++)
			{
				IsDirtyArray[i]=false;
			}
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets and Sets the Payment ID
		/// </summary>
		public Guid PayID
		{
			get
			{
				return payID;
			}
			set
			{
				SetDirty(IsDirtyenum.payID,true);
				payID=value;
			}
		}

		/// <summary>
		/// Gets and Sets the Payment Date
		/// </summary>
		public DateTime? PayDate
		{
			get
			{
				return payDate;
			}
			set
			{				
				SetDirty(IsDirtyenum.payDate,true);
				payDate=value;
			}
		}

		/// <summary>
		/// Gets and Sets the Amount Paid against an Invoice today. This is the amount that goes to the client's account book
		/// </summary>
		public double TransactionPayAmtApplied
		{
			get
			{
				return transactionPayAmtApplied;
			}
			set
			{
				SetDirty(IsDirtyenum.transactionPayAmtApplied,true);
				transactionPayAmtApplied=value;
			}
		}

		/// <summary>
		/// Gets and Sets the Total Amount Paid today
		/// </summary>
		public double PayAmt
		{
			get
			{
				return payAmt;
			}
			set
			{
				SetDirty(IsDirtyenum.payAmt,true);
				payAmt=value;
			}
		}

		/// <summary>
		/// Gets or Sets the Retainer Used/Paid. If retainer is used for the service/expense, then it will be a negative value. If retainer is paid then it will be a positive value
		/// </summary>
		public int PayRetainer
		{
			get
			{
				return payRetainer;
			}
			set
			{
				SetDirty(IsDirtyenum.payRetainer,true);
				payRetainer=value;
			}
		}
		
		/// <summary>
		/// Gets or Sets the Payment type. The available values are Chaque, Cash, CreditCard etc
		/// </summary>
		public PaymentType PayMethod
		{
			get
			{
				return payMethod;
			}
			set
			{
				SetDirty(IsDirtyenum.payMethod,true);
				payMethod=value;
			}
		}

		/// <summary>
		/// Gets or Sets the Payment Reference. This should not exceed 60 characters
		/// </summary>
		public string PayRef
		{
			get
			{
				return payRef;
			}
			set
			{
				SetDirty(IsDirtyenum.payRef,true);
				payRef=value;
			}
		}

		/// <summary>
		/// Gets or Sets the Notes entered for the payment. This should not exceed 255 characters
		/// </summary>
		public string PayNotes
		{
			get
			{
				return payNotes;
			}
			set
			{
				SetDirty(IsDirtyenum.payNotes,true);
				payNotes=value;
			}
		}

		/// <summary>
		/// Gets or Sets Memo for the payment
		/// </summary>
		public string PayMemo
		{
			get
			{
				return payMemo;
			}
			set
			{
				SetDirty(IsDirtyenum.payMemo,true);
				payMemo=value;
			}
		}

		/// <summary>
		/// Gets or Sets the Invocie Number. This field is a foreign key on the Invoice table.This is the TransactionInvoiceNum from the Invoice Table
		/// </summary>
		public string InvoiceNum
		{
			get
			{
				// Null and empty values are returned exactly as stored.
				if (transactionInvNum == "" || transactionInvNum == null)
				{
					return transactionInvNum;
				}
				else
					return transactionInvNum;
			}
			set
			{
				// The flag is set before the length check, so a rejected value still marks the
				// column dirty.
				SetDirty(IsDirtyenum.transactionInvNum,true);
				if(GlobalVars.IsValidationOn)
				{
					// Null is accepted. With validation on, more than 95 characters throws code
					// 1000 and keeps the old value.
					if(value != null && value.Length>95)
					{
						BQSDKException objExcp=new BQSDKException("InvoiceNum can not exceed 95 characters");
						objExcp.Code = 1000;
						throw objExcp;
					}
					else
						transactionInvNum=value;
				}
				else
					transactionInvNum=value;
			}
		}

		/// <summary>
		/// Gets or Sets the amount of Retainer Applied. If the amount is negative then it is paid and if it is positive then it is used.
		/// </summary>
		public double InvRetainerAmtApplied
		{
			get
			{
				return invRetainerAmtApplied;
			}
			set
			{
				SetDirty(IsDirtyenum.invRetainerAmtApplied,true);
				invRetainerAmtApplied=value;
			}
		}

		/// <summary>
		/// Gets or Sets the Project ID associated with the Payment
		/// </summary>
		public string ProjectID
		{
			get
			{
				return projectID;
			}
			set
			{
				SetDirty(IsDirtyenum.projectID,true);
				projectID=value;
			}
		}

		/// <summary>
		/// Gets or Sets the amount of Late Fee Received/Applied for a payment
		/// </summary>
		public double TransactionPayLateFeeRecd
		{
			get
			{
				return transactionPayLateFeeRecd;
			}
			set
			{
				SetDirty(IsDirtyenum.transactionPayLateFeeRecd,true);
				transactionPayLateFeeRecd=value;
			}
		}

		/// <summary>
		/// Gets or Sets the Invoice date associated with the payment.
		/// </summary>
		public DateTime? InvoiceDate
		{
			get
			{
				return invoiceDate;
			}
			set
			{
				SetDirty(IsDirtyenum.invoiceDate,true);
				invoiceDate=value;
			}
		}

		/// <summary>
		/// Gets or Sets the Client ID associated with the Payment. This field is a foreign key on the Client table. It is also the ClientID from the Client table.
		/// </summary>
		public string ClientID
		{
			get
			{
				return clientID;
			}
			set
			{
				SetDirty(IsDirtyenum.clientID,true);
				clientID=value;
			}
		}
		/// <summary>
		/// LastUpdated has no IsDirtyenum slot, so changing it never marks the row dirty.
		/// </summary>
		public DateTime? LastUpdated
		{
			get
			{
				return lastUpdated;
			}
			set
			{
				lastUpdated =value;
			}
		}
		#endregion
	}
}
