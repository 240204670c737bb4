using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Eu.Teltaza.MilleCommons.Utility;

namespace Eu.Teltaza.MilleDemat
{
    /// <summary>
    /// The national (MELSARIX) demat gate on the newer DEMAT_BASE: the same work as 138's
    /// Elvetia.NORVATEC.Gate.DEMAT_MELSARIX, which sits on the older, queue-row driven base.
    /// The host prescription goes through MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX to the RicettaDemat
    /// document, which is sent to demInvioPrescritto; cancellations go to demAnnullaPrescritto.
    /// Certificate, credentials and addresses come from what the client hands over (regional
    /// parameter "CertificatoDemat", the mw_gate MELSARIX_urltest_* options, credenzialiPerDemat);
    /// without a test address the production services are called.
    /// TORLATIX and DEMAT_GALVEVIA derive from it.
    /// </summary>
    public partial class DEMAT_MELSARIX : DEMAT_BASE
    {
        /// <summary>The marker the client writes in the password of locked credentials.</summary>
        public const string LockedPassword = "_BLOCKED";

        private const string ProdInvioUrl = "https://demservice.sanita.finanze.it/DemRicettaPrescrittoServicesWeb/services/demInvioPrescritto";
        private const string ProdAnnullaUrl = "https://demservice.sanita.finanze.it/DemRicettaPrescrittoServicesWeb/services/demAnnullaPrescritto";

        /// <summary>Separator of the lists built from the receipt's notes.</summary>
        protected const string MessageSeparator = "|";

        public override void Init(string projectId, Dictionary<string, object> sessionParameters)
        {
            base.Init(projectId, sessionParameters);
            // Prescriptions of this gate go through the asynchronous queue.
            asyncNorvatecQueueManagment = true;
        }

        protected override string GetNomeServer() => "MELSARIX";

        protected override bool IsIupRequiredForDemat() => false;
        protected override bool IsIupRequiredForRed() => false;
        protected override bool IsCancellationRequiredOnPrescriptionTimeout() => false;
        protected override bool IsRejectedDematPrescriptionToBePrintButNotToBeSend() => false;
        protected override bool IsLoginRequested() => false;
        protected override bool IsThisDematPrescriptionAllowed(string xmlMwPrescription) => true;

        protected override string GetIupForDematPrescription(out string notifyMessage, out string internalMessage)
        {
            notifyMessage = internalMessage = string.Empty;
            return string.Empty;
        }

        /// <summary>Credentials the client marked as locked after a refused login.</summary>
        protected bool IsCredenzialiLocked(Credentials credentials) => credentials != null && credentials.Password == LockedPassword;

        /// <summary>The RicettaDemat document; only the patient code is encrypted with the demat certificate.</summary>
        protected override string GetXmlExternalPrescription(string xmlMwPrescription, out string notifyMessage, out string internalMessage)
        {
            notifyMessage = internalMessage = string.Empty;
            try
            {
                var exportDocument = new XmlDocument();
                exportDocument.LoadXml(MilleUtils.TransformXml(MilleUtils.RemoveXmlInvalidChar(xmlMwPrescription), GetXslForExternalPrescription()));
                var nodePaziente = exportDocument.SelectSingleNode("//RicettaDemat/CodiceAss");
                if (nodePaziente != null && !string.IsNullOrEmpty(nodePaziente.InnerText))
                    nodePaziente.InnerText = MilleUtils.EncryptBase64(GetDematPublicKey(), nodePaziente.InnerText);
                LogFile(xmlMwPrescription, "XML_MW_DEMAT.xml", true);
                LogFile(exportDocument, "XML_SOGEI_DEMAT.xml", true);
                return exportDocument.InnerXml;
            }
            catch (Exception e)
            {
                internalMessage = "Fallita trasformazione da xml_mw a xml_dematerializzata: " + e.Message;
                return string.Empty;
            }
        }

        protected override string GetXmlExternalCancellation(string xmlMwCancellation, out string notifyMessage, out string internalMessage)
        {
            notifyMessage = internalMessage = string.Empty;
            return xmlMwCancellation;
        }

