using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data;
using System.Runtime.InteropServices;

namespace BillQuickSDK2012
{
    /// <summary>
    /// CurrencyMultiplier class is to retrieve the Currency Multiplier List from BillQuick data file.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class CurrencyMultiplier
    {
        /// <summary>
        ///  To return the Total Number of Pages that could be returned for Currency Multiplier List from BillQuick data file.
        /// </summary>
        /// <returns>Total Number of Pages that could be
        ///  returned for Currency Multiplier List from BillQuick data file</returns>
        public int GetTotalPages()
        {
            int NoOfPages = GlobalVars.NoOfRows("CurrencyMultiplier", "");
            return NoOfPages;
        }

        /// <summary>
        /// To return the Total Number of Pages that could be returned for Currency Multiplier List from BillQuick data file.
        /// </summary>
        /// <param name="sFilter">Condition to filter records.Just specify the 'where'clause.Do not specify the 'WHERE' keyword</param>
        /// <returns>Total Number of Pages that could be returned for Currency Multiplier List from BillQuick data file</returns>
        public int GetTotalPages(string sFilter)
        {
            int NoOfPages = GlobalVars.NoOfRows("CurrencyMultiplier", sFilter);
            return NoOfPages;
        }

        /// <summary>
        /// Only SQL that checkSQL accepts reaches GetDataTable; anything else throws 1000. PageNo
        /// is passed through unchanged.
        /// </summary>
        private DataTable GetCurrencyMultiplier(String strSQL, int PageNo)
        {
            if (GlobalVars.checkSQL(strSQL))
                return GlobalVars.GetDataTable(strSQL, PageNo);
            else
            {

                BQSDKException excp = new BQSDKException("The SQL Query should only be a SELECT Query");
                excp.Code = 1000;
                throw excp;
            }
        }

        /// <summary>
        /// To retrieve the array with Currency Multiplier Information Objects.
        /// </summary>
        /// <param name="FilterCreiteria">To filter records.Only specify the 'where' clause, do not specify the keyword 'WHERE'.</param>
        /// <param name="SortOrder">To sort retrieved objects.Only specify the 'Order By' clause, do not specify the phrase 'ORDER BY'.</param>
        /// <param name="PageNo">Which page to be retrieved</param>
        /// <returns>Array of Currency Multiplier Information Objects</returns>
        public CurrencyMultiplierDataTable[] GetCurrencyMultiplier(String FilterCreiteria, String SortOrder, int PageNo)
        {
            if (GlobalVars.gb_AllowConnect == true)
            {
                String strSQL = "SELECT * FROM CurrencyMultiplier ";
                // Only an empty string omits a clause. Filter and sort text are inserted exactly
                // as given, so they must be valid SQL for the connected provider.
                if (FilterCreiteria != "")
                {
                    strSQL = strSQL + " WHERE ";
                    strSQL = strSQL + FilterCreiteria;
                }
                if (SortOrder != "")
                {
                    strSQL = strSQL + " ORDER BY ";
                    strSQL = strSQL + SortOrder;
                }
                return GetCurrencyMultiplierBySQL(strSQL, PageNo);
            }
            else
            {
                BQSDKException excp = new BQSDKException("Connection not established");
                excp.Code = 1004;
                throw excp;
            }

        }

        /// <summary>
        /// To retrieve the array with Currency Multiplier Information Objects.
        /// </summary>
        /// <param name="PageNo">Which page to be retrieved</param>
        /// <returns>Array of Currency Multiplier Information Objects</returns>

        public CurrencyMultiplierDataTable[] GetCurrencyMultiplier(int PageNo)
        {
            if (GlobalVars.gb_AllowConnect == true)
            {
                String strSQL = "SELECT * FROM CurrencyMultiplier ";
                return GetCurrencyMultiplierBySQL(strSQL, PageNo);
            }
            else
            {
                BQSDKException excp = new BQSDKException("Connection not established");
                excp.Code = 1004;
                throw excp;

            }
        }
        /// <summary>
        /// The connection flag is checked again because this protected method can be called without
        /// going through the public overloads.
        /// </summary>
        protected CurrencyMultiplierDataTable[] GetCurrencyMultiplierBySQL(String strSQL, int PageNo)
        {

            if (GlobalVars.gb_AllowConnect == false)
            {
                BQSDKException excp = new BQSDKException("Connection not established");
                excp.Code = 1004;
                throw excp;
            }
            System.Data.DataTable dtCurrencyMultiplier;
            CurrencyMultiplierDataTable[] objCurrencyMultiplier;

            try
            {
                dtCurrencyMultiplier = GetCurrencyMultiplier(strSQL, PageNo);
            }
            catch (Exception excp)
            {
                throw excp;
            }
            // One slot more than the rows: index 0 is a placeholder and data starts at index 1.
            // For example, 3 rows give a length of 4, and no rows gives a length of 1.
            objCurrencyMultiplier = new CurrencyMultiplierDataTable[dtCurrencyMultiplier.Rows.Count + 1];
            // This global flag turns off setter validation while loaded values are assigned. The
            // finally block sets it back to true whether or not parsing throws.
            GlobalVars.IsValidationOn = false;

            objCurrencyMultiplier[0] = new CurrencyMultiplierDataTable();
            // The placeholder has CurrencyID Guid.Empty and Country "None"; its other fields keep
            // their defaults.
            objCurrencyMultiplier[0].CurrencyID = Guid.Empty;
            objCurrencyMultiplier[0].Country = "None";

            #region filling the data objects
            try
            {
                for (int i = 0; i < dtCurrencyMultiplier.Rows.Count; i++)
                {

                    objCurrencyMultiplier[i + 1] = new CurrencyMultiplierDataTable();
                    // Each row needs a parseable GUID, an integer multiplier and a date. int.Parse
                    // rejects "1.5", for example, and any failed parse throws before an array is
                    // returned.
                    objCurrencyMultiplier[i + 1].CurrencyID = new Guid(dtCurrencyMultiplier.Rows[i]["CurrencyID"].ToString());
                    objCurrencyMultiplier[i + 1].Country = dtCurrencyMultiplier.Rows[i]["Country"].ToString();
                    objCurrencyMultiplier[i + 1].CurrentMultiplier = int.Parse(dtCurrencyMultiplier.Rows[i]["CurrentMultiplier"].ToString());
                    objCurrencyMultiplier[i + 1].CurrencySymbol = dtCurrencyMultiplier.Rows[i]["CurrencySymbol"].ToString();
                    objCurrencyMultiplier[i + 1].DecimalChar = dtCurrencyMultiplier.Rows[i]["DecimalChar"].ToString();
                    objCurrencyMultiplier[i + 1].SeparatorChar = dtCurrencyMultiplier.Rows[i]["SeparatorChar"].ToString();
                    objCurrencyMultiplier[i + 1].LastUpdated = DateTime.Parse(dtCurrencyMultiplier.Rows[i]["LastUpdated"].ToString());
                    objCurrencyMultiplier[i + 1].CountryCode = dtCurrencyMultiplier.Rows[i]["CountryCode"].ToString();
                    

                    //Reset the isDirty property in all the properties to false.
                    objCurrencyMultiplier[i + 1].IsDirtyReset();                   

                }

                return objCurrencyMultiplier;
            }
            catch (Exception excp)
            {
                throw excp;
            }
            finally
            {
                if (dtCurrencyMultiplier != null)
                    dtCurrencyMultiplier = null;
                GlobalVars.IsValidationOn = true;
            }
            #endregion

        }

    }
}
