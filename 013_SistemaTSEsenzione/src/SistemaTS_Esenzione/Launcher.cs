/*
 * Opens a certificate window for one patient and reads per-user option values from an Oracle
 * database. OpenGUI rejects calls with no patient or with the Cittadino role. It then loads the
 * user, patient, stored credentials and proxy using parameters taken from the Mille DSN, and shows
 * frmCertificati on its own STA thread. The static safeClose and frm fields are shared by all
 * calls, so while a window is open a further call only brings it forward.
 */
using Beans;
using DAO;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using MilleBridge.Adapter;
using MilleBridge.Adapter.Interface;
using System.Data.Common;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Utility;

namespace SistemaTS_Esenzione
{
    public class Launcher
    {
        /// <summary>
        /// True while no window is open; the worker thread clears it before creating the form and
        /// sets it again when ShowDialog returns.
        /// </summary>
        private static bool safeClose = true;
        private static frmCertificati frm = null;
        internal IUser currentUser;
        public static void OpenGUI(string idUtente, TipoUtente userRole, string idPaziente)
        {
            if (string.IsNullOrEmpty(idPaziente))
            {
                TopMostMessageBox.Show(Resources.noPatientSelected, Resources.errorMsg, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            DBConnectionParams dbParams = GenericUtils.GetParamsFromMillePs_dsn((string)GenericUtils.MilleDbCnnString());
            if (userRole == TipoUtente.Cittadino)
            {
                TopMostMessageBox.Show(Resources.missingPermissions, Resources.errorMsg, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            IUserAdapter<IUser> val = new UserAdapter(dbParams);
            IUser userFromId = val.GetUserFromId(new IdMwUser(idUtente).IdStr);
            IPaziente patientFromId = new PazienteAdapter(dbParams).GetPatientFromId(new IdMwPatient(idPaziente).IdStr);
            X509Certificate2 userX509Cert = null;
            string proxyUsr = string.Empty;
            Credenziali val2 = EncryptedCredentialsWrapper.GetCredenziali(nameof(Credenziali), true, userFromId.IdMw.IdStr, out userX509Cert, "SISTEMA TS - INTERFACCIAVISITE - ");
            string password = val2.Password;
            string username = val2.Username;
            string pincode = val2.Pincode;
            WebProxy proxy = MillepatPorting.GetProxy(dbParams);
            // Credentials and proxy are loaded before this check, so they are read even when an
            // open window is only brought to the front.
            if (!safeClose)
            {
                frm.BringToFront();
                frm.Activate();
                return;
            }
            Thread thread = new Thread((ThreadStart)delegate
            {
                safeClose = false;
                frm = new frmCertificati(username, password, userFromId, patientFromId, pincode, proxy);
                frm.ShowDialog();
                safeClose = true;
            });
            // Windows Forms dialogs need a single-threaded apartment; the thread is not joined, so
            // OpenGUI returns while the window stays open.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static string GetFromUserOpzioni(string opz, string userid, DBConnectionParams pars)
        {
            // The column name is joined into the SQL text, so only names of letters, digits and
            // underscores not starting with a digit pass; "stampa_1" is queried, "a b" gives an
            // empty string.
            if (string.IsNullOrEmpty(opz) || !Regex.IsMatch(opz, "^[A-Za-z_][A-Za-z0-9_]*$"))
            {
                return string.Empty;
            }
            using (DbConnection dbConnection = createDbConnection(pars.ConnectionString()))
            {
                dbConnection.Open();
                string text = "select " + opz + " from useropzioni where utente=@userid";
                using (DbCommand dbCommand = dbConnection.CreateCommand())
                {
                    dbCommand.CommandText = text;
                    DbParameter dbParameter = dbCommand.CreateParameter();
                    dbParameter.ParameterName = "userid";
                    dbParameter.Value = userid;
                    dbCommand.Parameters.Add(dbParameter);
                    dbCommand.Prepare();
                    using (DbDataReader dbDataReader = dbCommand.ExecuteReader())
                    {
                        // Only the first matching row is read; with no row the method falls
                        // through to the empty result.
                        if (dbDataReader.Read())
                        {
                            // Reads the one selected column, the one named by opz.
                            return (string)dbDataReader[0];
                        }
                    }
                }
            }

            return string.Empty;
        }
        private static DbConnection createDbConnection(string c)
        {
            // The caller opens and disposes the connection this returns.
            DbConnection dbConnection = DbProviderFactories.GetFactory("Oracle.ManagedDataAccess.Client").CreateConnection();
            dbConnection.ConnectionString = c;

            return dbConnection;
        }
    }

}
