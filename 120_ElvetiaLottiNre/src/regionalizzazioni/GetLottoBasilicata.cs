/*
 * Requests a prescription batch from a regional web service and converts the reply into the
 * RichiestaLottoServiceReference receipt type. PrendiLotto looks up the endpoint by codAslAss,
 * falling back to a fixed address, then sets credentials. It sends the doctor's fiscal code, the
 * code and the batch identifier. Any outcome code other than "000" becomes an exception that is
 * logged and rethrown. Whether the call succeeds or fails, the request and response XML read from
 * TraceExtension are written to the message logger created in the constructor.
 */
using System;
using Elvetia.LottiNre.DBMedico;
using DAO.Millewin;
using Elvetia.LottiNre.Logger;
using Elvetia.Log;
using System.Net;
using System.Net.Security;
using Elvetia.LottiNre.RichiestaLottoServiceReference;
using Elvetia.LottiNre.NreTestePrescritteWebReference;
using Elvetia.LottiNre.NreRichiestaLottoWebReference;
using log4net;
using TraceExtension;
using Elvetia.LottiNre.regionalizzazioni;

namespace Elvetia.LottiNre.regionalizzazioni {
    internal class GetLottoBasilicata : AbstractGetLotto {
        /// <summary>
        /// Receives the raw XML exchanges, kept apart from the logger that records errors.
        /// </summary>
        private ILog messageLogger;

        public override RichiestaLottoServiceReference.LottoRicevutaNRE PrendiLotto(string cfMedico, string codAslAss, string identificativoLotto, string nomeServizio, string passwordServizio, string fingerprintProduttore = "", string versioneLotto = "", string cfAssistito = "") {
            // ServicePointManager is static, so this protocol choice applies to every later
            // connection in the process, not just this call.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            NreRichiestaLottoWebReference.nreRichiestaLottoPort RichiestaLottoService = new NreRichiestaLottoWebReference.nreRichiestaLottoPort();
            // A null or empty result for this code selects the fixed address below.
            string urlServizio = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("client.servizioNre", "endpoint.RichiestaLotto", codAslAss);
            if (String.IsNullOrEmpty(urlServizio))
                urlServizio = "https://nreservices.regione.basilicata.it/servizionre_teltaza/cgi-bin/ws_richiesta_lotto";
            RichiestaLottoService.Url = urlServizio;
            // The same name and password are set both as HTTP credentials and on the port's own
            // Username and Password properties.
            NetworkCredential credential = new NetworkCredential(nomeServizio, passwordServizio);
            RichiestaLottoService.Credentials = credential;
            RichiestaLottoService.Username = nomeServizio;
            RichiestaLottoService.Password = passwordServizio;

            try {
                NreRichiestaLottoWebReference.LottoRichiestaNRE request = new NreRichiestaLottoWebReference.LottoRichiestaNRE();
                request.CFMedico = cfMedico;
                request.CodRegione = codAslAss;
                request.IdentificativoLotto = identificativoLotto;
                NreRichiestaLottoWebReference.LottoRicevutaNRE response = RichiestaLottoService.richiestaLotto(request);
                // Only "000" counts as success; the service's Esito text becomes the exception
                // message.
                if (response.CodEsito != "000")
                    throw new Exception(response.Esito);
                // Only these four fields are carried over from the web reference type.
                RichiestaLottoServiceReference.LottoRicevutaNRE answer = new RichiestaLottoServiceReference.LottoRicevutaNRE {
                    CodRegione = response.CodRegione,
                    CodRagLotto = response.CodRagLotto,
                    IdentificativoLotto = response.IdentificativoLotto,
                    CodLotto = response.CodLotto
                };
                return answer;
            } catch (Exception exception) {
                logger.Error(exception);
                throw exception;
            } finally {
                // Runs on success and failure alike; each captured message that is not null is
                // logged together with the doctor's fiscal code and the code.
                if (TraceExtension.TraceExtension.XmlRequest != null) {
                    LoggerObject lg = new LoggerObject(TraceExtension.TraceExtension.XmlRequest.InnerXml, cfMedico, codAslAss);
                    messageLogger.Info(lg);
                }
                if (TraceExtension.TraceExtension.XmlResponse != null) {
                    LoggerObject lg = new LoggerObject(TraceExtension.TraceExtension.XmlResponse.InnerXml, cfMedico, codAslAss);
                    messageLogger.Info(lg);
                }
            }
        }

        public GetLottoBasilicata() : base(false) {
            messageLogger = LogManager.GetLogger("logger.message.manager", "loggerNREMANAGERTELER");
        }
    }
}
