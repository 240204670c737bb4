/*
 * Sends a prescription document from a queue row: SendDocument reads the row's parameters, looks
 * up the sender in Millewin, and decodes the base64 UTF-8 publication XML. It then builds an HL7
 * CDA with CDA2Creator, sets its id from the NRE or authentication code held in row.DataSend, and
 * posts the XML through LazioMesirCom using credentials from global options. Each outcome is
 * recorded with UpdateRow, "S" on success and "W" on a missing sender or any exception.
 * GetPublImpegnativa builds that publication XML, and the lock-service flag lives in the plugin's
 * user settings, where Set changes it in memory and Save persists it.
 */
using System;
using System.Xml;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using Elvetia.Queue.Consumer;
using System.Collections.Generic;
using System.Text;
using Elvetia.Millewin.Contract;
using Beans;
using Beans.Commons;
using Eu.Teltaza.MilleCommons.Beans;
using log4net;
using log4net.Config;
using DAO.Millewin;
using HL7SDK;
using HL7SDK.Cda;
using LazioCom;


	namespace Elvetia.Queueconsumer.Plugins.Plugin_LAZIO_FSE
	{
		/// <summary>
		/// Classe d'implementazione del plugin
		/// </summary>
        public class Plugin : PluginBASE
		{
			/// <summary>
			/// Shared by all instances; only the constructor's catch writes to it.
			/// </summary>
			private static ILog Logger =
			LogManager.GetLogger(typeof(Plugin));
			
			/// <summary>
			/// Costruttore di Plugin
			/// </summary>
            public Plugin() : base()
			{
				// These assignments fill fields of PluginBASE; the catch only logs the stack
				// trace, so the object is still created.
				try
				{
                    projectId = "LAZIO_FSE";
                    serverName = "LAZIO_FSE";
                    regionCode = "120";
                    isLoginRequested = false;
				}
				catch (Exception ex)
				{
					Logger.Error(ex.StackTrace);
				}
			}
            protected override string GetProjectId()
            {
                return projectId;
            }

			/// <summary>
			/// Metodo preparazione invio
			/// </summary>
			/// <param name="row">riga riferimento per l'invio</param>
			/// <param name="parametri">parametri della riga</param>
			/// <returns>true: esecuzione terminata con successo, false: esecuzione fallita</returns>
			protected override bool PrepareSend(QueueEntry row, Dictionary<String, QueueParameter> parametri)
			{
				// Reports success for every row without inspecting it.
				return true;
			}
			/// <summary>
			/// Metodo invio del documento
			/// </summary>
			/// <param name="row">riga riferimento per l'invio</param>
			/// <param name="parametri">parametri della riga</param>
			protected override void SendDocument(QueueEntry row, Dictionary<String, QueueParameter> parametri)
			{
				try
				{
					string data = row.Data;
					string dataSend = string.Empty;



                    string tipoDoc =
						QueueUtils.GetParametro(parametri, "TipoImpegnativa");

                    IdMwUser idIntestatarioMw = IdMwUser.GetIdMw(QueueUtils.GetParametro(parametri, "IdIntestatarioMw"));
                    string idImpegnativaMw = QueueUtils.GetParametro(parametri, "IdImpegnativaMw");

                    User lUser = Globals.Millewin.GetProfessionista(idIntestatarioMw);
                    // An empty fiscal code stops the send before any document is built: row.Data
                    // is cleared and the row is marked "W".
                    if (lUser.CodiceFiscale == string.Empty)
                    {
                        row.Data = string.Empty;
                        UpdateRow(row, "W", "Invio fallito: mittente non trovato", NotifyType.Warning,
                           "invio impegnativa fallito: mittente non trovato");
                        return;
                    }

                    string idAssistitoMw =
                        QueueUtils.GetParametro(parametri, "IdAssistitoMw");

                    Paziente lPatient = Globals.Millewin.GetPaziente(idAssistitoMw);
                    // The PublImpegnativa parameter holds base64 of UTF-8 text; invalid base64
                    // throws FormatException, which the catch below turns into a "W" row.
                    string publImpegnativa =
                        Encoding.UTF8.GetString(Convert.FromBase64String(QueueUtils.GetParametro(parametri, "PublImpegnativa")));
                    Option uidOpt =
                        Elvetia.Millewin.Contract.Globals.Millewin.GetOpzione(TipoOpzione.Globale, "LAZIO_uid");
                    Option pwdOpt =
                        Elvetia.Millewin.Contract.Globals.Millewin.GetOpzione(TipoOpzione.Globale, "LAZIO_pwd");
                    Elvetia.CDA2Creator cda2Creator = new CDA2Creator();
                    HL7SDK.Cda.ClinicalDocument cda2;
                    cda2 = cda2Creator.CreateCda2(Elvetia.CDA2Creator.DocumentType.Prescrizione, publImpegnativa, "120", Elvetia.CDA2Creator.enConfidentialityCode.Normal);

                    Dictionary<String, QueueParameter>  ParsedData = new Dictionary<String, QueueParameter>();
                    // Nre and AuthenticationCode come from row.DataSend, not from the parameters
                    // dictionary.
                    ParsedData = QueueUtils.DecodeParameters(row.DataSend);
                    string nre = QueueUtils.GetParametro(ParsedData, "Nre");
                    string autCode = QueueUtils.GetParametro(ParsedData, "AuthenticationCode");

                    // The authentication code wins when both are present, and the NRE is used only
                    // when the code is empty. With Nre="X" and an empty code, Id and SetId both
                    // get "X"; if both are empty, the ids keep whatever CreateCda2 set.
                    if(string.IsNullOrEmpty(autCode) && !string.IsNullOrEmpty(nre))
                    {
                        cda2.Id.Extension = nre;
                        cda2.SetId.Extension = nre;
                    }
                    else if (!string.IsNullOrEmpty(autCode))
                    {
                        cda2.Id.Extension = autCode;
                        cda2.SetId.Extension = autCode;
                    }


                    LazioMesirCom lazioConnection = new LazioMesirCom();
                    string documento = cda2.Xml;
                    // When the LAZIO_uid or LAZIO_pwd option is empty, the fixed literal strings
                    // are passed instead.
                    string response = lazioConnection.InviaDocumento(documento, string.IsNullOrEmpty(uidOpt) ? "$SISMED/XXXXXX01A01H501X" : uidOpt, string.IsNullOrEmpty(pwdOpt) ? "PASSWORD_PLACEHOLDER" : pwdOpt);
                    // A null response leaves row.Response unchanged.
                    if (response != null)
                    {
                        row.Response = response;
                    }

                    // Success is recorded whenever InviaDocumento returns without throwing,
                    // whatever the response text says.
                    UpdateRow(row, "S", "OK", NotifyType.Success, string.Empty);                    
				}
                catch (Exception ex)
                {
                    // Any exception, from parameter lookup to sending, ends as "W" with its
                    // message as both texts; nothing is rethrown.
                    UpdateRow(row, "W", ex.Message, NotifyType.Warning,
                           ex.Message);
                }
			}


            #region METODI CONDIVISIBILI
			public static string GetPublImpegnativa(
				string idPaziente, 
				string idImpegnativa,
				IMillewin millewin)
			{
				// Invalid XML characters are removed before the XSLT transform; the stylesheet and
				// the resolver both come from the ManagerProxy singleton.
				string xml = millewin.GeneraXmlImpegnativaString(idPaziente, idImpegnativa);
				xml = Utility.GenericUtils.RemoveXMLInvalidChar(xml);

				string style = 
					ManagerProxy.getInstance().XsltManager.getResource("MW_RICHIESTE_to_ACCERTAMENTI.xsl");
				xml = Utility.GenericUtils.TransformXml(xml, style, ManagerProxy.getInstance().XmlResolver);
				return xml;
			}

            public override void Set_LockService(bool lockService)
            {
                // Changes only the in-memory value; Save_LockService must be called to persist it.
                Properties.Settings.Default.LockService = lockService;
            }

            public override bool Get_LockService()
            {
                return Properties.Settings.Default.LockService;
            }

            public override void Save_LockService()
            {
                Properties.Settings.Default.Save();

            }

			# endregion

    }
}
