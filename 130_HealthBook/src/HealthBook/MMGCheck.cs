/*
 * Reads the doctor's pending and past requests, patient list and active consent types from the
 * HealthBook service, using an MMGAuthentication for address, timeout and token. The token-based
 * calls first get a client from SetHealthBookClient, which refreshes mmgAuth.JwtToken, and only
 * then read that token, so the order of those two steps matters. getConsensiAttivi builds its own
 * client and sends no token.
 */
namespace HealthBook {
    using Eu.Teltaza.MilleCommons.Beans;
    using global::Utility;
    using log4net;
    using MyHealthBook.Client;
    using MyHealthBook.Web.Api.Dto;
    using System;
    using System.Collections.Generic;

    public class MMGCheck
    {
        private static readonly ILog Logger = LogManager.GetLogger("MilleHealthBook", "MilleHealthBook");

        public MMGCheck()
        {
        }

        public PendingRequestsDto GetPendingRequests(MMGAuthentication mmgAuth, string codiceFiscale)
        {
            PendingRequestsDto result = null;
            var clientHB = mmgAuth.SetHealthBookClient(mmgAuth);
            // JwtToken is read only after SetHealthBookClient has refreshed it.
            result = clientHB.GetPendingRequests(mmgAuth.JwtToken, codiceFiscale);
            return result;
        }

        public PendingRequestsDto GetRequests(MMGAuthentication mmgAuth, string codiceFiscale, string tipoPendenza, int? giorni)
        {
            PendingRequestsDto result = null;
            int numTipo = 0;

            // Maps the type name to a numeric code 1 to 5; an unknown or null name leaves 0.
            switch (tipoPendenza)
            {
                case "RICHIESTA": numTipo = 1; break;
                case "APPUNTAMENTO": numTipo = 2; break;
                case "MESSAGGIO": numTipo = 3; break;
                case "MISURAZIONE": numTipo = 4; break;
                case "DOCUMENTO": numTipo = 5; break;
            }

            var client = mmgAuth.SetHealthBookClient(mmgAuth);
            result = client.GetRequests(mmgAuth.JwtToken, codiceFiscale, numTipo, giorni);
            return result;
        }

        public List<PendingRequestSummaryDto> CheckPendingRequests(MMGAuthentication mmgAuth)
        {
            List<PendingRequestSummaryDto> dataList = new List<PendingRequestSummaryDto>();
            // The floor here is 30, and SetHealthBookClient then takes the larger of that and
            // mmgAuth.Timeout; with Timeout 0 the client gets 30.
            int timeout = mmgAuth.Timeout > 30 ? mmgAuth.Timeout : 30;
            IHealthBookClient client = mmgAuth.SetHealthBookClient(mmgAuth, timeout);
            dataList = client.CheckPendingRequests(mmgAuth.JwtToken);
            // Removes surrounding spaces from patient names before returning.
            dataList.ForEach(delegate (PendingRequestSummaryDto p) { p.Paziente = p.Paziente.Trim(); });
            return dataList;
        }
        public List<PatientDto4> GetListaPazienti(MMGAuthentication mmgAuth)
        {
            List<PatientDto4> dataList = new List<PatientDto4>();
            // With Timeout 10000 the client gets 30000; with 45000 it gets 45000.
            int timeout = mmgAuth.Timeout > 30000 ? mmgAuth.Timeout : 30000;
            IHealthBookClient client = mmgAuth.SetHealthBookClient(mmgAuth, timeout);
            dataList = client.GetPatientList(mmgAuth.JwtToken);
            // Fiscal codes are trimmed so they can be matched against local values.
            dataList.ForEach(delegate (PatientDto4 p) { p.CodiceFiscale = p.CodiceFiscale.Trim(); });
            return dataList;
        }

        public List<ConsensoDto> getConsensiAttivi(MMGAuthentication mmgAuth, TipoUtente tipoUtente)
        {
            try
            {
                IHealthBookClient client = new HealthBookClient(mmgAuth.Url, string.Empty, string.Empty, mmgAuth.Timeout, mmgAuth.Proxy);

                string sTipo = string.Empty;
                // Uses the same "T", "C", "S" mapping as retrieveDatiUtente2_request; other user
                // types send an empty string.
                switch (tipoUtente)
                {
                    case TipoUtente.MEDICO: sTipo = "T"; break;
                    case TipoUtente.PLS: sTipo = "C"; break;
                    case TipoUtente.SPECIALISTA: sTipo = "S"; break;
                }

                return client.GetConsensiAttivi(sTipo);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