        protected override ServerResponseStatusType SendDematPrescription(string xmlExternalPrescription, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            xmlInternalResponse = notifyMessage = internalMessage = string.Empty;
            if (IsCredenzialiLocked(credenzialiPerDemat))
            {
                notifyMessage = internalMessage = DematSirpeMessage.MSG_SERV_CRED_LOCKED;
                return ServerResponseStatusType.SERVER_ERROR;
            }
            bool lockCredenziali;
            var status = CallPrescriptionService(xmlExternalPrescription, out lockCredenziali, out xmlInternalResponse, out notifyMessage, out internalMessage);
            if (lockCredenziali)
                responseMetadata.RequestedActionLockCredentials = true;
            return status;
        }

        protected override ServerResponseStatusType SendDematCancellation(string xmlExternalCancellation, GenesisType genesisType, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            xmlInternalResponse = notifyMessage = internalMessage = string.Empty;
            if (IsCredenzialiLocked(credenzialiPerDemat))
            {
                notifyMessage = internalMessage = DematSirpeMessage.MSG_SERV_CRED_LOCKED;
                return ServerResponseStatusType.SERVER_ERROR;
            }
            bool lockCredenziali;
            var status = CallCancellationService(xmlExternalCancellation, out lockCredenziali, out xmlInternalResponse, out notifyMessage, out internalMessage);
            if (lockCredenziali)
                responseMetadata.RequestedActionLockCredentials = true;
            return status;
        }

        protected override ServerResponseStatusType ProcessPrescriptionResponse(string xmlServerResponse, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            xmlInternalResponse = xmlServerResponse;
            notifyMessage = internalMessage = string.Empty;
            return ServerResponseStatusType.OK;
        }

        protected override ServerResponseStatusType ProcessCancellationResponse(string xmlServerResponse, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            xmlInternalResponse = xmlServerResponse;
            notifyMessage = internalMessage = string.Empty;
            return ServerResponseStatusType.OK;
        }

