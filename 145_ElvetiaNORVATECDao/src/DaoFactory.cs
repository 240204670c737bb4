/*
 * Hands out the ADO implementations of the data-access interfaces, so callers depend only on
 * IUserDao, IQueueDao and IFiguraDao. Each call builds a new instance, and nothing is cached or
 * shared between calls. The parameterless getters leave the connection settings to the
 * implementation. The five-argument getQueueDao passes the server, database, credentials and port
 * as explicit strings.
 */
using Elvetia.NORVATEC.Dao.implAdo;
using System;

namespace Elvetia.NORVATEC.Dao
{
    class ConnectionStringException : Exception
    {
        public ConnectionStringException(string message) : base(message) { }

        public ConnectionStringException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// Factory per le dao
    /// </summary>
    public class DaoFactory
    {
        /// <summary>
        /// Ritorna UserDao Ado
        /// </summary>
        public static IUserDao getUserDao()
        {
            return new AdoUserDao();
        }

        /// <summary>
        /// Ritorna QueueDao Ado
        /// </summary>
        public static IQueueDao getQueueDao()
        {
            return new AdoQueueDao();
        }

        /// <summary>
        /// Ritorna QueueDao Ado
        /// </summary>
        public static IQueueDao getQueueDao(string serverip, string database, string uid, string pwd, string port)
        {
            return new AdoQueueDao(serverip, database, uid, pwd, port);
        }

        public static IFiguraDao getFiguraDao()
        {
            return new AdoFiguraDao();
        }
    }
}
