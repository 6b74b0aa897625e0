#region Using Directives

using System;
using System.Data.OleDb;
using System.Data.Common;
using System.Data.SqlClient;
using System.Runtime.InteropServices;

#endregion

namespace BillQuickSDK2012
{
	/// <summary>
	/// Summary description for BQSDKException.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class BQSDKException:System.ApplicationException
	{
		/// <summary>
		/// Code starts at 0 because neither constructor sets it, so callers assign it after
		/// construction and before throwing.
		/// </summary>
		public int Code;

		public BQSDKException() : base(){}

		public BQSDKException(String message):base(message){}

		/// <summary>
		/// Error codes set on the Code field.
		/// </summary>
		public static class ErrorCodeProperty
		{
			/// <summary>
			/// The same numbers appear in BQSDKExceptionMessages and SDKExceptionCode below, so a
			/// value changed here has to change in both enums too.
			/// </summary>
			public const int InvalidSQLQuery = 1000;
			public const int ConnectionNotEstablished = 1004;
			public const int InvalidOrBlankClientID = 1011;
			public const int InvalidClientID = 1012;
			public const int ClientHasDependency = 1013;
			public const int RecordAlteredSinceLastUpdate = 1015;
		}
	}

	/// <summary>
	/// Error codes set on BQSDKException.Code.
	/// </summary>
	public enum BQSDKExceptionMessages
	{
		SQLnotSELECT = 1000,
		ConnectionNotEstablished = 1004,
		MandatoryFieldsNotSupplied = 1011,
		RecordDoesnotExist = 1012,
		DataHasBeenModified = 1015
	}

	/// <summary>
	/// Error codes set on BQSDKException.Code.
	/// </summary>
	public enum SDKExceptionCode
	{
		SQL_ERROR = 1000,
		CONNECTION_ERROR = 1004,
		MISSING_REQUIRED_FIELDS = 1011,
		RECORD_DO_NOT_EXIST = 1012,
		VALIDATION_ERROR = 1013,
		RECORD_DELETE_ERROR = 1013,
		RECORD_ALREADY_UPDATED = 1015
	}
}
