using System.Collections.Generic;
using System.Linq;
using Beans.Interface;
using Beans.Notifiche;
using Newtonsoft.Json;

namespace DAO.Millewin
{
    /// <summary>
    /// The IMillewin members of the patient exchange that the other pieces of Millewin do not hold,
    /// written for the contract (no part calls them but GetInfoEssenziali(string)): the patient
    /// list and the authorisation register are read and cleared in the database; the other
    /// requests are handed to the host program as instant actions named after the member, with
    /// the request as payload, and its answer is returned.
    /// </summary>
    public partial class Millewin
    {
        public string GetInfoEssenziali(IIdMw idPaziente)
        {
            return millepat.GeneraXmlString("info_essenziali", idPaziente.IdEsa);
        }

        /// <summary>The codes of all the patients, joined by '|'.</summary>
        public string ElencoCodiciPazienti()
        {
            return string.Join("|", ExecuteSelect("select codice from pazienti order by codice").Select(r => r.Trim()));
        }

        public void AzzeraRegistroAutorizzazioni()
        {
            ExecuteCommand("delete from autorizzazioni");
        }

        public string GetMillexmlListaElementi(string integrazione, string tag)
        {
            return HostAction("MILLEXML_LISTA_ELEMENTI", JsonConvert.SerializeObject(new { integrazione, tag }));
        }

        public string ScriviPazienti(string xmlrequest)
        {
            return HostAction("SCRIVI_PAZIENTI", xmlrequest);
        }

        public string CaricaListaPazienti(string xmlrequest)
        {
            return HostAction("CARICA_LISTA_PAZIENTI", xmlrequest);
        }

        public string IdentificaPaziente(List<PazienteIdentificaPazientiRequest> request)
        {
            return HostAction("IDENTIFICA_PAZIENTE", JsonConvert.SerializeObject(request));
        }

        public List<PazienteIdentificaPazientiResponse> IdentificaPazienti(List<PazienteIdentificaPazientiRequest> request)
        {
            return JsonConvert.DeserializeObject<List<PazienteIdentificaPazientiResponse>>(HostAction("IDENTIFICA_PAZIENTI", JsonConvert.SerializeObject(request)) ?? "[]");
        }

        public List<PazienteAggiungiPazientiResponse> AggiungiPazienti(List<PazienteAggiungiPazientiRequest> request)
        {
            return JsonConvert.DeserializeObject<List<PazienteAggiungiPazientiResponse>>(HostAction("AGGIUNGI_PAZIENTI", JsonConvert.SerializeObject(request)) ?? "[]");
        }

        private string HostAction(string idAzione, string payload)
        {
            return millepat.AzioneIstantanea(mwIdApplicazione, mwSwChiamante, idAzione, payload, string.Empty);
        }
    }
}