        /// <summary>
        /// Sends the RicettaDemat document to demInvioPrescritto and reads the receipt; a
        /// prescription outside the national health service goes to the NRBE service instead.
        /// </summary>
        public ServerResponseStatusType CallPrescriptionService(string xmlExternalPrescription, out bool lockCredenziali, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            lockCredenziali = false;
            xmlInternalResponse = notifyMessage = internalMessage = string.Empty;
            if (find_nonSsn())
                return CallPrescriptionServiceNoSSN(xmlExternalPrescription, out lockCredenziali, out xmlInternalResponse, out notifyMessage, out internalMessage);
            try
            {
                var doc = new XmlDocument();
                doc.LoadXml(xmlExternalPrescription);
                var req = new InvioDematServiceReference.InvioPrescrittoRichiesta { pinCode = MilleUtils.EncryptBase64(GetDematPublicKey(), credenzialiPerDemat?.Pincode ?? string.Empty) };
                Func<string, string> get = name => doc.SelectSingleNode("//RicettaDemat/" + name)?.InnerText;
                Func<string, string> opt = name => string.IsNullOrEmpty(get(name)) ? null : get(name);
                req.cfMedico1 = get("CfMedico1"); req.codRegione = get("CodRegione"); req.codASLAo = get("CodASLAo");
                req.codSpecializzazione = get("CodSpecializzazione"); req.cfMedico2 = opt("CfMedico2"); req.codStruttura = opt("CodStruttura");
                req.testata1 = opt("Testata1"); req.testata2 = opt("Testata2"); req.nre = opt("Nre");
                req.tipoPrescrizione = get("TipoPrescrizione"); req.dataCompilazione = get("DataCompilazione"); req.tipoVisita = get("TipoVisita");
                req.tipoRic = opt("TipoRic"); req.codiceAss = opt("CodiceAss"); req.cognNome = opt("CognNome"); req.indirizzo = opt("Indirizzo");
                req.oscuramDati = opt("OscuramDati"); req.numTessSasn = opt("NumTessSasn"); req.socNavigaz = opt("SocNavigaz");
                req.ricettaInterna = opt("RicettaInterna"); req.codEsenzione = opt("CodEsenzione")?.Trim(); req.nonEsente = opt("NonEsente");
                req.reddito = opt("Reddito"); req.codDiagnosi = opt("CodDiagnosi"); req.descrizioneDiagnosi = opt("DescrizioneDiagnosi");
                req.dispReg = opt("DispReg"); req.provAssistito = opt("ProvAssistito"); req.aslAssistito = opt("AslAssistito");
                req.indicazionePrescr = opt("IndicazionePrescr"); req.altro = opt("Altro"); req.classePriorita = opt("ClassePriorita");
                req.statoEstero = opt("StatoEstero"); req.istituzCompetente = opt("IstituzCompetente"); req.numIdentPers = opt("NumIdentPers");
                req.numIdentTess = opt("NumIdentTess"); req.dataNascitaEstero = opt("DataNascitaEstero"); req.dataScadTessera = opt("DataScadTessera");

                var dettagli = new List<InvioDematServiceReference.dettaglioPrescrizioneType>();
                foreach (XmlNode xn in doc.SelectSingleNode("//RicettaDemat/ElencoPrescrizioni").ChildNodes)
                {
                    Func<string, string> d = name => string.IsNullOrEmpty(xn.SelectSingleNode(name)?.InnerText) ? null : xn.SelectSingleNode(name).InnerText;
                    dettagli.Add(new InvioDematServiceReference.dettaglioPrescrizioneType
                    {
                        codProdPrest = d("CodProdPrest"), descrProdPrest = d("DescrProdPrest"), codGruppoEquival = d("CodGruppoEquival"),
                        descrGruppoEquival = d("DescrGruppoEquival"), testoLibero = d("TestoLibero"), descrTestoLiberoNote = d("DescrTestoLiberoNote"),
                        nonSost = d("NonSost"), motivazNote = d("MotivazNote"), codMotivazione = d("CodMotivazione"), notaProd = d("NotaProd"),
                        quantita = d("Quantita"), prescrizione1 = d("Prescrizione1"), prescrizione2 = d("Prescrizione2"),
                        codCatalogoPrescr = d("CodCatalogoPrescr"), tipoAccesso = d("TipoAccesso"), numeroNota = d("NumeroNota"),
                        condErogabilita = d("CondErogabilita"), approprPrescrittiva = d("ApproprPrescrittiva"), patologia = d("Patologia"),
                    });
                }
                req.ElencoDettagliPrescrizioni = dettagli.ToArray();

                var service = new InvioDematServiceReference.demInvioPrescritto();
                Connect(service, GetUrlInvioDemat(), 8000, s => { service.Username = credenzialiPerDemat?.Username; service.Password = credenzialiPerDemat?.Password; });
                var res = service.invioPrescritto(req);

                string note = string.Empty, nomeMedico = string.Empty, cognomeMedico = string.Empty;
                var otherValues = new Dictionary<string, string>();
                if (res.ElencoComunicazioni != null)
                {
                    foreach (var comunicazione in res.ElencoComunicazioni)
                    {
                        switch (comunicazione.codice)
                        {
                            case "0197": note = comunicazione.messaggio; break;
                            case "0198": nomeMedico = comunicazione.messaggio.Replace("NOME_MEDICO=", string.Empty); break;
                            case "0199": cognomeMedico = comunicazione.messaggio.Replace("COGNOME_MEDICO=", string.Empty); break;
                        }
                    }
                    string progr = string.Empty, codProd = string.Empty, tipoAmb = string.Empty;
                    foreach (var nota in res.ElencoNota ?? new InvioDematServiceReference.notaType[0])
                    {
                        progr += nota.progrPresc + MessageSeparator;
                        codProd += nota.codProdPrest + MessageSeparator;
                        tipoAmb += nota.tipoAmbulatorio + MessageSeparator;
                    }
                    otherValues.Add("ProgrPrescrList", progr);
                    otherValues.Add("CodProdPrestList", codProd);
                    otherValues.Add("TipoAmbulatorioList", tipoAmb);
                    otherValues.Add("RegionalInformation", note);
                }

                DateTime dt;
                switch (res.codEsitoInserimento)
                {
                    case "0000":
                        DateTime.TryParseExact(res.dataInserimento, "yyyy-MM-dd HH:mm:ss", null, DateTimeStyles.None, out dt);
                        xmlInternalResponse = MilleUtils.GetXmlInternalResponseEx(res.codAutenticazione, res.nre, dt, string.Empty, cognomeMedico, nomeMedico, otherValues);
                        responseMetadata.ReturnedNre = res.nre;
                        return ServerResponseStatusType.OK;
                    case "0001":
                        // Still inserted: the errors other than "0000" are the warning.
                        foreach (var errore in res.ElencoErroriRicette ?? new InvioDematServiceReference.erroreRicettaType[0])
                            if (errore.codEsito != "0000")
                                notifyMessage += (notifyMessage.Length == 0 ? string.Empty : "\r\n") + errore.codEsito + " - " + errore.esito;
                        internalMessage = notifyMessage;
                        DateTime.TryParseExact(res.dataInserimento, "yyyy-MM-dd HH:mm:ss", null, DateTimeStyles.None, out dt);
                        xmlInternalResponse = MilleUtils.GetXmlInternalResponseEx(res.codAutenticazione, res.nre, dt, string.Empty, cognomeMedico, nomeMedico, otherValues);
                        responseMetadata.ReturnedNre = res.nre;
                        return ServerResponseStatusType.OK;
                    case "9999":
                        foreach (var errore in res.ElencoErroriRicette ?? new InvioDematServiceReference.erroreRicettaType[0])
                            notifyMessage += (notifyMessage.Length == 0 ? string.Empty : "\r\n") + errore.codEsito + " - " + errore.esito;
                        internalMessage = notifyMessage;
                        return ServerResponseStatusType.SERVER_ERROR;
                    default:
                        notifyMessage = internalMessage = DematSirpeMessage.MSG_SERV_NON_RAGG_ERRORE_GEN + res.codEsitoInserimento;
                        return ServerResponseStatusType.SERVER_ERROR;
                }
            }
            catch (Exception e)
            {
                LogError("errore demat: " + e.Message, e);
                return MapException(e, out lockCredenziali, out notifyMessage, out internalMessage);
            }
        }

