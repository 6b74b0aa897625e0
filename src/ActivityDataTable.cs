/*
 * Holds one activity record with tax rates, cost and bill rates, minimum hours and a default
 * group. Its setters mark changed fields in a bool array indexed by IsDirtyenum, using the same
 * scheme as the other data tables. While GlobalVars.IsValidationOn is true, the ID, code, sub,
 * description and group setters enforce maximum lengths and throw a BQSDKException of code 1000
 * when a value is too long. Numeric fields, AC_Memo and LastUpdated accept any value. Internal
 * callers read the flags through IsDirty and clear them through IsDirtyReset.
 */
using System;
using System.Runtime.InteropServices;
namespace BillQuickSDK2012
{
    /// <summary>
    /// AutoDual exposes the public members to COM through a generated dual interface.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ActivityDataTable
    {
        string aC_Memo, activitySub, activityCode;
        double tax1_Rate, tax2_Rate, tax3_Rate;
        string activityDescription;
        double aC_CostRate, aC_BillRate, aC_MinHours;
        int isInActive;
        string activityID;
        double OTBR;
        /// <summary>
        /// Starts as "ALL", so DefaultGroupID returns "ALL" even when no caller sets it, and
        /// IsDirty reports it unchanged.
        /// </summary>
        string defaultGroupID = "ALL";
        /// <summary>
        /// Has no IsDirtyenum member, so changes to it are never flagged.
        /// </summary>
        DateTime? lastUpdated;
        BQSDKException objExcp;

        /// <summary>
        /// Ordinals give the array slots: activityBillable is 3, isInActive is 11, OTBR is 13 and
        /// defaultGroupID is 14, which makes 15 members in all.
        /// </summary>
        internal enum IsDirtyenum
        { aC_Memo, activitySub, activityCode, activityBillable, tax1_Rate,
            tax2_Rate, tax3_Rate, activityDescription, aC_CostRate, aC_BillRate,
            aC_MinHours, isInActive, activityID, OTBR, defaultGroupID
        }
        bool[] IsDirtyArray;
        /// <summary>
        /// Array length 15 matches the 15 enum members, so every member has exactly one slot.
        /// </summary>
        private void SetDirty(IsDirtyenum arrayIndex, bool Flag)
        {
            if (IsDirtyArray == null)
                IsDirtyArray = new bool[15];
            IsDirtyArray[(int)arrayIndex] = Flag;
        }
        /// <summary>
        /// Returns false before any setter has run, because the array is created lazily.
        /// </summary>
        internal bool IsDirty(IsDirtyenum arrayIndex)
        {
            if (IsDirtyArray == null)
                return false;
            return IsDirtyArray[(int)arrayIndex];
        }
        /// <summary>
        /// Clears all 15 flags, so later IsDirty checks see only assignments made after this call.
        /// </summary>
        internal void IsDirtyReset()
        {
            for (int i = 0; i <= IsDirtyArray.Length - 1; i++)
                IsDirtyArray[i] = false;
        }

        /// <summary>
        /// Public name differs from both the backing field and the enum member; the flag goes to
        /// the OTBR slot (13).
        /// </summary>
        public double OTBillRate
        {
            get { return OTBR; }
            set { SetDirty(IsDirtyenum.OTBR, true); OTBR = value; }
        }
        public string ActivityID
        {
            get { return activityID; }
            set
            {
                SetDirty(IsDirtyenum.activityID, true);
                if (GlobalVars.IsValidationOn)
                {
                    // ActivityID allows 31 characters, while ActivityCode and ActivitySub allow
                    // 15.
                    if (value.Length > 31)
                    {
                        objExcp = new BQSDKException("ActivityID can not exceed 31 characters");
                        objExcp.Code = 1000;
                        throw (objExcp);
                    }
                    else
                        activityID = value;
                }
                else
                    activityID = value;
            }
        }
        public string ActivityCode
        {
            get { return activityCode; }
            set
            {
                SetDirty(IsDirtyenum.activityCode, true);
                if (GlobalVars.IsValidationOn)
                {
                    if (value.Length > 15)
                    {
                        objExcp = new BQSDKException("ActivityCode can not exceed 15 characters");
                        objExcp.Code = 1000;
                        throw (objExcp);
                    }
                    else
                        activityCode = value;
                }
                else
                    activityCode = value;
            }
        }
        public string ActivitySub
        {
            get { return activitySub; }
            set
            {
                SetDirty(IsDirtyenum.activitySub, true);
                if (GlobalVars.IsValidationOn)
                {
                    if (value.Length > 15)
                    {
                        objExcp = new BQSDKException("ActivitySub can not exceed 15 characters");
                        objExcp.Code = 1000;
                        throw (objExcp);
                    }
                    else
                        activitySub = value;
                }
                else
                    activitySub = value;
            }
        }
        /// <summary>
        /// No length limit is applied to the memo.
        /// </summary>
        public string AC_Memo
        {
            get { return aC_Memo; }
            set { SetDirty(IsDirtyenum.aC_Memo, true); aC_Memo = value; }
        }
        public double Tax1_Rate
        {
            get { return tax1_Rate; }
            set { SetDirty(IsDirtyenum.tax1_Rate, true); tax1_Rate = value; }
        }
        /// <summary>
        /// Declared here rather than with the other fields; its dirty slot is activityBillable (3).
        /// </summary>
        int activityBillable;
        public int ActivityBillable
        {
            get { return activityBillable; }
            set { SetDirty(IsDirtyenum.activityBillable, true); activityBillable = value; }
        }
        public double Tax2_Rate
        {
            get { return tax2_Rate; }
            set { SetDirty(IsDirtyenum.tax2_Rate, true); tax2_Rate = value; }
        }
        public double Tax3_Rate
        {
            get { return tax3_Rate; }
            set { SetDirty(IsDirtyenum.tax3_Rate, true); tax3_Rate = value; }
        }
        public string ActivityDescription
        {
            get { return activityDescription; }
            set
            {
                SetDirty(IsDirtyenum.activityDescription, true);
                if (GlobalVars.IsValidationOn)
                {
                    // Descriptions over 100 characters throw code 1000 and leave the field
                    // unchanged.
                    if (value.Length > 100)
                    {
                        objExcp = new BQSDKException("ActivityDescription can not exceed 100 characters");
                        objExcp.Code = 1000;
                        throw (objExcp);
                    }
                    else
                        activityDescription = value;
                }
                else
                    activityDescription = value;
            }
        }
        public double AC_CostRate
        {
            get { return aC_CostRate; }
            set { SetDirty(IsDirtyenum.aC_CostRate, true); aC_CostRate = value; }
        }
        public double AC_BillRate
        {
            get { return aC_BillRate; }
            set { SetDirty(IsDirtyenum.aC_BillRate, true); aC_BillRate = value; }
        }
        public double AC_MinHours
        {
            get { return aC_MinHours; }
            set { SetDirty(IsDirtyenum.aC_MinHours, true); aC_MinHours = value; }
        }
        public int IsInActive
        {
            get { return isInActive; }
            set { SetDirty(IsDirtyenum.isInActive, true); isInActive = value; }
        }
        /// <summary>
        /// Plain setter with no SetDirty call, so assigning a value never changes IsDirty results.
        /// </summary>
        public DateTime? LastUpdated
        {
            get { return lastUpdated; }
            set { lastUpdated = value; }
        }
        /// <summary>
        /// Same 15-character limit as ActivityCode; assigning here replaces the "ALL" starting
        /// value and flags slot 14.
        /// </summary>
        public string DefaultGroupID
        {
            get { return defaultGroupID; }
            set
            {
                SetDirty(IsDirtyenum.defaultGroupID, true);
                if (GlobalVars.IsValidationOn)
                {
                    if (value.Length > 15)
                    {
                        objExcp = new BQSDKException("DefaultGroupID can not exceed 15 characters.");
                        objExcp.Code = 1000;
                        throw (objExcp);
                    }
                    else
                        defaultGroupID = value;
                }
                else
                    defaultGroupID = value;
            }
        }
    }
}
