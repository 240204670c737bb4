/*
 * Handles prescription cancellation for the Tuscany demat flow and gives fixed answers to the base
 * class's gating questions. SendDematCancellation reads the cancelling and cancellable identifiers
 * from a cancellation message, picks the reference id and passes them to AnnullaPrescrizione.
 * SendCancellazioneRicetta reads the PDF URL and password from the regional parameters, calls
 * SaveAnnullamentoLocal, logs the exchange and maps the outcome to a status. SaveAnnullamentoTOS
 * builds a SOAP cancellation envelope as text, and GetMessaggiDiErrore pulls an error out of a
 * server response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleDemat;

namespace Eu.Teltaza.MilleDemat
{
    public partial class DEMAT_TOSCANA : DEMAT_BASE
    {
        #region "P R I M A T E"

        /// <summary>
        /// Returns at most one error, taken from a response that has at least one svr:Messaggio
        /// node. Any failure, such as malformed XML or a missing Codice or Descrizione node, makes
        /// InnerText or LoadXml throw. The catch then returns the list as built so far, which is
        /// empty at that point.
        /// </summary>
        private List<ErroreInvio> GetMessaggiDiErrore(string printOutputPostValue)
        {
            List<ErroreInvio> listErrori = new List<ErroreInvio>();

            try
            {
                XmlDocument xmlRispostaPost = new XmlDocument();
                xmlRispostaPost.LoadXml(printOutputPostValue);

                XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlRispostaPost.NameTable);
                nsmgr.AddNamespace(NS_SVR.prefix, NS_SVR.xmlns);

                XmlNodeList nodeList = xmlRispostaPost.SelectNodes("//svr:Messaggio", nsmgr);

                if (nodeList.Count > 0)
                {
                    ErroreInvio err = new ErroreInvio();
                    // The "//" paths search from the document root rather than from the Messaggio
                    // node, so they take the first Codice and Descrizione anywhere in the
                    // response. The prefix is stripped, so "RispostaGenerazionePdf.E12" becomes
                    // "E12".
                    err.Codice = nodeList[0].SelectSingleNode("//svr:Codice", nsmgr).InnerText.Replace("RispostaGenerazionePdf.","");
                    err.Descrizione = nodeList[0].SelectSingleNode("//svr:Descrizione", nsmgr).InnerText;

                    // Any description containing "Errore generico" is replaced by code 001 and a
                    // fixed user-facing message, whatever code came from the server.
                    if (err.Descrizione.Contains("Errore generico"))
                    {
                        err.Codice = "001";
                        err.Descrizione = "Si è verificato un errore, riprovare o contattare l'assistenza";
                    }

                    listErrori.Add(err);
                }

                return listErrori;
            }
            catch (Exception ex)
            {
                return listErrori;
            }
         }

        private void setCallBackToSessionParameters(string genesisId, string psId, string arTicket, string comuneId, bool isSost)
        {
        }

        #endregion


        #region "P R O T E C T E D"

        protected override Eu.Teltaza.MilleCommons.Beans.ServerResponseStatusType SendDematCancellation(string xmlExternalCancellation, GenesisType genesisType, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            string idGenesis = string.Empty;

            // The ID_GENESIS session value is only looked at for PRESCRIPTION genesis, and only if
            // the key exists; otherwise idGenesis stays empty and the XML value is used.
            if (genesisType == GenesisType.PRESCRIPTION && ((Dictionary<string, object>)this.sessionParameters).ContainsKey("ID_GENESIS"))
            {
                idGenesis = ((Dictionary<string, object>)this.sessionParameters)["ID_GENESIS"].ToString();
            }

            XmlDocument xmlCancellazione = new XmlDocument();
            xmlCancellazione.LoadXml(xmlExternalCancellation);

            // Both elements must be present: SelectSingleNode returns null for a missing path, and
            // reading InnerText on it throws.
            string annulantePsIdValue = xmlCancellazione.SelectSingleNode("/CancellationMessage/AnnullantePrescriptionSpecialistIdentifier").InnerText;
            string cancellablePsIdValue = xmlCancellazione.SelectSingleNode("/CancellationMessage/CancellablePrescriptionSpecialistIdentifier").InnerText;

            string medRefIdValue = string.Empty;

            // find_nonSsn picks which reference element is read, and the same call is repeated as
            // the last argument to AnnullaPrescrizione. Both uses must agree on the non-SSN case.
            if (this.find_nonSsn())
            {
                medRefIdValue = xmlCancellazione.SelectSingleNode("/CancellationMessage/CancelarPrescriptionNonSsnMedRefId").InnerText;
            }
            else
            {
                medRefIdValue = xmlCancellazione.SelectSingleNode("/CancellationMessage/CancelablePrescriptionMedRefId").InnerText;
            }

            // A non-empty ID_GENESIS overrides whichever reference id was read from the XML.
            if (!string.IsNullOrEmpty(idGenesis))
            {
                medRefIdValue = idGenesis;
            }

            return AnnullaPrescrizione(medRefIdValue, annulantePsIdValue, cancellablePsIdValue, genesisType,
                                            out xmlInternalResponse, out notifyMessage, out internalMessage, this.find_nonSsn());
        }

        private ServerResponseStatusType SendCancellazioneRicetta(string prescriptionId, GenesisType genesisType,
            out string printOutputPostValue, out string pdfLink, out string error)
        {
            LogDebug(prescriptionId, null, "");

            // The URL is required unless mock mode is on; in mock mode an empty URL is passed
            // through to SaveAnnullamentoLocal.
            string printUrl = responseMetadata.RegionalParameters.GetParameter("GENERATE_CANCELLATION_PDF_URL");

            if (string.IsNullOrEmpty(printUrl) && !IsMockMode())
            {
                throw new DematException("1011", "TOSCANA - Genera Cancellazione PDF URL mancante");
            }

            string idAnnullamento = prescriptionId;
            string password = responseMetadata.RegionalParameters.GetParameter("PROD_PASSWORD");
            // An empty PROD_PASSWORD regional parameter falls back to a fixed value instead of
            // failing.
            if (string.IsNullOrEmpty(password))
            {
                password = "1011";
            }

            int timeout = GetTimeout();
            try
            {
                // SaveAnnullamentoLocal fills all three out values. They are logged before any
                // status check, so a failed call still has its response logged.
                ServerResponseStatusType status = this.SaveAnnullamentoLocal(password, idAnnullamento, "TOS_001", timeout, out printOutputPostValue, out pdfLink, out error, printUrl);

                if (!string.IsNullOrEmpty(idAnnullamento))
                    this.LogRequest(idAnnullamento, "Cancellation", "TOSCANA");

                if (!string.IsNullOrEmpty(printOutputPostValue))
                    this.LogResponse(printOutputPostValue, "Annullamento", "TOSCANA");

                // For PRESCRIPTION genesis the outcome is ignored: outputs are cleared and OK is
                // returned, even if the call returned an error status.
                if (genesisType == GenesisType.PRESCRIPTION)
                {
                    printOutputPostValue = string.Empty;
                    pdfLink = string.Empty;
                    error = string.Empty;

                    return STATUS.OK;
                }
                if (status != STATUS.OK)
                    return status;

                // BuildRisposteSvr parses the raw response and rewrites pdfLink and error. On OK
                // all outputs are cleared. Any other result leaves printOutputPostValue and the
                // parsed pdfLink and error in the out values.
                status = this.BuildRisposteSvr(printOutputPostValue, out pdfLink, out error);
                if (status == STATUS.OK)
                {
                    printOutputPostValue = string.Empty;
                    pdfLink = string.Empty;
                    error = string.Empty;
                    return status;
                }
                // se non rileva errore di conessione in Pending l'annullo
                return STATUS.PENDING;

            }
            catch (Exception ex)
            {
                // The same PRESCRIPTION rule holds for exceptions, which are swallowed and
                // reported as OK; for other genesis types "throw;" rethrows with the original
                // stack trace.
                if (genesisType == GenesisType.PRESCRIPTION)
                {
                    printOutputPostValue = string.Empty;
                    pdfLink = string.Empty;
                    error = string.Empty;

                    return STATUS.OK;
                }
                throw;
            }
        }


        /// <summary>
        /// Builds the envelope as text with one Cancellazione entry; accountId goes into
        /// CodiceFiscaleMedico, and the "?" and empty elements are sent literally.
        /// </summary>
        private string SaveAnnullamentoTOS(string annullamentoId, string TipoAnnullamento, string accountId)
        {

            DateTime callTimestamp = DateTime.Now;
            // transactionId fills the SOAP requestId element, while requestId ends up in
            // IdentificativoRicetta. Both are uppercase GUIDs, created fresh on each call.
            string transactionId = System.Guid.NewGuid().ToString().ToUpper();
            string requestId = System.Guid.NewGuid().ToString().ToUpper();


            // An id containing "-" is used directly as the prescription identifier. For example,
            // "ABC-1" gives IdentificativoRicetta ABC-1, while "12345" keeps the fresh GUID.
            if (annullamentoId.Contains("-"))
            {
                requestId = annullamentoId;
            }

            StringBuilder sb = new StringBuilder();

            sb.AppendLine("<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:cxf=\"http://cxf.ws.web.asip.it/\">");
            sb.AppendLine("   <soapenv:Header/>");
            sb.AppendLine("   <soapenv:Body>");
            sb.AppendLine("      <cxf:salvaAnnullamentoCitt>");
            sb.AppendLine("         <!--Optional:-->");
            sb.AppendLine("         <request contentType=\"xml\">");
            sb.AppendLine("            <requestId>" + transactionId + "</requestId>");
            // Local time is written with no offset. The same timestamp supplies DataAnnullamento,
            // so both dates match.
            sb.AppendLine("            <requestTimestamp>" + callTimestamp.ToString("yyyy-MM-ddTHH:mm:ss") + "</requestTimestamp>");
            sb.AppendLine("            <authorId>?</authorId>");
            sb.AppendLine("            <destinationId>?</destinationId>");
            sb.AppendLine("            <payload>");
            sb.AppendLine("               <![CDATA[");
            sb.AppendLine("<Cancellazioni>");
            sb.AppendLine("	<SalvataggioRicettaPSCitt>");
            sb.AppendLine("	<RichiestaAutenticazione>");
            sb.AppendLine("		<CodiceFiscaleUtente></CodiceFiscaleUtente>");
            sb.AppendLine("	</RichiestaAutenticazione>");
            sb.AppendLine("	<Intestazione>");
            sb.AppendLine("		<CodiceFiscaleMedico>" + accountId + "</CodiceFiscaleMedico>");
            sb.AppendLine("		<PswMedico></PswMedico>");
            sb.AppendLine("		<Cancellazioni>");
            sb.AppendLine("		<Cancellazione>");
            sb.AppendLine("		<CodiceFiscaleUtente></CodiceFiscaleUtente>");
            sb.AppendLine("		<IdentificativoMedico></IdentificativoMedico>");
            sb.AppendLine("		<IdentificativoRicette>");
            sb.AppendLine("		<IdentificativoRicetta>" + requestId + "</IdentificativoRicetta>");
            sb.AppendLine("		</IdentificativoRicette>");
            sb.AppendLine("		<DataAnnullamento>" + callTimestamp.ToString("yyyy-MM-dd") + "</DataAnnullamento>");
            sb.AppendLine("		<TipoCanc>" + TipoAnnullamento + "</TipoCanc>");
            // An id containing "?" yields an empty IdentificativoAnnullanteRicetta. "?-1" still
            // becomes IdentificativoRicetta through the "-" check above, but leaves the cancelling
            // identifier empty.
            if (!annullamentoId.Contains("?"))
            {
                sb.AppendLine("		<IdentificativoAnnullanteRicetta>" + annullamentoId + "</IdentificativoAnnullanteRicetta>");
            }
            else
            {
                sb.AppendLine("		<IdentificativoAnnullanteRicetta></IdentificativoAnnullanteRicetta>");
            }
            sb.AppendLine("		</Cancellazione>");
            sb.AppendLine("		</Cancellazioni>");
            sb.AppendLine("	</Intestazione>");
            sb.AppendLine("	</SalvataggioRicettaPSCitt>");
            sb.AppendLine("</Cancellazioni>");
            sb.AppendLine("]]>");
            sb.AppendLine("            </payload>");
            sb.AppendLine("         </request>");
            sb.AppendLine("         <!--Optional:-->");
            sb.AppendLine("         <advancedParameters>");
            sb.AppendLine("            <!--Zero or more repetitions:-->");
            sb.AppendLine("            <parameters>");
            sb.AppendLine("               <key>?</key>");
            sb.AppendLine("               <value>?</value>");
            sb.AppendLine("            </parameters>");
            sb.AppendLine("         </advancedParameters>");
            sb.AppendLine("      </cxf:salvaAnnullamentoCitt>");
            sb.AppendLine("   </soapenv:Body>");
            sb.AppendLine("</soapenv:Envelope>");

            return sb.ToString();
        }

        /// <summary>
        /// Tuscany requires an IUP for demat prescriptions.
        /// </summary>
        protected override bool IsIupRequiredForDemat()
        {
            return true;
        }

        /// <summary>
        /// An IUP is also required for the red flow.
        /// </summary>
        protected override bool IsIupRequiredForRed()
        {
            return true;
        }

        /// <summary>
        /// A prescription that times out must be followed by a cancellation.
        /// </summary>
        protected override bool IsCancellationRequiredOnPrescriptionTimeout()
        {
            return true;
        }

        /// <summary>
        /// A rejected demat prescription is not treated as printed without being sent.
        /// </summary>
        protected override bool IsRejectedDematPrescriptionToBePrintButNotToBeSend()
        {
            return false;
        }

        /// <summary>
        /// Every demat prescription is accepted; the XML argument is not inspected.
        /// </summary>
        protected override bool IsThisDematPrescriptionAllowed(string xmlMwPrescriptionPre)
        {
            return true;
        }

        /// <summary>
        /// No login step is requested for this region.
        /// </summary>
        protected override bool IsLoginRequested()
        {
            return false;
        }

        #endregion

    }
}
