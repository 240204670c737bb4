/*
 * Declares the callback signature for SQL execution events and the list of database kinds a
 * manager can target.
 */
using System.Data.SqlClient;
using System.Data.Common;

namespace Eu.Teltaza.X1V1Gateway.DAL
{
    public delegate void SqlExecuteDelegate (object sender, SqlExecuteEventArgs e);
    /// <summary>
    /// Tipo di database
    /// </summary>
    public enum DatabaseType
    {
        Unknown,
        MSSqlServer,
        Oracle,
        OracleODP,
        OleDB
    }
}
