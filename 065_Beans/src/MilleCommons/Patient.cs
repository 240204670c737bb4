using System;
using System.Collections.Generic;

namespace Eu.Teltaza.MilleCommons.Beans
{
    /// <summary>
    /// Patient as handed to the gates for an electronic prescription (built by
    /// PazienteExtensionMethods.GetPazienteDemat and by the demat clients).
    /// </summary>
    public class Patient
    {
        public string Cognome { get; set; }
        public string Nome { get; set; }
        public string Titolo { get; set; }
        public string CodiceFiscale { get; set; }
        public string CodiceSanitario { get; set; }
        /// <summary>"true" or "false" as text.</summary>
        public string AssistitoSsn { get; set; }
        public Sesso? Sesso { get; set; }
        public string Email { get; set; }
        public string Cellulare { get; set; }
        public string Telefono { get; set; }
        public global::Beans.Interface.IAsl AslAppartenenza { get; set; }
        public global::Beans.Interface.IAsl AslAssistenza { get; set; }
        public IAddress Domicilio { get; set; }
        public IAddress Residenza { get; set; }
        public DateTime? DecessoData { get; set; }
        public DateTime? NascitaData { get; set; }
        public global::Beans.IComune NascitaComune { get; set; }
        public string CodiceTesseraSanitaria { get; set; }
        public DateTime? ScadenzaTesseraSantiaria { get; set; }
        public string CodiceNazioneTessera { get; set; }
        public string IdentificativoIstituzioneTessera { get; set; }
        public string IdentificativoPersonaleTessera { get; set; }
        public KeyValuePair<string, string> IdAnagraficoDiProgetto { get; set; }
    }
}
