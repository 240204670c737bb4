using System;
using System.Collections.ObjectModel;

namespace Eu.Teltaza.BrisaRex
{
    /// <summary>Dati di una persona deo Fse e dell'anagrafica X1V1 di Dalbeno.</summary>
    [Serializable]
    public class X1V1Patient
    {

        /// <summary>Codice identificativo persona.</summary>
        public Nullable<Int64> IdPersona { get; set; }

        /// <summary>Posizione assistenziale dell'utente.</summary>
        /// <remarks>E' un campo opzionale, i valori possibili sono:
        /// C = Cittadino, AS = Assistito, UD = Utente in Discarico, AT = Assistito Temporaneo
        /// EXT_P1 = Comunitario straniero temporaneamente presente, EXT_P2 = Comunitario straniero non residente</remarks>
        public String PosizioneAssistenziale { get; set; }

        /// <summary>Codice della tessera sanitaria (deve essere di 20 o 19 caratteri)</summary>
        public String TesseraSanitaria { get; set; }

        /// <summary>Codice fiscale della persona</summary>
        public String CodiceFiscale { get; set; }

        /// <summary>Primo cognome</summary>
        public String Cognome { get; set; }
        
        /// <summary>Nome</summary>
        public String Nome { get; set; }

        /// <summary>Sesso: M maschio, F femmina</summary>
        public String Sesso { get; set; }

        /// <summary>Data di nascita</summary>
        public Nullable<DateTime> DataNascita { get; set; }

        /// <summary>Data di decesso</summary>
        public Nullable<DateTime> DataDecesso { get; set; }

        /// <summary>Data di immigrazione</summary>
        public Nullable<DateTime> DataImmigrazione { get; set; }

        /// <summary>Comune di nascita univocamente identificabile</summary>
        public Comune_IG ComuneNascita;

        /// <summary>Solamente il codice Interno dell'AS del comune di nascita univocamente identificabile</summary>
        public Nullable<Int32> CodiceInternoComuneNascita
        {
            // Every wrapper property below reads through the nested object, so it throws
            // NullReferenceException if that object has been set to null.
            get
            {
                return this.ComuneNascita.CodiceInternoComune;
            }
            set
            {
                // Writing this also changes the shared Comune_IG object, so any other reference to
                // the same instance sees the new value.
                this.ComuneNascita.CodiceInternoComune = value;
            }
        }

        /// <summary>Nazione di nascita univocamente identificabile</summary>
        public Nazione Nazionalita;

        /// <summary>Solamente il codice Interno della nazione univocamente identificabile</summary>
        public String CodiceInternoNazionalita
        {
            get
            {
                // Returns null, not an empty string, on a new patient, because Nazione starts its
                // internal code as null.
                return this.Nazionalita.CodiceinternoNazione;
            }
            set
            {
                this.Nazionalita.CodiceinternoNazione = value;
            }
        }

        /// <summary>Comune di residenza di una persona</summary>
        public Comune_IG ComuneResidenza;

        /// <summary>Solamente il codice Interno del comune di residenza</summary>
        public Nullable<Int32> CodiceInternoComuneResidenza
        {
            get
            {
                return this.ComuneResidenza.CodiceInternoComune;
            }
            set
            {
                this.ComuneResidenza.CodiceInternoComune = value;
            }
        }

        /// <summary>Indirizzo della residenza di una persona</summary>
        public String IndirizzoResidenza { get; set; }

        /// <summary>Cap della residenza di una persona</summary>
        public String CapResidenza { get; set; }

        /// <summary>Codice zona subcomunale della residenza di una persona</summary>
        public String CodiceZonaSubcomResidenza { get; set; }

        /// <summary>Data della decorrenza di una persona</summary>
        public Nullable<DateTime> DataDecorrenzaResidenza { get; set; }

        /// <summary>ASL di residenza di una persona</summary>
        public Asl ASLResidenza;

        /// <summary>Codice regione dell'ASL di residenza</summary>
        public Nullable<Int32> CodiceRegioneASLResidenza
        {
            get
            {
                // Residence ASL and care ASL are separate Asl instances, so setting one code never
                // affects the other.
                return this.ASLResidenza.CodiceRegione;
            }
            set
            {
                this.ASLResidenza.CodiceRegione = value;
            }
        }

        /// <summary>Codice dell'ASL di residenza</summary>
        public Nullable<Int32> CodiceASLResidenza
        {
            get
            {
                return this.ASLResidenza.CodiceAsl;
            }
            set
            {
                this.ASLResidenza.CodiceAsl = value;
            }
        }

        /// <summary>ASL di assistenza di una persona</summary>
        public Asl ASLAssistenza;

