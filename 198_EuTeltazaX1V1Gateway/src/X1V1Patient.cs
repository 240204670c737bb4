using System;
using System.Collections.ObjectModel;

namespace Eu.Teltaza.X1V1Gateway
{
    /// <summary>
    /// Classe rappresentativa di un paziente
    /// </summary>
    [Serializable]
    public class X1V1Patient
    {              
        /// <summary>
        /// Identificativo persona regionale
        /// </summary>
        public Int64? IdPersona { get; set; }
        /// <summary>
        /// Posizione assistenziale
        /// </summary>
        public string PosizioneAssistenziale { get; set; }
        /// <summary>
        /// Numero tessera sanitaria
        /// </summary>
        public string TesseraSanitaria { get; set; }
        /// <summary>
        /// Codice fiscale
        /// </summary>
        public string CodiceFiscale { get; set; }
        /// <summary>
        /// Cognome
        /// </summary>
        public string Cognome { get; set; }
        /// <summary>
        /// Nome
        /// </summary>
        public string Nome { get; set; }
        /// <summary>
        /// Sesso
        /// </summary>
        public string Sesso { get; set; }
        /// <summary>
        /// Data di nascita
        /// </summary>
        public DateTime? DataNascita { get; set; }
        /// <summary>
        /// Data di decesso
        /// </summary>
        public DateTime? DataDecesso { get; set; }
        /// <summary>
        /// Data di immigrazione
        /// </summary>
        public DateTime? DataImmigrazione { get; set; }
        /// <summary>
        /// ComuneNascita - Descrizione Comune di nascita
        /// </summary>
        public Comune ComuneNascita;
        /// <summary>
        /// Codice interno comune di nascita
        /// </summary>
        public Int32? CodiceInternoComuneNascita { get { return ComuneNascita.CodiceInternoComune; } set { ComuneNascita.CodiceInternoComune = value; } }
        /// <summary>
        /// Nazionalita
        /// </summary>
        public Nazione Nazionalita;
        /// <summary>
        /// Codice interno (ISTAT) nazione di appartenenza
        /// </summary>
        public string CodiceInternoNazionalita { get { return Nazionalita.CodiceinternoNazione; } set { Nazionalita.CodiceinternoNazione = value; } }
        /// <summary>
        /// Comune di residenza
        /// </summary>
        public Comune ComuneResidenza;
        /// <summary>
        /// Codice interno comune di residenza
        /// </summary>
        public Int32? CodiceInternoComuneResidenza { get { return ComuneResidenza.CodiceInternoComune; } set { ComuneResidenza.CodiceInternoComune = value; } }
        /// <summary>
        /// Indirizzo di residenza
        /// </summary>
        public string IndirizzoResidenza { get; set; }
        /// <summary>
        /// Cap di residenza
        /// </summary>
        public string CapResidenza { get; set; }
        /// <summary>
        /// Codice zona subcomunale residenza
        /// </summary>
        public string CodiceZonaSubcomResidenza { get; set; }
        /// <summary>
        /// Data inizio residenza
        /// </summary>
        public DateTime? DataDecorrenzaResidenza { get; set; }
        /// <summary>
        /// ASLRegioneResidenza
        /// </summary>
        public Asl ASLResidenza;
        /// <summary>
        /// Per la prima versione del progetto questo campo corrisponde
        /// per tutte le regioni che ne fanno parte a '080'
        /// Per la nuova regionalizzazione lo stesso campo diventa obbligatorio
        /// </summary>
        public Int32? CodiceRegioneASLResidenza { get { return ASLResidenza.CodiceRegione; } set { ASLResidenza.CodiceRegione = value; } }
        /// <summary>
        /// Codice asl di residenza secondo la codifica del debito informativo NSIS
        /// </summary>
        public Int32? CodiceASLResidenza { get { return ASLResidenza.CodiceAsl; } set { ASLResidenza.CodiceAsl = value; } }
        /// <summary>
        /// ASLRegioneAssistenza
        /// </summary>
        public Asl ASLAssistenza;
        /// <summary>
        /// Codice regione della stabile organizzazione
        /// </summary>
        public Int32? CodiceRegioneASLAssistenza { get { return ASLAssistenza.CodiceRegione; } set { ASLAssistenza.CodiceRegione = value; } }
        /// <summary>
        /// Codice asl della stabile organizzazione secondo la codifica del debito informativo NSIS
        /// </summary>
        public Int32? CodiceASLAssistenza { get { return ASLAssistenza.CodiceAsl; } set { ASLAssistenza.CodiceAsl = value; } }
        /// <summary>
        /// Codice distretto ASL assistenza utilizzata
        /// </summary>
        public string CodiceDistrettoASLAssistenza { get; set; }
        /// <summary>
        /// Comune di domicilio
        /// </summary>
        public Comune ComuneDomicilio;
        /// <summary>
        /// codice interno comune di domicilio
        /// </summary>
        public Int32? CodiceInternoComuneDomicilio { get { return ComuneDomicilio.CodiceInternoComune; } set { ComuneDomicilio.CodiceInternoComune = value; } }
        /// <summary>
        /// Indirizzo di domicilio
        /// </summary>
        public string IndirizzoDomicilio { get; set; }
        /// <summary>
        /// Cap di domicilio
        /// </summary>
        public string CapDomicilio { get; set; }
        /// <summary>
        /// Codice zona subcomunale domicilio
        /// </summary>
        public string CodiceZonaSubcomDomicilio { get; set; }
        /// <summary>
        /// MedicoMMG
        /// </summary>
        public Medico MedicoMMG;
        /// <summary>
        /// Codice del medico
        /// </summary>
        public Int32? CodiceMedicoMMG { get { return MedicoMMG.Codiceinterno; } set { MedicoMMG.Codiceinterno = value; } }

