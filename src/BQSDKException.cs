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
		public int Code;

		public BQSDKException() : base(){}

		public BQSDKException(String message):base(message){}
	}
}