        /// <summary>Cancels the NRE the client hands over at demAnnullaPrescritto (the NRBE at its service when outside the SSN).</summary>
        public ServerResponseStatusType CallCancellationService(string xmlExternalCancellation, out bool lockCredenziali, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            lockCredenziali = false;
            xmlInternalResponse = notifyMessage = internalMessage = string.Empty;
            if (find_nonSsn())
                return CallCancellationServiceNoSSN(out lockCredenziali, out xmlInternalResponse, out notifyMessage, out internalMessage);
            try
            {
                var req = new AnnullaDematServiceReference1.AnnullaPrescrittoRichiesta
                {
                    pinCode = MilleUtils.EncryptBase64(GetDematPublicKey(), credenzialiPerDemat?.Pincode ?? string.Empty),
                    cfMedico = intestatarioRicetta?.CodiceFiscale ?? utenteCorrente?.CodiceFiscale,
                    nre = readOnlyMetadata.NreForCancellation,
                };
                var service = new AnnullaDematServiceReference1.demAnnullaPrescritto();
                Connect(service, GetUrlAnnullaDemat(), 20000, s => { service.Username = credenzialiPerDemat?.Username; service.Password = credenzialiPerDemat?.Password; });
                var res = service.annullaPrescritto(req);
                switch (res.codEsitoAnnullamento)
                {
                    case "0000":
                        return ServerResponseStatusType.Cancelled;
                    case "0001":
                    case "9999":
                        foreach (var errore in res.ElencoErroriRicette ?? new AnnullaDematServiceReference1.erroreRicettaType[0])
                            notifyMessage += (notifyMessage.Length == 0 ? string.Empty : "\r\n") + errore.codEsito + " - " + errore.esito;
                        internalMessage = notifyMessage;
                        return ServerResponseStatusType.SERVER_ERROR;
                    default:
                        notifyMessage = internalMessage = DematSirpeMessage.MSG_SERV_NON_RAGG_ERRORE_GEN + res.codEsitoAnnullamento;
                        return ServerResponseStatusType.SERVER_ERROR;
                }
            }
            catch (Exception e)
            {
                LogError("errore demat: " + e.Message, e);
                return MapException(e, out lockCredenziali, out notifyMessage, out internalMessage);
            }
        }

        #region prescriptions outside the national health service (NRBE, "ricetta bianca")

        /// <summary>The call of the NRBE send service; a region with its own service overrides it.</summary>
        public virtual InvioDematNonSsnServiceReference.InvioPrescrittoRicettaBiancaRicevuta CallPrescriptionServiceCoreNoSSN(InvioDematNonSsnServiceReference.demInvioPrescrittoRicettaBianca client, InvioDematNonSsnServiceReference.InvioPrescrittoRicettaBiancaRichiesta request)
            => client.invioPrescrittoRicettaBianca(request);