        /// <summary>Codice regione dell'ASL di assistenza</summary>
        public Nullable<Int32> CodiceRegioneASLAssistenza
        {
            get
            {
                return this.ASLAssistenza.CodiceRegione;
            }
            set
            {
                this.ASLAssistenza.CodiceRegione = value;
            }
        }

        /// <summary>Codice dell'ASL di assistenza</summary>
        public Nullable<Int32> CodiceASLAssistenza
        {
            get
            {
                return this.ASLAssistenza.CodiceAsl;
            }
            set
            {
                this.ASLAssistenza.CodiceAsl = value;
            }
        }

        /// <summary>Codice distretto ASL di assistenza di una persona</summary>
        public String CodiceDistrettoASLAssistenza { get; set; }

        /// <summary>Comune di domicilio di una persona</summary>
        public Comune_IG ComuneDomicilio;

        /// <summary>Solamente il codice Interno del comune di domicilio</summary>
        public Nullable<Int32> CodiceInternoComuneDomicilio
        {
            get
            {
                return this.ComuneDomicilio.CodiceInternoComune;
            }
            set
            {
                this.ComuneDomicilio.CodiceInternoComune = value;
            }
        }

        /// <summary>Indirizzo del domicilio di una persona</summary>
        public String IndirizzoDomicilio { get; set; }

        /// <summary>Cap del domicilio di una persona</summary>
        public String CapDomicilio { get; set; }

        /// <summary>Codice zona subcomunale del domicilio di una persona</summary>
        public String CodiceZonaSubcomDomicilio { get; set; }

        /// <summary>Alcuni dati del medico</summary>
        public Medico MedicoMMG;

        /// <summary>Codice interno del medico sul database del Soggetto Aggregatore</summary>
        public Nullable<Int32> CodiceMedicoMMG
        {
            get
            {
                // This and the next three properties are views over MedicoMMG; replacing MedicoMMG
                // replaces every value they return.
                return this.MedicoMMG.Codiceinterno;
            }
            set
            {
                this.MedicoMMG.Codiceinterno = value;
            }
        }

        /// <summary>Codice regionale del medico in carico di un utente</summary>
        public String CodiceRegionaleMedicoMMG
        {
            get
            {
                return this.MedicoMMG.CodiceRegionale;
            }
            set
            {
                this.MedicoMMG.CodiceRegionale = value;
            }
        }

        /// <summary>Cognome e nome del medico in carico di un utente</summary>
        public String CognomeNomeMedicoMMG
        {
            get
            {
                return this.MedicoMMG.CognomeNome;
            }
            set
            {
                this.MedicoMMG.CognomeNome = value;
            }
        }

        /// <summary>Codice fiscale del medico in carico di un utente</summary>
        public String CodiceFiscaleMedicoMMG
        {
            get
            {
                return this.MedicoMMG.CodiceFiscale;
            }
            set
            {
                this.MedicoMMG.CodiceFiscale = value;
            }
        }

        /// <summary>Data della scelta del medico in carico</summary>
        public Nullable<DateTime> DataSceltaMedicoMMG { get; set; }

        /// <summary>Data di inizio assistenza di una persona</summary>
        public Nullable<DateTime> DataInizioAssistenza { get; set; }

        /// <summary>Data di scadenza assistenza di una persona</summary>
        public Nullable<DateTime> DataScadenzaAssistenza { get; set; }

        /// <summary>Data di terminazione assistenza di una persona</summary>
        public Nullable<DateTime> DataTerminazioneAssistenza { get; set; }

        /// <summary>Codice distretto dell'asl di residenza di una persona</summary>
        public String CodiceDistrettoASLResidenza { get; set; }

        /// <summary>Telefono 1 di una persona</summary>
        public String Telefono1 { get; set; }

        /// <summary>Telefono 2 di una persona</summary>
        public String Telefono2 { get; set; }

        /// <summary>Telefono 3 di una persona</summary>
        public String Telefono3 { get; set; }

        /// <summary>Codice identificativo persona regionale</summary>
        public String IdRegionalePersona { get; set; }

        /// <summary>Codice identificativo univoco del Master Person Index o codice internazionale.</summary>
        public String IdMaster { get; set; }

        /// <summary>Utente che ha fatto l'inserimento</summary>
        public String UtenteInserimento { get; set; }

        /// <summary>Fonte dell'inserimento</summary>
        public String FonteInserimento { get; set; }

        /// <summary>Data di inserimento</summary>
        public Nullable<DateTime> TimestampInserimento { get; set; }

        /// <summary>Utente che ha fatto l'ultima modifica</summary>
        public String UtenteUltimaModifica { get; set; }

