/*
 * Sends barcode requests for a printer to a remote server over HTTP and turns the replies into
 * return values, out parameters and a stored error message. Each public call packs its arguments
 * with RGRegoleFuncProt, posts the packet through GetResponseFromMillewin to a URL built from the
 * address set by Init, and decodes the reply with the same class. The millewin-aware DammiBarcode
 * and ImpostaBarcode build on these calls. When no barcode is available, they can resume from a
 * value saved in an option or show a modal dialog before asking the server again.
 * CheckCodiceControllo and ScriviLogBlocchetto work on their own, with no server call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Eu.Teltaza.MilleCommons.Utility;

namespace Barcode.Client
{
    public class BarcodeClient : IBarcodeClient
    {
        #region Dati Membro

        /// <summary>
        /// Server port used in every request URL; it starts at 10084 and Init replaces it.
        /// </summary>
        private int m_nMillewinServerPort;
        /// <summary>
        /// Server host for request URLs; it stays empty until Init runs, so earlier requests build
        /// a URL with no host.
        /// </summary>
        private string m_ip;
        /// <summary>
        /// Message of the last failed call, cleared after each successful one; the millewin-aware
        /// methods throw it when a call reports an error.
        /// </summary>
        private string m_strErrorMsg;
        /// <summary>
        /// Holds the user's surname and name, set in DammiBarcode(string, IMillewin) and passed to
        /// FormNumRicetta.
        /// </summary>
        private string m_strDBPath;
        /// <summary>
        /// Sent as a cookie value with every request; each instance creates its own new GUID.
        /// </summary>
        private Guid m_SharedSecretKeyAlwaysOnlineManager;

        #endregion

        #region Costruttore

        public BarcodeClient()
        {
            // default
            m_nMillewinServerPort = 10084;
            m_ip = string.Empty;
            m_strErrorMsg = string.Empty;
            m_strDBPath = string.Empty;
            m_SharedSecretKeyAlwaysOnlineManager = Guid.Empty;
            // The GUID is fixed for the life of the instance, so all requests from one client
            // carry the same cookie.
            m_SharedSecretKeyAlwaysOnlineManager = Guid.NewGuid();
        }

        #endregion

        /// <summary>
        /// Strips any path up to the last backslash: with no backslash, LastIndexOf gives -1 and
        /// the whole name is kept. A null name throws before the try, so it is not turned into
        /// -100.
        /// </summary>
        public void SetBarcode(string nomeStampante, string barcode, bool ordineinverso, out int nErrore)
        {
            // prendo solo il nome della stampante senza il percorso
            nomeStampante = nomeStampante.Substring(nomeStampante.LastIndexOf('\\') + 1);

            int nRet = 0;
            string sMsg = string.Empty;

            try
            {
                // Simulazione della comunicazione in remoting
                using (RGRegoleFuncProt rgfuncToRemote = new RGRegoleFuncProt())
                {

                    // Prototipo di funzione
                    // Int32 KPCKBarcode(ref string stampante, ref string barcode, ref bool ordineinverso, ref Int32 ErrCode)
                    // Method used to "Set" barcode value into database
                    rgfuncToRemote.AddParamByRef(nomeStampante);
                    // Parameters are added in the order of the remote prototype; the server reads
                    // them by position.
                    rgfuncToRemote.AddParamByRef(barcode);
                    rgfuncToRemote.AddParamByRef(ordineinverso);
                    rgfuncToRemote.AddParamByRef(nRet);

                    // invio dei dati
                    sMsg = GetResponseFromMillewin(RPC_BarcodeFunction.SetBarcode, rgfuncToRemote.Serialize());

                }

                // ricevo e legggo il pacchetto di risposta
                using (RGRegoleFuncProt rgfunc = RGRegoleFuncProt.Deserialize(sMsg))
                {
                    // Only the return value is read back as the error code; the by-ref parameters
                    // in the reply are ignored.
                    nErrore = Convert.ToInt32(rgfunc.RetValue);
                }

                // Azzera il messaggio di errore in caso di successo
                m_strErrorMsg = "";
            }
            catch (Exception e)
            {
                // Any failure in sending, parsing or converting gives the caller -100, with the
                // details left in m_strErrorMsg.
                nErrore = -100;
                m_strErrorMsg = e.Message;
            }
        }




        /// <summary>
        /// The enum member's name becomes the last path segment of the URL, so renaming a member
        /// changes the endpoint called.
        /// </summary>
        private string GetResponseFromMillewin(RPC_BarcodeFunction rpcfun, string request)
        {
            return GetResponseFromMillewin(rpcfun.ToString(), request);
        }

        /// <summary>
        /// Exceptions are not handled here; they reach the public callers, whose catch blocks turn
        /// them into -100.
        /// </summary>
        private string GetResponseFromMillewin(string method, string request)
        {
            string response = string.Empty;

            try
            {
                // Restituisce la risposta
                Utility.BReq reqAST = new Utility.BReq();

                // The URL is assembled from the path prefix, host, port separator, port, path
                // separator, the barcode sub-path and finally the method name.
                string httpRequest = Eu.Teltaza.MilleCommons.Beans.BarcodeBeans.HTTP_PATH;
                httpRequest += m_ip;
                httpRequest += Eu.Teltaza.MilleCommons.Beans.BarcodeBeans.HTTP_PORT_SEPARATOR;
                httpRequest += m_nMillewinServerPort.ToString();
                httpRequest += Eu.Teltaza.MilleCommons.Beans.BarcodeBeans.HTTP_PATH_SEPARATOR;
                httpRequest = httpRequest + Eu.Teltaza.MilleCommons.Beans.BarcodeBeans.HTTP_PATH_SUB_BARCODE + method;

                Cookie c = new Cookie(Eu.Teltaza.MilleCommons.Beans.BarcodeBeans.HTTP_COOKIE_SHARED_SECRET_KEY, this.m_SharedSecretKeyAlwaysOnlineManager.ToString());

                // The reply body is appended to the empty response string, so the raw text is kept
                // if XML parsing finds no nodes.
                response += reqAST.HttpPost(httpRequest, request, "", "", c, 60000, null);

                List<Utility.VisualNode> nodeList = new Utility.XmlParser(response).GetVisualNodeList();

                // When the reply holds nodes, only the last node's trimmed name is returned; that
                // text is the serialized packet that the callers deserialize.
                if (nodeList.Count > 0)
                {
                    response = nodeList[nodeList.Count - 1].NodeName.Trim();                    
                }
            }
            catch(TimeoutException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return response;
        }


        /// <summary>
        /// Asks the server for the printer's next barcode. The initial direction flag and error
        /// code sent are only placeholders for the by-ref slots.
        /// </summary>
        public string DammiBarcode(string nomeStampante, out bool ordineinverso, out int nErrore)
        {
            // prendo solo il nome della stampante senza il percorso
            nomeStampante = nomeStampante.Substring(nomeStampante.LastIndexOf('\\') + 1);

            int nRet = 0;
            bool bordineInverso = false;
            string sMsg = string.Empty;

            try
            {
                // Simulazione della comunicazione in remoting
                using (RGRegoleFuncProt rgfuncToRemote = new RGRegoleFuncProt())
                {
                    // Prototipo di funzione
                    // string KPCGetBarcode.KPCGetBarcode( ref string stampante, ref bool ordineinverso, ref int ErrCode)
                    // Method used to "Get" barcode value from database
                    rgfuncToRemote.AddParamByRef(nomeStampante);
                    rgfuncToRemote.AddParamByRef(bordineInverso);
                    rgfuncToRemote.AddParamByRef(nRet);

                    // invio dei dati
                    sMsg = GetResponseFromMillewin(RPC_BarcodeFunction.DammiBarcode, rgfuncToRemote.Serialize());
                }

                // ricevo e legggo il pacchetto di risposta
                using (RGRegoleFuncProt rgfunc = RGRegoleFuncProt.Deserialize(sMsg))
                {
                    // Indices 1 and 2 match the order the parameters were added: name at 0,
                    // direction at 1, error code at 2.
                    sMsg = Convert.ToString(rgfunc.RetValue);
                    bordineInverso = Convert.ToBoolean(rgfunc.ParametersByRef[1]);
                    nErrore = Convert.ToInt32(rgfunc.ParametersByRef[2]);
                }

                // Azzera il messaggio di errore in caso di successo
                m_strErrorMsg = "";
            }
            catch (Exception e)
            {
                // Setto il messaggio di errore
                m_strErrorMsg = e.Message;

                // return default value
                nErrore = -100;
                // On failure the barcode is empty and the direction is false, unless the flag was
                // already decoded before the error.
                ordineinverso = bordineInverso;
                return "";
            }

            // Setto il parametro di output
            ordineinverso = bordineInverso;

            return sMsg;
        }




        /// <summary>
        /// Builds the same packet as DammiBarcode but calls the ReadBarcode endpoint, decoding the
        /// reply the same way.
        /// </summary>
        public string ReadBarcode(string nomeStampante, out bool ordineinverso, out int nErrore)
        {
            // prendo solo il nome della stampante senza il percorso
            nomeStampante = nomeStampante.Substring(nomeStampante.LastIndexOf('\\') + 1);

            int nRet = 0;
            bool bordineInverso = false;
            string sMsg = string.Empty;

            try
            {
                // Simulazione della comunicazione in remoting
                using (RGRegoleFuncProt rgfuncToRemote = new RGRegoleFuncProt())
                {
                    // Prototipo di funzione
                    // string KPCGetBarcode.KPCGetBarcode( ref string stampante, ref bool ordineinverso, ref int ErrCode)
                    // Method used to "Get" barcode value from database
                    rgfuncToRemote.AddParamByRef(nomeStampante);
                    rgfuncToRemote.AddParamByRef(bordineInverso);
                    rgfuncToRemote.AddParamByRef(nRet);

                    // invio dei dati
                    sMsg = GetResponseFromMillewin(RPC_BarcodeFunction.ReadBarcode, rgfuncToRemote.Serialize());
                }

                // ricevo e legggo il pacchetto di risposta
                using (RGRegoleFuncProt rgfunc = RGRegoleFuncProt.Deserialize(sMsg))
                {
                    sMsg = Convert.ToString(rgfunc.RetValue);
                    bordineInverso = Convert.ToBoolean(rgfunc.ParametersByRef[1]);
                    nErrore = Convert.ToInt32(rgfunc.ParametersByRef[2]);
                }

                // Azzera il messaggio di errore in caso di successo
                m_strErrorMsg = "";
            }
            catch (Exception e)
            {
                // Setto il messaggio di errore
                m_strErrorMsg = e.Message;

                // return default value
                nErrore = -100;
                ordineinverso = bordineInverso;
                return "";

            }

            // Setto il parametro di output
            ordineinverso = bordineInverso;

            return sMsg;
        }



        /// <summary>
        /// Returns a barcode for the printer. If the server has none, it first offers to resume
        /// from a value saved in the StampantiLabel options. Otherwise it falls back to
        /// ImpostaBarcode, which may show a dialog.
        /// </summary>
        public string DammiBarcode(string nomeStampante, Elvetia.Millewin.Contract.IMillewin millewin)
        {
            // prendo solo il nome della stampante senza il percorso
            nomeStampante = nomeStampante.Substring(nomeStampante.LastIndexOf('\\') + 1);

            int nRet = 0;
            bool ordineInverso = false;

            DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg("BarcodeClient", "Prelevo il blocchetto per la stampante: " + nomeStampante, Eu.Teltaza.MilleCommons.Beans.LogLevel.DEBUG);

            string sBarcode = this.DammiBarcode(nomeStampante, out ordineInverso, out nRet);

            DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg("BarcodeClient", "Blocchetto: " + sBarcode, Eu.Teltaza.MilleCommons.Beans.LogLevel.DEBUG);

            // Any nonzero code throws. A nonzero code that the server itself reports leaves
            // m_strErrorMsg empty, so the exception message is empty.
            if (nRet != 0)
            {
                throw new Exception(m_strErrorMsg);
            }

            // The sixteen-zero value is handled like an empty one. Only a truly empty reply checks
            // for a saved value to resume from.
            if (string.IsNullOrEmpty(sBarcode) || sBarcode == "0000000000000000")
            {
                if (string.IsNullOrEmpty(sBarcode))
                {
                    // Any option value other than "0", a missing one included, selects reverse
                    // order.
                    bool inverso = millewin.GetOpzione(Beans.TipoOpzione.StampantiLabel, "_barcodeordineinverso_" + nomeStampante) != "0";
                    string s = millewin.GetOpzione(Beans.TipoOpzione.StampantiLabel, "_barcodedaricontinuare_" + nomeStampante); // Registro il blocchetto che verrà caricato

                    DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg("BarcodeClient", "Ricontinua da: " + s, Eu.Teltaza.MilleCommons.Beans.LogLevel.DEBUG);

                    // The option is cleared before the question is shown, so a saved value is
                    // offered only once, whatever the user answers.
                    if (!string.IsNullOrEmpty(s))
                    {
                        // Resetta l'opzione
                        millewin.SetOpzione(Beans.TipoOpzione.StampantiLabel, "_barcodedaricontinuare_" + nomeStampante, "");

                        if(System.Windows.Forms.MessageBox.Show("Caricare la nuova sessione a partire dal numero di ricetta " + s + "?"
                                     + Environment.NewLine + "Selezionare no per caricare un nuovo blocchetto.", "Caricamento",
                                     System.Windows.Forms.MessageBoxButtons.YesNo,
                                     System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                        {
                            // Creating the manager checks the local database file in the
                            // application folder and throws if that fails.
                            BarcodeManager bcMan = new BarcodeManager("", AppDomain.CurrentDomain.BaseDirectory);
                            string barcode = bcMan.AdvanceBarcodeValue(s, inverso);
                            SetBarcode(nomeStampante, barcode, inverso, out nRet);

                            // The saved value itself is returned for use now, while the server
                            // receives the advanced value as the next barcode.
                            return s;
                        }
                    }
                }
                // Both casts require millewin.User to implement INorvatecUser; otherwise an
                // InvalidCastException escapes.
                m_strDBPath = ((Beans.INorvatecUser)millewin.User).Cognome + " " + ((Beans.INorvatecUser)millewin.User).Nome;
                return this.ImpostaBarcode(nomeStampante, millewin);
            }
            return sBarcode;
        }



        /// <summary>
        /// Returns the server's barcode. If it is empty or all zeros, it blocks on a FormNumRicetta
        /// dialog and then asks the server again. The result may still be empty if the dialog
        /// stored nothing.
        /// </summary>
        public string ImpostaBarcode(string nomeStampante, Elvetia.Millewin.Contract.IMillewin millewin)
        {
            // prendo solo il nome della stampante senza il percorso
            nomeStampante = nomeStampante.Substring(nomeStampante.LastIndexOf('\\') + 1);

            int nRet = 0;
            bool ordineInverso = false;
            string sBarcode = this.DammiBarcode(nomeStampante, out ordineInverso, out nRet);

            if (nRet != 0)
            {
                throw new Exception(m_strErrorMsg);
            }

            if (string.IsNullOrEmpty(sBarcode) || sBarcode == "0000000000000000")
            {
                string seriale = this.LeggiSeriale();
                // Takes the characters from index 2 of the four-digit year, which gives its last
                // two digits.
                string ultime2CifreAnno = Convert.ToString(DateTime.Today.Year).Substring(2);

                // nuovo modulo
                System.Threading.Thread t = new System.Threading.Thread(delegate()
                        {
                            FormNumRicetta frm = new FormNumRicetta(this, nomeStampante, seriale, ultime2CifreAnno, m_strDBPath, millewin);
                            frm.Activated += new EventHandler(ImpostaAlwaysOnTop);
                            frm.ShowDialog();
                        });
                // A WinForms modal dialog needs a single-threaded apartment, so it runs on its own
                // STA thread instead of the caller's.
                t.SetApartmentState(System.Threading.ApartmentState.STA);
                t.Start();
                // Join blocks the caller until the dialog closes, so the query that follows sees
                // whatever the dialog stored.
                t.Join();


                sBarcode = DammiBarcode(nomeStampante, out ordineInverso, out nRet);
                if (nRet != 0)
                {
                    throw new Exception(m_strErrorMsg);
                }
            }
            return sBarcode;
        }

        /// <summary>
        /// Reads the Seriale value under HKLM; it returns an empty string when the key or the value
        /// is missing.
        /// </summary>
        private string LeggiSeriale()
        {
            string serialeCPS = "";

            Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Dedalus\\Millewin", false);

            if (regKey != null)
            {
                object objSeriale = regKey.GetValue("Seriale");

                if (objSeriale != null)
                {
                    serialeCPS = Convert.ToString(objSeriale);
                }
            }
            return serialeCPS;
        }

        /// <summary>
        /// Handles every Activated event of the dialog, keeping it topmost and focused over other
        /// windows.
        /// </summary>
        private static void ImpostaAlwaysOnTop(object sender, EventArgs e)
        {
            System.Windows.Forms.Form frm = (System.Windows.Forms.Form)sender;
            frm.TopMost = true;
            frm.BringToFront();
            frm.Focus();
        }


        /// <summary>
        /// Appends one line per session start or end to logblocchi.txt in the application folder,
        /// for example "&lt;timestamp&gt;  (INIZIO SESSIONE) &lt;medico&gt;   Stampante :
        /// &lt;name&gt;   Impe: &lt;code&gt;".
        /// </summary>
        public static void ScriviLogBlocchetto(string nome_stampante, string codice_impegnativa, string medico, bool suFine)
        {
            try
            {
                string dataDaScrivere = string.Empty;
                string pathFile = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logblocchi.txt");
                
                dataDaScrivere += DateTime.Now.ToString("yyyyMMdd HH:mm:ss");

                if (suFine)
                    dataDaScrivere += "  (FINE SESSIONE) " + medico;
                else
                    dataDaScrivere += "  (INIZIO SESSIONE) " + medico;

                dataDaScrivere += "   Stampante : " + nome_stampante;
                dataDaScrivere += "   Impe: " + codice_impegnativa;

                dataDaScrivere += Environment.NewLine;

                // Errors in writing, such as a locked or read-only file, are swallowed so that
                // logging never interrupts the caller.
                File.AppendAllText(pathFile, dataDaScrivere);
            }
            catch(Exception)
            {}
        }
           
        #region IBarcodeClient Members

        /// <summary>
        /// Must run before any request. A null or empty address falls back to
        /// GenericUtils.GetMillewinServerIp(), while the port is always taken as given.
        /// </summary>
        public void Init(string ipaddress, int port)
        {
            if (string.IsNullOrEmpty(ipaddress))
            {
                m_ip = Utility.GenericUtils.GetMillewinServerIp();
            }
            else
            {
                m_ip = ipaddress;
            }

            m_nMillewinServerPort = port;
        }

        /// <summary>
        /// Recomputes the check digit as the sum of the digits at positions 5 to 13, modulo 9, and
        /// compares its text with checkcode. AdvanceBarcodeValue uses the same rule.
        /// </summary>
        public bool CheckCodiceControllo(string bc, string checkcode)
        {
        	// verifica barcode sessione   
		int chk;
		// Needs at least 14 characters, or Substring throws; a non-digit character makes
		// Convert.ToInt32 throw.
		string dataString = bc.Substring(5, 7);
		string progressivo = bc.Substring(12, 2);
		string dataprogressivoString = dataString + progressivo;
		int somma = 0;
		for (int k = 0; k < dataprogressivoString.Length; k++)
		{
			somma = somma + Convert.ToInt32(dataprogressivoString.Substring(k, 1));
		}
   		// For example, date "1234567" and counter "01" give 1+2+3+4+5+6+7+0+1 = 29, and 29 % 9 =
   		// 2, so only checkcode "2" matches.
   		chk = somma % 9;
		if (checkcode.Equals(chk.ToString()))
		{
            		return true;
		}
		else
		{
            		return false;
        	}
        }

        #endregion
    }
}