        public virtual AnnullaDematNonSsnServiceReference.AnnullaPrescrittoRicettaBiancaRicevuta CallCancellationServiceCoreNoSSN(AnnullaDematNonSsnServiceReference.demAnnullaPrescrittoRicettaBianca client, AnnullaDematNonSsnServiceReference.AnnullaPrescrittoRicettaBiancaRichiesta request)
            => client.annullaPrescrittoRicettaBianca(request);

        public virtual VisualizzaDematNonSsnServiceReference.VisualizzaPrescrittoRicettaBiancaRicevuta CallVisualizationServiceCoreNoSSN(VisualizzaDematNonSsnServiceReference.demVisualizzaPrescrittoRicettaBianca client, VisualizzaDematNonSsnServiceReference.VisualizzaPrescrittoRicettaBiancaRichiesta request, string urlVisualizzaDemat, string codiceAsl, string cfPazienteInChiaro)
        {
            client.Url = urlVisualizzaDemat;
            return client.visualizzaPrescrittoRicettaBianca(request);
        }

        /// <summary>The NRBE send request of an external document (also built by the DOGE library, 182, with its own key).</summary>
        public static InvioDematNonSsnServiceReference.InvioPrescrittoRicettaBiancaRichiesta GetRequest_PrescriptionNonSsn(XmlDocument doc, RSACryptoServiceProvider publicKey, string pincode)
        {
            Func<XmlNode, string, string> get = (node, name) => node.SelectSingleNode(".//*[local-name()='" + name + "']")?.InnerText;
            var request = new InvioDematNonSsnServiceReference.InvioPrescrittoRicettaBiancaRichiesta
            {
                pinCode = MilleUtils.EncryptBase64(publicKey, pincode ?? string.Empty),
                cfMedico = get(doc, "cfMedico"), codASLAo = get(doc, "codASLAo"), numIscrizAlbo = get(doc, "numIscrizAlbo"),
                indirMedico = get(doc, "indirMedico"), telefMedico = get(doc, "telefMedico"), specialClinica = get(doc, "specialClinica"),
                dataCompilazione = get(doc, "dataCompilazione"), codDiagnosi = get(doc, "codDiagnosi"), descrDiagnosi = get(doc, "descrDiagnosi"),
            };
            var dettagli = new List<InvioDematNonSsnServiceReference.dettaglioPrescrizioneRicettaBiancaType>();
            foreach (XmlNode n in doc.SelectNodes("//*[local-name()='dettaglioPrescrizioneRicettaBianca']"))
            {
                dettagli.Add(new InvioDematNonSsnServiceReference.dettaglioPrescrizioneRicettaBiancaType
                {
                    codProdPrest = get(n, "codProdPrest"), descrProdPrest = get(n, "descrProdPrest"), quantita = get(n, "quantita"),
                    tdl = get(n, "tdl") == "C" ? InvioDematNonSsnServiceReference.tdlType.C : InvioDematNonSsnServiceReference.tdlType.L,
                    descrTestoLiberoNote = get(n, "descrTestoLiberoNote"), prescrizione1 = get(n, "prescrizione1"), prescrizione2 = get(n, "prescrizione2"),
                    posologia = get(n, "posologia"), durataTrattamento = get(n, "durataTrattamento"), modalitaImpiego = get(n, "modalitaImpiego"),
                    preparazFarmaceutica = get(n, "preparazFarmaceutica"), numRipetibilita = get(n, "numRipetibilita"), validitaFarm = get(n, "validitaFarm"),
                });
            }
            request.dettaglioPrescrizioneRicettaBianca = dettagli.ToArray();
            return request;
        }

        /// <summary>Outcome of an NRBE send: 0000/0001 give the NRBE and its PIN as internal response, other codes their errors.</summary>
        public static ServerResponseStatusType ProcessResponse_PrescriptionNonSsn(InvioDematNonSsnServiceReference.InvioPrescrittoRicettaBiancaRicevuta res, ref string xmlInternalResponse, ref string notifyMessage, ref string internalMessage)
        {
            if (res.codEsitoInserimento == "0000" || res.codEsitoInserimento == "0001")
            {
                xmlInternalResponse = MilleUtils.GetXmlInternalResponse(new Dictionary<string, string> { { "NRBE", res.nrbe }, { "PIN_NRBE", res.pinNrbe } });
                return ServerResponseStatusType.OK;
            }
            foreach (var errore in res.erroreRicetta ?? new InvioDematNonSsnServiceReference.erroreRicettaType[0])
                notifyMessage += (notifyMessage.Length == 0 ? string.Empty : "\r\n") + errore.codEsito + " - " + errore.esito;
            internalMessage = notifyMessage;
            return ServerResponseStatusType.SERVER_ERROR;
        }

