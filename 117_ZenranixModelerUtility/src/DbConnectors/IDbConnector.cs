/*
 * Runs SQL with values passed as positional parameters; disposing releases the underlying
 * connection.
 */
using System;
using System.Data.Common;

namespace Zenranix.Modeler.Utility.DbConnectors
{
    public interface IDbConnector : IDisposable
    {
        DbCommand CreateCommand();

        void ExecuteNonQuery(string nonQuery, params object[] values);
        int ExecuteScalar(string query, params object[] values);
        DbDataReader ExecuteReader(string query, params object[] values);
    }
}
