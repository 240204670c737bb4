// The EVRALIA gate (DEMAT_EVRALIA.dll, loaded by the demat client by file name), missing from the
// repo: written from what the part holds, its settings (the DEMAT_EVRALIA_* addresses), its view
// service reference and the client, which takes EVRALIA's credentials and certificate as MELSARIX's.
// The region's services speak the national messages, so send and cancel are the national gate's,
// at the region's addresses.
using System;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using Elvetia.NORVATEC.Gate.Properties;

namespace Elvetia.NORVATEC.Gate
{
    public class DEMAT_EVRALIA : Eu.Teltaza.MilleDemat.DEMAT_MELSARIX
    {
        protected override string GetNomeServer() => "EVRALIA";

        protected override string GetUrlInvioDemat() => Settings.Default.DEMAT_EVRALIA_InvioDematServiceReference_InvioPrescrittoService;

        protected override string GetUrlAnnullaDemat() => Settings.Default.DEMAT_EVRALIA_AnnullaDematServiceRefernce_demAnnullaPrescritto;

        /// <summary>The state of a sent prescription (its NRE) at the region's view service.</summary>
        public string CallVisualizationService(string nre, Credentials cred, string cfMedico, X509Certificate2 certificatoDemat)
        {
            var service = new VisualizzaDematServiceReference.demVisualizzaPrescritto { Timeout = 8000 };
            service.Credentials = new NetworkCredential(cred.Username, cred.Password);
            service.Username = cred.Username;
            service.Password = cred.Password;
            var req = new VisualizzaDematServiceReference.VisualizzaPrescrittoRichiesta
            {
                pinCode = MilleUtils.EncryptBase64((RSACryptoServiceProvider)certificatoDemat.PublicKey.Key, cred.Pincode ?? string.Empty),
                cfMedico = cfMedico,
                nre = nre,
            };
            try
            {
                var res = service.visualizzaPrescritto(req);
                if (res.codEsitoVisualizzazione == "0000")
                    return "Prescrizione in stato: " + Environment.NewLine + res.statoProcesso;
                var messaggio = string.Empty;
                foreach (var errore in res.ElencoErroriRicette ?? new VisualizzaDematServiceReference.erroreRicettaType[0])
                    messaggio += (messaggio.Length == 0 ? string.Empty : Environment.NewLine) + errore.codEsito + " - " + errore.esito;
                return messaggio;
            }
            catch (Exception e)
            {
                LogError("errore visualizzazione demat: " + e.Message, e);
                return DematMelsarixMessage.MSG_SERV_NON_RAGG;
            }
        }
    }
}
