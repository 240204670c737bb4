// The main window of MilleACN, missing from the first commit: written from its uses (Program.Main,
// the forms reading its session values) and from the start protocol of the host (141's plug-in
// starts MilleACN_2.0.exe with "<user name> <password> <region code>"). It signs the user in with
// those arguments through DAO's LoginManager and keeps the values the forms share, the regional
// service among them from the region code.
using System;
using System.Windows.Forms;
using DAO;
using Elvetia.Millewin.Contract;
using Elvetia.NORVATEC.Contract;

namespace MilleACN
{
    public class frmMain : Form
    {
        public static bool SissActive;
        public static bool CalledFromMedir;
        public static bool CalledFromNORLEBEX;
        public static bool enable_PROXY;
        public static string Pin = string.Empty;
        public static iNorvatecLanvedor LanvedorInstance;

        // The "AcnDialog" log4net repository the forms and INPSMgr log to (logCfg/acn.2.0.log.xml, shipped by 041), set up
        // before any of them is built.
        static frmMain()
        {
            Elvetia.Log.LoggerManager.AddToLogger("AcnDialog", new System.IO.FileInfo(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logCfg", "acn.2.0.log.xml")));
        }

        public frmMain()
        {
            Text = "MilleAcn";
            Load += frmMain_Load;
        }

        /// <summary>
        /// The certificate the service holds for the patient under that protocol (frmRettificaINPS starts a correction
        /// from it), fetched with the PIN in use.
        /// </summary>
        public static IllnessCertificate.IllnessCertificateData DammiCertificatoDaProtocollo(Beans.Paziente paziente, string protocollo)
        {
            using (LACN.MedicalCertificateManager manager = new LACN.MedicalCertificateManager(Globals.Millewin))
            {
                string pin = Pin;
                IllnessCertificate.IllnessCertificateData certificato = manager.GetCertificato(paziente.CodiceFiscale, protocollo, ref pin);
                Pin = pin;
                return certificato;
            }
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            string[] args = Environment.GetCommandLineArgs();
            Utils.Init(new DAO.Millewin.Millewin());
            DAO.Millewin.ManagerProxy.InitMW();
            string errorMessage = string.Empty;
            using (LoginManager lm = new LoginManager(Globals.Millewin))
            {
                if (args.Length < 3 || !lm.bAccept(args[1], args[2], ref errorMessage, null))
                {
                    MessageBox.Show(args.Length < 3 ? "Nome utente o password non validi" : errorMessage, "MilleAcn", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Close();
                    return;
                }
            }
            Globals.Credentials = new DAO.CredenzialiManager(Globals.Millewin);
            ImpostaSessione(args.Length > 3 ? args[3] : string.Empty);
            Text += " [" + ((Beans.User)Globals.User).Username + "]";
        }

        /// <summary>
        /// The regional service the certificates go to, from the region code the host starts it with (its first three
        /// digits; 141 passes "0200"): NORNEZA's SISS (030), the Lanvedor MEDIR services (200, loaded from
        /// Lanvedor.Services.dll), NORLEBEX (060, as 188's MedicalCertificate reads it). enable_PROXY has no source.
        /// </summary>
        public static void ImpostaSessione(string codiceRegione)
        {
            SissActive = codiceRegione.StartsWith("030");
            CalledFromNORLEBEX = codiceRegione.StartsWith("060");
            CalledFromMedir = codiceRegione.StartsWith("200");
            LanvedorInstance = CalledFromMedir ? LanvedorUtils.CreateInstance() : null;
        }
    }
}