        /// <summary>
        /// Codice Regionale del Medico
        /// </summary>
        public string CodiceRegionaleMedicoMMG { get { return MedicoMMG.CodiceRegionale; } set { MedicoMMG.CodiceRegionale = value; } }

        /// <summary>
        /// Cognome e nome del medico
        /// </summary>
        public string CognomeNomeMedicoMMG
        {
            // Built from the doctor's surname and first name, so with both empty the result is a
            // single space rather than empty.
            get { return MedicoMMG.Cognome + " " + MedicoMMG.Nome; }
            // The setter throws away its value, so assigning this property changes nothing; set
            // MedicoMMG.Cognome and Nome instead.
            set { String t = value; }
        }
        /// <summary>
        /// Codice fiscale del medico
        /// </summary>
        public string CodiceFiscaleMedicoMMG { get { return MedicoMMG.CodiceFiscale; } set { MedicoMMG.CodiceFiscale = value; } }
        /// <summary>
        /// Data di scelta debito informativo PS/118
        /// </summary>
        public DateTime? DataSceltaMedicoMMG { get; set; }
        /// <summary>
        /// Data di inizio assistenza
        /// </summary>
        public DateTime? DataInizioAssistenza { get; set; }
        /// <summary>
        /// Data di scadenza assistenza
        /// </summary>
        public DateTime? DataScadenzaAssistenza { get; set; }
        /// <summary>
        /// Data di termine assistenza
        /// </summary>
        public DateTime? DataTerminazioneAssistenza { get; set; }
        /// <summary>
        /// Codice distretto ASL assistenza usata
        /// </summary>
        public string CodiceDistrettoASLResidenza { get; set; }
        /// <summary>
        /// Telefono1 
        /// </summary>
        public string Telefono1 { get; set; }
        /// <summary>
        /// Telefono2
        /// </summary>
        public string Telefono2 { get; set; }
        /// <summary>
        /// Telefono3
        /// </summary>
        public string Telefono3 { get; set; }
        /// <summary>
        /// IdRegionalePersona
        /// </summary>
        public string IdRegionalePersona { get; set; }
        /// <summary>
        /// Id indice master person
        /// </summary>
        public string IdMaster { get; set; }
        /// <summary>
        /// Utente inserimento
        /// </summary>
        public string UtenteInserimento { get; set; }
        /// <summary>
        /// Fonte inserimento
        /// </summary>
        public string FonteInserimento { get; set; }
        /// <summary>
        /// Timestamp inserimento
        /// </summary>
        public DateTime? TimestampInserimento { get; set; }
        /// <summary>
        /// Utente ultima modifica
        /// </summary>
        public string UtenteUltimaModifica { get; set; }
        /// <summary>
        /// Fonte ultima modifica
        /// </summary>
        public string FonteUltimaModifica { get; set; }
        /// <summary>
        /// Timestamp ultima modifica
        /// </summary>
        public DateTime? TimestampUltimaModifica { get; set; }
        /// <summary>
        /// Timestamp ultima sincronizzazione con X1V1
        /// </summary>
        public DateTime? TimestampUltimaSincronizzX1V1 { get; set; }
        /// <summary>
        /// EsenzioniPersona
        /// </summary>
        public Collection<EsenzionePersona> EsenzioniPersona;
        /// <summary>
        /// CodiceSTP - 1.7 Introduzione codice STP
        /// </summary>
        public string STP_Codice { get; set; }
        /// <summary>
        /// DataInizioValiditaSTP - 1.7 Introduzione codice STP
        /// </summary>
        public DateTime? STP_DataInizioValidita { get; set; }
        /// <summary>
        /// DataFineValiditaSTP - 1.7 Introduzione codice STP
        /// </summary>
        public DateTime? STP_DataFineValidita { get; set; }
        /// <summary>
        /// CodiceSTP - 1.7 Introduzione codice STP
        /// </summary>
        [Obsolete("Utilizzare la proprietà STP_Codice")]
        public string CodiceSTP { get { return this.STP_Codice; } set { this.STP_Codice = value; } }
        /// <summary>
        /// DataInizioValiditaSTP - 1.7 Introduzione codice STP
        /// </summary>
        [Obsolete("Utilizzare la proprietà STP_DataInizioValidita")]
        public DateTime? DataInizioValiditaSTP { get { return this.STP_DataInizioValidita; } set { this.STP_DataInizioValidita = value; } }
        /// <summary>
        /// DataFineValiditaSTP - 1.7 Introduzione codice STP
        /// </summary>
        [Obsolete("Utilizzare la proprietà STP_DataFineValidita")]
        public DateTime? DataFineValiditaSTP { get { return this.STP_DataFineValidita; } set { this.STP_DataFineValidita = value; } }
        /// <summary>
        /// TEAM_CIN - 1.7 Introduzione dati TEAM
        /// </summary>
        public string TEAM_CIN { get; set; }
        /// <summary>
        /// TEAM_PIN - 1.7 Introduzione dati TEAM
        /// </summary>
        public string TEAM_PIN { get; set; }
        /// <summary>
        /// TEAM_ISONazione - 1.7 Introduzione dati TEAM
        /// </summary>
        public string TEAM_ISONazione { get; set; }
        /// <summary>
        /// TEAM_DataEmissione - 1.7 Introduzione dati TEAM
        /// </summary>
        public DateTime? TEAM_DataEmissione { get; set; }
        /// <summary>
        /// TEAM_DataScadenza - 1.7 Introduzione dati TEAM
        /// </summary>
        public DateTime? TEAM_DataScadenza { get; set; }
        /// <summary>
        /// TEAM_EnteEmittente - 1.7 Introduzione dati TEAM
        /// </summary>
        public string TEAM_EnteEmittente { get; set; }
        /// <summary>
        /// CodiceTEAM - 1.7 Introduzione dati TEAM
        /// </summary>        
        [Obsolete("Utilizzare la proprietà TEAM_CIN")]
        public string CodiceTEAM { get { return this.TEAM_CIN; } set { this.TEAM_CIN = value; } }
        /// <summary>
        /// DataEmissioneTEAM - 1.7 Introduzione dati TEAM
        /// </summary>        
        [Obsolete("Utilizzare la proprietà TEAM_DataEmissione")]
        public DateTime? DataEmissioneTEAM { get { return this.TEAM_DataEmissione; } set { this.TEAM_DataEmissione = value; } }
        /// <summary>
        /// DataScadenzaTEAM - 1.7 Introduzione dati TEAM
        /// </summary>
        [Obsolete("Utilizzare la proprietà TEAM_DataScadenza")]
        public DateTime? DataScadenzaTEAM { get { return this.TEAM_DataScadenza; } set { this.TEAM_DataScadenza = value; } }
        /// <summary>
        /// Costruttore di classe
        /// </summary>
        public X1V1Patient()
        {
            // Strings start empty and dates and numeric codes start null, so callers can read any
            // field without null checks except where a field is reassigned later.
            IdPersona = null;
            PosizioneAssistenziale = String.Empty;
            TesseraSanitaria = String.Empty;
            CodiceFiscale = String.Empty;
            Cognome = String.Empty;
            Nome = String.Empty;
            Sesso = String.Empty;
            DataNascita = null;
            DataDecesso = null;
            DataImmigrazione = null;

            //Inizializzo gli oggetti
            ComuneNascita = new Comune();

            Nazionalita = new Nazione();

            ComuneResidenza = new Comune();
            IndirizzoResidenza = String.Empty;
            CapResidenza = String.Empty;
            CodiceZonaSubcomResidenza = String.Empty;
            DataDecorrenzaResidenza = null;


            ASLResidenza = new Asl();

            ASLAssistenza = new Asl();
            CodiceDistrettoASLAssistenza = String.Empty;

            ComuneDomicilio = new Comune();
            IndirizzoDomicilio = String.Empty;
            CapDomicilio = String.Empty;
            CodiceZonaSubcomDomicilio = String.Empty;

            MedicoMMG = new Medico();
            // This assignment only works because MedicoMMG was created on the line above; it
            // writes straight into the doctor object.
            CodiceMedicoMMG = null;
            CodiceRegionaleMedicoMMG = String.Empty;
            // Has no effect, because the setter ignores its value.
            CognomeNomeMedicoMMG = String.Empty;
            CodiceFiscaleMedicoMMG = String.Empty;

            DataSceltaMedicoMMG = null;

            DataInizioAssistenza = null;
            DataScadenzaAssistenza = null;
            DataTerminazioneAssistenza = null;
            CodiceDistrettoASLResidenza = String.Empty;

            Telefono1 = String.Empty;
            Telefono2 = String.Empty;
            Telefono3 = String.Empty;

            IdRegionalePersona = string.Empty;
            IdMaster = string.Empty;

            UtenteInserimento = string.Empty;
            FonteInserimento = string.Empty;
            TimestampInserimento = null;
            UtenteUltimaModifica = string.Empty;
            FonteUltimaModifica = string.Empty;
            TimestampUltimaModifica = null;
            TimestampUltimaSincronizzX1V1 = null;
            EsenzioniPersona = new Collection<EsenzionePersona>();

            STP_Codice = string.Empty;
            STP_DataInizioValidita = null;
            STP_DataFineValidita = null;

            // TEAM_PIN, TEAM_ISONazione and TEAM_EnteEmittente are not assigned here and so start
            // as null, unlike the other string fields.
            TEAM_CIN = string.Empty;
            TEAM_DataEmissione = null;
            TEAM_DataScadenza = null;
        }
    }
}
