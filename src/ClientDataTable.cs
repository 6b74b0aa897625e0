/*
 * Holds one client record as a set of properties that can be exchanged through COM. Each setter
 * first marks its field in a lazily created dirty-flag array. Then, only while the process-wide
 * GlobalVars.IsValidationOn switch is true, it rejects strings over the column's length limit by
 * throwing BQSDKException with code 1000. A non-empty EmployeeID must also be found through
 * GlobalVars.IDExists, or the setter throws code 1011. The internal IsDirty and IsDirtyReset
 * methods let other code in the assembly ask which properties were assigned and clear those marks.
 * LastUpdated is the one property the flags do not track.
 */
using System;
using System.Runtime.InteropServices;

namespace BillQuickSDK2012
{
    /// <summary>
    /// AutoDual has COM generate a dual class interface from the public members, so COM clients can
    /// call these properties directly; adding, removing or reordering public members changes that
    /// generated interface.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ClientDataTable
    {
        /// <summary>
        /// Every field keeps its default: strings are null, both taxes are 0, Status is Active,
        /// ClientSince is null and DefaultGroupID is "ALL". No dirty-flag array exists until the
        /// first setter runs.
        /// </summary>
        public ClientDataTable()
        {
           
        }
        /// <summary>
        /// By declaration order, Active is 0 and Inactive is 1. The status field is never
        /// initialized, so a new record reports Active.
        /// </summary>
        public enum ClientStatus
        {
            Active,
            Inactive
        }
        /// <summary>
        /// Holds one flag per IsDirtyenum member, indexed by the member's integer value. Null means
        /// no tracked property has been assigned since construction.
        /// </summary>
        bool[] IsDirtyArray;
        /// <summary>
        /// Creates the array on first use with 30 slots, one for each IsDirtyenum member from
        /// clientID = 0 to defaultGroupID = 29. Adding an enum member requires raising this size,
        /// or setting the new property throws IndexOutOfRangeException. Every setter calls this
        /// with true before it validates, so a value rejected by a throw still leaves its flag set
        /// while the field keeps its old value.
        /// </summary>
        void SetDirty(IsDirtyenum arrayIndex, bool Flag)
        {
            if (IsDirtyArray == null)
            {
                IsDirtyArray = new bool[30];
            }
            IsDirtyArray[(int)arrayIndex] = Flag;
        }

        /// <summary>
        /// Answers whether the property was assigned since construction or the last reset. When the
        /// array was never created it returns false without allocating one.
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
        /// Does nothing if no setter has run yet, because IsDirtyArray is only created in SetDirty.
        /// </summary>
        internal void IsDirtyReset()
        {
            if (IsDirtyArray == null) return;
            // Clears the flags in place instead of dropping the array, so later IsDirty calls read
            // false from the same 30 slots.
            for (int intCtr = 0; intCtr <= IsDirtyArray.Length - 1; intCtr++)
            {
                IsDirtyArray[intCtr] = false;
            }
        }
        /// <summary>
        /// Member order fixes the array index, because SetDirty and IsDirty cast the member
        /// straight to int. Inserting a member mid-list shifts every later flag onto a different
        /// property.
        /// </summary>
        internal enum IsDirtyenum
        {
            clientID, 
            clientFedID, 
            clientCompany,
            clientStreet, 
            clientStreet2, 
            clientCity, 
            clientState, 
            clientZip,
            clientMemo, 
            clientLName, 
            clientFName,
            clientMI,
            clientSince,
            clientMainPhone, 
            clientMainExt,
            clientMainFax,
            clientMainSalt,
            mainServiceTax,
            mainExpenseTax,
            clientPhone,
            clientFax,
            clientEmail,
            clientURL,
            status,
            clientCountry,
            mobileNumber,
            employeeID,
            fsID,
            fsExpID,
            defaultGroupID

        }
        /// <summary>
        /// Each setter builds its exception in this shared field and throws it. The field is
        /// overwritten on every failed set and plays no part in the stored values.
        /// </summary>
        private BQSDKException objExcp;
        private string clientID;
        public string ClientID
        {
            get { return clientID; }
            set {

                SetDirty(IsDirtyenum.clientID, true);
                // With validation off, any string is stored as given, including null or one over
                // the limit. With validation on, a null value fails at value.Length with
                // NullReferenceException rather than BQSDKException.
                if (GlobalVars.IsValidationOn == true)
                {
                    // The test is strictly greater-than, so exactly 65 characters is accepted and
                    // 66 throws. Code 1000 is used for every length failure in this class.
                    if (value.Length > 65)
                    {
                        objExcp = new BQSDKException("ClientID can not exceed 65 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    clientID = value;
                }
                else
                    clientID = value;
                }
        }
        private string clientFedID;
        public string ClientFedID
        {
            get { return clientFedID; }
            set {
                SetDirty(IsDirtyenum.clientFedID, true);
                // The limit is 9: "123456789" is stored, while a 10-character id throws and the
                // field keeps its previous value.
                if (GlobalVars.IsValidationOn == true)
                {
                    if (value.Length > 9)
                    {
                        objExcp = new BQSDKException("Client Fed ID can not exceed 9 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    clientFedID = value;
                }
                else
                    clientFedID = value;
                }
        }
        private string clientCompany;
        public string ClientCompany
        {
            get { return clientCompany; }
            set { 
                SetDirty(IsDirtyenum.clientCompany, true);
                // Company, Street and Street2 share the same 55-character limit.
                if (GlobalVars.IsValidationOn == true)
                {
                    if (value.Length > 55)
                    {
                        objExcp = new BQSDKException("Client Company can not exceed 55 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    clientCompany = value;
                }
                else
                    clientCompany = value;
                }
        }
        private string clientStreet;
        public string ClientStreet
        {
            get { return clientStreet; }
            set { 
                SetDirty(IsDirtyenum.clientStreet, true);
                if (GlobalVars.IsValidationOn == true)
                {
                    if (value.Length > 55)
                    {
                        objExcp = new BQSDKException("Client Street can not exceed 55 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    clientStreet = value;
                }
                else
                    clientStreet = value;
                }
        }
        private string clientStreet2;
        public string ClientStreet2
        {
            get { return clientStreet2; }
            set {
                SetDirty(IsDirtyenum.clientStreet2, true);
                if (GlobalVars.IsValidationOn == true)
                {
                    if (value.Length > 55)
                    {
                        objExcp = new BQSDKException("client Street2 can not exceed 55 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    clientStreet2 = value;
                }
                else
                    clientStreet2 = value;
                }
        }
        private string clientCity;
        public string ClientCity
        {
            get { return clientCity; }
            set {
                SetDirty(IsDirtyenum.clientCity, true);
                // City allows up to 45 characters when validation is on.
                if (GlobalVars.IsValidationOn == true)
                {
                    if (value.Length > 45)
                    {
                        objExcp = new BQSDKException("Client City can not exceed 45 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    clientCity = value;
                }
                else
                    clientCity = value;
                }
        }
        private string clientState;
        public string ClientState
        {
            get { return clientState; }
            set {
                SetDirty(IsDirtyenum.clientState, true);
                if (GlobalVars.IsValidationOn == true)
                {
                    // State allows at most 3 characters: "CA" and "NSW" are stored, while "Cali"
                    // (4) throws code 1000.
                    if (value.Length > 3)
                    {
                        objExcp = new BQSDKException("Client State can not exceed 3 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    clientState = value;
                }
                else
                    clientState = value;
                }
        }
        private string clientZip;
        public string ClientZip
        {
            get { return clientZip; }
            set
            {
                SetDirty(IsDirtyenum.clientZip, true);
                if (GlobalVars.IsValidationOn == true)
                {
                    // The limit is 10, so a ZIP+4 value such as "12345-6789" fits exactly.
                    if (value.Length > 10)
                    {
                        objExcp = new BQSDKException("Client Zip code can not exceed 10 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    clientZip = value;
                }
                else
                    clientZip = value;
                }
        }
        private string clientMemo;
        public string ClientMemo
        {
            get { return clientMemo; }
            set {
                // Memo has no length check and stores any value, null included, whatever
                // IsValidationOn says; only the dirty flag is set.
                SetDirty(IsDirtyenum.clientMemo, true);
                clientMemo = value; }
        }
        private string clientLName;
        public string ClientLName
        {
            get { return clientLName; }
            set {
                SetDirty(IsDirtyenum.clientLName, true);
                // The last name, like the first name below, allows 45 characters.
                if (GlobalVars.IsValidationOn == true)
                {
                    if (value.Length > 45)
                    {
                        objExcp = new BQSDKException("Client Last Name can not exceed 45 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    clientLName = value;
                }
                else
                    clientLName = value;
            }
        }
        private string clientFName;
        public string ClientFName
        {
            get { return clientFName; }
            set {
                SetDirty(IsDirtyenum.clientFName, true);
                if (GlobalVars.IsValidationOn == true)
                {
                    if (value.Length > 45)
                    {
                        objExcp = new BQSDKException("Client First Name can not exceed 45 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    clientFName = value;
                }
                else
                    clientFName = value;
            }
        }
        private string clientMI;
        public string ClientMI
        {
            get { return clientMI; }
            set {

                SetDirty(IsDirtyenum.clientMI, true);
                if (GlobalVars.IsValidationOn == true)
                {
                    // Only one character is allowed: "J" is stored and "JK" throws. An empty
                    // string passes because its length is 0.
                    if (value.Length > 1)
                    {
                        objExcp = new BQSDKException("Client Middle Initials can not exceed 1 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    clientMI = value;
                }
                else
                    clientMI = value;
                }
        }
        private DateTime? clientSince;
        public DateTime? ClientSince
        {
            get { return clientSince; }
            set {
                // ClientSince is not validated. Assigning null marks the field dirty just as a
                // date does, so a cleared date can be told apart from one never touched.
                SetDirty(IsDirtyenum.clientSince, true);
                clientSince = value; }
        }
         private string clientMainPhone;
         public string ClientMainPhone
         {
             get { return clientMainPhone; }
             set
             {
                 SetDirty(IsDirtyenum.clientMainPhone, true);
                 // Main phone allows 25 characters, the same limit as MainFax, Phone, Fax and
                 // MobileNumber.
                 if (GlobalVars.IsValidationOn == true)
                 {
                     if (value.Length > 25)
                     {
                         objExcp = new BQSDKException("Client Main contact Phone no can not exceed 25 characters");
                         objExcp.Code = 1000;
                         throw objExcp;
                     }
                     clientMainPhone = value;
                 }
                 else
                     clientMainPhone = value;
             }
         }
         private string clientMainExt;
         public string ClientMainExt
         {
             get { return clientMainExt; }
             set
             {
                 SetDirty(IsDirtyenum.clientMainExt, true);
                 if (GlobalVars.IsValidationOn == true)
                 {
                     // The main extension allows up to 5 characters.
                     if (value.Length > 5)
                     {
                         objExcp = new BQSDKException("Client Main Extension can not exceed 5 characters");
                         objExcp.Code = 1000;
                         throw objExcp;
                     }
                     clientMainExt = value;
                 }
                 else
                     clientMainExt = value;
                 }
         }
         private string clientMainFax;
         public string ClientMainFax
         {
             get { return clientMainFax; }
             set {
                SetDirty(IsDirtyenum.clientMainFax, true);
                if (GlobalVars.IsValidationOn == true)
                {
                    if (value.Length > 25)
                    {
                        objExcp = new BQSDKException("Client Main Fax can not exceed 25 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    clientMainFax = value;
                }
                else
                    clientMainFax = value;
                }
         }
         private string clientMainSalt;
         public string ClientMainSalt
         {
             get { return clientMainSalt; }
             set {
                SetDirty(IsDirtyenum.clientMainSalt, true);
                if (GlobalVars.IsValidationOn == true)
                {
                    // The salutation allows up to 11 characters.
                    if (value.Length > 11)
                    {
                        objExcp = new BQSDKException("Client Salutation can not exceed 11 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    clientMainSalt = value;
                }
                else
                    clientMainSalt = value;
                }
         }
         double mainServiceTax;
         public double MainServiceTax
         {
             get { return mainServiceTax; }
             set {
                // Both tax properties accept any double, including negative values, with no range
                // check.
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
         private string clientPhone;
         public string ClientPhone
         {
             get { return clientPhone; }
             set {

                 SetDirty(IsDirtyenum.clientPhone, true);
                 if (GlobalVars.IsValidationOn == true)
                 {
                     if (value.Length > 25)
                     {
                         objExcp = new BQSDKException("Client Phone can not exceed 25 characters");
                         objExcp.Code = 1000;
                         throw objExcp;
                     }
                     clientPhone = value;
                 }
                 else
                     clientPhone = value;
                 }
         }
         private string clientFax;
         public string ClientFax
         {
             get { return clientFax; }
             set {
                SetDirty(IsDirtyenum.clientFax, true);
                if (GlobalVars.IsValidationOn == true)
                {
                    if (value.Length > 25)
                    {
                        objExcp = new BQSDKException("Client Fax can not exceed 25 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    clientFax = value;
                }
                else
                    clientFax = value;
                }
         }
         private string clientEmail;
         public string ClientEmail
         {
             get { return clientEmail; }
             set {
                SetDirty(IsDirtyenum.clientEmail, true);
                if (GlobalVars.IsValidationOn == true)
                {
                    // Email allows 255 characters; only the length is checked, not the format.
                    if (value.Length > 255)
                    {
                        objExcp = new BQSDKException("Client email can not exceed 255 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    clientEmail = value;
                }
                else
                    clientEmail = value;
                }
         }
         private string clientURL;
         public string ClientURL
         {
             get { return clientURL; }
             set {
                SetDirty(IsDirtyenum.clientURL, true);
                if (GlobalVars.IsValidationOn == true)
                {
                    // The URL allows 75 characters, checked only when validation is on.
                    if (value.Length > 75)
                    {
                        objExcp = new BQSDKException("Client URL can not exceed 75 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    clientURL = value;
                }
                else
                    clientURL = value;
                }
         }
         ClientStatus status;
         public ClientStatus Status
         {
             get { return status; }
             set {
                // Status is stored without a check. An int cast to ClientStatus outside Active and
                // Inactive is stored as given.
                SetDirty(IsDirtyenum.status, true);
                status = value; }
         }
         private string clientCountry;
         public string ClientCountry
         {
             get { return clientCountry; }
             set {
                SetDirty(IsDirtyenum.clientCountry, true);
                if (GlobalVars.IsValidationOn == true)
                {
                    // Country allows 35 characters.
                    if (value.Length > 35)
                    {
                        objExcp = new BQSDKException("Client Country can not exceed 35 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    clientCountry = value;
                }
                else
                    clientCountry = value;
                }
         }
         private string mobileNumber;
         public string MobileNumber
         {
             get { return mobileNumber; }
             set {

                SetDirty(IsDirtyenum.mobileNumber, true);
                if (GlobalVars.IsValidationOn == true)
                {
                    if (value.Length > 25)
                    {
                        objExcp = new BQSDKException("Client mobile number can not exceed 25 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    mobileNumber = value;
                }
                else
                    mobileNumber = value;
            }
        }
        private string employeeID;
        public string EmployeeID
        {
            get { return employeeID; }
            set {
                SetDirty(IsDirtyenum.employeeID, true);
                if (GlobalVars.IsValidationOn == true)
                {
                    // The 65-character check runs before the existence lookup, so an overlong id
                    // throws code 1000 without querying.
                    if (value.Length > 65)
                    {
                        objExcp = new BQSDKException("EmployeeID can not exceed 65 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    // An empty string skips the lookup and is stored, which clears the employee
                    // link; value.ToString() returns the same string.
                    if (value.ToString() != "")
                    {
                        // A non-empty id is looked up through GlobalVars.IDExists against
                        // Employee.EmployeeID. A result of 0 throws code 1011 and the id is not
                        // stored; any other result lets the assignment go through.
                        if (GlobalVars.IDExists("Employee", "EmployeeID", value.ToString()) == 0)
                        {
                           
                            objExcp = new BQSDKException("EmployeeID does not exist, please transfer its details first.");
                            objExcp.Code = 1011;
                            throw objExcp;
                        }
                    }

                    employeeID = value;
                }
                else
                    employeeID = value;
                }
        }
        private string fsID;
        public string FSID
        {
            get { return fsID; }
            set {
                 SetDirty(IsDirtyenum.fsID, true);
                if (GlobalVars.IsValidationOn == true)
                {
                    // FSID and FSExpID each allow 10 characters.
                    if (value.Length > 10)
                    {
                        objExcp = new BQSDKException("Client FSID can not exceed 10 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    fsID = value;
                }
                else
                    fsID = value;
                }
        }
        private string fsExpID;
        public string FSExpID
        {
            get { return fsExpID; }
            set {
                SetDirty(IsDirtyenum.fsExpID, true);
                if (GlobalVars.IsValidationOn == true)
                {
                    if (value.Length > 10)
                    {
                        objExcp = new BQSDKException("Client FSExpID can not exceed 10 characters");
                        objExcp.Code = 1000;
                        throw objExcp;
                    }
                    fsExpID = value;
                }
                else
                    fsExpID = value;
                }
        }

        /// <summary>
        /// The field starts as "ALL" without a dirty flag. IsDirty(defaultGroupID) stays false
        /// until a caller assigns it, even if the caller assigns "ALL" again.
        /// </summary>
        private String defaultGroupID = "ALL";
        public String DefaultGroupID
        {
            get { return defaultGroupID; }
            set
            {
                SetDirty(IsDirtyenum.defaultGroupID, true);
                if (GlobalVars.IsValidationOn == true)
                {
                    // DefaultGroupID allows 15 characters when validation is on.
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
        DateTime? lastUpdated;
        public DateTime? LastUpdated
        {
            get { return lastUpdated; }
            set
            {
                // LastUpdated has no IsDirtyenum member and never calls SetDirty, so assigning it
                // is invisible to IsDirty.
                lastUpdated = value;
            }
        }
    }
}