        /// <summary>Outcome of an NRBE cancellation: 0000 is Cancelled, other codes give their errors.</summary>
        public static ServerResponseStatusType ProcessResponse_CancellationNonSsn_core(AnnullaDematNonSsnServiceReference.AnnullaPrescrittoRicettaBiancaRicevuta res, ref string xmlInternalResponse, ref string notifyMessage, ref string internalMessage)
        {
            if (res.codEsitoAnnullamento == "0000")
                return ServerResponseStatusType.Cancelled;
            foreach (var errore in res.erroreRicetta ?? new AnnullaDematNonSsnServiceReference.erroreRicettaType[0])
                notifyMessage += (notifyMessage.Length == 0 ? string.Empty : "\r\n") + errore.codEsito + " - " + errore.esito;
            internalMessage = notifyMessage;
            return ServerResponseStatusType.SERVER_ERROR;
        }

        /// <summary>The NRBE view request: the PIN encrypted with the demat key, the doctor and the NRBE.</summary>
        public static VisualizzaDematNonSsnServiceReference.VisualizzaPrescrittoRicettaBiancaRichiesta GetRequest_VizualizationNonSsn(string nrbe, Eu.Teltaza.MilleCommons.Beans.ICredentials credentials, string cfMedico, string cfAssistito, RSACryptoServiceProvider publicKey)
            => new VisualizzaDematNonSsnServiceReference.VisualizzaPrescrittoRicettaBiancaRichiesta { pinCode = MilleUtils.EncryptBase64(publicKey, credentials?.Pincode ?? string.Empty), cfMedico = cfMedico, nrbe = nrbe };

        /// <summary>
        /// The external document of a white prescription carries the request's fields under
        /// their own names, one dettaglioPrescrizioneRicettaBianca element per line.
        /// </summary>
        private ServerResponseStatusType CallPrescriptionServiceNoSSN(string xmlExternalPrescription, out bool lockCredenziali, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            lockCredenziali = false;
            xmlInternalResponse = notifyMessage = internalMessage = string.Empty;
            try
            {
                var doc = new XmlDocument();
                doc.LoadXml(xmlExternalPrescription);
                var request = GetRequest_PrescriptionNonSsn(doc, GetDematPublicKey(), credenzialiPerDemat?.Pincode ?? string.Empty);

                var client = GetClient_PrescriptionNonSsn();
                var res = CallPrescriptionServiceCoreNoSSN(client, request);
                var status = ProcessResponse_PrescriptionNonSsn(res, ref xmlInternalResponse, ref notifyMessage, ref internalMessage);
                if (status == ServerResponseStatusType.OK)
                {
                    responseMetadata.ReturnedNrbe = res.nrbe;
                    responseMetadata.ReturnedPinNrbe = res.pinNrbe;
                }
                return status;
            }
            catch (Exception e)
            {
                LogError("errore demat: " + e.Message, e);
                return MapException(e, out lockCredenziali, out notifyMessage, out internalMessage);
            }
        }

        private ServerResponseStatusType CallCancellationServiceNoSSN(out bool lockCredenziali, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            lockCredenziali = false;
            xmlInternalResponse = notifyMessage = internalMessage = string.Empty;
            try
            {
                var request = new AnnullaDematNonSsnServiceReference.AnnullaPrescrittoRicettaBiancaRichiesta
                {
                    pinCode = MilleUtils.EncryptBase64(GetDematPublicKey(), credenzialiPerDemat?.Pincode ?? string.Empty),
                    cfMedico = intestatarioRicetta?.CodiceFiscale ?? utenteCorrente?.CodiceFiscale,
                    nrbe = readOnlyMetadata.NrbeForCancellation,
                };
                var client = GetClient_CancellationNonSsn();
                var res = CallCancellationServiceCoreNoSSN(client, request);
                return ProcessResponse_CancellationNonSsn_core(res, ref xmlInternalResponse, ref notifyMessage, ref internalMessage);
            }
            catch (Exception e)
            {
                LogError("errore demat: " + e.Message, e);
                return MapException(e, out lockCredenziali, out notifyMessage, out internalMessage);
            }
        }

