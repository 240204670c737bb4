/*
 * Concrete Lazio provider that reads the SMS endpoint from a value under a HKEY_LOCAL_MACHINE
 * subkey. It also contains helpers that look up users and options in a PostgreSQL database through
 * the Npgsql ADO.NET factory.
 */
using System;
using Utility;
using Microsoft.Win32;
using System.Data;
using System.Data.Common;

namespace QuavoLio
{

    internal class LazioProvider : AbstractLazioProvider
    {

        public override String GetSMS_EndPoint()
        {
            return GetFromReg("SMS_Endpoint");
        }

        /// <summary>
        /// Returns an empty string when the subkey or the value is missing. That lets the base Init
        /// fall back to its default URL. The key is opened read-only.
        /// </summary>
        private static string GetFromReg(string RegStr)
        {
            RegistryKey key;
            key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Elvetia-Teltaza\mw_gate", false);
            if (key != null)
            {
                object objr = key.GetValue(RegStr);
                if (objr != null)
                {
                    return objr.ToString();
                }
                return string.Empty;
            }
            return string.Empty;
        }

        /// <summary>
        /// This runs a parameterised query and returns valore from the first matching row, or an
        /// empty string when no row matches. A null opz is sent as an empty string. A DBNull value
        /// would fail the string cast.
        /// </summary>
        private string GetFromUserOpzioni_old(String opz, string userid,DBConnectionParams pars)
        {
            using (DbConnection conn = CreateConnection(pars.ConnectionString()))
            {
                conn.Open();

                string cmdString = "SELECT valore FROM user_opzioni WHERE opzione = @opz AND userid = @userid";

                using (DbCommand command = conn.CreateCommand())
                {
                    command.CommandText = cmdString;

                    DbParameter par_opz = command.CreateParameter();
                    par_opz.ParameterName = "@opz";
                    par_opz.Value = opz ?? string.Empty;
                    command.Parameters.Add(par_opz);

                    DbParameter par_userid = command.CreateParameter();
                    par_userid.ParameterName = "@userid";
                    par_userid.Value = userid;
                    command.Parameters.Add(par_userid);

                    command.Prepare();

                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            return (string)reader["valore"];
                        }
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Like the option lookup, this returns the userid of the first row whose ut_cf matches, or
        /// an empty string when none does.
        /// </summary>
        private string GetUserIdFromCF(String cf, DBConnectionParams pars)
        {
            using (DbConnection conn = CreateConnection(pars.ConnectionString()))
            {
                conn.Open();

                string cmdString = "SELECT userid FROM users WHERE ut_cf = @cf";

                using (DbCommand command = conn.CreateCommand())
                {
                    command.CommandText = cmdString;

                    DbParameter par_userid = command.CreateParameter();
                    par_userid.ParameterName = "@cf";
                    par_userid.Value = cf;
                    command.Parameters.Add(par_userid);

                    command.Prepare();

                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            return (string)reader["userid"];
                        }
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// GetFactory throws unless a provider named "Npgsql" is registered with
        /// DbProviderFactories. The caller owns the returned connection and must open and dispose
        /// it.
        /// </summary>
        private DbConnection CreateConnection(String _connectionString)
        {
            DbConnection conn = DbProviderFactories.GetFactory("Npgsql").CreateConnection();
            conn.ConnectionString = _connectionString;
            return conn;
        }

    }

}
