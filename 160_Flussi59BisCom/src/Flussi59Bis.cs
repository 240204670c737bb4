/*
 * COM entry point that opens one of two extraction windows over a Millewin connection. If a window
 * with the expected title is already open, it is only brought forward. Otherwise the connection
 * kept in mw is reused or created, logged in when needed, and handed to a new form along with the
 * X1V1 credentials and the logging settings set beforehand. The 59 bis path also resolves an ASL
 * code and must pass a manager check first.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Utility;
using DAO;
using DAO.Millewin;
using Beans;
using Elvetia.Millewin.Contract;

namespace Flussi59BisCom
{
    // The host connection class (a Millewin namespace is also in the build)
    using Millewin = DAO.Millewin.Millewin;

    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Flussi59Bis.1.0")]
    [ComVisible(true)]

    public class Flussi59Bis : IFlussi59Bis
    {
        /// <summary>
        /// Connection shared by both start methods; it is created on first use, kept across calls
        /// and set back to null only when the 59 bis check fails.
        /// </summary>
        IMillewin mw; 
        DBConnectionParams dbAAS;

        string aslCode;
        bool debug = false;
        bool log = false;
        string logdir = "";

        public Flussi59Bis()
        {}

        ~Flussi59Bis()
        {}

        public bool Log
        {
            set { log = value; }
        }

        public bool Debug
        {
            set { debug = value; }
        }

        public string LogDir
        {
            set { logdir = value; }
        }

        public void Start(string MwUsername, string MwPassword, string X1V1Username, string X1V1Password)
        {
            IntPtr winPtr = new System.IntPtr(0);
            // The title match is the single-instance guard: a second call while the window is open
            // focuses it instead of opening another.
            winPtr = Tools.FindWindow(null, "Estrazione 59 bis");
            if (winPtr == System.IntPtr.Zero)
            {
                // verifico connessione Mw
                if (mw == null)
                {
                    mw = new Millewin();
                    ManagerProxy.InitMW();
                }

                dbAAS = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
                // Log in only when no user is set, so the credentials passed to later calls are
                // ignored while the connection stays logged in.
                if (mw.User == null)
                {
                    mw.Connetti("1.01", string.Empty, MwUsername, MwPassword, dbAAS);
                }
                aslCode = mw.GetOpzionePerAssociante(mw.User.CodiceFiscale, "CODICE_DA_VISUALIZZARE_ASS");

                // A null or empty option falls back to the logged-in user's own ASL code.
                if (string.IsNullOrEmpty(aslCode))
                {
                    aslCode = mw.User.CodiceAsl;
                }

                using (LACN.Estrazione59BisManager op = new LACN.Estrazione59BisManager(mw, aslCode))
                {
                    try
                    {
                        op.Enter();
                    }
                    catch (Exception ex)
                    {
                        // Dropping the connection means the next Start builds a new one and logs
                        // it in; the form is not opened.
                        mw.Disconnetti();
                        mw = null;
                        MessageBox.Show(ex.Message);
                        return;
                    }
                }

                FormEstr59Bis frm = new FormEstr59Bis(mw, aslCode, dbAAS);
                frm.Username = X1V1Username;
                frm.Password = X1V1Password;
                frm.Log = log;
                frm.LogDir = logdir;
                frm.Show();
            }
            else
            {
                Tools.ShowWindow(winPtr, 1);  
                Tools.BringWindowToTop(winPtr); 
                Tools.SetFocus(winPtr);
            }
        }

        public void Start_StiliVita(string MwUsername, string MwPassword, string X1V1Username, string X1V1Password)
        {
            IntPtr winPtr = new System.IntPtr(0);
            winPtr = Tools.FindWindow(null, "Estrazione stili di vita");
            if (winPtr == System.IntPtr.Zero)
            {
                // verifico connessione Mw
                if (mw == null)
                {
                    mw = new Millewin();
                    ManagerProxy.InitMW();
                }

                if (mw.User == null)
                {
                    // Unlike Start, no database parameters are passed here.
                    mw.Connetti("1.01", string.Empty, MwUsername, MwPassword, null);
                }

                FormEstrStiliVita frm = new FormEstrStiliVita(mw, "");
                frm.Username = X1V1Username;
                frm.Password = X1V1Password;
                frm.Log = log;
                frm.LogDir = logdir;
                frm.Show();
            }
            else
            {
                Tools.ShowWindow(winPtr, 1);
                Tools.BringWindowToTop(winPtr);
                Tools.SetFocus(winPtr);
            }
        }
    }
}
