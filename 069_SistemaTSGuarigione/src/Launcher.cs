/*
 * Opens a certificates window for a chosen patient, or brings the open one to the front. It
 * rejects an empty patient id and patient-role users. It then loads the user and patient through
 * adapters built from the database connection parameters, reads stored credentials and the proxy,
 * and hands them to the form. Two static fields carry the form and a running flag from one call to
 * the next. GetFromUserOpzioni reads one user-option column through a SqlClient provider
 * connection.
 */
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

using Beans;

using DAO;
using DAO.Millewin;

namespace SistemaTS_Guarigione
{
    public class Launcher
    {
        /// <summary>
        /// True when no dialog thread runs. The thread clears it before building the form and sets
        /// it again after ShowDialog returns.
        /// </summary>
        private static bool _staStarter = true;
        /// <summary>
        /// Holds the last form created, so later calls can activate it while it is shown.
        /// </summary>
        private static frmCertificati _frm = null;

        internal IUser utente;

        public static void OpenGUI(string idUtente, Eu.Teltaza.MilleCommons.Beans.TipoUtente userRole, string idPaziente)
        {
            if (string.IsNullOrEmpty(idPaziente))
            {
                Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show("Non è stato selezionato alcun paziente!", "Attenzione!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // These parameters are shared by both adapters and by the proxy lookup below.
            Utility.DBConnectionParams pars = Utility.GenericUtils.GetParamsFromMillePs_dsn(Utility.GenericUtils.MilleDbCnnString());

            if (userRole == Eu.Teltaza.MilleCommons.Beans.TipoUtente.Patient)
            {
                Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show("Utente non abilitato alla trasmissione della privacy!", "Attenzione!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            MilleBridge.Adapter.Interface.IPazienteAdapter pAdapter = new MilleBridge.Adapter.PazienteAdapter(pars);
            MilleBridge.Adapter.Interface.IUserAdapter<IUser> uAdapter = new MilleBridge.Adapter.UserAdapter(pars);

            IUser utente = uAdapter.GetUserFromId(new IdMwUser(idUtente).IdStr);
            IPaziente paziente = pAdapter.GetPatientFromId(new IdMwPatient(idPaziente).IdStr);

            // Credentials are keyed by the loaded user's id. The certificate out value is
            // discarded.
            Credenziali cred = EncryptedCredentialsWrapper.GetCredenziali("SistemaTSUsername", true, utente.IdMw.IdStr, out System.Security.Cryptography.X509Certificates.X509Certificate2 _, "SistemaTSPassword");
            string strPassword = cred.Password;
            string strUsername = cred.Username;
            string Pincode = cred.Pincode;

            System.Net.WebProxy proxy1 = MillepatPorting.GetProxy(pars);
            
            if (_staStarter)
            {
                // The form runs its modal loop on a new thread, so OpenGUI returns at once.
                Thread t = new Thread(() =>
                {
                    _staStarter = false;
                    _frm = new frmCertificati(strUsername, strPassword, utente, paziente, Pincode, proxy1);
                    _frm.ShowDialog();
                    _staStarter = true;
                });

                // Windows Forms needs a single-threaded apartment, and this must be set before
                // Start.
                t.SetApartmentState(ApartmentState.STA);
                t.Start();
            }
            else
            {
                // The form belongs to the dialog thread, so BeginInvoke marshals the activation
                // onto it.
                _frm.BeginInvoke((MethodInvoker)(() =>
                {
                    _frm.BringToFront();
                    _frm.Activate();
                }));
            }
        }

        public static string GetFromUserOpzioni(string opz, string userid, Utility.DBConnectionParams pars)
        {
            // opz is spliced into the SQL text, so it must be one identifier or a dotted chain
            // such as "O.A_1". Empty or other input returns an empty string without querying.
            if (string.IsNullOrEmpty(opz) || !Regex.IsMatch(opz, @"^[A-Za-z_][A-Za-z0-9_]*(\.[A-Za-z_][A-Za-z0-9_]*)*$"))
                return string.Empty;

            using (var cnn = GetDbConnection(pars.ConnectionString()))
            {
                cnn.Open();
                var sql = "SELECT " + opz + " FROM UTENTE_PARAMETRI AS U JOIN OPZIONI_UT AS O ON U.ID_OP=O.ID_OPZIONE WHERE ID_UTEN=@id";
                using (var cmd = cnn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    var param = cmd.CreateParameter();
                    param.ParameterName = "@id";
                    param.Value = userid;
                    // The size is the id length with a minimum of 1, so a null or empty id gets 1.
                    // Prepare needs a size for variable-length parameters.
                    param.Size = System.Math.Max(1, (userid ?? string.Empty).Length);
                    cmd.Parameters.Add(param);
                    cmd.Prepare();
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Only the first row is used, read from the one selected column, the
                            // one named by opz. A NULL there makes the cast throw.
                            return (string)reader[0];
                        }
                    }
                }
            }
            // Reached when the query returns no row.
            return string.Empty;
        }

        private static System.Data.Common.DbConnection GetDbConnection(string conStr)
        {
            // The caller sets the string, opens the connection and disposes it.
            System.Data.Common.DbConnection con = System.Data.Common.DbProviderFactories.GetFactory("System.Data.SqlClient").CreateConnection();
            con.ConnectionString = conStr;
            return con;
        }
    }
}
