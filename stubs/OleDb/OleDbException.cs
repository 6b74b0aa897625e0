// Stand-in for the OLE DB providers (see OleDbConnection.cs): the error that a failed open or statement throws.
using System;
using System.Data.Common;

namespace System.Data.OleDb
{
    public sealed class OleDbException : DbException
    {
        public OleDbException(string message) : base(message)
        {
        }
    }
}
