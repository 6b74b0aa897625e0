/*
 * Holds one project record as COM-visible properties, tracking which of them were assigned in a
 * lazily created dirty-flag array. Setters mark their flag first and then validate. ID, code,
 * name, phase, street, city and zip lengths are always checked. Other lengths are checked only
 * while GlobalVars.IsValidationOn is true, as are existence lookups of ClientID, EmployeeID and
 * ParentProjectID through GlobalVars.IDExists. ProjectID, ProjectCode, ProjectName, ClientID and
 * EmployeeID throw from their getters when null or empty. Other assembly code reads the marks with
 * IsDirty and clears them with IsDirtyReset, which needs the array to exist.
 */
using System;
using System.Runtime.InteropServices;

namespace BillQuickSDK2012
{
    /// <summary>
    /// As with the client table, AutoDual exposes the public members to COM as a generated dual
    /// interface, so changing them changes what COM callers see.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ProjectDataTable
    {
        /// <summary>
        /// Every getter and setter that fails builds its exception in this shared field, which is
        /// overwritten each time.
        /// </summary>
        BQSDKException objExcp;
        bool[] IsDirtyArray;
        /// <summary>
        /// Creates 35 slots on first use, one for each IsDirtyenum member from projectID = 0 to
        /// useBudgetComparison = 34, so the size must grow with the enum. Setters call this before
        /// validating, so a rejected value still leaves its flag set.
        /// </summary>
        void SetDirty(IsDirtyenum arrayIndex, bool Flag)
        {
            if (IsDirtyArray == null){
                IsDirtyArray = new bool[35];
            }
            IsDirtyArray[(int)arrayIndex]=Flag ;
        }

        /// <summary>
        /// Returns false when no setter has run yet and the array does not exist.
        /// </summary>
        internal bool IsDirty(IsDirtyenum arrayIndex)
        {
            if (IsDirtyArray == null)
            {
                return false;
            }
            else
            {
                return IsDirtyArray[(int)arrayIndex];
            }
        }
        /// <summary>
        /// Requires at least one setter to have run first. IsDirtyArray is created only in SetDirty
        /// and this loop reads its Length, so on a fresh object it throws NullReferenceException.
        /// </summary>
        internal void IsDirtyReset()
        {
            for(int intCtr=0;intCtr<=IsDirtyArray.Length-1;intCtr++)
            {
                IsDirtyArray[intCtr]=false ;
            }
        }
        /// <summary>
        /// Member order is the array index. Several flags are named differently from their
        /// properties: FixedFee and FixedFeePercentage track fixedfee and fixedfeePercentage,
        /// projectBillSchedFreq tracks ProjectFrequency, and projectBillSchedRecurrAmt tracks
        /// RecurringBillAmt.
        /// </summary>
        internal enum IsDirtyenum
        {
            projectID,
            projectCode,
            projectPhase,
            projectName,
            projectStreet,
            projectCity,
            projectZip,
            clientID,
            employeeID,
            projectCost,
            projectMemo,
            projectConType,
            projectConAmt,
            projectStartDate,
            projectStatus,
            mainServiceTax,
            mainExpenseTax,
            phaseDescription,
            projectExpAmt,
            projectServAmt,
            parentProjectID,
            projectCountry,
            dueDate,
            projectBillSchedFreq,
            projectBillSchedRecurrAmt,
            FixedFee,
            FixedFeePercentage,
			teMemoRequired,
            elMemoRequired,
            preventEL,
            showACTSummary,
            showGST,
            defaultGroupID,
            minimumRetainer,
            useBudgetComparison
        }

        /// <summary>
        /// projectStatus is never initialized, so a new project reports Active, which is 0.
        /// </summary>
        public enum Status
        {
            Active,
            Archived,
            Completed,
            Hold,
            Inactive,
            Main,
            Canceled
        }
        /// <summary>
        /// An unset contract type reads as Fixed, the member numbered 0.
        /// </summary>
        public enum ProjectContractType
        {
            Fixed,
            Hourly,
            HourlyNotToExceed,
            Marketting,
            Overhead,
            Percentage,
            Recurring,
            RecurringWithCap,
            RecurringExpense,
            CostPlusFixedFee,
            CostPlusPercentage
        }
        /// <summary>
        /// An unset billing frequency reads as Weekly, the member numbered 0.
        /// </summary>
        public enum Frequency
        {
            Weekly,
            Biweekly,
            Semimonthly,
            Monthly,
            Bimonthly,
            Quarterly,
            SemiAnnually,
            Annually,
            UponLimit
        }
        /// <summary>
        /// Fields keep their declared defaults: DefaultGroupID "ALL", showACTSummary -1, the other
        /// int flags 0, and enums at their first member. Nothing is flagged dirty and no flag array
        /// exists yet.
        /// </summary>
        public ProjectDataTable()
        {

        }
       
        private string projectID;

        public string ProjectID
        {
            get {
                  // Five required fields (ProjectID, ProjectCode, ProjectName, ClientID and
                  // EmployeeID) throw code 1011 from the getter when null or empty, so reading one
                  // before it is set fails instead of returning null.
                  if ((projectID == "") || (projectID == null))
                  {
                      objExcp = new BQSDKException("ProjectID is required field");
                      objExcp.Code = 1011;
                      throw objExcp;
                  }
                return projectID; }
            set {
                  SetDirty(IsDirtyenum.projectID, true);
                  // This length check ignores IsValidationOn, as do those for ProjectCode,
                  // ProjectName, ProjectPhase, ProjectStreet, ProjectCity and ProjectZip. A null
                  // value therefore always fails at value.Length, after the dirty flag is already
                  // set.
                  if (value.Length > 65)
                  {
                      objExcp = new BQSDKException("ProjectID can not exceed 65 characters");
                      objExcp.Code = 1000;
                      throw objExcp;
                  }
                  projectID = value; 
              }
        }
        private string projectCode;

        public string ProjectCode
        {
            get {
                       if ((projectCode == "") || (projectCode == null))
                      {
                          objExcp = new BQSDKException("ProjectCode is required field");
                          objExcp.Code = 1011;
                          throw objExcp;
                      }
                return projectCode; }
            set
            {
                SetDirty(IsDirtyenum.projectCode, true);
                // The limit is 54: a 54-character code is stored, while 55 throws code 1000.
                if (value.Length > 54)
                {
                    objExcp = new BQSDKException("ProjectCode can not exceed 54 characters");
                    objExcp.Code = 1000;
                    throw objExcp;
                }
                projectCode = value; }
        }

        private string projectPhase;

        public string ProjectPhase
        {
            get { return projectPhase; }
            set
            {
                SetDirty(IsDirtyenum.projectPhase, true);
                // The phase allows at most 10 characters, with no validation switch.
                if (value.Length > 10)
                {
                    objExcp = new BQSDKException("ProjectPhase can not exceed 10 characters");
                    objExcp.Code = 1000;
                    throw objExcp;
                }
                projectPhase = value;
            }
        }
        private string projectName;

        public string ProjectName
        {
            get {
                   if ((projectName == "") || (projectName == null))
                    {
                        objExcp = new BQSDKException("ProjectName is required field");
                        objExcp.Code = 1011;
                        throw objExcp;
                    }
                   return projectName; }
            set {
                SetDirty(IsDirtyenum.projectName, true);
                // The name allows 50 characters; an empty name passes here but later fails in the
                // getter.
                if (value.Length > 50)
                {
                    objExcp = new BQSDKException("ProjectName can not exceed 50 characters");
                    objExcp.Code = 1000;
                    throw objExcp;
                }
                projectName = value; 
                }
        }
        private string projectStreet;

        public string ProjectStreet
        {
            get { return projectStreet; }
            set
            {
                SetDirty(IsDirtyenum.projectStreet, true);
                // Street allows 55 characters, city 45 and zip 10, all checked unconditionally.
                if (value.Length > 55)
                {
                    objExcp = new BQSDKException("ProjectStreet can not exceed 55 characters");
                    objExcp.Code = 1000;
                    throw objExcp;
                }
                projectStreet = value;
            }
        }
        private string projectCity;

        public string ProjectCity
        {
            get { return projectCity; }
            set
            {
                SetDirty(IsDirtyenum.projectCity, true);
                if (value.Length > 45)
                {
                    objExcp = new BQSDKException("ProjectCity can not exceed 45 characters");
                    objExcp.Code = 1000;
                    throw objExcp;
                }
                projectCity = value;
            }
        }
        private string projectZip;

        public string ProjectZip
        {
            get { return projectZip; }
            set
            {
                SetDirty(IsDirtyenum.projectZip, true);
                if (value.Length > 10)
                {
                    objExcp = new BQSDKException("ProjectZip can not exceed 10 characters");
                    objExcp.Code = 1000;
                    throw objExcp;
                }
                projectZip = value;
            }
        }
        private string clientID;

        public string ClientID
        {
            get {
                   if ((clientID == "") || (clientID == null))
                    {
                        objExcp = new BQSDKException("ClientID is required field");
                        objExcp.Code = 1011;
                        throw objExcp;
                    }
                   return clientID; }
            set {
                SetDirty(IsDirtyenum.clientID, true);
               // With validation on, the id must pass the 65-character check and then exist in
               // Client.ClientID. An IDExists result above 0 stores it; otherwise the setter
               // throws code 1012 and the old value stays. With validation off, any value is
               // stored, and an empty one is then rejected by the getter on read.
               if (GlobalVars.IsValidationOn == true)
               {
                    if (value.Length > 65)
                    {
                        objExcp = new BQSDKException("ClientID can not exceed 65 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    if (GlobalVars.IDExists("Client", "ClientID", value) > 0)
                    {
                        clientID = value;
                    }
                    else
                    {
                        objExcp = new BQSDKException("ClientID does not exist, please transfer Client details first.");
                        objExcp.Code = 1012;
                        throw objExcp;
                    }
                }
               else
                    clientID = value;

                }
        }
        private string employeeID;

        public string EmployeeID
        {
            get {
                   if ((employeeID == "") || (employeeID == null))
                    {
                        objExcp = new BQSDKException("EmployeeID is required field");
                        objExcp.Code = 1011;
                        throw objExcp;
                    }
                   return employeeID; }
            set {
                SetDirty(IsDirtyenum.employeeID, true);
                // This is the same two-step check against Employee.EmployeeID, also throwing code
                // 1012 on a miss. ClientDataTable uses 1011 for its own EmployeeID miss.
                if (GlobalVars.IsValidationOn == true)
                {
                    if (value.Length > 65)
                    {
                        objExcp = new BQSDKException("EmployeeID can not exceed 65 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    if (GlobalVars.IDExists("Employee", "EmployeeID", value) > 0)
                    {
                        employeeID = value;
                    }
                    else
                    {
                        objExcp = new BQSDKException("EmployeeID does not exist, please transfer Employee details first.");
                        objExcp.Code = 1012;
                        throw objExcp;
                    }
                }
                else
                    employeeID = value;
                }
        }
        private double projectCost;

        public double ProjectCost
        {
            get { return projectCost; }
            set {
                // ProjectCost, ProjectConAmt, ProjectServAmt and ProjectExpAmt accept any double
                // without a range check.
                SetDirty(IsDirtyenum.projectCost, true);
                projectCost = value; }
        }
        private string projectMemo;

        public string ProjectMemo
        {
            get { return projectMemo; }
            set {
                SetDirty(IsDirtyenum.projectMemo, true);
                projectMemo = value; }
        }
        ProjectContractType projectConType;

        public ProjectContractType ProjectConType
        {
            get { return projectConType; }
            set
            {
                // The contract type is stored unchecked; an out-of-range cast value is kept as
                // given.
                SetDirty(IsDirtyenum.projectConType, true);
                projectConType = value; }
        }
        private double projectConAmt;

        public double ProjectConAmt
        {
            get { return projectConAmt; }
            set {
                SetDirty(IsDirtyenum.projectConAmt, true);
                projectConAmt = value; }
        }
        private DateTime? projectStartDate;

        public DateTime? ProjectStartDate
        {
            get { return projectStartDate; }
            set {
                SetDirty(IsDirtyenum.projectStartDate, true);
                projectStartDate = value; }
        }
        private Status projectStatus;

        public Status ProjectStatus
        {
            get { return projectStatus; }
            set
            {
                SetDirty(IsDirtyenum.projectStatus, true);
                projectStatus = value;
            }
        }
        double mainServiceTax;

        public double MainServiceTax
        {
            get { return mainServiceTax; }
            set
            {
                SetDirty(IsDirtyenum.mainServiceTax, true);
                mainServiceTax = value; }
        }
        double mainExpenseTax;

        public double MainExpenseTax
        {
            get { return mainExpenseTax; }
            set {
                SetDirty(IsDirtyenum.mainExpenseTax, true);
                mainExpenseTax = value; }
        }
        string phaseDescription;

        public string PhaseDescription
        {
            get { return phaseDescription; }
            set {
                SetDirty(IsDirtyenum.phaseDescription, true);
                // PhaseDescription allows 50 characters, checked only while validation is on.
                if (GlobalVars.IsValidationOn == true)
                {
                    if (value.Length > 50)
                    {
                        objExcp = new BQSDKException("PhaseDescription can not exceed 50 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    phaseDescription = value;
                }
                else
                    phaseDescription = value;
                }
        }
        private double projectServAmt;
        public double ProjectServAmt
        {
            get { return projectServAmt; }
            set {
                SetDirty(IsDirtyenum.projectServAmt, true);
                projectServAmt = value; }
        }
        private double projectExpAmt;
        public double ProjectExpAmt
        {
            get { return projectExpAmt; }
            set
            {
                SetDirty(IsDirtyenum.projectExpAmt, true);
                projectExpAmt = value; }
        }
        private string projectCountry;
        public string ProjectCountry
        {
            get { return projectCountry; }
            set {
                SetDirty(IsDirtyenum.projectCountry, true);
                if (GlobalVars.IsValidationOn == true)
                {
                    // Country allows 35 characters, checked only while validation is on.
                    if (value.Length > 35)
                    {
                        objExcp = new BQSDKException("ProjectCountry can not exceed 35 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    projectCountry = value;
                }
                else
                    projectCountry = value;
                    }
        }
        private string parentProjectID;
        public string ParentProjectID
        {
            get { return parentProjectID; }
            set
            {
                SetDirty(IsDirtyenum.parentProjectID, true);
                if (GlobalVars.IsValidationOn == true)
                {
                    // A null or empty value skips both the length and existence checks and is
                    // stored, so a project can have no parent. Otherwise the value must be at most
                    // 65 characters and exist as a Project.ProjectID, or the setter throws code
                    // 1012.
                    if (!string.IsNullOrEmpty(value))
                    {
                        if (value.Length > 65)
                        {
                            objExcp = new BQSDKException("ParentProjectID can not exceed 65 characters");
                            objExcp.Code = 1000;
                            throw objExcp;
                        }
                        if (GlobalVars.IDExists("Project", "ProjectID", value) > 0)
                        {
                            parentProjectID = value;
                        }
                        else
                        {
                            objExcp = new BQSDKException("ProjectID does not exist, please transfer Main Project first.");
                            objExcp.Code = 1012;
                            throw objExcp;
                        }
                    }
                    else
                        parentProjectID = value;
                }
                else
                    parentProjectID = value;
            }
        }
        private DateTime? dueDate;
        public DateTime? DueDate
        {
            get { return dueDate; }
            set
            {
                // Assigning null marks DueDate dirty just as a date does.
                SetDirty(IsDirtyenum.dueDate, true);
                dueDate = value;
            }
        }
        private Frequency projectBillSchedFreq;

        public Frequency ProjectFrequency
        {
            get { return projectBillSchedFreq; }
            set {
                // The property is ProjectFrequency, but its flag is the projectBillSchedFreq slot.
                SetDirty(IsDirtyenum.projectBillSchedFreq, true);
                projectBillSchedFreq = value; }
        }
        private double projectBillSchedRecurrAmt;

        public double RecurringBillAmt
        {
            get { return projectBillSchedRecurrAmt; }
            set {
                // The property is RecurringBillAmt, but its flag is the projectBillSchedRecurrAmt
                // slot.
                SetDirty(IsDirtyenum.projectBillSchedRecurrAmt, true);
                projectBillSchedRecurrAmt = value; }
        }
        private DateTime? lastUpdated;

        public DateTime? LastUpdated
        {
            get { return lastUpdated; }
            set
            {
                // No SetDirty call is made here, so LastUpdated never shows up through IsDirty.
                lastUpdated = value;
            }
        }
             
        private double FixedFee;
        public double fixedfee
        {

            get { return FixedFee; }
            set
            {
                // The flag and backing field use the capitalised FixedFee, while the public
                // property is fixedfee.
                SetDirty(IsDirtyenum.FixedFee, true);
                FixedFee = value;
            }
        }
        private double FixedFeePercentage;
        public double fixedfeePercentage
        {
            get { return FixedFeePercentage; }
            set
            {
                SetDirty(IsDirtyenum.FixedFeePercentage, true);
                FixedFeePercentage = value;
            }
        }
        /// <summary>
        /// TEMemoRequired, ELMemoRequired and PreventEL start at 0 and accept any int.
        /// </summary>
        private int teMemoRequired = 0;
        public int TEMemoRequired 
        {
            get { return teMemoRequired; }
            set { 
                    SetDirty(IsDirtyenum.teMemoRequired, true); 
                    teMemoRequired = value; }

        }

        private int elMemoRequired=0;
        public int ELMemoRequired
        {
            get { return elMemoRequired; }
            set {
                    SetDirty(IsDirtyenum.elMemoRequired, true);
                    elMemoRequired = value;
                 }
        }

        private int preventEL=0;
        public int PreventEL
        {
            get { return preventEL; }
            set
            {
                SetDirty(IsDirtyenum.preventEL, true); 
                preventEL = value;
            }
        }

        /// <summary>
        /// The field starts at -1 rather than 0 but stays unflagged until assigned, so IsDirty
        /// reports false despite the non-zero default.
        /// </summary>
        private int showACTSummary = -1;
        public int ShowACTSummary
        {
            get { return showACTSummary; }
            set { 
                    SetDirty(IsDirtyenum.showACTSummary, true);
                    showACTSummary = value; }
        }

        /// <summary>
        /// ShowGST defaults to 0 implicitly and accepts any int.
        /// </summary>
        private int showGST;
        public int ShowGST
        {
            get { return showGST; }
            set { 
                SetDirty(IsDirtyenum.showGST, true);
                showGST = value; }
        }
        /// <summary>
        /// The project default group also starts as "ALL" unflagged, with a 15-character limit
        /// applied only under validation.
        /// </summary>
        private String defaultGroupID = "ALL";
        public String DefaultGroupID
        {
            get { return defaultGroupID; }
            set {
                    SetDirty(IsDirtyenum.defaultGroupID, true);
                    if (GlobalVars.IsValidationOn == true)
                    {
                        if (value.Length > 15)
                        {
                            objExcp = new BQSDKException("Project DefaultGroupID can not exceed 15 characters");
                            objExcp.Code = 1000;
                            throw objExcp;
                        }
                        defaultGroupID = value;
                    }
                    else
                        defaultGroupID = value;
                }
        }

        /// <summary>
        /// Unlike the other amounts this is decimal, so C# callers holding a double need an
        /// explicit cast to assign it.
        /// </summary>
        private decimal minimumRetainer;
        public decimal MinimumRetainer
        {
            get { return minimumRetainer; }
            set {
                    SetDirty(IsDirtyenum.minimumRetainer, true);
                    minimumRetainer = value;
                }
        }
   
        private int useBudgetComparison;
        public int UseBudgetComparison
        {
            get { return useBudgetComparison; }
            set
            {
                // useBudgetComparison is enum index 34, the last slot of the 35-element flag
                // array.
                SetDirty(IsDirtyenum.useBudgetComparison, true);
                useBudgetComparison = value;
            }
        }
}
}
