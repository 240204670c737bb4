/*
 * Read-only snapshot of a patient's data: one constructor takes twenty values and copies each into
 * a private field. Every property is a getter with no setter, so fields cannot be reassigned after
 * construction. Nothing is checked, parsed or normalised on the way in.
 */
using System;

namespace MilleFramework.RgBeans
{
    public class Paziente
    {
        /// <summary>
        /// The sex value uses the type from Eu.Teltaza.MilleCommons.Beans and is stored exactly as
        /// passed.
        /// </summary>
        Eu.Teltaza.MilleCommons.Beans.Sesso sessoP;
	/// <summary>
	/// With no validation, a caller passing default(DateTime) gets DateTime.MinValue back from
	/// DataDiNascita.
	/// </summary>
	DateTime dataDiNascita;
        string codiceFiscale;
        string codiceSanitario;
        string cognome;
        string nome;
        string indirizzo;
        string civico;
        /// <summary>
        /// Residence and domicile are kept separately: indirizzo, civico and residenza describe
        /// one, and indirizzoDomicilio, civicoDomicilio and domicilio describe the other.
        /// </summary>
        string indirizzoDomicilio;
        string civicoDomicilio;
        /// <summary>
        /// ASL values come in two pairs, assistenza and appartenenza, each with a codice and a
        /// provincia. The constructor takes the assistenza pair first, although the fields list
        /// appartenenza second.
        /// </summary>
        string aslDiAssistenzaCodice;
        string aslDiAssistenzaProvincia;
        string aslDiAppartenenzaCodice;
        string aslDiAppartenenzaProvincia;
        string provinciaDiResidenza;
        string residenza;
        string domicilio;
        /// <summary>
        /// settimaneDiGravidanza accepts any int, including zero or negative numbers, because no
        /// range is enforced.
        /// </summary>
        int settimaneDiGravidanza;
        string autorizzazione675;
        string telefono;
        public Eu.Teltaza.MilleCommons.Beans.Sesso SessoP
        {
            get { return sessoP; }
        }
        public DateTime DataDiNascita
        {
            get { return dataDiNascita; }
        }
        public string CodiceFiscale
        {
            get { return codiceFiscale; }
        }
        public string CodiceSanitario
        {
            get { return codiceSanitario; }
        }
        public string Cognome
        {
            get { return cognome; }
        }
        public string Nome
        {
            get { return nome; }
        }
        public string Indirizzo
        {
            get { return indirizzo; }
        }
        public string Civico
        {
            get { return civico; }
        }
        public string IndirizzoDomicilio
        {
            get { return indirizzoDomicilio; }
        }
        public string CivicoDomicilio
        {
            get { return civicoDomicilio; }
        }
        public string AslDiAssistenzaCodice
        {
            get { return aslDiAssistenzaCodice; }
        }
        public string AslDiAssistenzaProvincia
        {
            get { return aslDiAssistenzaProvincia; }
        }
        public string AslDiAppartenenzaCodice
        {
            get { return aslDiAppartenenzaCodice; }
        }
        public string AslDiAppartenenzaProvincia
        {
            get { return aslDiAppartenenzaProvincia; }
        }
        public string ProvinciaDiResidenza
        {
            get { return provinciaDiResidenza; }
        }
        public string Residenza
        {
            get { return residenza; }
        }
        public string Domicilio
        {
            get { return domicilio; }
        }
        public int SettimaneDiGravidanza
        {
            get { return settimaneDiGravidanza; }
        }
        public string Autorizzazione675
        {
            get { return autorizzazione675; }
        }
        public string Telefono
        {
            get { return telefono; }
        }

        /// <summary>
        /// Parameter order differs from field order: residenza_provincia comes before residenza,
        /// the assistenza ASL pair comes before the appartenenza pair, and settimana_di_gravidanza
        /// sits between the ASL values and autorizzazione_675. Seventeen of the twenty parameters
        /// are strings, so swapped arguments compile without error.
        /// </summary>
        public Paziente(Eu.Teltaza.MilleCommons.Beans.Sesso sesso, DateTime data_di_nascita, string codice_fiscale, string codice_sanitario, 
            string cognome, string nome, string indirizzo, string civico, string residenza_provincia, string residenza,
            string asl_assistenza_codice, string asl_assistenza_provincia, string asl_appartenenza_codice, string asl_appartenenza_provincia, 
            int settimana_di_gravidanza, string autorizzazione_675, string indirizzo_domicilio, string civico_domicilio, string domicilio, string telefono )
        {
            // Every string field is first set to empty and then overwritten below by its argument,
            // so a null argument is stored as null and the empty defaults never survive
            // construction.
            codiceFiscale = String.Empty;
            codiceSanitario = String.Empty;
            this.cognome = String.Empty;
            this.nome = String.Empty;
            this.indirizzo = String.Empty;
            this.civico = String.Empty;
            indirizzoDomicilio = String.Empty;
            civicoDomicilio = String.Empty;
            this.residenza = String.Empty;
            this.domicilio = String.Empty;
            provinciaDiResidenza = String.Empty;
            aslDiAppartenenzaCodice = String.Empty;
            aslDiAppartenenzaProvincia = String.Empty;
            aslDiAssistenzaCodice = String.Empty;
            aslDiAssistenzaProvincia = String.Empty;
            autorizzazione675 = String.Empty;
            this.telefono = String.Empty;

            this.sessoP = sesso;
            this.dataDiNascita = data_di_nascita;

            this.codiceFiscale = codice_fiscale;
            this.codiceSanitario = codice_sanitario;
            this.cognome = cognome;
            this.nome = nome;
            this.indirizzo = indirizzo;
            this.civico = civico;
            this.residenza = residenza;
            // residenza_provincia lands in provinciaDiResidenza and is read back through
            // ProvinciaDiResidenza, not through Residenza.
            this.provinciaDiResidenza = residenza_provincia;
            this.aslDiAppartenenzaCodice = asl_appartenenza_codice;
            this.aslDiAppartenenzaProvincia = asl_appartenenza_provincia;
            this.aslDiAssistenzaCodice = asl_assistenza_codice;
            this.aslDiAssistenzaProvincia = asl_assistenza_provincia;
            this.settimaneDiGravidanza = settimana_di_gravidanza;
            this.autorizzazione675 = autorizzazione_675;
            this.indirizzoDomicilio = indirizzo_domicilio;
            this.civicoDomicilio = civico_domicilio;
            this.domicilio = domicilio;
            this.telefono = telefono;
        }
    }
}
