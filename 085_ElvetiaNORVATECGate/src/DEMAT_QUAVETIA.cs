/*
 * Converts a prescription or cancellation into external XML, sends it through a shared DRASARIO
 * session object, and turns the reply into a status, a user message, an internal message and an
 * internal response XML. Init must run first: it takes the session object from sessionParameters
 * under "sessionSole", or creates, starts and stores it there, and keeps it in the sole field that
 * every send uses. Each send checks the signer's fiscal and ASL codes and picks a service name
 * from Concesso_ssn and responseMetadata.DataSetVersion. It then passes a non-empty reply to
 * ProcessResponseCore, which picks one of two parsers by Concesso_ssn. Both parsers can rewrite
 * responseMetadata.DataSetVersion, which later sends read again to choose the service name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Utility;
using Eu.Teltaza.MilleCommons;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using Eu.Teltaza.MilleDemat.Utility;
using Eu.Teltaza.MilleDemat;

namespace Elvetia.NORVATEC.Gate
{
    /// <summary>
    /// Gate built on DEMAT_BASE whose overrides the base class calls. It reads inherited state:
    /// prescriptionData, firmatarioRicetta, intestatarioRicetta, titolareAssistito, utenteCorrente,
    /// responseMetadata, Auth2F and xmlMwPrescriptionPost.
    /// </summary>
    public class DEMAT_QUAVETIA : DEMAT_BASE
    {
        #region [ private vars ]

        /// <summary>
        /// Session object assigned only in Init, either newly started or reused from the session
        /// dictionary. Every send goes through it, so Init has to run before any send method.
        /// </summary>
        private DRASARIO.DRASARIO sole;

        #endregion

        #region [ override ]

        /// <summary>
        /// Inizializza il servizio per la ricetta dematerializzata
        /// </summary>
        public override void Init(string projectId, Dictionary<string, object> sessionParameters)
        {
            // Any failure during setup is logged at ERROR level and thrown again, so the caller
            // still sees the exception.
            try
            {
                // The base call receives the session dictionary and project id that the lines
                // below read.
                base.Init(projectId, sessionParameters);

                // Set on every Init, whether the session object is new or reused.
                asyncNorvatecQueueManagment = true;

                // The "sessionSole" key lets every gate sharing the same dictionary reuse one
                // session object: only the first Init creates and starts it.
                if (!this.sessionParameters.ContainsKey("sessionSole"))
                {
                    sole = new DRASARIO.DRASARIO();
                    // PD_Init gets the project id before PD_Start; the object is stored only when
                    // PD_Start returns true, so a failed start is not cached and the next Init
                    // tries again.
                    sole.PD_Init(base.projectId);

                    if (sole.PD_Start())
                    {
                        this.sessionParameters.Add("sessionSole", sole);
                    }
                    else
                    {
                        // Caught by the handler below, which logs it and rethrows.
                        throw new Exception("PD_Start: ## Server SOLE non allocato");
                    }
                }
                else
                {
                    sole = (DRASARIO.DRASARIO)this.sessionParameters["sessionSole"];
                    // The reused object was set up with the project id of an earlier Init, so the
                    // current project id is written onto it here.
                    sole.ProjectId = base.projectId;
                }
            }
            catch (Exception ex)
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg("## Init: ## " + ex.Message, LogLevel.ERROR);
                throw ex;
            }
        }

        /// <summary>
        /// Every prescription is accepted for dematerialized handling, whatever its XML holds.
        /// </summary>
        protected override Boolean IsThisDematPrescriptionAllowed(string xmlMwPrescription)
        {
            return true;
        }

        protected override Boolean IsLoginRequested()
        {
            // login non effettuata
            return false;
        }

        /// <summary>
        /// Returns false, so no cancellation is asked for when a prescription times out.
        /// </summary>
        protected override Boolean IsCancellationRequiredOnPrescriptionTimeout()
        {
            return false;            
        }

        protected override bool IsIupRequiredForDemat()
        {
            // non richiede IUP
            return false;
        }

        protected override bool IsIupRequiredForRed()
        {
            // richiede IUP
            return true;
        }

        protected override bool IsRejectedDematPrescriptionToBePrintButNotToBeSend()
        {
            return false;
        }

        protected override string GetIupForDematPrescription(out string notifyMessage, out string internalMessage)
        {
            // A fixed literal, returned unchanged on every call; nothing here is computed from the
            // prescription, and both messages stay empty.
            string iup = "0411/SSA/PA0008/65/1235";
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            return iup;
        }

        /// <summary>
        /// Turns the internal prescription XML into the external format, then adds the patient
        /// authorization code and, in one case, changes the prescriber fields. A null transform
        /// result skips all changes and is returned as null.
        /// </summary>
        protected override string GetXmlExternalPrescription(string xmlMwPrescription, out string notifyMessage, out string internalMessage)
        {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;
            // The XSL is looked up by resource name, and the returned Type is passed as the
            // qualifier that the shared transform uses to find it.
            Type resourceNameQualifier = MilleUtils.GetXsl("XML_QUAVETIA.XMLToSOLE.xsl");
            // The transform also receives the regional parameters from responseMetadata and the
            // log delegate.
            string xmlExternalPrescription = DEMAT_BASE.QUAVETIA_GetXmlExternalPrescription(xmlMwPrescription, resourceNameQualifier, responseMetadata.RegionalParameters, DelegateLogFunction);
            if (xmlExternalPrescription != null)
            {
                // A non-blank Auth2F becomes a CodiceAutorizzazionePaziente element placed first
                // under the root. Re-serializing with XDocument.ToString indents the text and
                // leaves out any XML declaration.
                if (!String.IsNullOrWhiteSpace(this.Auth2F))
                {
                    XDocument xmlPrescription = XDocument.Parse(xmlExternalPrescription);
                    xmlPrescription.Root.AddFirst(new XElement("CodiceAutorizzazionePaziente", this.Auth2F));
                    xmlExternalPrescription = xmlPrescription.ToString();
                }

                // Concesso_ssn is trimmed and lower-cased, so " S " also matches. Only when it is
                // "s" and the signer is a Medico are CodiceFiscaleMedico cleared and
                // CodiceRegionaleMMG set to "0".
                if (prescriptionData.Impegnativa.Concesso_ssn.Trim().ToLower() == "s")
                {
                    if (firmatarioRicetta.Tipo.Equals(TipoUtente.Medico))
                    {
                        XDocument xmlPrescription = XDocument.Parse(xmlExternalPrescription);
                        // Only direct children of the first Impegnativa element in the document
                        // are touched. A missing Impegnativa or child gives null, and that field
                        // is left alone.
                        XElement xeCodiceFiscaleMedico = xmlPrescription.Descendants("Impegnativa").FirstOrDefault()?.Element("CodiceFiscaleMedico");
                        if (xeCodiceFiscaleMedico != null)
                            xeCodiceFiscaleMedico.Value = string.Empty;
                        XElement xeCodiceRegionaleMMG = xmlPrescription.Descendants("Impegnativa").FirstOrDefault()?.Element("CodiceRegionaleMMG");
                        if (xeCodiceRegionaleMMG != null)
                            xeCodiceRegionaleMMG.Value = "0";
                        xmlExternalPrescription = xmlPrescription.ToString();
                    }
                }
            }

            return xmlExternalPrescription;
        }

        /// <summary>
        /// Cancellations use DaoTools.XsltTransform with the plain file name "XMLToSOLE.xsl" rather
        /// than the resource lookup used for prescriptions. A transform failure is logged, and the
        /// method goes on with an empty string.
        /// </summary>
        protected override String GetXmlExternalCancellation(String xmlMwCancellation, out string notifyMessage, out string internalMessage)
        {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;
            string xmlExternalCancellation = string.Empty;

            string xslFileName = "XMLToSOLE.xsl";

            try
            {
                xmlExternalCancellation = DAO.Millewin.DaoTools.XsltTransform(xmlMwCancellation, xslFileName, false);
            }
            catch (Exception ex)
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg("## GetXmlExternalCancellation: ## " + ex.Message, LogLevel.ERROR);
            }

            if (xmlExternalCancellation != null)
            {
                // Adds the same first-child authorization element as the prescription path.
                if (!String.IsNullOrWhiteSpace(this.Auth2F))
                {
                    XDocument xmlPrescription = XDocument.Parse(xmlExternalCancellation);
                    xmlPrescription.Root.AddFirst(new XElement("CodiceAutorizzazionePaziente", this.Auth2F));
                    xmlExternalCancellation = xmlPrescription.ToString();
                }
            }

            return xmlExternalCancellation;
        }

        /// <summary>
        /// Prescriptions sent from here are always synchronous; the flag is passed through to
        /// PD_SendMessageWrap.
        /// </summary>
        protected override ServerResponseStatusType SendDematPrescription(string xmlExternalPrescription, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            return this.SendDematPrescriptionCore(true, xmlExternalPrescription, out xmlInternalResponse, out notifyMessage, out internalMessage);
        }

        /// <summary>
        /// Checks the signer, chooses the service name, sends through the session object and parses
        /// a non-empty reply. A missing fiscal or ASL code returns BadRequest without sending
        /// anything.
        /// </summary>
        private ServerResponseStatusType SendDematPrescriptionCore(bool isSynchronus, string xmlExternalPrescription, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            string response = string.Empty;
            ServerResponseStatusType serverResponseStatusType = ServerResponseStatusType.ServerResponseUnknown;
            xmlInternalResponse = string.Empty;
            notifyMessage = string.Empty;
            internalMessage = string.Empty;
            // The signer is intestatarioRicetta unless Concesso_ssn is "s" and firmatarioRicetta
            // is a Medico; only then is titolareAssistito used. For example, "S" with a Medico
            // uses titolareAssistito, while "N" uses intestatarioRicetta.
            bool parteCentroPrivato = prescriptionData.Impegnativa.Concesso_ssn.Trim().ToLower() == "s";
            Practitioner firmatario = !parteCentroPrivato || !firmatarioRicetta.Tipo.Equals(TipoUtente.Medico)
                ? intestatarioRicetta
                : titolareAssistito;
            // Exact comparison with the empty string. The user message and the internal message
            // differ only by the "QUAVETIA - " prefix.
            if (firmatario.CodiceFiscale == string.Empty)
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg("&& CodiceFiscaleEntePrescrivente().Length = 0", LogLevel.ERROR);
                notifyMessage = "Generazione ricetta dematerializzata: assenza codice fiscale nell'anagrafica dell'utente.";
                internalMessage = "QUAVETIA - Generazione ricetta dematerializzata: assenza codice fiscale nell'anagrafica dell'utente.";

                return ServerResponseStatusType.ServerResponseBadRequest;
            }

            // Same check for the ASL code, again returning BadRequest before anything is sent.
            if (firmatario.CodiceAsl == string.Empty)
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg("&& CodiceAslEntePrescrivente().Length = 0", LogLevel.ERROR);
                notifyMessage = "Generazione ricetta dematerializzata: assenza codice ente prescrivente (ASL) nell'anagrafica dell'utente.";
                internalMessage = "QUAVETIA - Generazione ricetta dematerializzata: assenza codice ente prescrivente (ASL) nell'anagrafica dell'utente.";

                return ServerResponseStatusType.ServerResponseBadRequest;
            }

            // "SOLERichiestaEROGAZIONE" is used only when Concesso_ssn is "s" and DataSetVersion
            // starts with "1.0"; every other case uses "RetriveRichiestaEROGAZIONE". The parsers
            // below can change DataSetVersion, for example to "1.0" or "TS", so the service chosen
            // can differ from one call to the next.
            if (parteCentroPrivato && responseMetadata.DataSetVersion.StartsWith("1.0"))
            {
                response = this.sole.PD_SendMessageWrap(
                    "SOLERichiestaEROGAZIONE",
                    firmatario.CodiceFiscale,
                    firmatario.CodiceRegione,
                    firmatario.CodiceAsl,
                    xmlExternalPrescription, isSynchronus);
            }
            else
            {
                response = this.sole.PD_SendMessageWrap(
                    "RetriveRichiestaEROGAZIONE",
                    firmatario.CodiceFiscale,
                    firmatario.CodiceRegione,
                    firmatario.CodiceAsl,
                    xmlExternalPrescription, isSynchronus);
            }

            // An empty reply is not parsed, and the method returns ServerResponseUnknown with
            // empty outputs. A non-empty reply is always parsed as "RetriveRichiestaEROGAZIONE",
            // whichever service name was sent.
            if (response != string.Empty)
            {
                serverResponseStatusType = this.ProcessPrescriptionResponse(response, out xmlInternalResponse, out notifyMessage, out internalMessage);
            }

            return serverResponseStatusType;
        }

        /// <summary>
        /// Cancellations are always sent synchronously, as the last argument of both sends shows.
        /// </summary>
        protected override ServerResponseStatusType SendDematCancellation(String xmlExternalCancellation, GenesisType genesisType, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            string response = string.Empty;
            ServerResponseStatusType serverResponseStatusType = ServerResponseStatusType.ServerResponseUnknown;
            xmlInternalResponse = string.Empty;
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            // Unlike the prescription path, the identity here depends on the current user:
            // utenteCorrente when it is a MedicoBase, otherwise titolareAssistito.
            Practitioner codiceFiscaleEAslPrescrivente = utenteCorrente.Tipo != TipoUtente.MedicoBase ? titolareAssistito : utenteCorrente;
            // The fiscal code check also rejects null, but the ASL check below compares only with
            // the empty string.
            if (String.IsNullOrEmpty(codiceFiscaleEAslPrescrivente.CodiceFiscale))
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg("&& CodiceFiscaleEntePrescrivente().Length = 0", LogLevel.ERROR);
                notifyMessage = "Cancellazione ricetta dematerializzata: assenza codice fiscale nell'anagrafica dell'utente.";
                internalMessage = "QUAVETIA - Cancellazione ricetta dematerializzata: assenza codice fiscale nell'anagrafica dell'utente.";

                return ServerResponseStatusType.ServerResponseBadRequest;
            }

            if (codiceFiscaleEAslPrescrivente.CodiceAsl == string.Empty)
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg("&& CodiceAslEntePrescrivente().Length = 0", LogLevel.ERROR);
                notifyMessage = "Cancellazione ricetta dematerializzata: assenza codice ente prescrivente (ASL) nell'anagrafica dell'utente.";
                internalMessage = "QUAVETIA - Cancellazione ricetta dematerializzata: assenza codice ente prescrivente (ASL) nell'anagrafica dell'utente.";

                return ServerResponseStatusType.ServerResponseBadRequest;
            }

            // Same service choice as for prescriptions, with Concesso_ssn tested inline:
            // "SOLERichiestaANNULLAMENTO" only for "s" together with a DataSetVersion starting
            // with "1.0".
            if (prescriptionData.Impegnativa.Concesso_ssn.Trim().ToLower() == "s" && responseMetadata.DataSetVersion.StartsWith("1.0"))
            {
                response = this.sole.PD_SendMessageWrap(
                    "SOLERichiestaANNULLAMENTO",
                   codiceFiscaleEAslPrescrivente.CodiceFiscale,
                   codiceFiscaleEAslPrescrivente.CodiceRegione,
                   codiceFiscaleEAslPrescrivente.CodiceAsl,
                   xmlExternalCancellation, true);
            }
            else
            {
                response = this.sole.PD_SendMessageWrap(
                    "RetriveRichiestaANNULLAMENTO",
                    codiceFiscaleEAslPrescrivente.CodiceFiscale,
                    codiceFiscaleEAslPrescrivente.CodiceRegione,
                    codiceFiscaleEAslPrescrivente.CodiceAsl,
                    xmlExternalCancellation, true);
            }

            // An empty reply leaves the status as ServerResponseUnknown. Any other reply is parsed
            // as "RetriveRichiestaANNULLAMENTO".
            if (response != string.Empty)
            {
                serverResponseStatusType = this.ProcessCancellationResponse(response, out xmlInternalResponse, out notifyMessage, out internalMessage);
            }

            return serverResponseStatusType;
        }

        protected override ServerResponseStatusType ProcessPrescriptionResponse(string xmlServerResponse, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            return ProcessResponseCore("RetriveRichiestaEROGAZIONE", xmlServerResponse, out xmlInternalResponse, out notifyMessage, out internalMessage);
        }

        protected override ServerResponseStatusType ProcessCancellationResponse(string xmlServerResponse, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            return ProcessResponseCore("RetriveRichiestaANNULLAMENTO", xmlServerResponse, out xmlInternalResponse, out notifyMessage, out internalMessage);
        }
        /// <summary>
        /// Common entry point for both reply kinds: it rejects an empty reply and hands the rest to
        /// the parser matching Concesso_ssn.
        /// </summary>
        protected ServerResponseStatusType ProcessResponseCore(string applicationService, string xmlServerResponse, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            ServerResponseStatusType serverResponseStatusType = ServerResponseStatusType.ServerResponseOK;
            xmlInternalResponse = string.Empty;
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            // Only the empty-string case is thrown out of this method; later parse problems come
            // back as BadRequest.
            if (xmlServerResponse == string.Empty)
            {
                internalMessage = "Risposta del server Redis non presente: xmlServerResponse.Length = 0";
                throw new Exception(internalMessage);
            }

            try
            {
                // With Concesso_ssn "s", ProcessResponseCoreNonSsn reads plain element names with
                // LINQ to XML. Any other value goes to ProcessResponseCoreSSN, which uses
                // namespaced paths on an XmlDocument.
                if (prescriptionData.Impegnativa.Concesso_ssn.Trim().ToLower().Equals("s"))
                {
                    serverResponseStatusType = this.ProcessResponseCoreNonSsn(applicationService, xmlServerResponse, out xmlInternalResponse, out notifyMessage, out internalMessage);
                }
                else
                {
                    serverResponseStatusType = this.ProcessResponseCoreSSN(applicationService, xmlServerResponse, out xmlInternalResponse, out notifyMessage, out internalMessage);
                }
            }
            catch (Exception)
            {
                // Both parsers catch what is thrown inside their own try blocks. This handler
                // covers the rest, such as reading Concesso_ssn, and keeps whatever
                // internalMessage was already set.
                serverResponseStatusType = ServerResponseStatusType.ServerResponseBadRequest;
                notifyMessage = "La risposta del server Redis restituisce un formato inatteso.";
                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg("## ProcessResponseApp: ## " + internalMessage, LogLevel.ERROR);
            }
            return serverResponseStatusType;
        }

        /// <summary>
        /// Parses a reply with XmlDocument. A status of "OK" or "OK-ERR0" also reads codice and
        /// message, and for prescriptions the region, CodiceNRE and Sistema are read through
        /// namespaced paths. Parse or read failures end in BadRequest with a fixed user message.
        /// </summary>
        protected ServerResponseStatusType ProcessResponseCoreSSN(string applicationService, string xmlServerResponse, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            XmlDocument xmlResponse = new XmlDocument();
            string responseStatus = string.Empty;
            string responseCode = string.Empty;
            string responseMessage = string.Empty;
            ServerResponseStatusType serverResponseStatusType = ServerResponseStatusType.ServerResponseOK;
            xmlInternalResponse = string.Empty;
            notifyMessage = string.Empty;
            internalMessage = string.Empty;
            string applicationNotify = string.Empty;

            // The label only feeds the message text; any other service name leaves it empty.
            if (applicationService == "RetriveRichiestaEROGAZIONE")
            {
                applicationNotify = "Erogazione";
            }
            else if (applicationService == "RetriveRichiestaANNULLAMENTO")
            {
                applicationNotify = "Cancellazione";
            }

            try
            {
                // Carico messaggio
                try
                {
                    // A null XmlResolver stops LoadXml from fetching external DTDs or entities.
                    xmlResponse.XmlResolver = null;
                    xmlResponse.LoadXml(xmlServerResponse);
                }
                catch (Exception ex1)
                {
                    // The internal message is set before rethrowing, so the outer handler logs a
                    // specific reason and returns BadRequest.
                    internalMessage = "Impossibile accedere alla risposta del server Redis:" + System.Environment.NewLine + "Stato di risposta valorizzato a xmlServerResponse.Length = 0";
                    throw ex1;
                }

                try
                {
                    // The status is read with a null path; a failure here gets its own internal
                    // message before the same outer handling.
                    responseStatus = MilleUtils.GetValue(xmlResponse, (string)null);
                }
                catch (Exception ex2)
                {
                    internalMessage = "Impossibile interpretare lo stato di risposta";
                    throw ex2;
                }

                // Only these two statuses log the indented reply and read codice and message;
                // other statuses leave both empty. For example, message "X" with codice "12" gives
                // "- Risposta QUAVETIA: X", a newline, then "e codice 12.".
                if (responseStatus == "OK" || responseStatus == "OK-ERR0")
                {
                    DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(Tools.GetIndentedXml(xmlResponse), LogLevel.ERROR);

                    responseCode = MilleUtils.GetValue(xmlResponse, "codice");
                    responseMessage = MilleUtils.GetValue(xmlResponse, "message");

                    if (responseMessage != string.Empty)
                    {
                        responseMessage = "- Risposta QUAVETIA: " + responseMessage + Environment.NewLine + "e codice " + responseCode + ".";
                    }
                    else if (responseCode != string.Empty)
                    {
                        responseMessage = " - Risposta QUAVETIA:" + responseCode;
                    }
                    else
                    {
                        responseMessage = string.Empty;
                    }
                }
                try
                {
                    if (applicationService == "RetriveRichiestaEROGAZIONE")
                    {
                        // "OK-ERR0" on a prescription is BadRequest, and no internal response XML
                        // is built.
                        if (responseStatus == "OK-ERR0")
                        {
                            serverResponseStatusType = ServerResponseStatusType.ServerResponseBadRequest;
                            notifyMessage = "Attenzione: " + applicationNotify + " non registrata nel sistema di riferimento - Risposta restituita: " + responseMessage;
                            internalMessage = applicationNotify + " non registrata nel sistema di riferimento" + responseMessage;
                        }
                        else
                        {
                            // "OK" downgrades to a warning but still builds the internal response.
                            // Any other status skips this block, keeps ServerResponseOK with empty
                            // messages, and still builds the XML.
                            if (responseStatus == "OK")
                            {
                                serverResponseStatusType = ServerResponseStatusType.ServerResponseMessageWarning;
                                notifyMessage = "Attenzione: " + applicationNotify + " non registrata nel sistema di riferimento - Risposta restituita: " + responseMessage;
                                internalMessage = applicationNotify + " non registrata nel sistema di riferimento" + responseMessage;
                            }

                            // The root element's namespace URI is bound to the prefix "ns" for the
                            // path lookups below.
                            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlResponse.NameTable);
                            string ns = "ns";

                            nsmgr.AddNamespace(ns,
                                xmlResponse.DocumentElement.NamespaceURI
                                );

                            string RetCodiceRegione =
                                MilleUtils.GetValue(xmlResponse, nsmgr,
                                 "Intestazione/CodiceRegione");

                            string RetCUP =
                                MilleUtils.GetValue(xmlResponse, nsmgr,
                                 "Impegnativa/CodiceNRE");

                            string RetInterfacePresc =
                                MilleUtils.GetValue(xmlResponse, nsmgr,
                                 "Esiti/Sistema");

                            string RetSistemaEsterno = string.Empty;

                            // Sistema "SOLE" forces DataSetVersion to "1.0" and notifies the user.
                            // "FSE" takes SistemaEsterno and turns version "2.5" or "2.0" into
                            // "FSE". "TS" takes SistemaEsterno and, for versions "FSE", "2.5" or
                            // "2.0", has the base class confirm xmlMwPrescriptionPost. Any other
                            // value leaves the external system empty and the version unchanged.
                            if (RetInterfacePresc == "SOLE")
                            {
                                responseMetadata.DataSetVersion = "1.0";
                                RetSistemaEsterno = "SOLE";
                                DematUtils.DoNotify(NotifyType.NotifyMessageOnly, "Si sta procedendo con il canale ricetta dematerializzata standard, i modelli di stampa ricetta saranno generati in formato SOLE");
                            }
                            else if (RetInterfacePresc == "FSE")
                            {
                                RetSistemaEsterno =
                                    MilleUtils.GetValue(xmlResponse, nsmgr, "Esiti/SistemaEsterno");

                                if (responseMetadata.DataSetVersion.Equals("2.5") || responseMetadata.DataSetVersion.Equals("2.0"))
                                {
                                    responseMetadata.DataSetVersion = "FSE";
                                }
                            }
                            else if (RetInterfacePresc == "TS")
                            {
                                RetSistemaEsterno =
                                    MilleUtils.GetValue(xmlResponse, nsmgr, "Esiti/SistemaEsterno");

                                if (responseMetadata.DataSetVersion.Equals("FSE") || responseMetadata.DataSetVersion.Equals("2.5") || responseMetadata.DataSetVersion.Equals("2.0"))
                                {
                                    // Si è così risolta la ricetta da inviare alla conferma
                                    base.ProcessPrescriptionReponseDialogManagerOnSuccess(AsyncQueueManagementChoiceType.InviaConferma, this.xmlMwPrescriptionPost);
                                }
                            }

                            // The internal response combines CodiceNRE, the region code, the
                            // current local time and the resolved external system.
                            xmlInternalResponse = MilleUtils.GetXmlInternalResponse(RetCUP, RetCodiceRegione, DateTime.Now, RetSistemaEsterno, string.Empty, string.Empty);
                        }
                    }
                    else if (applicationService == "RetriveRichiestaANNULLAMENTO")
                    {
                        // On a cancellation with status "OK-ERR0", codice values "OK-ERR0" and
                        // "OK" leave ServerResponseOK with no messages; any other codice,
                        // including an empty one, gives BadRequest.
                        if (responseStatus == "OK-ERR0")
                        {
                            if (responseCode == "OK-ERR0")
                            {
                                Tools.Nop();
                            }
                            else if (responseCode == "OK")
                            {
                                Tools.Nop();
                            }
                            else
                            {
                                notifyMessage = "Attenzione: " + applicationNotify + " non registrata nel sistema di riferimento - Risposta restituita: " + responseMessage;
                                internalMessage = applicationNotify + " non registrata nel sistema di riferimento" + responseMessage;
                                serverResponseStatusType = ServerResponseStatusType.ServerResponseBadRequest;
                            }
                        }
                        else
                        {
                            // "OK" gives a warning. Any other status stays OK with empty messages.
                            // No internal response XML is ever built for cancellations.
                            if (responseStatus == "OK")
                            {
                                notifyMessage = "Attenzione: " + applicationNotify + " non registrata nel sistema di riferimento - Risposta restituita: " + responseMessage;
                                internalMessage = applicationNotify + " non registrata nel sistema di riferimento" + responseMessage;
                                serverResponseStatusType = ServerResponseStatusType.ServerResponseMessageWarning;
                            }
                            Tools.Nop();
                        }
                    }
                    else
                    {
                        // An unknown service name is only logged, and the status stays
                        // ServerResponseOK.
                        DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg("&& ricevuto un'applicazione service non riconosciuta" + applicationService + ".", LogLevel.ERROR);
                    }
                }
                catch (Exception ex)
                {
                    // Wraps the error text into internalMessage and rethrows, so the outer handler
                    // logs it and returns BadRequest.
                    internalMessage = "## ProcessResponseCore: ## " + ex.Message;
                    throw new Exception(internalMessage);
                }
            }
            catch (Exception)
            {
                serverResponseStatusType = ServerResponseStatusType.ServerResponseBadRequest;
                notifyMessage = "La risposta del server Redis restituisce un formato inatteso.";
                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg("## ProcessResponseApp: ## " + internalMessage, LogLevel.ERROR);
            }

            return serverResponseStatusType;
        }

        /// <summary>
        /// Parses a reply with LINQ to XML. It takes the status from the service result element,
        /// collects error texts from ErrorMessage and service texts from ServiceMessage, and for
        /// prescriptions builds the internal response from a set of named elements. Failures end in
        /// BadRequest with a fixed user message.
        /// </summary>
        protected ServerResponseStatusType ProcessResponseCoreNonSsn(string applicationService, string xmlServerResponse, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            ServerResponseStatusType serverResponseStatusType = ServerResponseStatusType.ServerResponseOK;
            xmlInternalResponse = string.Empty;
            notifyMessage = string.Empty;
            internalMessage = string.Empty;
            string applicationNotify = string.Empty;

            if (applicationService.Equals("RetriveRichiestaEROGAZIONE"))
            {
                applicationNotify = "Erogazione";
            }
            else if (applicationService.Equals("RetriveRichiestaANNULLAMENTO"))
            {
                applicationNotify = "Cancellazione";
            }

            try
            {
                XDocument xmlResponse = new XDocument();
                // Carico messaggio
                try
                {
                    xmlResponse = XDocument.Parse(xmlServerResponse);
                }
                catch (Exception ex1)
                {
                    internalMessage = "Impossibile accedere alla risposta del server Redis:" + System.Environment.NewLine + "Stato di risposta valorizzato a xmlServerResponse.Length = 0";
                    throw ex1;
                }

                // The status is the first RetriveRichiestaEROGAZIONEResult or
                // RetriveRichiestaANNULLAMENTOResult anywhere in the reply. If that element is
                // missing, reading Value throws and the outer handler returns BadRequest.
                string responseStatus = (
                    from xElement in xmlResponse.Descendants(applicationService.Equals("RetriveRichiestaEROGAZIONE") ? "RetriveRichiestaEROGAZIONEResult" : "RetriveRichiestaANNULLAMENTOResult")
                    select xElement).FirstOrDefault().Value;

                // Unlike the other parser, the values below are read whatever the status; this
                // check only decides whether the reply is logged.
                if (responseStatus == "OK" || responseStatus == "OK-ERR0")
                {
                    DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(xmlResponse.ToString(), LogLevel.ERROR);
                }

                string responseCode = string.Empty;
                string responseMessage = string.Empty;
                // Every ErrorMessage whose ErroreCategoria is not "Info" adds a line, and lines
                // are joined by newlines. responseCode ends holding the category of the last
                // ErrorMessage, or empty when there is none, and the cancellation branch compares
                // that value below.
                foreach (XElement xElement in (
                    from xElement in xmlResponse.Descendants("ErrorMessage")
                    select xElement))
                {
                    responseCode = (
                        from xElement1 in xElement.Descendants("ErroreCategoria")
                        select xElement1).FirstOrDefault()?.Value;
                    if (!responseCode.Equals("Info"))
                    {
                        string responseText = (
                            from xElement1 in xElement.Descendants("ErroreTesto")
                            select xElement1).FirstOrDefault()?.Value;
                        string responseDetailText = (
                            from xElement1 in xElement.Descendants("ErroreDettaglio")
                            select xElement1).FirstOrDefault()?.Value;
                        string responseCategory = (
                            from xElement1 in xElement.Descendants("ErroreTipo")
                            select xElement1).FirstOrDefault()?.Value;
                        string responseSeverity = !string.IsNullOrWhiteSpace(responseDetailText) ? "Testo errore: " + responseDetailText + System.Environment.NewLine : string.Empty;
                        // An ErroreTipo of "Technical Error" is left out of the text;
                        // ErroreDettaglio is added as "Testo errore:" followed by a newline.
                        string responseDetail = !string.IsNullOrWhiteSpace(responseCategory) && !"Technical Error".Equals(responseCategory) ? " Categoria errore: " + responseCategory : string.Empty;
                        // A missing ErroreTesto gives null, which is not equal to the empty
                        // string, so this branch runs and the null concatenates as empty text.
                        if ((responseText != string.Empty))
                        {
                            responseMessage = responseMessage + (!string.IsNullOrWhiteSpace(responseMessage) ? System.Environment.NewLine : string.Empty) + responseText + " - Codice errore " + responseCode + " - " + responseSeverity + " - " + responseDetail;
                        }
                        else if (responseCode != string.Empty)
                        {
                            responseMessage = responseMessage + (!string.IsNullOrWhiteSpace(responseMessage) ? System.Environment.NewLine : string.Empty) + " Codice errore " + responseCode + " - " + responseSeverity + " - " + responseDetail;
                        }
                        else
                        {
                            responseMessage = responseMessage + string.Empty;
                        }
                    }
                }
                
                // Each ServiceMessage adds a line, joined by newlines. For example, Message "M"
                // with Severity "W" gives "M - Codice servizio W.". A missing Message also takes
                // the first branch, as with ErroreTesto above.
                string responseMessage1 = string.Empty;
                foreach (XElement xElement in (
                    from xElement in xmlResponse.Descendants("ServiceMessage")
                    select xElement))
                {
                    string serviceCode = (
                        from xElement1 in xElement.Descendants("Severity")
                        select xElement1).FirstOrDefault()?.Value;
                    string serviceMessage = (
                        from xElement1 in xElement.Descendants("Message")
                        select xElement1).FirstOrDefault()?.Value;

                    if (serviceMessage != string.Empty)
                    {
                        responseMessage1 = responseMessage1 + (!string.IsNullOrWhiteSpace(responseMessage1) ? System.Environment.NewLine : string.Empty) + serviceMessage + " - Codice servizio " + serviceCode + ".";
                    }
                    else if (serviceCode != string.Empty)
                    {
                        responseMessage1 = responseMessage1 + (!string.IsNullOrWhiteSpace(responseMessage1) ? System.Environment.NewLine : string.Empty) + " Codice servizio " + serviceCode;
                    }
                    else
                    {
                        responseMessage1 = responseMessage1 + string.Empty;
                    }
                }

                try
                {
                    if (applicationService == "RetriveRichiestaEROGAZIONE")
                    {
                        // "OK-ERR0" on a prescription is BadRequest, using the collected error
                        // text or a default warning, and no internal response is built.
                        if (responseStatus == "OK-ERR0")
                        {
                            notifyMessage = !string.IsNullOrWhiteSpace(responseMessage) ? responseMessage : "Attenzione: " + applicationNotify + " non registrata nel sistema di riferimento.";
                            internalMessage = applicationNotify + " non registrata nel sistema di riferimento" + (!string.IsNullOrWhiteSpace(responseMessage) ? System.Environment.NewLine + responseMessage : string.Empty);
                            serverResponseStatusType = ServerResponseStatusType.ServerResponseBadRequest;
                        }
                        else
                        {
                            // "OK" becomes a warning whose text joins the non-blank error and
                            // service texts. Any other status keeps ServerResponseOK and empty
                            // messages but still builds the internal response below.
                            if (responseStatus == "OK")
                            {
                                string allMessages = string.Join(System.Environment.NewLine, new string[] { responseMessage, responseMessage1 }.Where(message => !string.IsNullOrWhiteSpace(message)));
                                notifyMessage = !string.IsNullOrWhiteSpace(allMessages) ? allMessages : "Attenzione: " + applicationNotify + " non registrata nel sistema di riferimento.";
                                internalMessage = applicationNotify + " non registrata nel sistema di riferimento" + (!string.IsNullOrWhiteSpace(allMessages) ? System.Environment.NewLine + allMessages : string.Empty);
                                serverResponseStatusType = ServerResponseStatusType.ServerResponseMessageWarning;
                            }

                            // Each value comes from the first element with that name anywhere in
                            // the reply, trimmed; a missing element gives null.
                            var sistemaEsternoValue = (
                                   from xElement in xmlResponse.Descendants("SistemaEsterno")
                                   select xElement).FirstOrDefault()?.Value?.Trim();

                            var cUPValue = (
                                    from xElement in xmlResponse.Descendants("Cup")
                                    select xElement).FirstOrDefault()?.Value?.Trim();

                            var codiceRegioneValue = (
                                    from xElement in xmlResponse.Descendants("CodiceRegione")
                                    select xElement).FirstOrDefault()?.Value?.Trim();

                            var dataOraEmissioneValue = (
                                    from xElement in xmlResponse.Descendants("DataOraEmissione")
                                    select xElement).FirstOrDefault()?.Value?.Trim();

                            var codiceAslValue = (
                                    from xElement in xmlResponse.Descendants("CodiceAsl")
                                    select xElement).FirstOrDefault()?.Value?.Trim();

                            var codiceCentroMacroareaValue = (
                                    from xElement in xmlResponse.Descendants("CodiceCentroMacroarea")
                                    select xElement).FirstOrDefault()?.Value?.Trim();

                            var codiceStabilimentoValue = (
                                    from xElement in xmlResponse.Descendants("CodiceStabilimento")
                                    select xElement).FirstOrDefault()?.Value?.Trim();

                            var responseSistemaEsterno = string.Empty;

                            // The checks run in this order. A version starting with "1.0" and no
                            // region code switches to "TS", with external system "TS-SAC".
                            // Otherwise SistemaEsterno "Farmacie" or a blank Cup switches to "1.0"
                            // with "SOLE". Otherwise the Cup value is the external system, and
                            // versions "FSE", "2.5" or "2.0" trigger confirmation of
                            // xmlMwPrescriptionPost.
                            if (responseMetadata.DataSetVersion.StartsWith("1.0") && string.IsNullOrEmpty(codiceRegioneValue))
                            {
                                responseMetadata.DataSetVersion = "TS";
                                responseSistemaEsterno = "TS-SAC";
                                DematUtils.DoNotify(NotifyType.NotifyMessageOnly, "Si sta procedendo con il canale ricetta dematerializzata standard, i modelli di stampa ricetta saranno generati in formato SOLE");
                            }
                            else if ("Farmacie".Equals(sistemaEsternoValue) || string.IsNullOrWhiteSpace(cUPValue))
                            {
                                responseMetadata.DataSetVersion = "1.0";
                                responseSistemaEsterno = "SOLE";
                                DematUtils.DoNotify(NotifyType.NotifyMessageOnly, "Si sta procedendo con il canale ricetta dematerializzata standard, i modelli di stampa ricetta saranno generati in formato SOLE");
                            }
                            else
                            {
                                responseSistemaEsterno = cUPValue;
                                if (responseMetadata.DataSetVersion.Equals("FSE") || responseMetadata.DataSetVersion.Equals("2.5") || responseMetadata.DataSetVersion.Equals("2.0"))
                                {
                                    // Si è così risolta la ricetta da inviare alla conferma
                                    base.ProcessPrescriptionReponseDialogManagerOnSuccess(AsyncQueueManagementChoiceType.InviaConferma, this.xmlMwPrescriptionPost);
                                }
                            }
                            // Every key is added once to a fresh dictionary. "Data" carries the
                            // joined service messages rather than a date.
                            Dictionary<string, string> arguments = new Dictionary<string, string>();
                            arguments.Add("CodiceRegione", codiceRegioneValue);
                            arguments.Add("CodiceAsl", codiceAslValue);
                            // Keeps only the first ten characters of DataOraEmissione. A missing
                            // or shorter value throws, which the handlers here turn into
                            // BadRequest with no internal response.
                            arguments.Add("DataEmissione", dataOraEmissioneValue.Substring(0, 10));
                            arguments.Add("SistemaEsterno",responseSistemaEsterno);
                            arguments.Add("CentroMacroArea", codiceCentroMacroareaValue);
                            arguments.Add("Stabilimento", codiceStabilimentoValue);
                            arguments.Add("Data", responseMessage1);
                            xmlInternalResponse = MilleUtils.GetXmlInternalResponse(arguments);
                        }
                    }
                    else if (applicationService == "RetriveRichiestaANNULLAMENTO")
                    {
                        // The same codice rules as the SSN parser, but responseCode is the last
                        // non-skipped ErroreCategoria. Both messages get the error text, or the
                        // default warning when it is blank.
                        if (responseStatus == "OK-ERR0")
                        {
                            if (responseCode == "OK-ERR0")
                            {
                                Tools.Nop();
                            }
                            else if (responseCode == "OK")
                            {
                                Tools.Nop();
                            }
                            else
                            {
                                notifyMessage = !string.IsNullOrWhiteSpace(responseMessage) ? responseMessage : "Attenzione: " + applicationNotify + " non registrata nel sistema di riferimento.";
                                internalMessage = !string.IsNullOrWhiteSpace(responseMessage) ? responseMessage : "Attenzione: " + applicationNotify + " non registrata nel sistema di riferimento.";
                                serverResponseStatusType = ServerResponseStatusType.ServerResponseBadRequest;
                            }
                        }
                        else
                        {
                            // "OK" gives a warning with the joined texts. Other statuses stay OK,
                            // and no internal response XML is built for cancellations.
                            if (responseStatus == "OK")
                            {
                                string allMessages = string.Join(System.Environment.NewLine, new string[] { responseMessage, responseMessage1 }.Where(message => !string.IsNullOrWhiteSpace(message)));
                                notifyMessage = !string.IsNullOrWhiteSpace(allMessages) ? allMessages : "Attenzione: " + applicationNotify + " non registrata nel sistema di riferimento.";
                                internalMessage = applicationNotify + " non registrata nel sistema di riferimento" + (!string.IsNullOrWhiteSpace(allMessages) ? System.Environment.NewLine + allMessages : string.Empty);
                                serverResponseStatusType = ServerResponseStatusType.ServerResponseMessageWarning;
                            }
                            Tools.Nop();
                        }
                    }
                    else
                    {
                        // An unknown service name is only logged, leaving ServerResponseOK and
                        // empty outputs.
                        DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg("&& ricevuto un'applicazione service non riconosciuta" + applicationService + ".", LogLevel.ERROR);
                    }
                }
                catch (Exception ex)
                {
                    // Rethrows with the wrapped text, so the outer handler logs it as
                    // internalMessage.
                    internalMessage = "## ProcessResponseCore: ## " + ex.Message;
                    throw new Exception(internalMessage);
                }
            }
            catch (Exception)
            {
                // Any parse or read failure in this parser ends here: BadRequest with the fixed
                // user message, and whatever internalMessage was set is logged.
                serverResponseStatusType = ServerResponseStatusType.ServerResponseBadRequest;
                notifyMessage = "La risposta del server Redis restituisce un formato inatteso.";
                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg("## ProcessResponseApp: ## " + internalMessage, LogLevel.ERROR);
            }

            return serverResponseStatusType;
        }

        #endregion
    }
}