        #endregion

        /// <summary>Address, TLS check, credentials and proxy of a call, as for every demat service.</summary>
        private void Connect(System.Web.Services.Protocols.SoapHttpClientProtocol service, string url, int timeout, Action<object> setUser)
        {
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => errors == SslPolicyErrors.None;
            service.Url = url;
            if (credenzialiPerDemat != null)
            {
                service.Credentials = new NetworkCredential(credenzialiPerDemat.Username, credenzialiPerDemat.Password);
                setUser(service);
            }
            if (certificatoAutenticazionePerDemat != null)
                service.ClientCertificates.Add(certificatoAutenticazionePerDemat);
            service.Timeout = timeout;
            WebRequest.DefaultWebProxy = null;
            if (credenzialiPerDemat != null && !string.IsNullOrEmpty(credenzialiPerDemat.ProxyServer))
            {
                var proxy = new WebProxy(credenzialiPerDemat.ProxyServer, true);
                if (!string.IsNullOrEmpty(credenzialiPerDemat.ProxyUsername) && !string.IsNullOrEmpty(credenzialiPerDemat.ProxyPassword))
                    proxy.Credentials = new NetworkCredential(credenzialiPerDemat.ProxyUsername, credenzialiPerDemat.ProxyPassword);
                else
                    proxy.UseDefaultCredentials = true;
                WebRequest.DefaultWebProxy = proxy;
            }
        }

        /// <summary>The service's faults by their text, first match wins; the credential faults ask for a lock.</summary>
        private static ServerResponseStatusType MapException(Exception e, out bool lockCredenziali, out string notifyMessage, out string internalMessage)
        {
            lockCredenziali = false;
            internalMessage = e.Message;
            var message = (e.Message ?? string.Empty).ToLower();
            if (message.Contains(DematSirpeMessage.ERR_WSE_NO_AUTH)) { notifyMessage = DematSirpeMessage.MSG_SERV_AUTHENTICATION_ERROR; return ServerResponseStatusType.SERVER_ERROR; }
            if (message.Contains(DematSirpeMessage.ERR_WSE_EXPIRED)) { notifyMessage = DematSirpeMessage.MSG_SERV_PASSW_EXPIRED; lockCredenziali = true; return ServerResponseStatusType.SERVER_ERROR; }
            if (message.Contains(DematSirpeMessage.ERR_WSE_USER_DISABLED)) { notifyMessage = DematSirpeMessage.MSG_SERV_USER_DISABLED; return ServerResponseStatusType.SERVER_ERROR; }
            if (message.Contains(DematSirpeMessage.ERR_WSE_AUTH_FAILED) || message.Contains(DematSirpeMessage.ERR_WSE_LOGIN_FAILED)) { notifyMessage = DematSirpeMessage.MSG_SERV_CRED_NOT_VALID; lockCredenziali = true; return ServerResponseStatusType.SERVER_ERROR; }
            if (message.Contains(DematSirpeMessage.ERR_WSE_NO_RESPONSE) || message.Contains("timed out")) { notifyMessage = DematSirpeMessage.MSG_SERV_NON_RAGG_TIMEOUT; return ServerResponseStatusType.TIMEOUT; }
            notifyMessage = DematSirpeMessage.MSG_SERV_NON_RAGG;
            return ServerResponseStatusType.NOT_REACHABLE;
        }

        /// <summary>Public key of the demat certificate ("CertificatoDemat", base64), that encrypts PIN and patient code.</summary>
        protected RSACryptoServiceProvider GetDematPublicKey()
        {
            return (RSACryptoServiceProvider)GetCryptoCertificate().PublicKey.Key;
        }

        protected void LogFile(string content, string relFileName, bool overwrite) => DelegateLogFileFunction?.Invoke(content, projectId + "/" + relFileName, overwrite);
        protected void LogFile(XmlDocument content, string relFileName, bool overwrite) => LogFile(content?.OuterXml, relFileName, overwrite);
        protected void LogRequest(string content, string callName, string operation) => DelegateLogHelper?.LogRequest(content, projectId + "_" + callName + "_" + operation);
        protected void LogResponse(string content, string callName, string operation) => DelegateLogHelper?.LogResponse(content, projectId + "_" + callName + "_" + operation);
    }
}
