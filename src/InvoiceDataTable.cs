using System;
using Microsoft.Win32;
using System.Xml.Schema;
using System.Runtime.InteropServices;

namespace BillQuickSDK2012
{
    /// <summary>
    /// Hold the Details of the Invoice Table (TransactionTable)
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class InvoiceDataTable
    {
        /// <summary>
        /// Declarations
        /// </summary>
        private BQSDKException objExcp;
        /// <summary>
        /// Each member's value is the index of its flag in IsDirtyArray. The values run from 0 to
        /// 22 with no gaps, which is why SetDirty allocates exactly 23 slots, so adding a member
        /// means raising that size too.
        /// </summary>
        internal enum IsDirtyenum
        {
            transactionID = 0,
            clientID = 1,
            projectID = 2,
	        transactionInvNum =3,
	        transactionInvSendBillFlag  = 4,
	        transactionDate = 5,
	        invoiceDate = 6,
	        transactionInvDateFrom = 7,
	        transactionInvDateTo = 8,
	        transactionManInvPaidToday = 9,
	        transactionInvBillAmt=10,
	        serviceTaxAmt =11,
	        expTaxAmt=12,
	        serviceAmt=13,
	        expAmt =14,
	        mainServiceTaxAmt=15,
	        mainExpenseTaxAmt = 16,
	        transactionManInv=17,
	        transactionJointInv=18,
            referenceNum = 19,
            rfNumber = 20,
            lastPrintedOn = 21,
            lastEmailedOn = 22,
        };
        /// <summary>
        /// Stays null until the first setter that marks a field runs, and IsDirty treats a null
        /// array as every field being clean.
        /// </summary>
        private bool[] IsDirtyArray;
        private Guid transactionID;
        private string clientID;
        private string projectID;
        private string transactionInvNum;
        private string transactionInvSendBillFlag;
        /// <summary>
        /// The nullable dates hold null until a value is assigned.
        /// </summary>
        private DateTime? transactionDate;
        private DateTime? invoiceDate;
        private DateTime? transactionInvDateFrom;
        private DateTime? transactionInvDateTo;
        /// <summary>
        /// Amounts are plain doubles, and this class applies no rounding, sign or range check to
        /// them.
        /// </summary>
        private double transactionManInvPaidToday;
        private double transactionInvBillAmt;
        private double serviceTaxAmt;
        private double expTaxAmt;
        private double serviceAmt;
        private double expAmt;
        private double mainServiceTaxAmt;
        private double mainExpenseTaxAmt;
        private int transactionManInv;
        private int transactionJointInv;
        private DateTime? lastUpdated;
        private DateTime? lastPrintedOn;
        private DateTime? lastEmailedOn;

        /// <summary>
        /// Creates the 23-slot array on first use and then writes Flag at the enum's integer index,
        /// so only values in the range 0 to 22 are valid.
        /// </summary>
        private void SetDirty(IsDirtyenum arrayIndex, bool Flag)
        {
            if (IsDirtyArray == null)
            {
                IsDirtyArray = new bool[23];
            }
            IsDirtyArray[(int)arrayIndex] = Flag;
        }

        /// <summary>
        /// Hold the Status of each of the fields.
        /// </summary>
        /// <param name="arrayIndex">Used to pass the value for the enuming element</param>
        /// <returns>Returns whether the field is dirty or not.</returns>
        internal bool IsDirty(IsDirtyenum arrayIndex)
        {
            // A null array means no setter has marked anything yet, so every field reads as clean.
            if (IsDirtyArray == null)
            {
                return (false);
            }
            else
            {
                return (IsDirtyArray[(int)arrayIndex]);
            }
        }

        /// <summary>
        /// Clears every flag in place and keeps the array allocated. It reads IsDirtyArray.Length
        /// directly, so the array must already exist, which means at least one marking setter has
        /// run.
        /// </summary>
        internal void IsDirtyReset()
        {
            for (int intCounter = 0; intCounter <= IsDirtyArray.Length - 1; intCounter = intCounter + 1)
            {
                IsDirtyArray[intCounter] = false;
            }
        }

        public Guid TransactionID
        {
            get { return transactionID; }
            // The field is marked before the value is stored, so assigning the same value again
            // still counts as a change.
            set { SetDirty(IsDirtyenum.transactionID, true); transactionID = value; }
        }
        public string TransactionInvSendBillFlag
        {
            get { return transactionInvSendBillFlag; }
            set { SetDirty(IsDirtyenum.transactionInvSendBillFlag, true); transactionInvSendBillFlag = value; }
        }
        public string TransactionInvNum
        {
            get { return transactionInvNum; }
            set
            {
                // The flag is set before the length check, so a rejected value leaves the field
                // marked dirty while the previous value is kept.
                SetDirty(IsDirtyenum.transactionInvNum, true);
                // Validation is a global switch shared by every instance. Payment.GetPaymentBySQL
                // turns it off while filling records, so during a load no limit here applies.
                if (GlobalVars.IsValidationOn)
                {
                    // A 96-character number throws, and exactly 95 characters is accepted.
                    if (value.Length > 95)
                    {
                        // The exception is stored in the shared objExcp field and then thrown.
                        objExcp = new BQSDKException("TransactionInvNum can not exceed 95 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    else { transactionInvNum = value; };
                }
                else transactionInvNum = value;
            }
        }
        public string ProjectID
        {
            get { return projectID; }
            set
            {
                SetDirty(IsDirtyenum.projectID, true);
                if (GlobalVars.IsValidationOn)
                {
                    // ProjectID and ClientID share a 65-character limit: 65 characters is accepted
                    // and 66 throws.
                    if (value.Length > 65)
                    {
                        objExcp = new BQSDKException("ProjectID can not exceed 65 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    else { projectID = value; };
                }
                else projectID = value;
            }
        }
        public string ClientID
        {
            get { return clientID; }
            set
            {
                SetDirty(IsDirtyenum.clientID, true);
                if (GlobalVars.IsValidationOn)
                {
                    if (value.Length > 65)
                    {
                        objExcp = new BQSDKException("ClientID can not exceed 65 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    else { clientID = value; };
                }
                else clientID = value;
            }
        }
        /// <summary>
        /// Dates are stored as given, with no check that TransactionInvDateFrom falls before
        /// TransactionInvDateTo.
        /// </summary>
        public DateTime? TransactionInvDateTo
        {
            get { return transactionInvDateTo; }
            set { SetDirty(IsDirtyenum.transactionInvDateTo, true); transactionInvDateTo = value; }
        }
        public DateTime? TransactionInvDateFrom
        {
            get { return transactionInvDateFrom; }
            set { SetDirty(IsDirtyenum.transactionInvDateFrom, true); transactionInvDateFrom = value; }
        }
        public DateTime? TransactionDate
        {
            get { return transactionDate; }
            set { SetDirty(IsDirtyenum.transactionDate, true); transactionDate = value; }
        }
        public DateTime? InvoiceDate
        {
            get { return invoiceDate; }
            set { SetDirty(IsDirtyenum.invoiceDate, true); invoiceDate = value; }
        }
        public double TransactionManInvPaidToday
        {
            get { return transactionManInvPaidToday; }
            set { SetDirty(IsDirtyenum.transactionManInvPaidToday, true); transactionManInvPaidToday = value; }
        }
        public double TransactionInvBillAmt
        {
            get { return transactionInvBillAmt; }
            set { SetDirty(IsDirtyenum.transactionInvBillAmt, true); transactionInvBillAmt = value; }
        }
        public double ServiceTaxAmt
        {
            get { return serviceTaxAmt; }
            set { SetDirty(IsDirtyenum.serviceTaxAmt, true); serviceTaxAmt = value; }
        }       
        public double ServiceAmt
        {
            get { return serviceAmt; }
            set { SetDirty(IsDirtyenum.serviceAmt, true); serviceAmt = value; }
        }
        public double MainServiceTaxAmt
        {
            get { return mainServiceTaxAmt; }
            set { SetDirty(IsDirtyenum.mainServiceTaxAmt, true); mainServiceTaxAmt = value; }
        }
        public double MainExpenseTaxAmt
        {
            get { return mainExpenseTaxAmt; }
            set { SetDirty(IsDirtyenum.mainExpenseTaxAmt, true); mainExpenseTaxAmt = value; }
        }
        public double ExpTaxAmt
        {
            get { return expTaxAmt; }
            set { SetDirty(IsDirtyenum.expTaxAmt, true); expTaxAmt = value; }
        }

        public double ExpAmt
        {
            get { return expAmt; }
            set { SetDirty(IsDirtyenum.expAmt, true); expAmt = value; }
        }

        /// <summary>
        /// These integer flags are stored without any range check.
        /// </summary>
        public int TransactionManInv
        {
            get { return transactionManInv; }
            set { SetDirty(IsDirtyenum.transactionManInv, true); transactionManInv = value; }
        }
        public int TransactionJointInv
        {
            get { return transactionJointInv; }
            set { SetDirty(IsDirtyenum.transactionJointInv, true); transactionJointInv = value; }
        }
        /// <summary>
        /// LastUpdated has no slot in IsDirtyenum and its setter never calls SetDirty, so assigning
        /// it is not tracked.
        /// </summary>
        public DateTime? LastUpdated
        {
            get { return lastUpdated; }
            set { lastUpdated = value; }
        }
        /// <summary>
        /// These two fields start as empty strings rather than null, unlike the other string
        /// fields, so reading them before assignment returns "".
        /// </summary>
        private string referenceNum="";
        private string rfNumber="";
		
        public string ReferenceNum
        {
            get { return referenceNum; }
            set
            {
                SetDirty(IsDirtyenum.referenceNum, true);
                if (GlobalVars.IsValidationOn)
                {
                    // The limit here is 50 characters, which is tighter than the 65 allowed for
                    // the ID fields.
                    if (value.Length > 50)
                    {
                        objExcp = new BQSDKException("ReferenceNum can not exceed 50 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    else { referenceNum = value; };
                }
                else referenceNum = value;
            }
        }
        public string RFNumber
        {
            get { return rfNumber; }
            set
            {
                SetDirty(IsDirtyenum.rfNumber, true);
                if (GlobalVars.IsValidationOn)
                {
                    if (value.Length > 50)
                    {
                        objExcp = new BQSDKException("RFNumber can not exceed 50 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    else { rfNumber = value; };
                }
                else rfNumber = value;
            }
        }
        /// <summary>
        /// IsDirtyenum has slots for lastPrintedOn and lastEmailedOn, but these setters do not call
        /// SetDirty, so IsDirty for either one returns false in this class.
        /// </summary>
        public DateTime? LastPrintedOn
        {
            get { return lastPrintedOn; }
            set { lastPrintedOn = value; }
        }
        public DateTime? LastEmailedOn
        {
            get { return lastEmailedOn; }
            set { lastEmailedOn = value; }
        }
    }
}