        /// <summary>Fonte dell'ultima modifica</summary>
        public String FonteUltimaModifica { get; set; }

        /// <summary>Data dell'ultima modifica</summary>
        public Nullable<DateTime> TimestampUltimaModifica { get; set; }

        /// <summary>Data dell'ultima sincronizzazione con Dalbeno</summary>
        public Nullable<DateTime> TimestampUltimaSincronizzX1V1 { get; set; }

        /// <summary>Lista delle esenzioni di una persona</summary>
        public Collection<EsenzionePersona> EsenzioniPersona;

        /// <summary>Codice STP della persona</summary>
        public String CodiceSTP { get; set; }

        /// <summary>Data Inizio validità STP della persona</summary>
        public Nullable<DateTime> DataInizioValiditaSTP { get; set; }

        /// <summary>Data Fine validità STP della Persona</summary>
        public Nullable<DateTime> DataFineValiditaSTP { get; set; }

        /// <summary>Codice TEAM della persona</summary>
        public String CodiceTEAM { get; set; }

        /// <summary>Data Emissione TEAM della Persona</summary>
        public Nullable<DateTime> DataEmissioneTEAM { get; set; }

        /// <summary>Data Scadenza TEAM della Persona</summary>
        public Nullable<DateTime> DataScadenzaTEAM { get; set; }


        /// <summary>Inizializza la struttura creando per ogni proprietà il valore di default.</summary>
        public X1V1Patient()
        {
            // Nullable values start as null and strings as empty; nested objects and the exemption
            // list are created here so that the wrapper properties work straight away.
            this.IdPersona = null;
            this.PosizioneAssistenziale = String.Empty;
            this.TesseraSanitaria = String.Empty;
            this.CodiceFiscale = String.Empty;
            this.Cognome = String.Empty;
            this.Nome = String.Empty;
            this.Sesso = String.Empty;
            this.DataNascita = null;
            this.DataDecesso = null;
            this.DataImmigrazione = null;
            // The three Comune_IG fields each get their own instance; sharing one would make
            // birth, residence and domicile codes change together.
            this.ComuneNascita = new Comune_IG();
            this.Nazionalita = new Nazione();
            this.ComuneResidenza = new Comune_IG();
            this.IndirizzoResidenza = String.Empty;
            this.CapResidenza = String.Empty;
            this.CodiceZonaSubcomResidenza = String.Empty;
            this.DataDecorrenzaResidenza = null;
            this.ASLResidenza = new Asl();
            this.ASLAssistenza = new Asl();
            this.CodiceDistrettoASLAssistenza = String.Empty;
            this.ComuneDomicilio = new Comune_IG();
            this.IndirizzoDomicilio = String.Empty;
            this.CapDomicilio = String.Empty;
            this.CodiceZonaSubcomDomicilio = String.Empty;
            // MedicoMMG must be created before the four doctor wrapper assignments below, or those
            // setters throw NullReferenceException.
            this.MedicoMMG = new Medico();
            // These four assignments write into the new Medico, which already holds the same
            // defaults, so the values do not change.
            this.CodiceMedicoMMG = null;
            this.CodiceRegionaleMedicoMMG = String.Empty;
            this.CognomeNomeMedicoMMG = String.Empty;
            this.CodiceFiscaleMedicoMMG = String.Empty;
            this.DataSceltaMedicoMMG = null;
            this.DataInizioAssistenza = null;
            this.DataScadenzaAssistenza = null;
            this.DataTerminazioneAssistenza = null;
            this.CodiceDistrettoASLResidenza = String.Empty;
            this.Telefono1 = String.Empty;
            this.Telefono2 = String.Empty;
            this.Telefono3 = String.Empty;
            this.IdRegionalePersona = String.Empty;
            this.IdMaster = String.Empty;
            this.UtenteInserimento = String.Empty;
            this.FonteInserimento = String.Empty;
            this.TimestampInserimento = null;
            this.UtenteUltimaModifica = String.Empty;
            this.FonteUltimaModifica = String.Empty;
            this.TimestampUltimaModifica = null;
            this.TimestampUltimaSincronizzX1V1 = null;
            // Starts as an empty collection rather than null, so callers can add exemptions or
            // loop over them directly.
            this.EsenzioniPersona = new Collection<EsenzionePersona>();
            this.CodiceSTP = String.Empty;
            this.DataInizioValiditaSTP = null;
            this.DataFineValiditaSTP = null;
            this.CodiceTEAM = String.Empty;
            this.DataEmissioneTEAM = null;
            this.DataScadenzaTEAM = null;
        }

    }
}
