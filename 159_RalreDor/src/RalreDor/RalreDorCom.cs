/*
 * Exposes a signing server, reached through RalreDorEngine, to COM clients. Init stores the
 * credentials, URL and temp folder and builds the engine, so it must run before any method that
 * calls the server. Calls chain as token request (OTP_request or OTP_request_with_gui),
 * OpenSignSession, then SignDoc, SignDocString or SignPdf, then CloseSignSession. The session id
 * is kept in _session between these calls, and a non-empty id passed to a signing or closing call
 * replaces it. Failures are reported through the last error code and message, which callers read
 * back with the two getters.
 */
using System;
using System.Linq;
using System.Web.Services.Protocols;
using System.Web.Services;
using System.IO;
using System.Runtime.InteropServices;
using Eu.Teltaza.MilleCommons.Utility;

//Il namespace deve avere come nome il nome dell'assembly
namespace RalreDor
{
    /// <summary>
    /// COM clients reach this class only through IRalreDorCom, since no class interface is
    /// generated. It is registered under the ProgId shown.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IRalreDorCom))]
    [ProgId("DraratiaCom")]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class RalreDorCom : IRalreDorCom
    {
        /// <summary>
        /// Filled from a failing response's code and message; SignPdf's catch block sets only the
        /// message.
        /// </summary>
        private string _lastErrorMessage; //errore
        private string _lastErrorCode;

        private string _userName; //parametri
        private string _password;
        private string _url;
        private string _workingTempDir;
        private string _prefixFileName;

        /// <summary>
        /// Set by OpenSignSession, replaced by a non-empty session_id passed to SignDoc, SignPdf or
        /// CloseSignSession, and emptied by clear_session and CloseSignSession.
        /// </summary>
        private string _session; //session

        /// <summary>
        /// Stays null until Init runs, and every method that calls the server dereferences it.
        /// </summary>
        private RalreDorEngine _engine;

        #region Metodi pubblici per la COM

        public int Init(string userName, string password, string url, string working_temp_dir, string prefix_file_name)
        {
            this._userName = userName;
            this._password = password;
            this._url = url;
            this._workingTempDir = working_temp_dir;
            this._prefixFileName = prefix_file_name;

            this.ClearError();

            // Each Init builds a fresh engine for the given URL, but the stored session id is left
            // as it was.
            _engine = new RalreDorEngine(url);

            return 0;
        }

        private void ClearError()
        {
            this._lastErrorMessage = string.Empty;
            this._lastErrorCode = string.Empty;
        }


        //azzera i dati di sessione
        public void clear_session()
        {
            this._session = string.Empty;
        }

        //restituisce il messaggio di errore
        public string get_last_error_message()
        {
            return this._lastErrorMessage;
        }

        //restituisce il codice di errore
        public string get_last_error_code()
        {
            return this._lastErrorCode;
        }


        public int OTP_request()
        {
            _lastErrorMessage = string.Empty;
            _lastErrorCode = string.Empty;

            Response response = _engine.OTP_request(_userName, _password);
            // Only an exact match with the success code returns 0. Any other code is stored and
            // also returned as a number, so it must parse as a 16-bit integer or Convert.ToInt16
            // throws to the caller.
            if (response.code == EncodedText.Strings.Get(unchecked(1962024240 - -367167597) ^ -1965775383))
                return 0;
            else
            {
                this._lastErrorCode = response.code;
                this._lastErrorMessage = response.message;
                return Convert.ToInt16(response.code);
            }
        }

        public string OTP_request_with_gui(string otp)
        {
            frmToken tokenForm = null;
            // Windows Forms needs an STA thread, so the dialog runs on its own thread. Join blocks
            // the COM caller until the dialog closes, and tokenForm is read only after that.
            System.Threading.Thread thread = new System.Threading.Thread(delegate ()
            {
                tokenForm = new frmToken(_engine, _userName, _password, otp);
                tokenForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                tokenForm.Activated += TokenForm_Activated;
                tokenForm.ShowDialog();
            });
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            thread.Start();
            thread.Join();

            // Token is set only by the OK button, so any other way of closing returns null.
            return tokenForm.Token;
        }

        /// <summary>
        /// Runs on each activation to keep the dialog above the calling application.
        /// </summary>
        void TokenForm_Activated(object sender, EventArgs e)
        {
            var form = (System.Windows.Forms.Form)sender;
            form.TopMost = true;
            form.BringToFront();
            form.Focus();
        }

        public string OpenSignSession(string token)
        {
            // The old session is cleared before the call, so a failed open leaves no stale id
            // behind.
            this._session = string.Empty;
            this._lastErrorMessage = string.Empty;
            this._lastErrorCode = string.Empty;

            //Utilizza le istanze globali
            OpenSignSessionResponse response = _engine.OpenSignSession(this._userName, this._password, token, this._workingTempDir);
            // On success the new id is stored for later signing calls and returned. On failure the
            // method returns an empty string and the caller reads the error getters.
            if (response.code == EncodedText.Strings.Get(1794034603 >> 4 ^ 112127182))
            {
                this._session = response.session;
                return this._session;
            }
            else
            {
                this._lastErrorCode = response.code;
                this._lastErrorMessage = response.message;
                return "";
            }
        }


        public string SignDoc(string session_id, string cda2_full_path, string xslt_full_path, bool automatic, string docType, string signMode, string processId)
        {
            _lastErrorMessage = string.Empty;
            _lastErrorCode = string.Empty;

            string xmlSource = string.Empty;
            // The whole CDA XML file is read here, and file errors propagate out of SignDoc
            // because it has no catch.
            using (var reader = new StreamReader(cda2_full_path))
            {
                xmlSource = reader.ReadToEnd();
            }

            // An empty or null session_id keeps the session stored by OpenSignSession.
            if (!string.IsNullOrEmpty(session_id))
                this._session = session_id;

            return this.SignDocString(xslt_full_path, automatic, docType, signMode, processId, xmlSource);

        }

        /// <summary>
        /// Signs with the session stored by OpenSignSession, CloseSignSession, SignDoc or SignPdf. On a server
        /// failure it records the error and then throws.
        /// </summary>
        public string SignDocString(string xslt_full_path, bool automatic, string docType, string signMode, string processId, string xml_source)
        {
            byte[] pdfCDA = null;

            //Esegue la XmlToPdfA
            pdfCDA = PdfUtils.XmlToPdfA2(xml_source, xslt_full_path);

            //Inietta il file Xml nel pdf
            using (MilleHL7.CdaInjection injection = new MilleHL7.CdaInjection())
            {
                // The same XML that was rendered to PDF/A through the XSLT is embedded into that
                // PDF before it is Base64-encoded for the server.
                pdfCDA = pdfCDA = injection.inject(pdfCDA, xml_source);
            }

            string base64Pdf = Convert.ToBase64String(pdfCDA);

            //Utilizza le istanze globali
            SignDocResponse signResponse = _engine.SignDoc(this._session, base64Pdf, automatic, docType, signMode, processId, this._url);
            if (signResponse.code != EncodedText.Strings.Get(985261684 ^ 985261568))
            {
                this._lastErrorCode = signResponse.code;
                this._lastErrorMessage = signResponse.message;
                throw new Exception(signResponse.message);
            }
            // The signed document is returned as Base64 text, and nothing is written to disk here.
            return signResponse.base64DocSigned;
        }


        /// <summary>
        /// Embeds the CDA XML into an existing PDF, signs it, writes the signed copy next to the
        /// input and returns it as Base64. Every exception, including a server failure, is caught
        /// and turned into an empty return with the message stored.
        /// </summary>
        public string SignPdf(string session_id, string cda2_full_path, string pdf_full_path, bool automatic, string docType, string signMode, string processId)
        {
            try
            {
                this._lastErrorMessage = string.Empty;
                this._lastErrorCode = string.Empty;

                string xmlSource = string.Empty;
                using (var reader = new StreamReader(cda2_full_path))
                {
                    xmlSource = reader.ReadToEnd();
                }

                var pdf = File.ReadAllBytes(pdf_full_path);
                //Inietta il file Xml nel pdf
                using (MilleHL7.CdaInjection injection = new MilleHL7.CdaInjection())
                {
                    pdf = pdf = injection.inject(pdf, xmlSource);
                }

                string base64Pdf = Convert.ToBase64String(pdf);

                if (!string.IsNullOrEmpty(session_id))
                    this._session = session_id;

                //Utilizza le istanze globali
                SignDocResponse signResponse = _engine.SignDoc(this._session, base64Pdf, automatic, docType, signMode, processId, this._url);
                // A non-success code is thrown so that the catch below handles it the same way as
                // file errors; the thrown message joins the code and the server message.
                if (signResponse.code != EncodedText.Strings.Get(1781438258 ^ 1481263980 ^ 845470762))
                {
                    this._lastErrorCode = signResponse.code;
                    this._lastErrorMessage = signResponse.message;
                    throw new Exception(signResponse.code + EncodedText.Strings.Get(unchecked(728268953 + -1986300317) ^ -1258031276) + signResponse.message);
                }


                {
                    var file = new System.IO.FileInfo(pdf_full_path);
                    // The output name is a fixed prefix plus the input's file name, in the input's
                    // folder. For example, C:\docs\a.pdf gets its signed copy in C:\docs under
                    // that prefix followed by a.pdf.
                    var full_path = Path.Combine(file.DirectoryName, EncodedText.Strings.Get(unchecked(291713524 + 1697468063) ^ 1989181757) + file.Name);
                    File.WriteAllBytes(full_path, System.Convert.FromBase64String(signResponse.base64DocSigned));

                    return signResponse.base64DocSigned;
                }

            }
            catch (Exception ex)
            {
                // When a temp folder is configured, the exception message is also written to a
                // fixed file name there, replacing any earlier content.
                if (!string.IsNullOrEmpty(_workingTempDir))
                {
                    File.WriteAllText(Path.Combine(_workingTempDir, EncodedText.Strings.Get(-987496258 >> 3 ^ -123436585)), ex.Message);
                }

                // After a server failure _lastErrorCode still holds the server code set before the
                // throw; after a file error it stays empty from the reset on entry.
                this._lastErrorMessage = ex.Message;
                return "";
            }
        }


        public int CloseSignSession(string sessionId)
        {
            this._lastErrorMessage = string.Empty;
            this._lastErrorCode = string.Empty;

            if (!string.IsNullOrEmpty(sessionId))
                this._session = sessionId;

            //Utilizza le istanze globali
            CloseSignSessionResponse response = _engine.CloseSignSession(this._session);
            // The stored session is emptied whatever the server answers, so even a failed close
            // forgets the id.
            this._session = string.Empty;

            if (response.code == EncodedText.Strings.Get(1256190815 ^ 1279158215 ^ 115447020))
                return 0;
            else
            {
                this._lastErrorCode = response.code;
                this._lastErrorMessage = response.message;
                return Convert.ToInt16(response.code);
            }

        }
        #endregion
        //metodo costruttore
        public RalreDorCom()
        {
            ModuleInit.Loader.Initialize();
            // Fields start as empty strings rather than null, so the getters and the IsNullOrEmpty
            // checks see empty values before Init runs.
            _lastErrorMessage = string.Empty;
            _lastErrorCode = string.Empty;

            _userName = string.Empty;
            _password = string.Empty;
            _url = string.Empty;
            _workingTempDir = string.Empty;
            _prefixFileName = string.Empty;

            _session = string.Empty;
        }
    }
}
