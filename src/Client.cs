/*
 * Reads, adds, updates and deletes Client rows by building SQL text and passing it to GlobalVars
 * helpers, which hold the connection flag, data provider, schema version and validation switch
 * that these methods share. The public GetClient overloads assemble a SELECT and hand it to
 * GetClientBySQL, which runs it for one page and copies each row into a ClientDataTable whose
 * dirty flags are then cleared. UpdateClient writes only the columns flagged dirty since then.
 * FSID, FSExpID and DefaultGroupID are read and written only when GlobalVars.Version is 12 or
 * higher.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;

namespace BillQuickSDK2012
{
	/// <summary>
	/// AutoDual makes COM generate a dual class interface for Client, so script and late-bound COM
	/// clients can call these public methods as well as early-bound ones.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class Client
	{
		/// <summary>
		/// Passes the Client table with an empty filter to GlobalVars.NoOfRows and returns whatever
		/// count that helper computes for it.
		/// </summary>
		public int GetTotalPages()
		{
			int i = GlobalVars.NoOfRows("Client", "");
			return i;
		}
		/// <summary>
		/// Same as the overload without arguments, but sFilter is handed to GlobalVars.NoOfRows
		/// unchanged, so its format is whatever that helper accepts.
		/// </summary>
		public int GetTotalPages(string sFilter)
		{
			int i = GlobalVars.NoOfRows("Client", sFilter);
			return i;
		}
		/// <summary>
		/// This is the only place where a query reaches GlobalVars.GetDataTable. Every read passes
		/// through it, and text that GlobalVars.checkSQL rejects raises InvalidSQLQuery before
		/// anything runs. PageNo is forwarded as is, so GetDataTable alone decides which rows form
		/// a page.
		/// </summary>
		private DataTable GetClient(string strSQL, int PageNo)
		{
			if (GlobalVars.checkSQL(strSQL))
			{
				DataTable dtClientInfo = GlobalVars.GetDataTable(strSQL, PageNo);
				return dtClientInfo;
			}
			else
			{
				BQSDKException oE = new BQSDKException("The SQL Query should only be a SELECT Query");
				oE.Code = BQSDKException.ErrorCodeProperty.InvalidSQLQuery;
				throw (oE);
			}
		}
		/// <summary>
		/// Builds the query from the enum name and then appends the caller's filter and sort text
		/// verbatim. For example, Inactive with filter "ClientState = 'NY'" and sort "ClientID"
		/// gives SELECT * FROM Client WHERE status = 'Inactive' AND ClientState = 'NY' ORDER BY
		/// ClientID.
		/// </summary>
		public ClientDataTable[] GetClient(ClientDataTable.ClientStatus Status, string SortOrder, string FilterCreiteria, int PageNo)
		{
			// The connection flag is checked before any SQL is built. GetClientBySQL checks the
			// same flag again, because it is also reachable from derived classes.
			if (GlobalVars.gb_AllowConnect)
			{
				string strSQL = "SELECT * FROM Client WHERE status = '" + Status.ToString() + "'";
				// Only the exact empty string skips the clause. Any other value, including
				// whitespace, is joined with AND as a raw SQL condition.
				if (FilterCreiteria != "")
				{
					strSQL = strSQL + " AND ";
					strSQL = strSQL + FilterCreiteria;
				}
				// SortOrder is raw ORDER BY text, such as "ClientLName DESC". Passing an empty
				// string leaves the row order to the database.
				if (SortOrder != "")
				{
					strSQL = strSQL + " ORDER BY ";
					strSQL = strSQL + SortOrder;
				}

				return GetClientBySQL(strSQL, PageNo);
			}
			else
			{
				BQSDKException oE = new BQSDKException("Connection not established");
				oE.Code = BQSDKException.ErrorCodeProperty.ConnectionNotEstablished;
				throw (oE);
			}
		}
		/// <summary>
		/// Selects clients whose ClientID lies in an inclusive BETWEEN range. The comparison is on
		/// text, so "A1" to "B" also matches "A9" and "AZ" under the usual collations. Only the two
		/// IDs go through gf_CleanString. The filter and sort are appended exactly as in the status
		/// overload.
		/// </summary>
		public ClientDataTable[] GetClient(string FromID, string ToID, string SortOrder, string FilterCreiteria, int PageNo)
		{
			if (GlobalVars.gb_AllowConnect)
			{
				string strSQL = "SELECT * FROM Client WHERE ClientID BETWEEN '" + GlobalVars.gf_CleanString(FromID) + "' AND '" + GlobalVars.gf_CleanString(ToID) + "'";
				if (FilterCreiteria != "")
				{
					strSQL = strSQL + " AND ";
					strSQL = strSQL + FilterCreiteria;
				}
				if (SortOrder != "")
				{
					strSQL = strSQL + " ORDER BY ";
					strSQL = strSQL + SortOrder;
				}

				return GetClientBySQL(strSQL, PageNo);
			}
			else
			{
				BQSDKException oE = new BQSDKException("Connection not established");
				oE.Code = BQSDKException.ErrorCodeProperty.ConnectionNotEstablished;
				throw (oE);
			}
		}
		/// <summary>
		/// Reads every client with no filter or ordering, relying on GetDataTable's paging to limit
		/// the rows returned for PageNo.
		/// </summary>
		public ClientDataTable[] GetClient(int PageNo)
		{
			if (GlobalVars.gb_AllowConnect)
			{
				string strSQL = "SELECT * FROM Client";
				return GetClientBySQL(strSQL, PageNo);
			}
			else
			{
				BQSDKException oE = new BQSDKException("Connection not established");
				oE.Code = BQSDKException.ErrorCodeProperty.ConnectionNotEstablished;
				throw (oE);
			}
		}
		/// <summary>
		/// Runs strSQL for PageNo and maps each row by column name, so the query must return every
		/// column read below. Any SELECT that only names a subset fails with a missing-column error
		/// partway through. The result has one element per returned row, and an empty page yields
		/// an empty array rather than null.
		/// </summary>
		protected ClientDataTable[] GetClientBySQL(string strSQL, int PageNo)
		{
			if (GlobalVars.gb_AllowConnect == false)
			{
				BQSDKException oE = new BQSDKException("Connection not established");
				oE.Code = BQSDKException.ErrorCodeProperty.ConnectionNotEstablished;
				throw (oE);
			}
			DataTable oTable;
			try
			{
				oTable = GetClient(strSQL, PageNo);
			}
			catch (Exception e)
			{
				throw (e);
			}
			ClientDataTable[] oClientTable = new ClientDataTable[oTable.Rows.Count];
			// Validation is switched off while the returned objects are filled from stored data.
			// The finally block switches it back on whether mapping succeeds or throws.
			GlobalVars.IsValidationOn = false;
			try
			{
				for (int i = 0; i <= oTable.Rows.Count - 1; i++)
				{
					oClientTable[i] = new ClientDataTable();

					// NULL text columns become empty strings because DBNull.ToString returns an
					// empty string, so only the date and number columns below need explicit DBNull
					// checks.
					oClientTable[i].ClientID = oTable.Rows[i]["ClientID"].ToString();
					oClientTable[i].ClientCity = oTable.Rows[i]["ClientCity"].ToString();
					oClientTable[i].ClientCompany = oTable.Rows[i]["ClientCompany"].ToString();
					oClientTable[i].ClientCountry = oTable.Rows[i]["ClientCountry"].ToString();
					oClientTable[i].ClientEmail = oTable.Rows[i]["ClientEmail"].ToString();
					oClientTable[i].ClientFax = oTable.Rows[i]["ClientFax"].ToString();
					oClientTable[i].ClientFedID = oTable.Rows[i]["ClientFedID"].ToString();
					oClientTable[i].ClientFName = oTable.Rows[i]["ClientFName"].ToString();
					// A NULL ClientSince leaves the property at whatever default ClientDataTable
					// gives it. AddClient treats that default as meaning no date was supplied.
					if (Convert.IsDBNull(oTable.Rows[i]["ClientSince"]) == false)
						oClientTable[i].ClientSince = DateTime.Parse(oTable.Rows[i]["ClientSince"].ToString());
					oClientTable[i].ClientLName = oTable.Rows[i]["ClientLName"].ToString();
					oClientTable[i].ClientMainExt = oTable.Rows[i]["ClientMainExt"].ToString();
					oClientTable[i].ClientMainFax = oTable.Rows[i]["ClientMainFax"].ToString();
					oClientTable[i].ClientMainPhone = oTable.Rows[i]["ClientMainPhone"].ToString();
					oClientTable[i].ClientMainSalt = oTable.Rows[i]["ClientMainSalt"].ToString();
					oClientTable[i].ClientMemo = oTable.Rows[i]["ClientMemo"].ToString();
					oClientTable[i].ClientMI = oTable.Rows[i]["ClientMI"].ToString();
					oClientTable[i].ClientPhone = oTable.Rows[i]["ClientPhone"].ToString();
					oClientTable[i].ClientState = oTable.Rows[i]["ClientState"].ToString();
					oClientTable[i].ClientStreet = oTable.Rows[i]["ClientStreet"].ToString();
					oClientTable[i].ClientStreet2 = oTable.Rows[i]["ClientStreet2"].ToString();
					oClientTable[i].ClientURL = oTable.Rows[i]["ClientURL"].ToString();
					oClientTable[i].ClientZip = oTable.Rows[i]["ClientZip"].ToString();
					oClientTable[i].MobileNumber = oTable.Rows[i]["MobileNumber"].ToString();
					// Each NULL tax column is left at its default rather than parsed, because
					// double.Parse would throw on the empty string a DBNull produces.
					if (Convert.IsDBNull(oTable.Rows[i]["MainExpenseTax"]) == false)
						oClientTable[i].MainExpenseTax = double.Parse(oTable.Rows[i]["MainExpenseTax"].ToString());
					if (Convert.IsDBNull(oTable.Rows[i]["MainServiceTax"]) == false)
						oClientTable[i].MainServiceTax = double.Parse(oTable.Rows[i]["MainServiceTax"].ToString());
					oClientTable[i].EmployeeID = oTable.Rows[i]["EmployeeID"].ToString();
					// These three columns are read only for schema version 12 or higher. For
					// example, a Version of "11" converts to 11.0, skips the block and leaves the
					// properties unset.
					if (System.Convert.ToDouble(GlobalVars.Version) >= 12)
					{
						oClientTable[i].FSID = oTable.Rows[i]["FSID"].ToString();
						oClientTable[i].FSExpID = oTable.Rows[i]["FSExpID"].ToString();
						oClientTable[i].DefaultGroupID = oTable.Rows[i]["DefaultGroupID"].ToString();
					}
					// A NULL LastUpdated is replaced with the current UTC time, so every returned
					// object carries a timestamp the caller can later pass to UpdateClient.
					if (Convert.IsDBNull(oTable.Rows[i]["LastUpdated"]) == false)
						oClientTable[i].LastUpdated = DateTime.Parse(oTable.Rows[i]["LastUpdated"].ToString());
					else
						oClientTable[i].LastUpdated = DateTime.UtcNow;
					// Text other than exactly "Active" or "Inactive", including an empty string or
					// a different letter case, maps to Active.
					switch (oTable.Rows[i]["Status"].ToString())
					{
						case "Active":
							oClientTable[i].Status = ClientDataTable.ClientStatus.Active;
							break;
						case "Inactive":
							oClientTable[i].Status = ClientDataTable.ClientStatus.Inactive;
							break;
						default:
							oClientTable[i].Status = ClientDataTable.ClientStatus.Active;
							break;
					}
					// Clearing the dirty flags here is what keeps the assignments above from
					// counting as changes. Without it, a later UpdateClient would rewrite every
					// column it tracks.
					oClientTable[i].IsDirtyReset();
				}
				return oClientTable;
			}
			catch (Exception e)
			{
				throw (e);
			}
			finally
			{
				if (oTable != null)
					oTable = null;
				GlobalVars.IsValidationOn = true;
			}

		}
		/// <summary>
		/// Inserts one Client row and then one ClientGroupDetail row that links the new ClientID to
		/// the group "ALL" under a new GUID key. It returns the value from the first insert, and
		/// the second insert's result is not used.
		/// </summary>
		public int AddClient(ClientDataTable ClientData)
		{
			if (GlobalVars.gb_AllowConnect == false)
			{
				BQSDKException oE = new BQSDKException("Connection not established");
				oE.Code = BQSDKException.ErrorCodeProperty.ConnectionNotEstablished;
				throw (oE);
			}

			// A blank or null ClientID and an already used ClientID both raise
			// InvalidOrBlankClientID, so callers can tell them apart only by the message.
			if (ClientData.ClientID == "" || ClientData.ClientID == null)
			{
				BQSDKException oE = new BQSDKException("Client ID is required field");
				oE.Code = BQSDKException.ErrorCodeProperty.InvalidOrBlankClientID;
				throw (oE);
			}

			if (GlobalVars.IDExists("Client", "ClientID", ClientData.ClientID) > 0)
			{
				BQSDKException oE = new BQSDKException("ClientID already exist.");
				oE.Code = BQSDKException.ErrorCodeProperty.InvalidOrBlankClientID;
				throw (oE);
			}
			try
			{
				// The column list must stay in the same order as the values appended below.
				// ClientSince sits between ClientPhone and ClientState in both, and the three
				// version-12 columns come last in both.
				string strSQL = "INSERT INTO Client(ClientID,ClientCity,ClientCompany,ClientCountry,ClientEmail,ClientFax,ClientFedID,ClientFName,ClientLName";
				strSQL = strSQL + ",ClientMainExt,ClientMainFax,ClientMainPhone,ClientMainSalt,ClientMemo,ClientMI,ClientPhone,ClientSince,ClientState,";
				strSQL = strSQL + "ClientStreet,ClientStreet2,ClientURL,ClientZip,MainExpenseTax,MainServiceTax,MobileNumber,Status,EmployeeID,LastUpdated";
				// This Version test must match the one guarding the values below. Otherwise the
				// column and value counts differ.
				if (Convert.ToDouble(GlobalVars.Version) >= 12)
				{
					strSQL += ",FSID,FSExpID,DefaultGroupID";
				}
				strSQL = strSQL + ") VALUES (";
				strSQL = strSQL + GlobalVars.gf_AppendSQLInsertString(ClientData.ClientID, "", GlobalVars.gs_DataProvider) + ",";
				strSQL = strSQL + GlobalVars.gf_AppendSQLInsertString(ClientData.ClientCity, "", GlobalVars.gs_DataProvider) + ",";
				strSQL = strSQL + GlobalVars.gf_AppendSQLInsertString(ClientData.ClientCompany, "", GlobalVars.gs_DataProvider) + ",";
				strSQL = strSQL + GlobalVars.gf_AppendSQLInsertString(ClientData.ClientCountry, "", GlobalVars.gs_DataProvider) + ",";
				strSQL = strSQL + GlobalVars.gf_AppendSQLInsertString(ClientData.ClientEmail, "", GlobalVars.gs_DataProvider) + ",";
				strSQL = strSQL + GlobalVars.gf_AppendSQLInsertString(ClientData.ClientFax, "", GlobalVars.gs_DataProvider) + ",";
				strSQL = strSQL + GlobalVars.gf_AppendSQLInsertString(ClientData.ClientFedID, "", GlobalVars.gs_DataProvider) + ",";
				strSQL = strSQL + GlobalVars.gf_AppendSQLInsertString(ClientData.ClientFName, "", GlobalVars.gs_DataProvider) + ",";
				strSQL = strSQL + GlobalVars.gf_AppendSQLInsertString(ClientData.ClientLName, "", GlobalVars.gs_DataProvider) + ",";
				strSQL = strSQL + GlobalVars.gf_AppendSQLInsertString(ClientData.ClientMainExt, "", GlobalVars.gs_DataProvider) + ",";
				strSQL = strSQL + GlobalVars.gf_AppendSQLInsertString(ClientData.ClientMainFax, "", GlobalVars.gs_DataProvider) + ",";
				strSQL = strSQL + GlobalVars.gf_AppendSQLInsertString(ClientData.ClientMainPhone, "", GlobalVars.gs_DataProvider) + ",";
				strSQL = strSQL + GlobalVars.gf_AppendSQLInsertString(ClientData.ClientMainSalt, "", GlobalVars.gs_DataProvider) + ",";
				strSQL = strSQL + GlobalVars.gf_AppendSQLInsertString(ClientData.ClientMemo, "", GlobalVars.gs_DataProvider) + ",";
				strSQL = strSQL + GlobalVars.gf_AppendSQLInsertString(ClientData.ClientMI, "", GlobalVars.gs_DataProvider) + ",";
				strSQL = strSQL + GlobalVars.gf_AppendSQLInsertString(ClientData.ClientPhone, "", GlobalVars.gs_DataProvider) + ",";

				// If ClientSince is null, or its text equals the text of an unset DateTime under
				// that format, today's date is stored instead. Any other value is converted with
				// MakeUSDATE first.
				if (ClientData.ClientSince == null || ClientData.ClientSince.ToString().Equals("1/1/0001 12:00:00 AM"))
					strSQL = strSQL + GlobalVars.gf_AppendSQLInsertString(GlobalVars.MakeUSDATE(DateTime.Today.ToShortDateString()), "Date", GlobalVars.gs_DataProvider) + ",";
				else
					strSQL = strSQL + GlobalVars.gf_AppendSQLInsertString(GlobalVars.MakeUSDATE(ClientData.ClientSince.ToString()), "Date", GlobalVars.gs_DataProvider) + ",";

				strSQL = strSQL + GlobalVars.gf_AppendSQLInsertString(ClientData.ClientState, "", GlobalVars.gs_DataProvider) + ",";
				strSQL = strSQL + GlobalVars.gf_AppendSQLInsertString(ClientData.ClientStreet, "", GlobalVars.gs_DataProvider) + ",";
				strSQL = strSQL + GlobalVars.gf_AppendSQLInsertString(ClientData.ClientStreet2, "", GlobalVars.gs_DataProvider) + ",";
				strSQL = strSQL + GlobalVars.gf_AppendSQLInsertString(ClientData.ClientURL, "", GlobalVars.gs_DataProvider) + ",";
				strSQL = strSQL + GlobalVars.gf_AppendSQLInsertString(ClientData.ClientZip, "", GlobalVars.gs_DataProvider) + ",";
				// The tax values are sent with type "number" as their ToString text. An unset
				// value arrives as its default, for example "0".
				strSQL = strSQL + GlobalVars.gf_AppendSQLInsertString(ClientData.MainExpenseTax.ToString(), "number", GlobalVars.gs_DataProvider) + ",";
				strSQL = strSQL + GlobalVars.gf_AppendSQLInsertString(ClientData.MainServiceTax.ToString(), "number", GlobalVars.gs_DataProvider) + ",";
				strSQL = strSQL + GlobalVars.gf_AppendSQLInsertString(ClientData.MobileNumber, "", GlobalVars.gs_DataProvider) + ",";
				// Status is written as the enum name, either "Active" or "Inactive", which are the
				// strings GetClientBySQL maps back.
				strSQL = strSQL + GlobalVars.gf_AppendSQLInsertString(ClientData.Status.ToString(), "", GlobalVars.gs_DataProvider) + ",";
				strSQL = strSQL + GlobalVars.gf_AppendSQLInsertString(ClientData.EmployeeID, "", GlobalVars.gs_DataProvider) + ",";
				// LastUpdated is always set from the current UTC time and never from the caller's
				// object, so the database stamps every new row.
				strSQL = strSQL + GlobalVars.gf_AppendSQLInsertString(GlobalVars.MakeUSDATE(DateTime.UtcNow.ToString()), "date", GlobalVars.gs_DataProvider);
				if (System.Convert.ToDouble(GlobalVars.Version) >= 12)
				{
					strSQL += "," + GlobalVars.gf_AppendSQLInsertString(ClientData.FSID, "", GlobalVars.gs_DataProvider);
					strSQL += "," + GlobalVars.gf_AppendSQLInsertString(ClientData.FSExpID, "", GlobalVars.gs_DataProvider);
					strSQL += "," + GlobalVars.gf_AppendSQLInsertString(ClientData.DefaultGroupID, "", GlobalVars.gs_DataProvider);
				}
				strSQL = strSQL + ")";

				int i = GlobalVars.ExecuteNonQuery(strSQL);

				// Each new client also gets a ClientGroupDetail row under the group ID "ALL", with
				// its own GUID key and a UTC timestamp.
				string strSQLa = "INSERT INTO ClientGroupDetail(CGDetailID,ClientID,CGID, LastUpdated) VALUES( ";
				strSQLa = strSQLa + GlobalVars.gf_AppendSQLInsertString(System.Guid.NewGuid().ToString(), "guid", GlobalVars.gs_DataProvider) + ",";
				strSQLa = strSQLa + GlobalVars.gf_AppendSQLInsertString(ClientData.ClientID, "", GlobalVars.gs_DataProvider) + ",";
				strSQLa = strSQLa + GlobalVars.gf_AppendSQLInsertString("ALL", "", GlobalVars.gs_DataProvider) + ",";
				strSQLa = strSQLa + GlobalVars.gf_AppendSQLInsertString(GlobalVars.MakeUSDATE(DateTime.UtcNow.ToString()), "Date", GlobalVars.gs_DataProvider) + ")";
				GlobalVars.ExecuteNonQuery(strSQLa);
				return i;
			}
			catch (Exception e)
			{
				throw (e);
			}
		}
		/// <summary>
		/// LastUpdated is the timestamp the caller received when reading the record. If
		/// gf_CheckLastUpdate reports the stored row differs from it, RecordAlteredSinceLastUpdate
		/// is raised and nothing is written. The three checks run in order: blank ID, then
		/// existence, then staleness.
		/// </summary>
		public int UpdateClient(ClientDataTable ClientData, DateTime LastUpdated)
		{
			if (ClientData.ClientID == "" || ClientData.ClientID == null)
			{
				BQSDKException oE = new BQSDKException("ClientID is required field");
				oE.Code = BQSDKException.ErrorCodeProperty.InvalidOrBlankClientID;
				throw (oE);
			}

			if (GlobalVars.IDExists("Client", "ClientID", ClientData.ClientID) <= 0)
			{
				BQSDKException oE = new BQSDKException("ClientID " + ClientData.ClientID + " does not exist. Please provide a valid ClientID");
				oE.Code = BQSDKException.ErrorCodeProperty.InvalidClientID;
				throw (oE);
			}

			if (!GlobalVars.gf_CheckLastUpdate("Client", ClientData.ClientID, LastUpdated))
			{
				BQSDKException oE = new BQSDKException("The data for the ClientID (" + ClientData.ClientID + ") has been modified since the last time the data was retrieved by you.");
				oE.Code = BQSDKException.ErrorCodeProperty.RecordAlteredSinceLastUpdate;
				throw (oE);
			}

			try
			{
				// Each dirty field adds one fragment preceded by a comma, except ClientID, which
				// has none. A leading comma therefore appears whenever ClientID is not dirty, and
				// it is removed before "UPDATE Client SET" is prefixed.
				string strSQL = "";
				if (ClientData.IsDirty(ClientDataTable.IsDirtyenum.clientID))
					strSQL += GlobalVars.gf_AppendSQLUpdateString("ClientID", ClientData.ClientID, "", GlobalVars.gs_DataProvider);
				if (ClientData.IsDirty(ClientDataTable.IsDirtyenum.clientCity))
					strSQL = strSQL + "," + GlobalVars.gf_AppendSQLUpdateString("ClientCity", ClientData.ClientCity, "", GlobalVars.gs_DataProvider);
				if (ClientData.IsDirty(ClientDataTable.IsDirtyenum.clientCompany))
					strSQL = strSQL + "," + GlobalVars.gf_AppendSQLUpdateString("ClientCompany", ClientData.ClientCompany, "", GlobalVars.gs_DataProvider);
				if (ClientData.IsDirty(ClientDataTable.IsDirtyenum.clientCountry))
					strSQL = strSQL + "," + GlobalVars.gf_AppendSQLUpdateString("ClientCountry", ClientData.ClientCountry, "", GlobalVars.gs_DataProvider);
				if (ClientData.IsDirty(ClientDataTable.IsDirtyenum.clientEmail))
					strSQL = strSQL + "," + GlobalVars.gf_AppendSQLUpdateString("ClientEmail", ClientData.ClientEmail, "", GlobalVars.gs_DataProvider);
				if (ClientData.IsDirty(ClientDataTable.IsDirtyenum.clientFax))
					strSQL = strSQL + "," + GlobalVars.gf_AppendSQLUpdateString("ClientFax", ClientData.ClientFax, "", GlobalVars.gs_DataProvider);
				if (ClientData.IsDirty(ClientDataTable.IsDirtyenum.clientFedID))
					strSQL = strSQL + "," + GlobalVars.gf_AppendSQLUpdateString("ClientFedID", ClientData.ClientFedID, "", GlobalVars.gs_DataProvider);
				if (ClientData.IsDirty(ClientDataTable.IsDirtyenum.clientFName))
					strSQL = strSQL + "," + GlobalVars.gf_AppendSQLUpdateString("ClientFName", ClientData.ClientFName, "", GlobalVars.gs_DataProvider);
				if (ClientData.IsDirty(ClientDataTable.IsDirtyenum.clientLName))
					strSQL = strSQL + "," + GlobalVars.gf_AppendSQLUpdateString("ClientLName", ClientData.ClientLName, "", GlobalVars.gs_DataProvider);
				if (ClientData.IsDirty(ClientDataTable.IsDirtyenum.clientMainExt))
					strSQL = strSQL + "," + GlobalVars.gf_AppendSQLUpdateString("ClientMainExt", ClientData.ClientMainExt, "", GlobalVars.gs_DataProvider);
				if (ClientData.IsDirty(ClientDataTable.IsDirtyenum.clientMainFax))
					strSQL = strSQL + "," + GlobalVars.gf_AppendSQLUpdateString("ClientMainFax", ClientData.ClientMainFax, "", GlobalVars.gs_DataProvider);
				if (ClientData.IsDirty(ClientDataTable.IsDirtyenum.clientMainPhone))
					strSQL = strSQL + "," + GlobalVars.gf_AppendSQLUpdateString("ClientMainPhone", ClientData.ClientMainPhone, "", GlobalVars.gs_DataProvider);
				if (ClientData.IsDirty(ClientDataTable.IsDirtyenum.clientMainSalt))
					strSQL = strSQL + "," + GlobalVars.gf_AppendSQLUpdateString("ClientMainSalt", ClientData.ClientMainSalt, "", GlobalVars.gs_DataProvider);
				if (ClientData.IsDirty(ClientDataTable.IsDirtyenum.clientMemo))
					strSQL = strSQL + "," + GlobalVars.gf_AppendSQLUpdateString("ClientMemo", ClientData.ClientMemo, "", GlobalVars.gs_DataProvider);
				if (ClientData.IsDirty(ClientDataTable.IsDirtyenum.clientMI))
					strSQL = strSQL + "," + GlobalVars.gf_AppendSQLUpdateString("ClientMI", ClientData.ClientMI, "", GlobalVars.gs_DataProvider);
				if (ClientData.IsDirty(ClientDataTable.IsDirtyenum.clientPhone))
					strSQL = strSQL + "," + GlobalVars.gf_AppendSQLUpdateString("ClientPhone", ClientData.ClientPhone, "", GlobalVars.gs_DataProvider);
				if (ClientData.IsDirty(ClientDataTable.IsDirtyenum.clientSince))
					strSQL = strSQL + "," + GlobalVars.gf_AppendSQLUpdateString("ClientSince", GlobalVars.MakeUSDATE(ClientData.ClientSince.ToString()), "date", GlobalVars.gs_DataProvider);
				if (ClientData.IsDirty(ClientDataTable.IsDirtyenum.clientState))
					strSQL = strSQL + "," + GlobalVars.gf_AppendSQLUpdateString("ClientState", ClientData.ClientState, "", GlobalVars.gs_DataProvider);
				if (ClientData.IsDirty(ClientDataTable.IsDirtyenum.clientStreet))
					strSQL = strSQL + "," + GlobalVars.gf_AppendSQLUpdateString("ClientStreet", ClientData.ClientStreet, "", GlobalVars.gs_DataProvider);
				if (ClientData.IsDirty(ClientDataTable.IsDirtyenum.clientStreet2))
					strSQL = strSQL + "," + GlobalVars.gf_AppendSQLUpdateString("ClientStreet2", ClientData.ClientStreet2, "", GlobalVars.gs_DataProvider);
				if (ClientData.IsDirty(ClientDataTable.IsDirtyenum.clientURL))
					strSQL = strSQL + "," + GlobalVars.gf_AppendSQLUpdateString("ClientURL", ClientData.ClientURL, "", GlobalVars.gs_DataProvider);
				if (ClientData.IsDirty(ClientDataTable.IsDirtyenum.clientZip))
					strSQL = strSQL + "," + GlobalVars.gf_AppendSQLUpdateString("ClientZip", ClientData.ClientZip, "", GlobalVars.gs_DataProvider);
				if (ClientData.IsDirty(ClientDataTable.IsDirtyenum.mainExpenseTax))
					strSQL = strSQL + "," + GlobalVars.gf_AppendSQLUpdateString("MainExpenseTax", ClientData.MainExpenseTax.ToString(), "number", GlobalVars.gs_DataProvider);
				if (ClientData.IsDirty(ClientDataTable.IsDirtyenum.mainServiceTax))
					strSQL = strSQL + "," + GlobalVars.gf_AppendSQLUpdateString("MainServiceTax", ClientData.MainServiceTax.ToString(), "number", GlobalVars.gs_DataProvider);
				if (ClientData.IsDirty(ClientDataTable.IsDirtyenum.mobileNumber))
					strSQL = strSQL + "," + GlobalVars.gf_AppendSQLUpdateString("MobileNumber", ClientData.MobileNumber, "", GlobalVars.gs_DataProvider);
				if (ClientData.IsDirty(ClientDataTable.IsDirtyenum.status))
					strSQL = strSQL + "," + GlobalVars.gf_AppendSQLUpdateString("Status", ClientData.Status.ToString(), "", GlobalVars.gs_DataProvider);
				if (ClientData.IsDirty(ClientDataTable.IsDirtyenum.employeeID))
					strSQL = strSQL + "," + GlobalVars.gf_AppendSQLUpdateString("EmployeeID", ClientData.EmployeeID, "", GlobalVars.gs_DataProvider);
				// LastUpdated is appended unconditionally, so the SET list is never empty even
				// when no field is dirty, and every successful update moves the row's timestamp
				// forward.
				strSQL = strSQL + "," + GlobalVars.gf_AppendSQLUpdateString("LastUpdated", GlobalVars.MakeUSDATE(DateTime.UtcNow.ToString()), "date", GlobalVars.gs_DataProvider);
				if (System.Convert.ToDouble(GlobalVars.Version) >= 12)
				{
					if (ClientData.IsDirty(ClientDataTable.IsDirtyenum.fsID))
						strSQL = strSQL + "," + GlobalVars.gf_AppendSQLUpdateString("FSID", ClientData.FSID, "", GlobalVars.gs_DataProvider);
					if (ClientData.IsDirty(ClientDataTable.IsDirtyenum.fsExpID))
						strSQL = strSQL + "," + GlobalVars.gf_AppendSQLUpdateString("FSExpID", ClientData.FSExpID, "", GlobalVars.gs_DataProvider);
					if (ClientData.IsDirty(ClientDataTable.IsDirtyenum.defaultGroupID))
						strSQL = strSQL + "," + GlobalVars.gf_AppendSQLUpdateString("DefaultGroupID", ClientData.DefaultGroupID, "", GlobalVars.gs_DataProvider);
				}
				// The WHERE clause is appended before the comma check, which is why the StartsWith
				// test looks only at the start of the whole string. For example, with only
				// ClientCity dirty the text begins ",ClientCity fragment,LastUpdated fragment
				// WHERE ...", and the first character is removed.
				strSQL = strSQL + " WHERE ClientID='" + GlobalVars.gf_CleanString(ClientData.ClientID) + "'";
				if (strSQL.StartsWith(",") == true)
					strSQL = strSQL.Substring(1);
				strSQL = "UPDATE Client SET " + strSQL;

				int i = GlobalVars.ExecuteNonQuery(strSQL);
				// The dirty flags are cleared only after the statement runs. If the statement
				// throws, the same object can be resubmitted with its changes still marked.
				ClientData.IsDirtyReset();
				return i;

			}
			catch (Exception e)
			{
				throw (e);
			}
		}
		/// <summary>
		/// Deletion is refused with ClientHasDependency whenever CanDeleteClient returns a message.
		/// Otherwise the value from GlobalVars.ExecuteNonQuery is returned.
		/// </summary>
		public int DeleteClient(string ClientID)
		{
			if (GlobalVars.gb_AllowConnect == false)
			{
				BQSDKException oE = new BQSDKException("Connection not established");
				oE.Code = BQSDKException.ErrorCodeProperty.ConnectionNotEstablished;
				throw (oE);
			}

			// The ID is cleaned once here, so CanDeleteClient receives it already cleaned and
			// inserts it into its query as is.
			string strCanDelete = CanDeleteClient(GlobalVars.gf_CleanString(ClientID));

			if (strCanDelete != "")
			{
				BQSDKException oE = new BQSDKException(strCanDelete);
				oE.Code = BQSDKException.ErrorCodeProperty.ClientHasDependency;
				throw (oE);
			}
			try
			{
				string strSQL = "DELETE FROM Client Where ClientID='" + GlobalVars.gf_CleanString(ClientID) + "'";

				return GlobalVars.ExecuteNonQuery(strSQL);
			}
			catch (Exception e)
			{
				throw (e);
			}
		}
		/// <summary>
		/// Returns an explanation when at least one Project row references ClientID, and an empty
		/// string when none do. DeleteClient treats any non-empty result as a blocking dependency.
		/// </summary>
		private string CanDeleteClient(string ClientID)
		{
			string strSQL = "";
			strSQL = "SELECT Count(*) FROM Project WHERE ClientID = '" + ClientID + "';";
			// The scalar count is converted to double, so any positive count, such as 1 or 3,
			// blocks deletion.
			if (Convert.ToDouble(GlobalVars.gf_ExecuteQueryScalar(strSQL)) > 0)
			{
				return "The Client currently has some Projects associated with it and hence it cannot be deleted.";
			}
			else
				return "";

		}
	}
}
