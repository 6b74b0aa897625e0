/*
 * Holds one account record whose setters record which fields were assigned, so other code can tell
 * edited values from ones never set. Each setter first marks its slot in a bool array indexed by
 * IsDirtyenum, then stores the value. While GlobalVars.IsValidationOn is true, the string setters
 * reject over-long input with a BQSDKException of code 1000. OpenBalance, OpenBalanceDate,
 * AccountTypeID and IsInActive store any value they are given. IsDirty and IsDirtyReset let
 * internal callers read the flags and clear them.
 */
using System;
using System.Runtime.InteropServices;
namespace BillQuickSDK2012
{
    /// <summary>
    /// AutoDual makes COM generate a dual interface from the public members, so COM clients can
    /// call them by name or through the vtable.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class AccountListDataTable
    {
        string accountID, accountName, parentAccountID, accountDesc;
        double openBalance;
        int isInActive;
        int accountTypeID;
        DateTime? openBalanceDate;
        /// <summary>
        /// Shared by every setter that rejects a value; each rejection replaces it with a new
        /// exception before throwing.
        /// </summary>
        BQSDKException objExcp;

        /// <summary>
        /// Each member's ordinal is its slot in IsDirtyArray, so accountName (ordinal 2) reads and
        /// writes IsDirtyArray[2].
        /// </summary>
        internal enum IsDirtyenum
        {
            accountID, accountTypeID, accountName, parentAccountID,
            accountDesc, openBalance, openBalanceDate, isInActive
        }
        bool[] IsDirtyArray;
        /// <summary>
        /// Allocates the flag array on the first assignment, so an object that is never written
        /// keeps a null array.
        /// </summary>
        private void SetDirty(IsDirtyenum arrayIndex, bool Flag)
        {
            if (IsDirtyArray == null)
                IsDirtyArray = new bool[16];
            IsDirtyArray[(int)arrayIndex] = Flag;
        }
        /// <summary>
        /// Returns false for every field until some setter has run, because the array does not
        /// exist yet.
        /// </summary>
        internal bool IsDirty(IsDirtyenum arrayIndex)
        {
            if (IsDirtyArray == null)
                return false;
            return IsDirtyArray[(int)arrayIndex];
        }
        /// <summary>
        /// Sets every slot to false, so only assignments made after this call count as changes.
        /// </summary>
        internal void IsDirtyReset()
        {
            for (int i = 0; i <= IsDirtyArray.Length - 1; i++)
                IsDirtyArray[i] = false;
        }
       public string AccountID
        {
            get { return accountID; }
            set
            {
                SetDirty(IsDirtyenum.accountID, true);
                if (GlobalVars.IsValidationOn)
                {
                    // Limit for AccountID is 50 characters; a 51-character value throws code 1000
                    // and the field keeps its old value.
                    if (value.Length > 50)
                    {
                        objExcp = new BQSDKException("AccountID can not exceed 50 characters");
                        objExcp.Code = 1000;
                        throw (objExcp);
                    }
                    else
                        accountID = value;
                }
                else
                    accountID = value;
            }
        }
        public int AccountTypeID
        {
            get { return accountTypeID; }
            // No range check: any int is stored and flagged.
            set { SetDirty(IsDirtyenum.accountTypeID, true); accountTypeID = value; }
        }
         public string AccountName
        {
            get { return accountName; }
            set
            {
                SetDirty(IsDirtyenum.accountName, true);
                if (GlobalVars.IsValidationOn)
                {
                    // AccountName allows up to 65 characters, more than the 50 allowed for the two
                    // ID fields.
                    if (value.Length > 65)
                    {
                        objExcp = new BQSDKException("AccountName can not exceed 65 characters");
                        objExcp.Code = 1000;
                        throw (objExcp);
                    }
                    else
                        accountName = value;
                }
                else
                    accountName = value;
            }
        }
        public string ParentAccountID
        {
            get { return parentAccountID; }
            set
            {
                SetDirty(IsDirtyenum.parentAccountID, true);
                if (GlobalVars.IsValidationOn)
                {
                    if (value.Length > 50)
                    {
                        objExcp = new BQSDKException("ParentAccountID can not exceed 50 characters");
                        objExcp.Code = 1000;
                        throw (objExcp);
                    }
                    else
                        parentAccountID = value;
                }
                else
                    parentAccountID = value;
            }
        }
        public string AccountDesc
        {
            get { return accountDesc; }
            set
            {
                SetDirty(IsDirtyenum.accountDesc, true);
                if (GlobalVars.IsValidationOn)
                {
                    // AccountDesc allows up to 255 characters.
                    if (value.Length > 255)
                    {
                        objExcp = new BQSDKException("AccountDesc can not exceed 255 characters");
                        objExcp.Code = 1000;
                        throw (objExcp);
                    }
                    else
                        accountDesc = value;
                }
                else
                    accountDesc = value;
            }
        }
        public double OpenBalance
        {
            get { return openBalance; }
            set { SetDirty(IsDirtyenum.openBalance, true); openBalance = value; }
        }
        /// <summary>
        /// Nullable, so a date can be cleared by assigning null, and that assignment still counts
        /// as a change.
        /// </summary>
        public DateTime? OpenBalanceDate
        {
            get { return openBalanceDate; }
            set { SetDirty(IsDirtyenum.openBalanceDate, true); openBalanceDate = value; }
        }
        public int IsInActive
        {
            get { return isInActive; }
            set { SetDirty(IsDirtyenum.isInActive, true); isInActive = value; }
        }
     }
}
