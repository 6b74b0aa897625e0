/*
 * Holds one time entry, tying an employee, project and activity to a date, hours, rates, billing
 * and approval state, and optional start and stop times. Setters flag changed fields in a 23-slot
 * bool array indexed by IsDirtyenum. While GlobalVars.IsValidationOn is true they also enforce
 * length limits and positive hours. EmployeeID and ProjectID must also pass a GlobalVars.IDExists
 * lookup. StartTime and StopTime are checked with GlobalVars.checkTime whenever they are
 * non-empty, whether or not validation is on. The EmployeeID, ProjectID, ActivityID and TEDate
 * getters throw when their field was never given a value, so callers must assign these before
 * reading them.
 */
using System;
using System.Runtime.InteropServices;
namespace BillQuickSDK2012
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class TimeEntryDataTable
    {
        /// <summary>
        /// Shared by most setters and getters that reject input; the EmployeeID accessors declare
        /// their own local exception instead.
        /// </summary>
        BQSDKException objExcp;
        /// <summary>
        /// The default value of tEBillStatus is the first member, N, because the field has no
        /// initializer.
        /// </summary>
        public enum Billed { N, L, P };
        /// <summary>
        /// A new entry reports NotSubmitted until ApprovalStatus is set.
        /// </summary>
        public enum approveStatus { NotSubmitted, Submitted, Approved }
        /// <summary>
        /// The 23 members map in order to slots 0 to 22; for example, tEHours is slot 7 and
        /// expenseAccountID is slot 22.
        /// </summary>
        internal enum IsDirtyenum
        {
            employeeID, projectID, activityID, tEDescription, projectName, tEDate,
            tEBill, tEHours, aHours, tEMemo, tEPosted, tEBillRate, tECostRate,
            tEBillStatus, approvalStatus, teID, approvedBy, showMemoOnInvoice,
            startTime, stopTime, classification, incomeAccountID, expenseAccountID
        }
        bool[] IsDirtyArray;
        /// <summary>
        /// Lazily creates the array with 23 slots, one for each enum member.
        /// </summary>
        private void SetDirty(IsDirtyenum arrayIndex, bool Flag)
        {
            if (IsDirtyArray == null)
                IsDirtyArray = new bool[23];
            IsDirtyArray[(int)arrayIndex] = Flag;
        }
        internal bool IsDirty(IsDirtyenum arrayIndex)
        {
            if (IsDirtyArray == null)
                return false;
            return IsDirtyArray[(int)arrayIndex];
        }
        internal void IsDirtyReset()
        {
            // Returns early when no setter has run yet, because there are no flags to clear.
            if (IsDirtyArray == null) return;
            for (int i = 0; i <= IsDirtyArray.Length - 1; i++)
                IsDirtyArray[i] = false;
        }

        string employeeID;
        string projectID;
        string activityID;
        string tEDescription;
        string projectName;
        DateTime? tEDate;
        /// <summary>
        /// Starts at -1 rather than 0, so a caller can tell the value was never assigned from an
        /// explicit 0.
        /// </summary>
        int tEBill = -1;
        double tEHours, aHours;
        string tEMemo;
        int tEPosted;
        /// <summary>
        /// Null until assigned, so a caller can tell a missing rate from a rate of zero.
        /// </summary>
        double? tEBillRate = null, tECostRate = null;
        /// <summary>
        /// Like tEBill, starts at -1 until a value is assigned.
        /// </summary>
        int showMemoOnInvoice = -1;
        Billed tEBillStatus;
        approveStatus approvalStatus;
        /// <summary>
        /// Stays Guid.Empty until TEID is set.
        /// </summary>
        Guid teID;
        string approvedBy;
        /// <summary>
        /// Has no dirty slot; see LastUpdated.
        /// </summary>
        DateTime? lastUpdated;
        string startTime;
        string stopTime;
        string classification;
        string incomeAccountID;
        string expenseAccountID;

        public string EmployeeID
        {
            // Reading an unset EmployeeID throws code 1011 instead of returning null or an empty
            // string.
            get
            {
                if (employeeID == "" || employeeID == null)
                {
                    BQSDKException objExcp = new BQSDKException("EmployeeID is required field");
                    objExcp.Code = 1011;
                    throw (objExcp);
                }
                return employeeID;
            }
            set
            {
                SetDirty(IsDirtyenum.employeeID, true);
                // The length check runs first, so a 66-character ID throws code 1000 before any
                // lookup is made.
                if (GlobalVars.IsValidationOn)
                {
                    if (value.Length > 65)
                    {
                        objExcp = new BQSDKException("EmployeeID can not exceed 65 characters");
                        objExcp.Code = 1000;
                        throw (objExcp);
                    }
                    // Any IDExists result of zero or less rejects the ID with code 1012, and
                    // employeeID keeps its previous value.
                    if (GlobalVars.IDExists("Employee", "EmployeeID", value) <= 0)
                    {
                        BQSDKException objExcp = new BQSDKException("EmployeeID does not exist, please transfer Employee details first.");
                        objExcp.Code = 1012;
                        throw (objExcp);
                    }

                    else
                        employeeID = value;
                }
                else
                    employeeID = value;
            }
        }
        public string ProjectID
        {
            get
            {
                // Reading an unset ProjectID throws code 1012.
                if (projectID == null || projectID == string.Empty)
                {
                    objExcp = new BQSDKException("Project ID not assigned");
                    objExcp.Code = 1012;
                    throw (objExcp);
                }
                return projectID;
            }
            set
            {
                SetDirty(IsDirtyenum.projectID, true);
                if (GlobalVars.IsValidationOn)
                {
                    if (value.Length > 65)
                    {
                        objExcp = new BQSDKException("Project ID can not exceed 65 characters");
                        objExcp.Code = 1000;
                        throw (objExcp);
                    }
                    // Only a result of exactly zero rejects the project, with code 1011; any other
                    // result stores the value.
                    if (GlobalVars.IDExists("Project", "ProjectID", value.ToString()) == 0)
                    {
                        objExcp = new BQSDKException("Project ID does not exist, please transfer its details first.");
                        objExcp.Code = 1011;
                        throw (objExcp);
                    }
                    else
                        projectID = value;
                }
                else
                    projectID = value;
            }
        }
        public string ActivityID
        {
            // Throws code 1012 when no ActivityID has been assigned or it is empty.
            get
            {
                if (activityID == null || activityID == "")
                {
                    objExcp = new BQSDKException("ActivityID not assigned");
                    objExcp.Code = 1012;
                    throw (objExcp);
                }
                return activityID;
            }
            set
            {
                SetDirty(IsDirtyenum.activityID, true);
                // ActivityID is only length-checked (31 characters, as in ActivityDataTable); no
                // existence lookup is made.
                if (GlobalVars.IsValidationOn)
                {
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
        public string TEDescription
        {
            get { return tEDescription; }
            set
            {
                SetDirty(IsDirtyenum.tEDescription, true);
                if (GlobalVars.IsValidationOn)
                {
                    // Descriptions longer than 100 characters throw code 1000.
                    if (value.Length > 100)
                    {
                        objExcp = new BQSDKException("Description can not exceed 100 characters");
                        objExcp.Code = 1000;
                        throw (objExcp);
                    }
                    else
                        tEDescription = value;
                }
                else
                    tEDescription = value;
            }
        }
        public string ProjectName
        {
            get { return projectName; }
            set
            {
                SetDirty(IsDirtyenum.projectName, true);
                if (GlobalVars.IsValidationOn)
                {
                    if (value.Length > 50)
                    {
                        objExcp = new BQSDKException("ProjectName can not exceed 50 characters");
                        objExcp.Code = 1000;
                        throw (objExcp);
                    }
                    else
                        projectName = value;
                }
                else
                    projectName = value;

            }
        }
        public DateTime? TEDate
        {
            // Because an unset date throws code 1012, this getter never returns null, even though
            // its type is nullable.
            get
            {
                if (tEDate == null)
                {
                    objExcp = new BQSDKException("Time Entry Date not assigned");
                    objExcp.Code = 1012;
                    throw (objExcp);
                }
                return tEDate;
            }
            set { SetDirty(IsDirtyenum.tEDate, true); tEDate = value; }
        }
        public int TEBill
        {
            get { return tEBill; }
            set { SetDirty(IsDirtyenum.tEBill, true); tEBill = value; }
        }
        public double TEHours
        {
            get { return tEHours; }
            set
            {
                SetDirty(IsDirtyenum.tEHours, true);
                if (GlobalVars.IsValidationOn)
                {
                    // With validation on, 0 and negative hours are rejected, so 0.5 is stored but
                    // 0 throws code 1000.
                    if (value <= 0)
                    {
                        objExcp = new BQSDKException("Zero or negative hour time entry not allowed");
                        objExcp.Code = 1000;
                        throw (objExcp);
                    }
                    else
                        tEHours = value;
                }
                else
                    tEHours = value;
            }
        }
        /// <summary>
        /// A second hours value with its own field (aHours) and dirty slot, but the same
        /// positive-only rule as TEHours.
        /// </summary>
        public double Hours
        {
            get { return aHours; }
            set
            {
                SetDirty(IsDirtyenum.aHours, true);
                if (GlobalVars.IsValidationOn)
                {
                    if (value <= 0)
                    {
                        objExcp = new BQSDKException("Zero or negative hour time entry not allowed");
                        objExcp.Code = 1000;
                        throw (objExcp);
                    }
                    else
                        aHours = value;
                }
                else
                    aHours = value;
            }
        }
        public string TEMemo
        {
            get { return tEMemo; }
            set { SetDirty(IsDirtyenum.tEMemo, true); tEMemo = value; }
        }
        public int TEPosted
        {
            get { return tEPosted; }
            set { SetDirty(IsDirtyenum.tEPosted, true); tEPosted = value; }
        }
        /// <summary>
        /// Assigning null clears the rate and still flags it as changed.
        /// </summary>
        public double? TEBillRate
        {
            get { return tEBillRate; }
            set { SetDirty(IsDirtyenum.tEBillRate, true); tEBillRate = value; }
        }
        public double? TECostRate
        {
            get { return tECostRate; }
            set { SetDirty(IsDirtyenum.tECostRate, true); tECostRate = value; }
        }
        public Billed TEBillStatus
        {
            get { return tEBillStatus; }
            set { SetDirty(IsDirtyenum.tEBillStatus, true); tEBillStatus = value; }
        }
        public approveStatus ApprovalStatus
        {
            get { return approvalStatus; }
            set { SetDirty(IsDirtyenum.approvalStatus, true); approvalStatus = value; }
        }
        public Guid TEID
        {
            get { return teID; }
            set { SetDirty(IsDirtyenum.teID, true); teID = value; }
        }
        public string ApprovedBy
        {
            get { return approvedBy; }
            set { SetDirty(IsDirtyenum.approvedBy, true); approvedBy = value; }
        }
        /// <summary>
        /// Has no SetDirty call, so IsDirty never reports this field.
        /// </summary>
        public DateTime? LastUpdated
        {
            get { return lastUpdated; }
            set { lastUpdated = value; }
        }
        public int ShowMemoOnInvoice
        {
            get { return showMemoOnInvoice; }
            set { SetDirty(IsDirtyenum.showMemoOnInvoice, true); showMemoOnInvoice = value; }
        }
        public string StartTime
        {
            get { return startTime; }
            set
            {
                SetDirty(IsDirtyenum.startTime, true);
                // Null or empty input skips the format check and clears the time; any other value
                // must pass GlobalVars.checkTime, even when IsValidationOn is false.
                if (value != null && value != string.Empty)
                {
                    if (GlobalVars.checkTime(value))
                        startTime = value;
                    else
                    {
                        // On rejection, startTime keeps its old value and the exception carries
                        // code 1000.
                        objExcp = new BQSDKException("StartTime should be in 'HH:MM AM' format");
                        objExcp.Code = 1000;
                        throw (objExcp);
                    }
                }
                else
                    startTime = value;
            }
        }
        public string StopTime
        {
            get { return stopTime; }
            set
            {
                SetDirty(IsDirtyenum.stopTime, true);
                // Same rule as StartTime: an empty or null value clears the field, and any other
                // value must pass checkTime.
                if (value != null && value != string.Empty)
                {

                    if (GlobalVars.checkTime(value))
                        stopTime = value;
                    else
                    {
                        objExcp = new BQSDKException("StopTime should be in 'HH:MM AM' format");
                        objExcp.Code = 1000;
                        throw (objExcp);
                    }
                }
                else
                    stopTime = value;
            }
        }
        public string Classification
        {
            get { return classification; }
            set
            {
                SetDirty(IsDirtyenum.classification, true);
                if (GlobalVars.IsValidationOn)
                {
                    // Classification allows up to 50 characters, checked only while validation is
                    // on.
                    if (value.Length > 50)
                    {
                        objExcp = new BQSDKException("Project Classification can not exceed 50 characters");
                        objExcp.Code = 1000;
                        throw (objExcp);
                    }
                    else
                        classification = value;
                }
                else
                    classification = value;
            }
        }
        /// <summary>
        /// Account IDs are stored with no length or existence check.
        /// </summary>
        public string IncomeAccountID
        {
            get { return incomeAccountID; }
            set { SetDirty(IsDirtyenum.incomeAccountID, true); incomeAccountID = value; }
        }
        public string ExpenseAccountID
        {
            get { return expenseAccountID; }
            set { SetDirty(IsDirtyenum.expenseAccountID, true); expenseAccountID = value; }
        }
    }
}
