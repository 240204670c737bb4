/*
 * Fetches an NRE batch from Obdalin's regional gateway through the NreRichiestaLottoWebReference
 * proxy types. PrendiLotto reads the url from the mw_gate properties of the region passed in, with
 * a fixed fallback, and sends the request with the caller's credentials. It throws on an outcome
 * other than "00" and copies the reply into the LottoRicevutaNRE type that the IGetLotto contract
 * returns. SOAP traffic traced by TraceExtension is logged in finally.
 */
using System;
namespace Elvetia.LottiNre.regionalizzazioni
{
    using DAO.Millewin;
    using log4net;
    using Elvetia.LottiNre.RichiestaLottoServiceReference;
    using System.Net;


    /// <remarks/>  
    internal class GetLottoObdalin : AbstractGetLotto
    {
        /// <summary>
        /// This instance field hides the static loggerRequest of the base class, so Obdalin's SOAP
        /// exchanges go to the region's own logger.
        /// </summary>
        private ILog loggerRequest = LogManager.GetLogger("LottiNRE", "LottiObdalinLogger");   // log specifico per la regione

        public GetLottoObdalin() : base()
        {
        }

        /// <summary>
        /// No proxy is set here, so the request uses whatever WebRequest.DefaultWebProxy holds, a
        /// value the other regional clients overwrite on each call.
        /// </summary>
        public override LottoRicevutaNRE PrendiLotto(string cfMedico, string codRegione, string identificativoLotto, string user, string pwd, string ProxyServer = "", string ProxyUsername="", string ProxyPassword="")
        {
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            NreRichiestaLottoWebReference.nreRichiestaLottoPort service = new NreRichiestaLottoWebReference.nreRichiestaLottoPort();

            // The key is read for codRegione as passed, so a different region code reads that
            // region's SAL_url_RecuperoLotti.
            string url = (string)
                ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(
                "mw_gate",
                "SAL_url_RecuperoLotti",
                codRegione);
            if (string.IsNullOrEmpty(url))
            {
                url = "https://salgw.regione.obdalin.it/ricettaElettronicaServicesWeb/services/nreRichiestaLottoPort";
            }
            service.Url = url;

            NetworkCredential cred = new NetworkCredential(user, pwd);
            service.Credentials = cred;
            service.Username = user;
            service.Password = pwd;

            try
            {
                NreRichiestaLottoWebReference.LottoRichiestaNRE richiestaLotto = new NreRichiestaLottoWebReference.LottoRichiestaNRE();
                richiestaLotto.CFMedico = cfMedico;
                richiestaLotto.CodRegione = codRegione;
                richiestaLotto.IdentificativoLotto = identificativoLotto;
                NreRichiestaLottoWebReference.LottoRicevutaNRE result = service.richiestaLotto(richiestaLotto);

                // The Esito text becomes the exception message. The catch below logs it and
                // rethrows it.
                if (result.CodEsito != "00")
                    throw new Exception(result.Esito);
                // Only these four fields are copied, so CodEsito and Esito are not carried into
                // the returned object.
                return new LottoRicevutaNRE {CodRegione = result.CodRegione, CodRagLotto= result.CodRagLotto, IdentificativoLotto= result.IdentificativoLotto, CodLotto=result.CodLotto };
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                throw ex;
            }
            finally
            {
                // Same trace logging as the other regions, but sent only to this region's logger.
                if (TraceExtension.TraceExtension.XmlRequest != null)
                {
                    Elvetia.Log.LoggerObject log = new Elvetia.Log.LoggerObject(TraceExtension.TraceExtension.XmlRequest.InnerXml, cfMedico, codRegione);
                    loggerRequest.Info(log);
                }
                if (TraceExtension.TraceExtension.XmlResponse != null)
                {
                    Elvetia.Log.LoggerObject log = new Elvetia.Log.LoggerObject(TraceExtension.TraceExtension.XmlResponse.InnerXml, cfMedico, codRegione);
                    loggerRequest.Info(log);
                }
            }
        }
    }
}
