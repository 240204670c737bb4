using System;
using IntegrazioneFENRATRA.ServicePrinelin;

namespace IntegrazioneFENRATRA
{
    /// <summary>
    /// The doctor's calls to the regional service (endpoint "ServicePrinelin.IMMG" of the
    /// configuration), each with the Header of the doctor's credentials and section.
    /// </summary>
    public class ClientPrinelin
    {
        private readonly Header header;

        public ClientPrinelin(string username, string password, string sectionId)
        {
            header = new Header { Username = username, Password = password, SectionId = sectionId };
        }

        public PazienteCronico[] GetPazientiCronici()
        {
            using (var client = new MMGClient())
                return client.ElencoPazientiCronici(new PazientiCroniciRequest { Header = header });
        }

        /// <summary>The patient's dematerialized prescriptions issued since the last search (all when null).</summary>
        public Prescrizione[] GetImpegnative(string codiceFiscale, string librettoSanitario, DateTime? dataUltimaRicerca)
        {
            using (var client = new MMGClient())
                return client.RicetteDematerializzate(new PrescrizioneRequest { Header = header, CodiceFiscale = codiceFiscale, LibrettoSanitario = librettoSanitario, DataOraUltimaRicerca = dataUltimaRicerca });
        }
    }
}
