/*
 * Shows a preview of the IVAQC flow computed for the logged-in doctor and lets the user print it
 * to PDF, send it to a regional SOAP service or open the list of past sends. On load and on each
 * recalculation, results from IVAQlib are mapped into a FlussoIVAQC request, serialized to XML and
 * turned into HTML through an XSLT stylesheet shown in the embedded browser. Sending gets a SAML
 * assertion, wraps the serialized request in a SOAP envelope, adds the assertion, posts it or
 * reads a forced debug reply, and then reads the receipt code, saving the message id by month on
 * success. The handlers share the request, the extraction time and the rendered HTML through
 * fields. A request must be built before it is shown, printed or sent, and each send disables the
 * send button until the next calculation.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Beans;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using IXRIVEX;
using IXRIVEX.Resources;
using MilleAuth;
using Elvetia.Millewin.Contract;
using Plugin_IVAQC.FlussoIVAQCServiceReference;
using DAO_BASE;
using System.Xml.Linq;
using Utility;
using Utility.SoapClient;
using IVAQCMessage = GarroRex.VenetoMessage;

namespace Plugin_IVAQC
{
    public class IVAQC_Preview : Form
	{
		/// <summary>
		/// Last HTML produced by VisualizzaIXRIVEX; btnStampa_Click prints this text, so a print
		/// always matches the last preview shown.
		/// </summary>
		private string _htmlIVAQC;
		/// <summary>
		/// Host application access (user data, options, option storage); assigned through the
		/// Millewin setter and used from Load onward.
		/// </summary>
		private IMillewin _millewin;
		/// <summary>
		/// Time of the last calculation; BuildRequest formats it into DataCalcolo and
		/// SalvaMessageID uses its month and year in the option key.
		/// </summary>
		private DateTime dataEstrazione;
		/// <summary>
		/// Database parameters read in Load and passed only to the send-list form.
		/// </summary>
		private DBConnectionParams connectionParams;
		/// <summary>
		/// Request built by the last calculation; the preview, the PDF and the send all work from
		/// this one object.
		/// </summary>
		private FlussoIVAQC flussoIVAQC_request;
		private Button btnStampa;
		private Button btnChiudi;
		private Button btnInvia;
		private Button btnCalcolaIXRIVEX;
		private WebBrowser webBrowser1;
		private Button btnElencoInvii;
		/// <summary>
		/// Log callback with the shape expected by SoapBaseClient and LogExFunction; writes the
		/// text both to the debug log under this form's name and to the debug message manager under
		/// loggerName.
		/// </summary>
		private static void _delegateLog(string logString, LogLevel logLevel, string loggerName, Exception ex = null)
		{
			ManagerProxy.getInstance().DebugLogManager.Log(logString, logLevel, "IVAQC_Preview", loggerName);
			ManagerProxy.getInstance().DebugMessageManager.MsgDbg(loggerName, logString, logLevel);
		}
        /// <summary>
        /// File-log callback handed to SoapBaseClient and the auth helper; the relative name is
        /// resolved under the "VENETO" project folder.
        /// </summary>
        private static void _delegateLogFile(string logString, string relFileName, bool bOverwriteMode)
        {
            ManagerProxy.getInstance().DebugLogManager.LogFile(logString, LogCommon.GetProjectFilename("VENETO", relFileName), bOverwriteMode);
        }
        /// <summary>
        /// Write-only; must be assigned before the form is shown, because the Load handler
        /// calculates the index through _millewin.
        /// </summary>
        public IMillewin Millewin
		{
			set
			{
				_millewin = value;
			}
		}

		/// <summary>
		/// Shared tooltip; btnInvia_Click attaches a hint to the disabled send button and
		/// CalcolaIXRIVEX removes it again.
		/// </summary>
		private ToolTip ToolTip1 = new ToolTip();

		public IVAQC_Preview()
		{
			
			InitializeComponent();
		}
		private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
		
		}
		/// <summary>
		/// The send button starts disabled and is enabled only by CalcolaIXRIVEX after a request is
		/// built, so if the calculation throws, nothing can be sent. The calculation must come
		/// before VisualizzaIXRIVEX, which serializes the request it builds.
		/// </summary>
		private void IVAQC_Preview_Load(object sender, EventArgs e)
		{
			// Read once here and kept for btnElencoInvii_Click.
			connectionParams = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
			btnInvia.Enabled = false;
			CalcolaIXRIVEX();
			VisualizzaIXRIVEX();
		}
		/// <summary>
		/// Stamps the extraction time first, since BuildRequest reads dataEstrazione for
		/// DataCalcolo; then builds the request and makes sending possible again, clearing the hint
		/// left by a previous send.
		/// </summary>
		private void CalcolaIXRIVEX()
		{
			dataEstrazione = DateTime.Now;
			IXRIVEXResults ixriVexResults = new IVAQlib(_millewin).GetIxrivexResults(dataEstrazione);
			flussoIVAQC_request = BuildRequest(ixriVexResults);
			btnInvia.Enabled = true;
			ToolTip1.RemoveAll();
		}
		/// <summary>
		/// Serializes the current request without an XML declaration, runs it through the IVAQC
		/// stylesheet resolved by XsltManager and keeps the result in _htmlIVAQC before showing it.
		/// </summary>
		private void VisualizzaIXRIVEX()
        {
            //Serializzo l'oggetto
            XmlSerializer ser = new XmlSerializer(typeof(FlussoIVAQC));
            StringWriter writer = new StringWriter();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            XmlWriter xmlWriter = XmlWriter.Create(writer, settings);
            ser.Serialize(xmlWriter, flussoIVAQC_request);
            string xml = writer.ToString();
            string xsltNameFromProperties = ManagerProxy.getInstance().XsltManager.getResource("IVAQC-Stylesheet.xsl");
            _htmlIVAQC = MilleUtils.TransformXml(xml, xsltNameFromProperties, ManagerProxy.getInstance().XmlResolver);
			DisplayHtml(_htmlIVAQC);
        }
		/// <summary>
		/// Clears the browser by loading about:blank and writing an empty document, then sets the
		/// new HTML. Both branches do the same steps; when called from a thread other than the
		/// browser's, the work is marshalled to the UI thread with Invoke.
		/// </summary>
		private void DisplayHtml(string html)
		{
			if (!webBrowser1.InvokeRequired)
			{
				webBrowser1.Navigate("about:blank");
				if (webBrowser1.Document != null)
				{
					webBrowser1.Document.Write(string.Empty);
				}
				webBrowser1.DocumentText = html;
				return;
			}
			webBrowser1.Invoke(new MethodInvoker(delegate
			{
				webBrowser1.Navigate("about:blank");
				if (webBrowser1.Document != null)
				{
					webBrowser1.Document.Write(string.Empty);
				}
				webBrowser1.DocumentText = html;
			}));
		}
		/// <summary>
		/// Saves the current preview as a PDF chosen by the user and opens it. The dialog starts in
		/// an IVAQC folder under the user's Documents folder, created if absent, and proposes a
		/// name of "IVAQC_" plus the current date and time as yyyyMMdd_HHmm. Cancelling the dialog
		/// returns before anything else happens.
		/// </summary>
		private void btnStampa_Click(object sender, EventArgs e)
		{
			string pdfFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "IVAQC");
			if (!Directory.Exists(pdfFolder))
			{
				Directory.CreateDirectory(pdfFolder);
			}
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.Title = "Save Pdf File";
			saveFileDialog.FileName = "IVAQC_" + DateTime.Now.ToString("yyyyMMdd_HHmm");
			saveFileDialog.Filter = "PDF files|*.pdf";
			saveFileDialog.InitialDirectory = pdfFolder;
			if (saveFileDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			Cursor.Current = Cursors.WaitCursor;
			if (!string.IsNullOrEmpty(saveFileDialog.FileName))
			{
				string pdfPath = saveFileDialog.FileName;
				// A UTF-8 meta tag is put in front of the HTML when the text lacks
				// "charset=UTF-8". The field itself is changed, so later prints find the marker
				// and do not add it twice.
				if (!_htmlIVAQC.Contains("charset=UTF-8"))
				{
					_htmlIVAQC = "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=UTF-8\">" + _htmlIVAQC;
				}
				GenericUtils.HtmlToPdf(_htmlIVAQC, pdfPath);
				// Opens the new PDF with whatever program the shell associates with the file type.
				Process.Start(pdfPath);
			}
			Cursor.Current = Cursors.Default;
		}
		private void btnChiudi_Click(object sender, EventArgs e)
		{
			Close();
		}
		/// <summary>
		/// Allows one send per calculation: the button stays disabled, with a hint telling the user
		/// to recalculate, until CalcolaIXRIVEX enables it. The empty audience marks the first
		/// attempt, before any audience retry in CallFlussoIXRIVEXService.
		/// </summary>
		private void btnInvia_Click(object sender, EventArgs e)
		{
			btnInvia.Enabled = false;
			ToolTip1.ShowAlways = true;
			ToolTip1.SetToolTip(btnInvia, "Calcola l'indice per effettuare un nuovo invio.");
			Cursor.Current = Cursors.WaitCursor;
			CallFlussoIXRIVEXService(string.Empty);
			Cursor.Current = Cursors.Default;
		}
		private void InitializeComponent()
		{
			btnStampa = new System.Windows.Forms.Button();
			btnChiudi = new System.Windows.Forms.Button();
			btnInvia = new System.Windows.Forms.Button();
			btnCalcolaIXRIVEX = new System.Windows.Forms.Button();
			webBrowser1 = new System.Windows.Forms.WebBrowser();
			btnElencoInvii = new System.Windows.Forms.Button();
			SuspendLayout();
            btnStampa.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			btnStampa.Location = new System.Drawing.Point(533, 740);
			btnStampa.Name = "btnStampa";
			btnStampa.Size = new System.Drawing.Size(84, 23);
			btnStampa.TabIndex = 6;
			btnStampa.Text = "Stampa";
			btnStampa.UseVisualStyleBackColor = true;
			btnStampa.Click += new System.EventHandler(btnStampa_Click);
			btnChiudi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			btnChiudi.Location = new System.Drawing.Point(704, 740);
			btnChiudi.Name = "btnChiudi";
			btnChiudi.Size = new System.Drawing.Size(75, 23);
			btnChiudi.TabIndex = 5;
			btnChiudi.Text = "Chiudi";
			btnChiudi.UseVisualStyleBackColor = true;
			btnChiudi.Click += new System.EventHandler(btnChiudi_Click);
			btnInvia.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			btnInvia.Location = new System.Drawing.Point(623, 740);
			btnInvia.Name = "btnInvia";
			btnInvia.Size = new System.Drawing.Size(75, 23);
			btnInvia.TabIndex = 4;
			btnInvia.Text = "Invia";
			btnInvia.UseVisualStyleBackColor = true;
			btnInvia.Click += new System.EventHandler(btnInvia_Click);
			btnInvia.MouseHover += new System.EventHandler(btnInvia_MouseHover);
			btnInvia.MouseMove += new System.Windows.Forms.MouseEventHandler(btnInvia_MouseMove);
			btnCalcolaIXRIVEX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			btnCalcolaIXRIVEX.Location = new System.Drawing.Point(443, 740);
			btnCalcolaIXRIVEX.Name = "btnCalcolaIXRIVEX";
			btnCalcolaIXRIVEX.Size = new System.Drawing.Size(84, 23);
			btnCalcolaIXRIVEX.TabIndex = 7;
			btnCalcolaIXRIVEX.Text = "Calcola IXRIVEX";
			btnCalcolaIXRIVEX.UseVisualStyleBackColor = true;
			btnCalcolaIXRIVEX.Click += new System.EventHandler(btnCalcolaIXRIVEX_Click);
            webBrowser1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
			webBrowser1.Location = new System.Drawing.Point(0, 0);
			webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
			webBrowser1.Name = "webBrowser1";
			webBrowser1.Size = new System.Drawing.Size(784, 724);
			webBrowser1.TabIndex = 0;
			btnElencoInvii.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			btnElencoInvii.Location = new System.Drawing.Point(8, 740);
			btnElencoInvii.Name = "btnElencoInvii";
			btnElencoInvii.Size = new System.Drawing.Size(151, 23);
			btnElencoInvii.TabIndex = 12;
			btnElencoInvii.Text = "Elenco Invii";
			btnElencoInvii.UseVisualStyleBackColor = true;
			btnElencoInvii.Click += new System.EventHandler(btnElencoInvii_Click);
            ClientSize = new System.Drawing.Size(784, 766);
			Controls.Add(btnElencoInvii);
			Controls.Add(btnCalcolaIXRIVEX);
			Controls.Add(btnStampa);
			Controls.Add(btnChiudi);
			Controls.Add(btnInvia);
			Controls.Add(webBrowser1);
			MinimizeBox = false;
			Name = "IVAQC_Preview";
			ShowIcon = false;
			Text = "Anteprima Flusso IVAQC";
			Load += new System.EventHandler(IVAQC_Preview_Load);
			ResumeLayout(false);
		}
		/// <summary>
		/// Sends the current request and reports the outcome in a message box. The loop repeats the
		/// whole sequence, including a new token, only while the two-factor check in the catch
		/// block returns true. Any other send failure is shown to the user as a mapped message.
		/// </summary>
		public void CallFlussoIXRIVEXService(string serviceAudience)
		{
			string message = string.Empty;
			// Suffix added to error and unknown-code messages, asking the user to recalculate,
			// because the send button is now disabled.
			string msg_add = Environment.NewLine + "Calcola nuovamente l'indice per effettuare un nuovo invio.";
			// Endpoint is looked up per region of the current user under "mw_gate"; when nothing
			// is configured, the fixed default below is used.
			string configByKeyAndRegion = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "VENETO_url_invia_flusso_IXRIVEX", _millewin.User.CodiceRegione);
			if (string.IsNullOrEmpty(configByKeyAndRegion))
			{
				configByKeyAndRegion = "https://sar.regione.veneto.it/IXRIVEX";
			}
			bool retry;
			do
			{
				retry = false;
				SoapSecurityToken token;
                try
                {
                    // A token failure gets one automatic second try, unless the message contains
                    // "Operazione annullata.", which is rethrown at once. The second try is not
                    // guarded here, so its failure leaves this method. Both calls run outside the
                    // send try block, so token errors never reach the message mapping below.
                    token = GetSamlAssertionByCF(_millewin.User.CodiceFiscale, configByKeyAndRegion, serviceAudience);
                }
                catch (Exception ex)
                {
                    if (ex.Message?.Contains("Operazione annullata.") ?? false)
                    {
                        throw ex;
                    }
                    _delegateLog("recupero SamlAssertion ERROR effettuo secondo tentativo in automatico: " + ex.Message, LogLevel.Error, MethodBase.GetCurrentMethod().Name, ex);
                    token = GetSamlAssertionByCF(_millewin.User.CodiceFiscale, configByKeyAndRegion, serviceAudience);
                }
				try
				{
					_delegateLog("Chiamata al servizio invio IXRIVEX...", LogLevel.Info, MethodBase.GetCurrentMethod().Name);
					// Builds the envelope from the request built by the last calculation, or uses
					// a forced debug message when one is configured.
					string text2 = CreateSoapMessageFlussoIXRIVEX(flussoIVAQC_request);
					SoapBaseClient soapBaseClient = new SoapBaseClient(_delegateLog, _delegateLogFile);
					// Proxy settings are applied only when the option equals exactly "no"; any
					// other value, including an empty one, leaves the client without them.
					if (_millewin.GetOpzione(TipoOpzione.ProxyDisabilitato, "OPZIONI\\proxydisabled") == "no")
					{
						soapBaseClient.ProxyServer = _millewin.GetOpzione(TipoOpzione.ProxyDisabilitato, "OPZIONI\\proxyserver");
						soapBaseClient.ProxyUsername = _millewin.GetOpzione(TipoOpzione.ProxyDisabilitato, "OPZIONI\\proxyusername");
						soapBaseClient.ProxyPassword = _millewin.GetOpzione(TipoOpzione.ProxyDisabilitato, "OPZIONI\\proxypassword");
					}
					// Puts the SAML assertion into the message header; from here on text2 is the
					// exact request sent, which SalvaMessageID later reads.
					text2 = soapBaseClient.InsertAuthentication(text2, token.Assertion);
					X509Certificate2 x509Certificate = SoapConfigurationManager.GetX509Certificate("DOGE", "", _delegateLog, false);
					// A non-empty forced exchange file from the debug manager stands in for the
					// server reply, and the real call is skipped.
					string forcedExchangeFile = ManagerProxy.getInstance().DebugMessageManager.GetForcedExchangeFile("VENETO", "IVAQC", true, 2);
					if (string.IsNullOrEmpty(forcedExchangeFile))
					{
						// 30000 is the same timeout passed as 0x7530 in SendFlussoIXRIVEX.
						forcedExchangeFile = soapBaseClient.SendSoapMessage(text2, "urn:rve:flussoIVAQC", configByKeyAndRegion, SoapVersion.Soap11, 30000, token, null, x509Certificate, null, "FlussoIVAQC", true, false);
					}
					// Fault check is case-insensitive on the tag. A fault whose
					// FailedAuthentication detail carries the code ERR_00044 on a first attempt,
					// which has an empty audience, causes exactly one recursive call with the
					// endpoint URL as audience. That call has a non-empty audience, so it cannot
					// recurse again, and this call returns without showing anything.
					if (forcedExchangeFile.ToLower().Contains("<faultstring>"))
					{
						XmlDocument xmlDocument = new XmlDocument();
						xmlDocument.LoadXml(forcedExchangeFile);
						XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
						xmlNamespaceManager.AddNamespace("soap", "http://schemas.xmlsoap.org/soap/envelope/");
						xmlNamespaceManager.AddNamespace("wsse", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd");
						xmlNamespaceManager.AddNamespace("wsrf-bf", "http://docs.oasis-open.org/wsrf/bf-2");
						XmlNode xmlNode = null;
						if (xmlDocument.SelectSingleNode("//soap:Envelope//soap:Body//soap:Fault//detail//wsse:FailedAuthentication//wsrf-bf:ErrorCode", xmlNamespaceManager) is XmlNode xmlNode2 && xmlNode2.InnerText == "ERR_00044" && string.IsNullOrEmpty(serviceAudience))
						{
							CallFlussoIXRIVEXService(configByKeyAndRegion);
							return;
						}
						// Any other fault is rethrown with its faultstring content, or the generic
						// text when none is found, so the catch below maps it to a user message.
						string faultText = "Ricevuto errore imprevisto dal server.";
						if (xmlDocument.SelectSingleNode("//soap:Envelope/soap:Body/soap:Fault/faultstring", xmlNamespaceManager) != null)
						{
							faultText = xmlDocument.SelectSingleNode("//soap:Envelope/soap:Body/soap:Fault/faultstring", xmlNamespaceManager).InnerXml;
						}
						throw new Exception(faultText);
					}
					// A reply without a receipt element is thrown as a whole; unless it contains
					// one of the mapped keywords, the user sees it after "Errore imprevisto: ".
					if (!forcedExchangeFile.Contains("FlussoIVAQCRicevuta"))
					{
						throw new Exception(forcedExchangeFile);
					}
					// If no receipt segment can be extracted, an empty receipt comes back; its
					// null codEsito falls to the default case and is reported as an unhandled
					// code.
					FlussoIVAQCRicevuta flussoIVAQCRicevuta = ParseInvioFlussoIXRIVEXResponse(forcedExchangeFile);
					switch (flussoIVAQCRicevuta.codEsito)
					{
					// "0000" is plain success: only the message id is saved and reported.
					case "0000":
						message = SalvaMessageID(text2);
						break;
					case "0001":
					case "9999":
						// "0001" still saves the message id, while "9999" reports a failed send.
						// SalvaMessageID has to run before text2 is cleared, because it reads the
						// MessageID from the request text.
						if (flussoIVAQCRicevuta.codEsito == "0001")
						{
							message = SalvaMessageID(text2);
						}
						else
						{
							message = "Errore durante l'invio del flusso." + msg_add;
						}
						// text2 is now reused to collect the server's notices, one per line. For
						// example, communications ("C1", "a") and ("C2", "") and an error ("E1",
						// "b", "T") give "C1 - a" and "E1 - b - T" on two lines; entries with an
						// empty message or outcome are skipped.
						text2 = string.Empty;
						foreach (comunicazioneType item in flussoIVAQCRicevuta.ElencoComunicazioni)
						{
							if (!string.IsNullOrEmpty(item.messaggio))
							{
								text2 = text2 + (string.IsNullOrEmpty(text2) ? string.Empty : Environment.NewLine) + item.codice + " - " + item.messaggio;
							}
						}
						foreach (ErroreFlussoType item2 in flussoIVAQCRicevuta.ElencoErrori)
						{
							if (!string.IsNullOrEmpty(item2.esito))
							{
								text2 = text2 + (string.IsNullOrEmpty(text2) ? string.Empty : Environment.NewLine) + item2.codEsito + " - " + item2.esito + " - " + item2.tipoErrore;
							}
						}
						// The notices heading is added only when at least one notice was
						// collected.
						if (!string.IsNullOrEmpty(text2))
						{
							message = message + Environment.NewLine + Environment.NewLine + "Ricevute le seguenti segnalazioni:" + Environment.NewLine + text2;
						}
						break;
					default:
						message = "Codice Esito del servizio di invio IXRIVEX non gestito : " + flussoIVAQCRicevuta.codEsito + msg_add;
						break;
					}
					MessageBox.Show(message, "Invio Flusso IVAQC", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				catch (Exception ex2)
				{
					_delegateLog("FlussoIXRIVEX ex:" + ex2.Message, LogLevel.Error, MethodBase.GetCurrentMethod().Name, ex2);
					// The decision to retry comes from the two-factor check on the exception text.
					// A true result repeats the send after the message below; every error is
					// mapped to a message.
					retry = ((IAuth)new MwinAuth2F()).VerifyNotValidAuth2F(ex2.Message, "VENETO", "IXRIVEX", _millewin.User.CodiceRegione, _millewin.User.CodiceFiscale);
					// Checks run in order on the lower-cased text and the first match wins, so
					// matching is case-insensitive. Both "rejected by policy" and "unauthorized"
					// give the authentication message, and "credenziali invalide" and "utente non
					// valido" give the same credentials message. A null message leaves the text
					// already held in message.
					if (ex2.Message != null)
					{
						if (ex2.Message.ToLower().Contains("rejected by policy"))
						{
							message = IVAQCMessage.MSG_SERV_AUTHENTICATION_ERROR;
						}
						else if (ex2.Message.ToLower().Contains("password scaduta"))
						{
							message = IVAQCMessage.MSG_SERV_PASSW_EXPIRED;
						}
						else if (ex2.Message.ToLower().Contains("utente scaduto"))
						{
							message = IVAQCMessage.MSG_SERV_USER_DISABLED;
						}
						else if (ex2.Message.ToLower().Contains("credenziali invalide"))
						{
							message = IVAQCMessage.MSG_SERV_CRED_NOT_VALID;
						}
						else if (ex2.Message.ToLower().Contains("utente non valido"))
						{
							message = IVAQCMessage.MSG_SERV_CRED_NOT_VALID;
						}
						else if (ex2.Message.ToLower().Contains("unauthorized"))
						{
							message = IVAQCMessage.MSG_SERV_AUTHENTICATION_ERROR;
						}
						else if (ex2.Message.ToLower().Contains("timeout"))
						{
							message = IVAQCMessage.MSG_SERV_NON_RAGG_TIMEOUT;
						}
						else
						{
							message = "Errore imprevisto: " + ex2.Message;
						}
					}
					MessageBox.Show(message + msg_add, "Invio Flusso IVAQC", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
			while (retry);
		}
		/// <summary>
		/// Returns the text to show the user. The default text, which asks for a new send, is kept
		/// when the request has no MessageID in the WS-Addressing namespace, when it is empty, or
		/// when parsing or saving throws; a failure is logged, not rethrown.
		/// </summary>
		private string SalvaMessageID(string requestSoapMessage)
		{
			string result = "Non è stato possibile recuperare l'id relativo al flusso inviato." + Environment.NewLine + "Ripetere l'invio per poter salvare correttamente l'esito.";
			try
			{
				XmlDocument xmlDocument = new XmlDocument();
				xmlDocument.LoadXml(requestSoapMessage);
				XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
				xmlNamespaceManager.AddNamespace("add", "http://www.w3.org/2005/08/addressing");
				if (xmlDocument.SelectSingleNode("//add:MessageID", xmlNamespaceManager) is XmlNode xmlNode && !string.IsNullOrEmpty(xmlNode.InnerText))
				{
					// The key is "ixrivex_id_" followed by the six-digit month and year of the
					// extraction date, so there is one key per calendar month. A later send in the
					// same month overwrites the earlier id. The "urn:uuid:" prefix is stripped, so
					// only the bare GUID is stored.
					_millewin.SetOpzione(TipoOpzione.Centrale, "ixrivex_id_" + dataEstrazione.ToString("MMyyyy"), xmlNode.InnerText.Replace("urn:uuid:", string.Empty));
					// The success text shows the same stripped id that was just stored.
					result = "Invio Effettuato con successo con MessageId: " + xmlNode.InnerText.Replace("urn:uuid:", string.Empty) + Environment.NewLine + "Il MessageId relativo al flusso è stato salvato nell'elenco invii consultabile da questa maschera.";
				}
			}
			catch (Exception ex)
			{
				_delegateLog("Failed to save messageId " + ex.Message, LogLevel.Error, MethodBase.GetCurrentMethod().Name, ex);
			}
			return result;
		}
		/// <summary>
		/// Copies the doctor's identity and every index, expected value and count from the
		/// calculation results into the request tree. It creates no extra state and reads
		/// dataEstrazione, which CalcolaIXRIVEX sets before calling it.
		/// </summary>
		private FlussoIVAQC BuildRequest(IXRIVEXResults _datiIXRIVEX)
		{
			FlussoIVAQC flussoIVAQC = new FlussoIVAQC();
			flussoIVAQC.AnagraficaMedico = new AnagraficaMedicoType();
			flussoIVAQC.AnagraficaMedico.CFmedico = _millewin.User.CodiceFiscale;
			flussoIVAQC.AnagraficaMedico.CodiceRegionale = _millewin.User.CodiceRegionale;
			// Numeric counts are written with ToString, so they use no decimal formatting.
			flussoIVAQC.AnagraficaMedico.NumeroAssistiti = _datiIXRIVEX.NumeroAssistiti.ToString();
			flussoIVAQC.AnagraficaMedico.Cognome = _millewin.User.Cognome;
			flussoIVAQC.AnagraficaMedico.Nome = _millewin.User.Nome;
			// Contract type maps to a one-letter specialization code; any contract not listed gets
			// "F", the same code as FCS.
			switch (_millewin.User.Contratto)
			{
			case TipoContratto.FCS:
				flussoIVAQC.AnagraficaMedico.CodSpecializzazione = "F";
				break;
			case TipoContratto.PED_GEN:
				flussoIVAQC.AnagraficaMedico.CodSpecializzazione = "P";
				break;
			case TipoContratto.MMG_SUMAI:
				flussoIVAQC.AnagraficaMedico.CodSpecializzazione = "G";
				break;
			case TipoContratto.CA:
				flussoIVAQC.AnagraficaMedico.CodSpecializzazione = "C";
				break;
			case TipoContratto.ACN:
				flussoIVAQC.AnagraficaMedico.CodSpecializzazione = "A";
				break;
			case TipoContratto.SENZA:
				flussoIVAQC.AnagraficaMedico.CodSpecializzazione = "X";
				break;
			default:
				flussoIVAQC.AnagraficaMedico.CodSpecializzazione = "F";
				break;
			}
			// Fixed format with a four-digit year, two-digit fields and a 24-hour clock,
			// independent of the user's locale.
			flussoIVAQC.DataCalcolo = dataEstrazione.ToString("yyyy-MM-dd HH:mm:ss");
			flussoIVAQC.Parametri = new ParametriType();
			// Expected values use three decimals and the replace forces a dot as decimal mark. For
			// example, 2 under a comma locale formats as "2,000" and is sent as "2.000". The
			// format has no grouping, so the only comma replaced is the decimal one.
			flussoIVAQC.Parametri.AttesoEcg40 = _datiIXRIVEX.Parametri.AttesoEcg40.ToString("0.000").Replace(",", ".");
			flussoIVAQC.Parametri.AttesoFumoBpco = _datiIXRIVEX.Parametri.AttesoFumoBpco.ToString("0.000").Replace(",", ".");
			flussoIVAQC.Parametri.AttesoGli = _datiIXRIVEX.Parametri.AttesoGli.ToString("0.000").Replace(",", ".");
			flussoIVAQC.Parametri.AttesoMicroalb = _datiIXRIVEX.Parametri.AttesoMicroalb.ToString("0.000").Replace(",", ".");
			flussoIVAQC.Parametri.AttesoPres = _datiIXRIVEX.Parametri.AttesoPres.ToString("0.000").Replace(",", ".");
			flussoIVAQC.Parametri.AttesoSpiro = _datiIXRIVEX.Parametri.AttesoSpiro.ToString("0.000").Replace(",", ".");
			flussoIVAQC.Parametri.AttesoPesoSco = _datiIXRIVEX.Parametri.AttesoPesoSco.ToString("0.000").Replace(",", ".");
			flussoIVAQC.Parametri.LapIgen = _datiIXRIVEX.Parametri.LapIgen.ToString("0.000").Replace(",", ".");
			flussoIVAQC.Parametri.PrevAttesaBpco40 = _datiIXRIVEX.Parametri.PrevAttesaBpco40.ToString("0.000").Replace(",", ".");
			flussoIVAQC.Parametri.PrevAttesaDiab = _datiIXRIVEX.Parametri.PrevAttesaDiab.ToString("0.000").Replace(",", ".");
			flussoIVAQC.Parametri.PrevAttesaIper = _datiIXRIVEX.Parametri.PrevAttesaIper.ToString("0.000").Replace(",", ".");
			flussoIVAQC.Parametri.PrevAttesaOnco = _datiIXRIVEX.Parametri.PrevAttesaOnco.ToString("0.000").Replace(",", ".");
			flussoIVAQC.Parametri.PrevAttesaSco = _datiIXRIVEX.Parametri.PrevAttesaSco.ToString("0.000").Replace(",", ".");
			flussoIVAQC.IVAQC = new IXRIVEXType();
			// Index values use two decimals in the same dot-forcing way; 7.456 becomes "7,46"
			// under a comma locale and is sent as "7.46".
			flussoIVAQC.IVAQC.value = _datiIXRIVEX.Ivaqc.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Igen = new IgenType();
			flussoIVAQC.IVAQC.Igen.value = _datiIXRIVEX.Igen.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Igen.Alcol = new AlcolType();
			flussoIVAQC.IVAQC.Igen.Alcol.value = _datiIXRIVEX.Alcol.ToString("0.00").Replace(",", ".");
			// The same Paz18 count feeds the alcohol, smoking, H, weight and pressure sections,
			// and later the hypertension, SCO and oncology sections.
			flussoIVAQC.IVAQC.Igen.Alcol.Paz18 = _datiIXRIVEX.Misure.Paz18.ToString();
			flussoIVAQC.IVAQC.Igen.Alcol.TotAlcol = _datiIXRIVEX.Misure.TotAlcol.ToString();
			flussoIVAQC.IVAQC.Igen.Fumo = new FumoType();
			flussoIVAQC.IVAQC.Igen.Fumo.value = _datiIXRIVEX.Fumo.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Igen.Fumo.Paz18 = _datiIXRIVEX.Misure.Paz18.ToString();
			flussoIVAQC.IVAQC.Igen.Fumo.TotFumo = _datiIXRIVEX.Misure.TotFumo.ToString();
			flussoIVAQC.IVAQC.Igen.H = new HType();
			flussoIVAQC.IVAQC.Igen.H.value = _datiIXRIVEX.H.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Igen.H.Paz18 = _datiIXRIVEX.Misure.Paz18.ToString();
			flussoIVAQC.IVAQC.Igen.H.TotH = _datiIXRIVEX.Misure.TotH.ToString();
			flussoIVAQC.IVAQC.Igen.Peso = new PesoType();
			flussoIVAQC.IVAQC.Igen.Peso.value = _datiIXRIVEX.Peso.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Igen.Peso.Paz18 = _datiIXRIVEX.Misure.Paz18.ToString();
			flussoIVAQC.IVAQC.Igen.Peso.TotPeso = _datiIXRIVEX.Misure.TotPeso.ToString();
			flussoIVAQC.IVAQC.Igen.Press = new PressIgenType();
			flussoIVAQC.IVAQC.Igen.Press.value = _datiIXRIVEX.Press.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Igen.Press.Paz18 = _datiIXRIVEX.Misure.Paz18.ToString();
			flussoIVAQC.IVAQC.Igen.Press.TotPress = _datiIXRIVEX.Misure.TotPress.ToString();
			flussoIVAQC.IVAQC.Igen.Rcv = new RevType();
			flussoIVAQC.IVAQC.Igen.Rcv.value = _datiIXRIVEX.Rcv.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Igen.Rcv.PazRcv = _datiIXRIVEX.Misure.PazRcv.ToString();
			flussoIVAQC.IVAQC.Igen.Rcv.TotRcv = _datiIXRIVEX.Misure.TotRcv.ToString();
			// Next come the Iprob, Iprev and Ipdta sections, each holding a value plus child
			// values and the counts they are built from, all formatted the same way as above.
			flussoIVAQC.IVAQC.Iprob = new IprobType();
			flussoIVAQC.IVAQC.Iprob.value = _datiIXRIVEX.Iprob.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Iprob.RegAcc = new RegAccType();
			flussoIVAQC.IVAQC.Iprob.RegAcc.value = _datiIXRIVEX.RegAcc.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Iprob.RegAcc.ProbAcc = _datiIXRIVEX.Misure.ProbAcc.ToString();
			flussoIVAQC.IVAQC.Iprob.RegAcc.TotAcc = _datiIXRIVEX.Misure.TotAcc.ToString();
			flussoIVAQC.IVAQC.Iprob.RegProb = new RegProbType();
			flussoIVAQC.IVAQC.Iprob.RegProb.value = _datiIXRIVEX.RegProb.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Iprob.RegProb.TotEsenz = _datiIXRIVEX.Misure.TotEsenz.ToString();
			flussoIVAQC.IVAQC.Iprob.RegProb.TotProb = _datiIXRIVEX.Misure.TotProb.ToString();
			flussoIVAQC.IVAQC.Iprob.RegTerap = new RegTerapType();
			flussoIVAQC.IVAQC.Iprob.RegTerap.value = _datiIXRIVEX.RegTerap.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Iprob.RegTerap.ProbTerap = _datiIXRIVEX.Misure.ProbTerap.ToString();
			flussoIVAQC.IVAQC.Iprob.RegTerap.TotTerap = _datiIXRIVEX.Misure.TotTerap.ToString();
			flussoIVAQC.IVAQC.Iprev = new IprevType();
			flussoIVAQC.IVAQC.Iprev.value = _datiIXRIVEX.Iprev.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Iprev.CompDiab = new CompDiabType();
			flussoIVAQC.IVAQC.Iprev.CompDiab.value = _datiIXRIVEX.CompDiab.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Iprev.CompDiab.PrevDiab = new PrevDiabType();
			flussoIVAQC.IVAQC.Iprev.CompDiab.PrevDiab.value = _datiIXRIVEX.PrevDiab.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Iprev.CompDiab.PrevDiab.Paz14 = _datiIXRIVEX.Misure.Paz14.ToString();
			flussoIVAQC.IVAQC.Iprev.CompDiab.PrevDiab.PazDiab = _datiIXRIVEX.Misure.PazDiab.ToString();
			flussoIVAQC.IVAQC.Iprev.CompBpco40 = new CompBpco40Type();
			flussoIVAQC.IVAQC.Iprev.CompBpco40.value = _datiIXRIVEX.CompBpco40.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Iprev.CompBpco40.PrevBpco40 = new PrevBpco40Type();
			flussoIVAQC.IVAQC.Iprev.CompBpco40.PrevBpco40.value = _datiIXRIVEX.PrevBpco40.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Iprev.CompBpco40.PrevBpco40.PazBpco40 = _datiIXRIVEX.Misure.PazBpco40.ToString();
			flussoIVAQC.IVAQC.Iprev.CompBpco40.PrevBpco40.Paz40 = _datiIXRIVEX.Misure.Paz40.ToString();
			flussoIVAQC.IVAQC.Iprev.CompIper = new CompIperType();
			flussoIVAQC.IVAQC.Iprev.CompIper.value = _datiIXRIVEX.CompIper.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Iprev.CompIper.PrevIper = new PrevIperType();
			flussoIVAQC.IVAQC.Iprev.CompIper.PrevIper.value = _datiIXRIVEX.PrevIper.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Iprev.CompIper.PrevIper.Paz18 = _datiIXRIVEX.Misure.Paz18.ToString();
			flussoIVAQC.IVAQC.Iprev.CompIper.PrevIper.PazIper = _datiIXRIVEX.Misure.PazIper.ToString();
			flussoIVAQC.IVAQC.Iprev.CompSco = new CompScoType();
			flussoIVAQC.IVAQC.Iprev.CompSco.value = _datiIXRIVEX.CompSco.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Iprev.CompSco.PrevSco = new PrevScoType();
			flussoIVAQC.IVAQC.Iprev.CompSco.PrevSco.value = _datiIXRIVEX.PrevSco.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Iprev.CompSco.PrevSco.Paz18 = _datiIXRIVEX.Misure.Paz18.ToString();
			flussoIVAQC.IVAQC.Iprev.CompSco.PrevSco.PazSco = _datiIXRIVEX.Misure.PazSco.ToString();
			flussoIVAQC.IVAQC.Iprev.CompOnco = new CompOncoType();
			flussoIVAQC.IVAQC.Iprev.CompOnco.value = _datiIXRIVEX.CompOnco.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Iprev.CompOnco.PrevOnco = new PrevOncoType();
			flussoIVAQC.IVAQC.Iprev.CompOnco.PrevOnco.value = _datiIXRIVEX.PrevOnco.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Iprev.CompOnco.PrevOnco.Paz18 = _datiIXRIVEX.Misure.Paz18.ToString();
			flussoIVAQC.IVAQC.Iprev.CompOnco.PrevOnco.PazOnco = _datiIXRIVEX.Misure.PazOnco.ToString();
			flussoIVAQC.IVAQC.Ipdta = new IpdtaType();
			flussoIVAQC.IVAQC.Ipdta.value = _datiIXRIVEX.Ipdta.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Ipdta.PdtaDiab = new PdtaDiabType();
			flussoIVAQC.IVAQC.Ipdta.PdtaDiab.value = _datiIXRIVEX.PdtaDiab.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Ipdta.PdtaDiab.Glicata = new GlicataType();
			flussoIVAQC.IVAQC.Ipdta.PdtaDiab.Glicata.value = _datiIXRIVEX.Glicata.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Ipdta.PdtaDiab.Glicata.PrevGli = new PrevGliType();
			flussoIVAQC.IVAQC.Ipdta.PdtaDiab.Glicata.PrevGli.value = _datiIXRIVEX.PrevGli.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Ipdta.PdtaDiab.Glicata.PrevGli.PazDiab = _datiIXRIVEX.Misure.PazDiab.ToString();
			flussoIVAQC.IVAQC.Ipdta.PdtaDiab.Glicata.PrevGli.RegGli = _datiIXRIVEX.Misure.RegGli.ToString();
			flussoIVAQC.IVAQC.Ipdta.PdtaDiab.Microalb = new MicroalbType();
			flussoIVAQC.IVAQC.Ipdta.PdtaDiab.Microalb.value = _datiIXRIVEX.Microalb.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Ipdta.PdtaDiab.Microalb.PrevMicroalb = new PrevMicroalbType();
			flussoIVAQC.IVAQC.Ipdta.PdtaDiab.Microalb.PrevMicroalb.value = _datiIXRIVEX.PrevMicroalb.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Ipdta.PdtaDiab.Microalb.PrevMicroalb.PazDiab = _datiIXRIVEX.Misure.PazDiab.ToString();
			flussoIVAQC.IVAQC.Ipdta.PdtaDiab.Microalb.PrevMicroalb.RegMicroalb = _datiIXRIVEX.Misure.RegMicroalb.ToString();
			flussoIVAQC.IVAQC.Ipdta.PdtaBpco = new PdtaBpcoType();
			flussoIVAQC.IVAQC.Ipdta.PdtaBpco.value = _datiIXRIVEX.PdtaBpco.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Ipdta.PdtaBpco.Spiro = new SpiroType();
			flussoIVAQC.IVAQC.Ipdta.PdtaBpco.Spiro.value = _datiIXRIVEX.Spiro.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Ipdta.PdtaBpco.Spiro.PrevSpiro = new PrevSpiroType();
			flussoIVAQC.IVAQC.Ipdta.PdtaBpco.Spiro.PrevSpiro.value = _datiIXRIVEX.PrevSpiro.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Ipdta.PdtaBpco.Spiro.PrevSpiro.PazBpco = _datiIXRIVEX.Misure.PazBpco.ToString();
			flussoIVAQC.IVAQC.Ipdta.PdtaBpco.Spiro.PrevSpiro.RegSpiro = _datiIXRIVEX.Misure.RegSpiro.ToString();
			flussoIVAQC.IVAQC.Ipdta.PdtaBpco.FumoBpco = new FumoBpcoType();
			flussoIVAQC.IVAQC.Ipdta.PdtaBpco.FumoBpco.value = _datiIXRIVEX.FumoBpco.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Ipdta.PdtaBpco.FumoBpco.PrevFumoBpco = new PrevFumoBpcoType();
			flussoIVAQC.IVAQC.Ipdta.PdtaBpco.FumoBpco.PrevFumoBpco.value = _datiIXRIVEX.PrevFumoBpco.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Ipdta.PdtaBpco.FumoBpco.PrevFumoBpco.PazBpco = _datiIXRIVEX.Misure.PazBpco.ToString();
			flussoIVAQC.IVAQC.Ipdta.PdtaBpco.FumoBpco.PrevFumoBpco.RegFumoBpco = _datiIXRIVEX.Misure.RegFumoBpco.ToString();
			flussoIVAQC.IVAQC.Ipdta.PdtaIper = new PdtaIperType();
			flussoIVAQC.IVAQC.Ipdta.PdtaIper.value = _datiIXRIVEX.PdtaIper.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Ipdta.PdtaIper.Press = new PressPdtaIperType();
			// The pressure value here comes from Ipdta_Press, not from the Press value used in the
			// Igen section.
			flussoIVAQC.IVAQC.Ipdta.PdtaIper.Press.value = _datiIXRIVEX.Ipdta_Press.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Ipdta.PdtaIper.Press.PrevPress = new PrevPressType();
			flussoIVAQC.IVAQC.Ipdta.PdtaIper.Press.PrevPress.value = _datiIXRIVEX.PrevPress.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Ipdta.PdtaIper.Press.PrevPress.PazIper = _datiIXRIVEX.Misure.PazIper.ToString();
			flussoIVAQC.IVAQC.Ipdta.PdtaIper.Press.PrevPress.RegPress = _datiIXRIVEX.Misure.RegPress.ToString();
			flussoIVAQC.IVAQC.Ipdta.PdtaSco = new PdtaScoType();
			flussoIVAQC.IVAQC.Ipdta.PdtaSco.value = _datiIXRIVEX.PdtaSco.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Ipdta.PdtaSco.Ecg40 = new Ecg40Type();
			flussoIVAQC.IVAQC.Ipdta.PdtaSco.Ecg40.value = _datiIXRIVEX.Ecg40.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Ipdta.PdtaSco.Ecg40.PrevEcg40 = new PrevEcg40Type();
			flussoIVAQC.IVAQC.Ipdta.PdtaSco.Ecg40.PrevEcg40.value = _datiIXRIVEX.PrevEcg40.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Ipdta.PdtaSco.Ecg40.PrevEcg40.PazSco40 = _datiIXRIVEX.Misure.PazSco40.ToString();
			flussoIVAQC.IVAQC.Ipdta.PdtaSco.Ecg40.PrevEcg40.RegEcg40 = _datiIXRIVEX.Misure.RegEcg40.ToString();
			flussoIVAQC.IVAQC.Ipdta.PdtaSco.PesoSco = new PesoScoType();
			flussoIVAQC.IVAQC.Ipdta.PdtaSco.PesoSco.value = _datiIXRIVEX.PesoSco.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Ipdta.PdtaSco.PesoSco.PrevPesoSco = new PrevPesoScoType();
			flussoIVAQC.IVAQC.Ipdta.PdtaSco.PesoSco.PrevPesoSco.value = _datiIXRIVEX.PrevPesoSco.ToString("0.00").Replace(",", ".");
			flussoIVAQC.IVAQC.Ipdta.PdtaSco.PesoSco.PrevPesoSco.PazSco = _datiIXRIVEX.Misure.PazSco.ToString();
			flussoIVAQC.IVAQC.Ipdta.PdtaSco.PesoSco.PrevPesoSco.RegPesoSco = _datiIXRIVEX.Misure.RegPesoSco.ToString();
			return flussoIVAQC;
		}
		/// <summary>
		/// A forced debug message for "InvioFlussoIXRIVEX" replaces the whole envelope. Otherwise
		/// the header is left empty for InsertAuthentication to fill, and the body is a forced body
		/// or the serialized request.
		/// </summary>
		private string CreateSoapMessageFlussoIXRIVEX(FlussoIVAQC flussoIXRIVEX)
		{
			string soapMessage = ManagerProxy.getInstance().DebugMessageManager.GetForcedExchangeFile("IXRIVEX", "InvioFlussoIXRIVEX", false, 2);
			if (string.IsNullOrEmpty(soapMessage))
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append("<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">");
				stringBuilder.Append("<soap:Header>");
				stringBuilder.Append("</soap:Header>");
				stringBuilder.Append("<soap:Body>");
				string soapBody = ManagerProxy.getInstance().DebugMessageManager.GetForcedExchangeFile("IXRIVEX", "InvioFlussoIXRIVEX_Body", false, 2);
				if (string.IsNullOrEmpty(soapBody))
				{
					// The XML declaration is left out because a declaration may only appear at the
					// start of a document, never inside the SOAP body.
					XmlSerializer xmlSerializer = new XmlSerializer(typeof(FlussoIVAQC));
					StringWriter stringWriter = new StringWriter();
					XmlWriterSettings settings = new XmlWriterSettings
					{
						OmitXmlDeclaration = true
					};
					XmlWriter xmlWriter = XmlWriter.Create(stringWriter, settings);
					xmlSerializer.Serialize(xmlWriter, flussoIXRIVEX);
					soapBody = stringWriter.ToString();
				}
				stringBuilder.Append(soapBody);
				stringBuilder.Append("</soap:Body>");
				stringBuilder.Append("</soap:Envelope>");
				soapMessage = stringBuilder.ToString();
			}
			return soapMessage;
		}
		/// <summary>
		/// Wraps an already serialized body in the same envelope, with the same empty header, and
		/// adds nothing else.
		/// </summary>
		private string CreateSoapMessageFlussoIXRIVEX(string xml)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append("<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">");
			stringBuilder.Append("<soap:Header>");
			stringBuilder.Append("</soap:Header>");
			stringBuilder.Append("<soap:Body>");
			stringBuilder.Append(xml);
			stringBuilder.Append("</soap:Body>");
			stringBuilder.Append("</soap:Envelope>");
			return stringBuilder.ToString();
		}
		/// <summary>
		/// Performs the authenticated send with the same proxy, certificate and forced-reply rules
		/// as the inline code in CallFlussoIXRIVEXService. It returns the raw reply and does no fault
		/// handling.
		/// </summary>
		private string SendFlussoIXRIVEX(SoapSecurityToken token, string url, string request)
		{
			SoapBaseClient soapBaseClient = new SoapBaseClient(_delegateLog, _delegateLogFile);
			if (_millewin.GetOpzione(TipoOpzione.ProxyDisabilitato, "OPZIONI\\proxydisabled") == "no")
			{
				soapBaseClient.ProxyServer = _millewin.GetOpzione(TipoOpzione.ProxyDisabilitato, "OPZIONI\\proxyserver");
				soapBaseClient.ProxyUsername = _millewin.GetOpzione(TipoOpzione.ProxyDisabilitato, "OPZIONI\\proxyusername");
				soapBaseClient.ProxyPassword = _millewin.GetOpzione(TipoOpzione.ProxyDisabilitato, "OPZIONI\\proxypassword");
			}
			request = soapBaseClient.InsertAuthentication(request, token.Assertion);
			X509Certificate2 x509Certificate = SoapConfigurationManager.GetX509Certificate("DOGE", "", _delegateLog, false);
			string forcedExchangeFile = ManagerProxy.getInstance().DebugMessageManager.GetForcedExchangeFile("VENETO", "IVAQC", true, 2);
			if (string.IsNullOrEmpty(forcedExchangeFile))
			{
				forcedExchangeFile = soapBaseClient.SendSoapMessage(request, "urn:rve:flussoIVAQC", url, SoapVersion.Soap11, 0x7530, token, null, x509Certificate, null, "FlussoIVAQC", true, false);
			}
			return forcedExchangeFile;
		}
		/// <summary>
		/// Takes the FlussoIVAQCRicevuta part of the reply through XmlParser.GetXml_SEGMENT and
		/// deserializes it. An empty part gives a new receipt with all fields unset instead of an
		/// exception.
		/// </summary>
		private FlussoIVAQCRicevuta ParseInvioFlussoIXRIVEXResponse(string responseMessage)
        {
            responseMessage = XmlParser.GetXml_SEGMENT(responseMessage, "FlussoIVAQCRicevuta", false);
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(FlussoIVAQCRicevuta));
            FlussoIVAQCRicevuta result = new FlussoIVAQCRicevuta();
            if (!string.IsNullOrEmpty(responseMessage))
            {
                result = (FlussoIVAQCRicevuta)xmlSerializer.Deserialize(new StringReader(responseMessage));
            }
            return result;
        }
        /// <summary>
        /// Gets a two-factor SAML assertion for the given tax code and target URL, with no forced
        /// algorithm. A failure is logged and rethrown, so the caller can test the original message
        /// for "Operazione annullata.".
        /// </summary>
        private SoapSecurityToken GetSamlAssertionByCF(string cfTitolare, string urlToSpendToken, string serviceAudience)
        {
            try
            {
                string forcedAlgorithm = string.Empty;
                return MilleAuth.MilleAuthHelper.GetSamlAssertionAuth2F_VENETO("IXRIVEX", urlToSpendToken, cfTitolare, forcedAlgorithm, _millewin, new LogExFunction(_delegateLog), new LogFileFunction(_delegateLogFile), serviceAudience);
            }
            catch (Exception ex)
            {
                _delegateLog("Failed to request a valid token " + ex.Message, LogLevel.Error, MethodBase.GetCurrentMethod().Name, ex);
                throw ex;
            }
        }
        /// <summary>
        /// The button is disabled while recalculating so it cannot be pressed again midway. The
        /// recalculation also re-enables the send button and renders the new preview before the
        /// confirmation box.
        /// </summary>
        private void btnCalcolaIXRIVEX_Click(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			btnCalcolaIXRIVEX.Enabled = false;
			CalcolaIXRIVEX();
			VisualizzaIXRIVEX();
			MessageBox.Show("Ricalcolo eseguito.", "IVAQC", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			btnCalcolaIXRIVEX.Enabled = true;
			Cursor.Current = Cursors.Default;
		}
		private void btnInvia_MouseHover(object sender, EventArgs e)
		{
		}
		private void mnuElencoInvii_Click(object sender, EventArgs e)
		{
		}
		/// <summary>
		/// Opens the send list modally, with the host and the database parameters read at load
		/// time.
		/// </summary>
		private void btnElencoInvii_Click(object sender, EventArgs e)
		{
			frmElencoInvii frmElencoInvii = new frmElencoInvii(_millewin, connectionParams);
			frmElencoInvii.ShowDialog();
		}
		private void btnInvia_MouseMove(object sender, MouseEventArgs e)
		{
		}
	}
}
