/*
 * Holds the values of one expense log entry as properties. Each setter records its field as
 * changed in a bool array indexed by IsDirtyenum, and IsDirtyReset clears all of those flags. The
 * EmployeeID, ProjectID, ExpenseID and ELDescription setters check length, and the three ID
 * setters also check that the referenced row exists, but only while the shared
 * GlobalVars.IsValidationOn flag is true; with it false, values are stored unchecked. The
 * EmployeeID, ProjectID, ExpenseID and ELDate getters throw a BQSDKException until a value has
 * been assigned.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Runtime.InteropServices;

namespace BillQuickSDK2012
{
    /// <summary>
    /// ExpenseLogDataTable is the data access layer object which is populated by ExpenseLog class
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ExpenseLogDataTable
    {

        #region private properties

        /// <summary>
        /// Each member is an index into IsDirtyArray. There are 31 members, so the indices run from
        /// 0 to 30 and fit the 32-slot array that SetDirty allocates. A member past index 31 would
        /// need a larger array. LastUpdated has no member, so it is never tracked.
        /// </summary>
        internal enum IsDirtyenum
        {
            eLID,
            employeeID,
            projectID,
            expID,
            eLDescription,
            eLCost,
            eLMarkup,
            eLBillable,
            eLChgAmt,
            eLMemo,
            eLBilled,
            eLDate,
            transactionID,
            eLUnits,
            eLPosted,
            eLTax1,
            eLTax2,
            eLTax3,
            reimbursable,
            eLPaid,
            isProduct,
            approvedBy,
            approvalStatus,
            wUD,
            showMemoOnInvoice,
            classification,
            purchaseTaxRate,
            currencyID,
            currencyMultiplier,
            incomeAccountID,
            expenseAccountID
        }
        /// <summary>
        /// Shared slot for the exception each validating getter or setter builds, sets a code on
        /// and throws. It holds the last one thrown.
        /// </summary>
        private BQSDKException objExcp;

        /// <summary>
        /// Stays null until the first tracked setter runs, so a fresh entry reports every field as
        /// clean.
        /// </summary>
        private bool[] IsDirtyArray;
        /// <summary>
        /// eLBilled starts as N because N is the zero member of this enum.
        /// </summary>
        public enum Billed
        {
            N,
            L,
            P
        }

        /// <summary>
        /// Members take the values 0, 1 and 2 in order, so approvalStatus defaults to NotSubmitted.
        /// </summary>
        public enum approveStatus
        {
            NotSubmitted,
            Submitted,
            Approved
        }

        /// <summary>
        /// Creates the array on first use. Then setting, for example, IsDirtyenum.eLCost (index 5)
        /// stores Flag in IsDirtyArray[5].
        /// </summary>
        private void SetDirty(IsDirtyenum arrayIndex, bool Flag)
        {
            if (IsDirtyArray == null)
            {
                IsDirtyArray = new bool[32];

            }
            IsDirtyArray[(int)arrayIndex] = Flag;
        }
        /// <summary>
        /// Returns false for every index while no setter has run, because the array is still null.
        /// </summary>
        internal bool IsDirty(IsDirtyenum arrayIndex)
        {
            if (IsDirtyArray == null)
                return false;
            return IsDirtyArray[(int)arrayIndex];
        }
        /// <summary>
        /// Does nothing when the array was never created; otherwise clears every slot, including
        /// the unused last one, while keeping the array.
        /// </summary>
        internal void IsDirtyReset()
        {
            if (IsDirtyArray == null) return;
            for (int i = 0; i <= IsDirtyArray.Length - 1; i++)
            {
                IsDirtyArray[i] = false;
            }
        }
        #endregion

        #region public Properties

        /// <summary>
        /// Not validated; any Guid, Guid.Empty included, is stored and flagged.
        /// </summary>
        public Guid ELID
        {
            get
            {
                return eLID;
            }
            set
            {
                SetDirty(IsDirtyenum.eLID, true);
                eLID = value;
            }
        }

        public string EmployeeID
        {
            // A null or empty ID throws code 1011, so callers cannot read an unassigned employee.
            get
            {
                if (employeeID == null || employeeID == String.Empty)
                {
                    objExcp = new BQSDKException("Employee ID not assigned");
                    objExcp.Code = 1011;
                    throw objExcp;
                }
                return employeeID;
            }
            set
            {
                // The flag is set before the checks run. A value the checks reject still leaves
                // employeeID flagged as dirty, while the field keeps its old value.
                SetDirty(IsDirtyenum.employeeID, true);
                if (GlobalVars.IsValidationOn == true)
                {
                    // With validation on, a null value throws here on value.Length before any
                    // lookup, and a 66-character ID is rejected with code 1000.
                    if (value.Length > 65)
                    {
                        objExcp = new BQSDKException("EmployeeID can not exceed 65 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }

                    //FK on the Employee table
                    if (GlobalVars.IDExists("Employee", "EmployeeID", value.ToString()) == 0)
                    {
                        // Reached when GlobalVars.IDExists returns 0 for value in
                        // Employee.EmployeeID. Code 1012 is thrown and employeeID is left
                        // unchanged.
                        objExcp = new BQSDKException("EmployeeID does not exist, please transfer its details first.");
                        objExcp.Code = 1012;
                        throw objExcp;
                    }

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
                if (projectID == null || projectID == string.Empty)
                {
                    objExcp = new BQSDKException("Project ID not assigned");
                    objExcp.Code = 1012;
                    throw objExcp;
                }
                return projectID;
            }
            set
            {
                // Follows the same order as EmployeeID: flag, then a 65-character limit, then a
                // lookup in Project.ProjectID. A missing project throws code 1011 here, while the
                // getter uses 1012.
                SetDirty(IsDirtyenum.projectID, true);
                if (GlobalVars.IsValidationOn == true)
                {
                    if (value.Length > 65)
                    {
                        objExcp = new BQSDKException("Project ID can not exceed 65 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }

                    //FK on the Project table
                    if (GlobalVars.IDExists("Project", "ProjectID", value.ToString()) == 0)
                    {
                        objExcp = new BQSDKException("Project ID does not exist, please transfer its details first.");
                        objExcp.Code = 1011;
                        throw objExcp;
                    }
                    projectID = value;

                }
                else
                    projectID = value;
            }
        }

        public string ExpenseID
        {
            get
            {
                if (expID == null || expID == "")
                {
                    objExcp = new BQSDKException("Expense ID not assigned");
                    objExcp.Code = 1012;
                    throw objExcp;
                }

                return expID;
            }
            set
            {
                SetDirty(IsDirtyenum.expID, true);
                if (GlobalVars.IsValidationOn == true)
                {
                    // The limit here is 31 characters, not 65. A 32-character value throws code
                    // 1000 before the Expense.ExpID lookup runs.
                    if (value.Length > 31)
                    {
                        objExcp = new BQSDKException("Expense ID can not exceed 31 characters");
                        objExcp.Code = 1000;
                        throw objExcp;

                    }

                    //FK on the Expense table
                    if (GlobalVars.IDExists("Expense", "ExpID", value.ToString()) == 0)
                    {
                        objExcp = new BQSDKException("Expense ID does not exist, please transfer its details first.");
                        objExcp.Code = 1011;
                        throw objExcp;
                    }
                    expID = value;
                }
                // Runs whether validation is on or off. expID therefore ends up holding value
                // whenever none of the checks above threw.
                expID = value;
            }
        }

        public string ELDescription
        {
            get
            {
                return eLDescription;
            }
            set
            {
                SetDirty(IsDirtyenum.eLDescription, true);
                if (GlobalVars.IsValidationOn == true)
                {
                    // Only the length is checked; there is no lookup. A description of up to 100
                    // characters is stored, and with validation off even null is stored.
                    if (value.Length > 100)
                    {
                        objExcp = new BQSDKException("Expense Description can not exceed 100 characters");
                        objExcp.Code = 1000;
                        throw objExcp;

                    }
                    eLDescription = value;
                }
                else
                    eLDescription = value;
            }
        }

        public Double ELCost
        {
            get
            {
                return eLCost;
            }
            set
            {
                // Numeric setters like this one only flag and store; no range or sign is checked.
                SetDirty(IsDirtyenum.eLCost, true);
                eLCost = value;
            }
        }


        public Double ELMarkup
        {
            get
            {
                return eLMarkup;
            }
            set
            {
                SetDirty(IsDirtyenum.eLMarkup, true);
                eLMarkup = value;
            }
        }


        public int ELBillable
        {
            get { return eLBillable; }
            set
            {
                SetDirty(IsDirtyenum.eLBillable, true);
                eLBillable = value;
            }
        }


        public Double ELChgAmt
        {
            get { return eLChgAmt; }
            set
            {
                SetDirty(IsDirtyenum.eLChgAmt, true);
                eLChgAmt = value;
            }
        }


        public string ELMemo
        {
            get { return eLMemo; }
            set
            {
                SetDirty(IsDirtyenum.eLMemo, true);
                eLMemo = value;
            }
        }


        public Billed ELBilled
        {
            get { return eLBilled; }
            set
            {
                SetDirty(IsDirtyenum.eLBilled, true);
                eLBilled = value;
            }
        }


        public DateTime? ELDate
        {
            get
            {
                // The property is nullable, but the getter never returns null: an unset date
                // throws code 1012 instead.
                if (!eLDate.HasValue)
                {
                    objExcp = new BQSDKException("ExpenseLog Entry Date not assigned");
                    objExcp.Code = 1012;
                    throw objExcp;
                }
                return eLDate;
            }
            set
            {
                SetDirty(IsDirtyenum.eLDate, true);
                eLDate = value;
            }
        }


        public Guid TransactionID
        {
            get { return transactionID; }
            set
            {
                SetDirty(IsDirtyenum.transactionID, true);
                transactionID = value;
            }
        }


        public Double ELUnits
        {
            get
            {
                return eLUnits;
            }
            set
            {
                SetDirty(IsDirtyenum.eLUnits, true);
                eLUnits = value;
            }
        }


        public int ELPosted
        {
            get { return eLPosted; }
            set
            {
                SetDirty(IsDirtyenum.eLPosted, true);
                eLPosted = value;
            }
        }


        public Double ELTax1
        {
            get { return eLTax1; }
            set
            {
                SetDirty(IsDirtyenum.eLTax1, true);
                eLTax1 = value;
            }
        }


        public Double ELTax2
        {
            get { return eLTax2; }
            set
            {
                SetDirty(IsDirtyenum.eLTax2, true);
                eLTax2 = value;
            }
        }


        public Double ELTax3
        {
            get { return eLTax3; }
            set
            {
                SetDirty(IsDirtyenum.eLTax3, true);
                eLTax3 = value;
            }
        }


        public int Reimbursable
        {
            get { return reimbursable; }
            set
            {
                SetDirty(IsDirtyenum.reimbursable, true);
                reimbursable = value;
            }
        }


        public int ELPaid
        {
            get { return eLPaid; }
            set
            {
                SetDirty(IsDirtyenum.eLPaid, true);
                eLPaid = value;
            }
        }


        public int IsProduct
        {
            get { return isProduct; }
            set
            {
                SetDirty(IsDirtyenum.isProduct, true);
                isProduct = value;
            }
        }


        public string ApprovedBy
        {
            get { return approvedBy; }
            set
            {
                SetDirty(IsDirtyenum.approvedBy, true);
                approvedBy = value;
            }
        }


        public approveStatus ApprovalStatus
        {
            get { return approvalStatus; }
            set
            {
                SetDirty(IsDirtyenum.approvalStatus, true);
                approvalStatus = value;
            }
        }

        /// <summary>
        /// [REMARKS] To retrieve reserved value.
        /// </summary>
        private double WUD
        {
            // WUD is private, so only code inside this class can read or set it. Its setter still
            // flags wUD like the public ones.
            get { return wUD; }
            set
            {
                SetDirty(IsDirtyenum.wUD, true);
                wUD = value;
            }
        }


        /// <summary>
        /// Stores the value without calling SetDirty, so assigning it never shows as a change.
        /// </summary>
        public DateTime? LastUpdated
        {
            get { return lastUpdated; }
            set { lastUpdated = value; }
        }


        public int ShowMemoOnInvoice
        {
            get { return showMemoOnInvoice; }
            set
            {
                SetDirty(IsDirtyenum.showMemoOnInvoice, true);
                showMemoOnInvoice = value;
            }
        }


        public string Classification
        {
            get { return classification; }
            set
            {
                SetDirty(IsDirtyenum.classification, true);
                classification = value;
            }
        }

        public Double PurchaseTaxRate
        {
            get { return purchaseTaxRate; }
            set
            {
                SetDirty(IsDirtyenum.purchaseTaxRate, true);
                purchaseTaxRate = value;
            }
        }


        /// <summary>
        /// Null is allowed and is flagged like any other value.
        /// </summary>
        public Guid? CurrencyID
        {
            get { return currencyID; }
            set
            {
                SetDirty(IsDirtyenum.currencyID, true);
                currencyID = value;
            }
        }


        public Double CurrencyMultiplier
        {
            get { return currencyMultiplier; }
            set
            {
                SetDirty(IsDirtyenum.currencyMultiplier, true);
                currencyMultiplier = value;
            }
        }


        public string IncomeAccountID
        {
            get { return incomeAccountID; }
            set
            {
                SetDirty(IsDirtyenum.incomeAccountID, true);
                incomeAccountID = value;
            }
        }


        public string ExpenseAccountID
        {
            get { return expenseAccountID; }
            set
            {
                SetDirty(IsDirtyenum.expenseAccountID, true);
                expenseAccountID = value;
            }
        }


        #endregion

        /// <summary>
        /// The backing fields for the properties above. Apart from the three ID fields and
        /// showMemoOnInvoice, they start at their type defaults: 0, null, Guid.Empty or the first
        /// enum member.
        /// </summary>
        private Guid eLID;
        /// <summary>
        /// The three ID fields start null, so their getters throw until a setter or loader assigns
        /// them.
        /// </summary>
        private string employeeID = null;
        private string projectID = null;
        private string expID = null;
        private string eLDescription;
        private double eLCost;
        private double eLMarkup;
        private int eLBillable;
        private double eLChgAmt;
        private string eLMemo;
        private Billed eLBilled;
        private DateTime? eLDate;
        private Guid transactionID;
        private double eLUnits;
        private int eLPosted;
        private double eLTax1;
        private double eLTax2;
        private double eLTax3;
        private int reimbursable;
        private int eLPaid;
        private int isProduct;
        private string approvedBy;
        private approveStatus approvalStatus;
        private double wUD;
        private DateTime? lastUpdated;
        private string classification;
        private double purchaseTaxRate;
        private Guid? currencyID;
        private double currencyMultiplier;
        private string incomeAccountID;
        private string expenseAccountID;
        /// <summary>
        /// Starts at -1 rather than 0, so a new entry reads -1 until ShowMemoOnInvoice is set.
        /// </summary>
        private int showMemoOnInvoice = -1;
    }
}
