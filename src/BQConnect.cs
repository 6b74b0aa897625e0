using System;
using System.IO;
using System.Text;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Runtime.InteropServices;


namespace BillQuickSDK2012
{
    /// <summary>
    /// To establish connection to database and perform initial database checks.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class BQConnect
    {

             /// <summary>
             /// Starts as JET; each Connect overload overwrites it. The parameterless Connect
             /// derives it from the returned connection string.
             /// </summary>
             internal Provider DatabaseType = Provider.JET;
        /// <summary>
        /// Values are fixed explicitly. This class only ever assigns JET or SQL.
        /// </summary>
        public enum Provider
        {
            JET = 0,
            SQL = 1,
            MSDE = 2,
            ORACLE = 3
        }

        /// <summary>
        /// The native license check returns zero when the key is accepted. VerifyKeys treats any
        /// other value as an invalid key (code 1005).
        /// </summary>
        [DllImport("BQTimeLock2012.dll")]
        static extern int IsRegKeyOK(string RegKey, string CompanyName, string AppCode, string AppChars);

        /// <summary>
        /// Fills the four caller-allocated StringBuilder buffers. A nonzero return means failure,
        /// and the message is in strErrMsg.
        /// </summary>
        [DllImport("BQConnection2012.dll")]
        static extern int GetDBConnectString(String strAppTitle, String strAppPath, StringBuilder strConnectionString, StringBuilder strDBFilePath, StringBuilder strErrMsg, StringBuilder strRegKeySearched);

        public BQConnect()
        {
            
        }
        /// <summary>
        /// To return the version number of Database Provider
        /// </summary>
        public Provider DatabaseProvider
        {
            get { return DatabaseType; }
        }

        /// <summary>
        /// Name and key go into the process-wide GlobalVars before they are verified, so they stay
        /// set even if VerifyKeys throws. Only string.Empty is compared, so a null name or key is
        /// not rejected here.
        /// </summary>
        public BQConnect(string CompanyName, string CompanyKey)
        {

            if (CompanyName != string.Empty && CompanyKey != string.Empty)
            {
                GlobalVars.CompanyName = CompanyName;
                GlobalVars.CompanyKey = CompanyKey;
                VerifyKeys();
            }
            else
            {
                BQSDKException excp = new BQSDKException("Company Name and Key can not be blank.");
                excp.Code = 1006;
                throw excp; 
            }
        }

        /// <summary>
        /// Fixed evaluation name/key pairs switch on evaluation mode; any other pair must pass the
        /// native check. IsInEvalMode is assigned on both success paths, so an earlier result never
        /// carries over. A blank value throws 1006 and a rejected key throws 1005.
        /// </summary>
        private void VerifyKeys()
        {
            if (GlobalVars.CompanyName != string.Empty && GlobalVars.CompanyKey != string.Empty)
            {
                //Check whether the company name and key are one of the evaluation pairs.
                //If yes, enable the evaluation mode. If not, check the license keys.

                if ((GlobalVars.CompanyName == "XYZ Consulting Corporation" && GlobalVars.CompanyKey == "QUER-POIU-ASDF-LKJH") ||
                    (GlobalVars.CompanyName == "Hendricks Consulting LLC" && GlobalVars.CompanyKey == "UTCR-MKCX-VEUD-A7TP"))
                {
                    GlobalVars.IsInEvalMode = true;
                }
                else
                {
                    // Product code and suffix are passed as fixed values.
                    if (IsRegKeyOK(GlobalVars.CompanyKey, GlobalVars.CompanyName, "BQSDK", "2008V900") != 0)
                    {

                        BQSDKException excp = new BQSDKException("Invalid license key.");
                        excp.Code = 1005;
                        throw excp;
                    }
                    else
                    {
                        GlobalVars.IsInEvalMode = false;
                    }
                }
            }
            else
            {
                BQSDKException excp = new BQSDKException("Company Name and Key can not be blank.");
                excp.Code = 1006;
                throw excp;
            }
 
        }

        /// <summary>
        /// To return/set the number of records to be retrieved in each page.
        /// </summary>
        public int PageSize
        {
            get { return GlobalVars.maxRowsReturned; }
            // The value is kept in GlobalVars, so it is shared by every instance rather than held
            // per object.
            set 
            {
                if (value <= 0)
                {

                    BQSDKException excep = new BQSDKException("Zero or negative rows are not allowed");
                    excep.Code = 1000;
                    throw excep;
                }
                GlobalVars.maxRowsReturned = value;  
            }
        }

        /// <summary>
        /// To set the BillQuick company name within SDK call.
        /// </summary>
        public String CompanyName
        {
            get { return GlobalVars.CompanyName; }
            set 
            {
                // Only the empty string is rejected; null is stored. A new name is not verified
                // here; the next Connect verifies it through VerifyKeys.
                if (value == "")
                {

                    BQSDKException excep = new BQSDKException("Company Name can not be blank");
                    excep.Code = 1000;
                    throw excep; 
                }
                GlobalVars.CompanyName = value; 
            }
        }

        /// <summary>
        /// To return the BillQuick company key within SDK call.
        /// </summary>
        public String CompanyKey
        {
            get { return GlobalVars.CompanyKey; }
            set {

                // Same rule as CompanyName: only "" throws 1000. The new key is verified on the
                // next Connect.
                if (value == "")
                {
                    BQSDKException excep = new BQSDKException("Company Key can not be blank");
                    excep.Code = 1000;
                    throw excep;
                }
                GlobalVars.CompanyKey = value;
            }
        }

        /// <summary>
        /// To return the company name in the active BillQuick data file.
        /// </summary>
        public String BillQuickCompanyName
        {
            get { return GlobalVars.BQCompanyName; }
        }

        /// <summary>
        /// To return the version number of BillQuick database.
        /// </summary>
        public String Version
        {
            get { return GlobalVars.Version; }
        }

        /// <summary>
        /// To return the full path of data file that currently connected.
        /// </summary>
        public String DBPath
        {
            get { return GlobalVars.gs_DBPath; }
        }

        /// <summary>
        /// To return the data file name by stripping the path of data file that currently connected.
        /// </summary>
        public String DBFileName
        {
            get { return GlobalVars.DBFileName; }
        }
        /// <summary>
        /// Writes one string value under the current user's SDK key and creates the key if it is
        /// absent. If the key cannot be opened or the write fails, the call returns silently, so
        /// Connect continues whether or not the setting was saved.
        /// </summary>
        private void AddKey(string key, string Value)
        {
            Microsoft.Win32.RegistryKey objRegKey;

            objRegKey = Microsoft.Win32.Registry.CurrentUser?.CreateSubKey("SOFTWARE\\BRINOMEX\\BQSDK");

            if (objRegKey == null)
            {
                return;
            }
            else
            {
                try
                {
                    objRegKey.SetValue(key, Value);
                }
                catch
                {
                } 
                finally
                {
                    // Runs after both a successful and a failed SetValue, so the handle is always
                    // released.
                    objRegKey.Close();
                }
               
            }
        }

        /// <summary>
        /// To initiate connection with default datafile as specified in registry.
        /// </summary>
        public void Connect()
        {
            //Verify the Company Name and License key for product activation.But do not raise exception if it is evaluation version.
            try
            {
                // The catch only rethrows. A blank or rejected key stops Connect before any
                // connection state is changed.
                VerifyKeys();
            }
            catch (Exception)
            {

                throw;
            }
                     
            // Under P/Invoke the native function writes into these buffers, and their capacity of
            // 255 is all the room it gets.
            StringBuilder strDBFilePath = new StringBuilder(255);
            StringBuilder strErrMsg = new StringBuilder(255);
            StringBuilder strRegKeySearched = new StringBuilder(255);
            StringBuilder strConnectionString = new StringBuilder(255);
            
            int ret_code;
            // Empty title and path are passed. On failure the native message becomes the exception
            // text with code 1009.
            ret_code = GetDBConnectString(string.Empty,string.Empty,strConnectionString,strDBFilePath,strErrMsg,strRegKeySearched);
            if (ret_code != 0)
            {

                BQSDKException excep = new BQSDKException(strErrMsg.ToString());
                excep.Code = 1009;
                throw excep;                  
            }
            else
            {
                GlobalVars.gb_AllowConnect = true;
                GlobalVars.gs_ConnStr = strConnectionString.ToString();
                GlobalVars.gs_DBPath = strDBFilePath.ToString();
                // The provider is inferred from text. A connection string containing "JET" in any
                // case counts as JET; everything else is recorded as SQL.
                if (strConnectionString.ToString().ToUpper().Contains("JET"))
                {
                    GlobalVars.gs_DataProvider = "JET";
                    DatabaseType = Provider.JET;
                }
                else
                {
                    GlobalVars.gs_DataProvider = "SQL";
                    DatabaseType = Provider.SQL;
                }
            }
            // The return value is ignored; validation failures arrive only as exceptions.
            gf_IsDBValid();
        }

        /// <summary>
        /// To initiate connection with user defined local datafile.
        /// </summary>
        /// <param name="DatabaseName">To specify datafile path.It should be absolute path or relative to calling application.</param>
        public void Connect(string DatabaseName)
        {
            //Verify the Company Name and License key for product activation.But do not raise exception if it is evaluation version .
            try
            {
                VerifyKeys();
            }
            catch (Exception)
            {

                throw;
            }
            // Each explicit overload fixes the provider itself instead of inferring it from the
            // connection string.
            DatabaseType = Provider.JET;

            AddKey("Database", DatabaseName);
            AddKey("DataProvider", "JET");
            
            StringBuilder strDBFilePath = new StringBuilder(255);
            StringBuilder strErrMsg = new StringBuilder(255);
            StringBuilder strRegKeySearched = new StringBuilder(255);
            StringBuilder strConnectionString = new StringBuilder(255);
            
            // A null DatabaseName throws NullReferenceException here, after both registry writes
            // have already been attempted.
            strDBFilePath.Append(DatabaseName.ToString());

            // For example, "C:\Data\bq.mdb" yields "Provider=Microsoft.Jet.OLEDB.4.0;Data
            // Source=C:\Data\bq.mdb" followed by the database password segment.
            strConnectionString.Append("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=");
            strConnectionString.Append(DatabaseName.ToString());
            strConnectionString.Append(";Jet OLEDB:Database Password=admin;");

            // gf_IsDBValid clears this flag at its start and sets it again only after every check
            // passes.
            GlobalVars.gb_AllowConnect = true;
            GlobalVars.gs_ConnStr = strConnectionString.ToString();
            GlobalVars.gs_DBPath = strDBFilePath.ToString();
            GlobalVars.gs_DataProvider = "JET";
            
            gf_IsDBValid();  
        }

        /// <summary>
        /// To initiate connection with user defined remote SQL Server using Integrated Security
        /// </summary>
        /// <param name="DatabaseName">To specify remote BillQuick SQL Server database name </param>
        /// <param name="ServerName">To specify remote SQL Server name</param>
        public void Connect(string DatabaseName, string ServerName)
        {
            //Verify the Company Name and License key for product activation.But do not raise exception if it is evaluation version .
            try
            {
                VerifyKeys();
            }
            catch (Exception)
            {

                throw;
            }
            DatabaseType = Provider.SQL;

            AddKey("DataProvider", "SQL");
            AddKey("DataSource", ServerName);
            AddKey("InitialCatalog", DatabaseName);
            // "1" selects Windows authentication; the four-argument overload writes "0".
            AddKey("UseWinAuth", "1");
            
            StringBuilder strDBFilePath = new StringBuilder(255);
            StringBuilder strErrMsg = new StringBuilder(255);
            StringBuilder strRegKeySearched = new StringBuilder(255);
            StringBuilder strConnectionString = new StringBuilder(255);
            
            // For SQL Server, gs_DBPath holds the database name rather than a file path.
            // DBFileName is therefore Path.GetFileName of that name, e.g. "BQData" stays "BQData".
            strDBFilePath.Append(DatabaseName.ToString());

            strConnectionString.Append("Provider=SQLOLEDB;Data Source=");
            strConnectionString.Append(ServerName.ToString());
            strConnectionString.Append(";Initial Catalog=");
            strConnectionString.Append(DatabaseName.ToString());
            // Example: server "SRV01" and database "BQData" give "Provider=SQLOLEDB;Data
            // Source=SRV01;Initial Catalog=BQData;Integrated Security = SSPI;".
            strConnectionString.Append(";Integrated Security = SSPI;");

            GlobalVars.gb_AllowConnect = true;
            GlobalVars.gs_ConnStr = strConnectionString.ToString();
            GlobalVars.gs_DBPath = strDBFilePath.ToString();
            GlobalVars.gs_DataProvider = "SQL";

            gf_IsDBValid();
        }

        /// <summary>
        /// To initiate connection with user defined remote SQL Server using SQL Server Security
        /// </summary>
        /// <param name="DatabaseName">To specify remote BillQuick SQL Server database name</param>
        /// <param name="ServerName">To specify remote SQL Server name</param>
        /// <param name="UserName">To specify SQL Server username</param>
        /// <param name="Password">To specify SQL Server password</param>
        public void Connect(string DatabaseName, string ServerName, string UserName, string Password)
        {
            //Verify the Company Name and License key for product activation.But do not raise exception if it is evaluation version .
            try
            {
                VerifyKeys();
            }
            catch (Exception)
            {

                throw;
            }
            DatabaseType = Provider.SQL;

            AddKey("DataProvider", "SQL");
            AddKey("DataSource", ServerName);
            AddKey("InitialCatalog", DatabaseName);
            AddKey("SQLsaPwd", Password);
            AddKey("SQLsaID", UserName);
            // "0" marks SQL Server authentication, in contrast to "1" in the integrated overload.
            AddKey("UseWinAuth", "0");
            
            StringBuilder strDBFilePath = new StringBuilder(255);
            StringBuilder strErrMsg = new StringBuilder(255);
            StringBuilder strRegKeySearched = new StringBuilder(255);
            StringBuilder strConnectionString = new StringBuilder(255);
            
            // A null argument throws NullReferenceException while the string is built, after the
            // registry writes.
            strDBFilePath.Append(DatabaseName.ToString());

            strConnectionString.Append("Provider=SQLOLEDB;Data Source=");
            strConnectionString.Append(ServerName.ToString());
            strConnectionString.Append(";Initial Catalog=");
            strConnectionString.Append(DatabaseName.ToString());
            strConnectionString.Append(";User ID=");
            strConnectionString.Append(UserName.ToString());
            strConnectionString.Append(";Password=");
            strConnectionString.Append(Password.ToString());
            strConnectionString.Append(";");
           
            GlobalVars.gb_AllowConnect = true;
            GlobalVars.gs_ConnStr = strConnectionString.ToString();
            GlobalVars.gs_DBPath = strDBFilePath.ToString();
            GlobalVars.gs_DataProvider = "SQL";
                        
            gf_IsDBValid();
        }

        //Check whether the specified data file is valid BillQuick database.
        private bool gf_IsDBValid()
        {
            string strSQL;
            String mstrTmp;
            int Version;
            BQSDKException excp;

            strSQL = "SELECT CoName FROM Company;";
            GlobalVars.gb_AllowConnect = false;
           
            try
            {
                // A BQSDKException is rethrown as is; any other exception also propagates and
                // leaves the flag false.
                mstrTmp = GlobalVars.gf_ExecuteQueryScalar(strSQL);
            }
            catch (BQSDKException ExBQSDK)
            {
                excp = ExBQSDK;
                throw excp;
            }

            if (GlobalVars.IsInEvalMode)
            {
                // In evaluation mode the data file's company name must match one of the evaluation
                // company names; otherwise 1007 is thrown.
                if ((mstrTmp != "XYZ Consulting Corporation") && (mstrTmp != "Hendricks Consulting LLC"))
                {
                    excp = new BQSDKException("BillQuick SDK is in Evaluation Mode. In evaluation mode data file company name should be \"XYZ Consulting Corporation\" or \"Hendricks Consulting LLC\"");
                    excp.Code = 1007;
                    throw excp;
                }


            }
            // A null or empty company name leaves the previous BQCompanyName in place.
            if (!string.IsNullOrEmpty(mstrTmp))
            {
                GlobalVars.BQCompanyName = mstrTmp;
            }
            
            strSQL = "SELECT Miscellaneous.VersionNum FROM Miscellaneous;";
            mstrTmp = GlobalVars.gf_ExecuteQueryScalar(strSQL);
            if (mstrTmp != "")
            {
                mstrTmp = mstrTmp.ToUpper();
            }

            // The text is parsed with the current culture, then rounded to the nearest integer,
            // with ties going to the even number. "8.6" becomes 9 and is accepted; "8.5" becomes 8
            // and throws 1008.
            Version = Convert.ToInt32(Convert.ToDouble(mstrTmp));
            if (Version  < 9)
            {
                excp = new BQSDKException("BillQuick SDK has detected incorrect version of BillQuick data file.\nThis version of SDK works only with BillQuick 2008 and better.");
                excp.Code = 1008;
                throw excp;
            }
            // Version keeps the uppercased text, not the rounded number.
            GlobalVars.Version = mstrTmp;
            if (!string.IsNullOrEmpty(GlobalVars.gs_DBPath))
            {
                GlobalVars.DBFileName = Path.GetFileName(GlobalVars.gs_DBPath);
            }
            GlobalVars.gb_AllowConnect = true;
            return true;
        }
     
    }
}
