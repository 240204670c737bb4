using System;
using System.Collections.Generic;
using System.Data;
using It.Eim.Logging.Business;
using System.Security;

namespace Eu.Teltaza.X1V1Gateway
{
    #region MPIPatient

    /// <summary>
    /// Struttura per trasferimento dati su indirizzi del paziente (Residenza/Domicilio/Nascita)
    /// </summary>
    [Serializable()]
    public class PatientAddress
    {
        /// <summary>
        /// Indirizzo in formato testo libero (l'applicativo può ignorarlo se presenti gli altri campi dell'indirizzo)
        /// </summary>
        public string StreetAddress { get; set; }
        /// <summary>
        /// Nome della via
        /// </summary>
        public string Street { get; set; }
        /// <summary>
        /// Numero civico
        /// </summary>
        public string StreetNumber { get; set; }
        /// <summary>
        /// Denominazione del comune o stato estero
        /// </summary>
        public string City { get; set; }
        /// <summary>
        /// Provincia
        /// </summary>
        public string Province { get; set; }
        /// <summary>
        /// CAP
        /// </summary>
        public string ZipCode { get; set; }
        /// <summary>
        /// Stato estero se diverso da 'Italia'
        /// </summary>
        public string Country { get; set; }
        /// <summary>
        /// Codice comune o stato estero
        /// </summary>
        public string Code { get; set; }

        internal string AddressType { get; set; }
        /// <summary>
        /// Street and StreetNumber are not part of this check, so an address with only those set
        /// counts as empty. Null parts concatenate as empty text.
        /// </summary>
        internal bool HasValue
        {
            get
            {
                return !String.IsNullOrEmpty
                (
                    StreetAddress +
                    City +
                    Province +
                    ZipCode +
                    Country +
                    Code
                );
            }
        }

        internal PatientAddress()
        {
        }
    }

    /// <summary>
    /// Filtro ricerca del paziente
    /// </summary>
    [Serializable()]
    public class X1V1MPIPatientQueryFilter : IX1V1PatientBase, IDisposable
    {
        /// <summary>
        /// Codice del paziente in MPI
        /// </summary>
        public long? MPIPatientId { get; set; }
        /// <summary>
        /// Cognome, deve finire con prefisso %
        /// </summary>
        public string FamilyName { get; set; }
        /// <summary>
        /// Nome, deve finire con prefisso %
        /// </summary>
        public string GivenName { get; set; }
        /// <summary>
        /// Data di nascita
        /// </summary>
        public DateTime? BirthDate { get; set; }
        /// <summary>
        /// Sesso 
        /// </summary>
        public string Gender { get; set; }
        /// <summary>
        /// Cittadinanza
        /// </summary>
        public string Citizenship { get; set; }
        /// <summary>
        /// Luogo di nascita
        /// </summary>
        public string BirthPlace { get; set; }       
        /// <summary>
        /// Identificativo aggiuntivo (in caso di unicitˆ applicativa comporta il caricamento diretto del paziente)
        /// </summary>
        public PatientIdentifier AdditionalPatientIdentifier { get; set; }

        public X1V1MPIPatientQueryFilter()
            : base()
        {
            // The filter starts with an empty identifier so that callers can fill its fields
            // directly.
            AdditionalPatientIdentifier = new PatientIdentifier();
        }

        #region IDisposable Members

        public void Dispose()
        {            
        }

        #endregion
    }

    /// <summary>
    /// Identificativo paziente
    /// </summary>
    [Serializable()]
    public class PatientIdentifier
    {
        // a shallow copy of the object
        public PatientIdentifier ShallowCopy()
        {
            // Only the top level is copied. The copy shares its authority, facility, jurisdiction
            // and agency objects with the original, so setting AuthorityDomainId on one changes
            // both.
            return (PatientIdentifier)MemberwiseClone();
        }


        /// <summary>
        /// Codice del paziente
        /// </summary>
        public string ID { get; set; }

        public AssigningAuthority IDAssigningAuthority { get; set; }

        /// <summary>
        /// Tipo dell'identificativo (v. tabella 0903 salvo estensioni applicative)
        /// </summary>
        public string IDTypeCode { get; set; }
        /// <summary>
        /// Data di inizio validitˆ
        /// </summary>
        public DateTime? EffectiveDate { get; set; }
        /// <summary>
        /// Data di fine validitˆ
        /// </summary>
        public DateTime? ExpirationDate { get; set; }

        public AssigningFacility AssigningFacility { get; set; }

        public AssigningJurisdiction AssigningJurisdiction { get; set; }

        public AssigningAgency AssigningAgency { get; set; }

        /// <summary>
        /// The nested objects are created up front so that AuthorityDomainId and callers can write
        /// into them without null checks.
        /// </summary>
        public PatientIdentifier()
        {
            IDAssigningAuthority = new AssigningAuthority();
            this.AssigningFacility = new AssigningFacility();
            this.AssigningJurisdiction = new AssigningJurisdiction();
            this.AssigningAgency = new AssigningAgency();
        }

        /// <summary>
        /// Oggetto che indentifica il gruppo dei pazienti valutati unici sul territorio nazionale (campo OID)
        /// </summary>
        public string AuthorityDomainId
        {
            // This reads and writes straight through to IDAssigningAuthority; it has no storage of
            // its own.
            get { return IDAssigningAuthority.UniversalID; }
            set { IDAssigningAuthority.UniversalID = value; }
        }

        public void setId(string value)
        {
            ID = value;
        }

        public string getId()
        {
            return ID;
        }
    }

    [Serializable()]
    public class X1V1PatientRequiredFlags
    {
        public bool FamilyName { get; set; }
        public bool GivenName { get; set; }
        public bool BirthDate { get; set; }
        public bool Gender { get; set; }
        public bool PhoneNumber1 { get; set; }
        public bool PhoneNumber2 { get; set; }
        public bool EthnicGroup { get; set; }
        public bool Citizenship { get; set; }
        public bool DeathTime { get; set; }        
        public bool DeathIndicator { get; set; }        
    }    

    /// <summary>
    /// Informazioni sul paziente restituite dall'MPI
    /// </summary>
    [Serializable()]
    public class X1V1MPIPatient : IX1V1PatientBase, IDisposable
    {
        /// <summary>
        /// Codice del paziente in MPI
        /// </summary>
        public long? MPIPatientId
        {
            // A PatientId that cannot be read as a 64-bit number is exposed as null rather than
            // raising an exception.
            get
            {
                try
                {
                    return Convert.ToInt64(PatientId);
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                try
                {
                    PatientId = Convert.ToString(value);
                }
                catch
                {
                    
                }
            }
        }

        public string PatientId { get; set; }

        /// <summary>
        /// Codifica utilizzata per l<a href="x1v1_patientAttributes.html#MPIPatientId">'identificativo del paziente</a> ("RA" = Repertorio Anagrafico, "NNSSP" = Servizio Sanitario Provinciale, "NNITA" = Servizio Sanitario Nazionale o "NNCLE" = Codice numerico univoco a livello locale)
        /// </summary>
        public string MPIIDTypeCode { get; set; }

        /// <summary>
        /// Cognome secondo il formato LHA
        /// </summary>
        public string FamilyName { get; set; }
        /// <summary>
        /// Nome secondo il formato LHA
        /// </summary>
        public string GivenName { get; set; }
        /// <summary>
        /// [Opzionale] Qualifica professionale (Dr., Prof., ...)
        /// </summary>
        public string ProfessionalSuffix { get; set; }

        public string MaritalStatusId { get; set; }

        public string MaritalStatusText { get; set; }
        /// <summary>
        /// Data di nascita
        /// </summary>
        public DateTime? BirthDate { get; set; }
        /// <summary>
        /// Sesso (M=Maschio, F=Femmina)
        /// </summary>
        public string Gender { get; set; }
        /// <summary>
        /// [Opzionale] Telefono primario
        /// </summary>
        public string PhoneNumber1 { get; set; }
        /// <summary>
        /// [Opzionale] Telefono secondario
        /// </summary>
        public string PhoneNumber2 { get; set; }
        /// <summary>
        /// [Opzionale] Cittadinanza (formato ISTAT: 6+3=Italia)
        /// </summary>
        public string Citizenship { get; set; }
        /// <summary>
        /// Data del decesso (DateTime.MinValue se data non presente)
        /// </summary>
        public DateTime? DeathTime { get; set; }
        /// <summary>
        /// [Opzionale] Etnìa (US= EtnìaUS)
        /// </summary>
        public string EthnicGroup { get; set; }
        /// <summary>
        /// (Y=SI, N=NO)
        /// </summary>
        public string DeathIndicator { get; set; }
        /// <summary>
        /// Informazioni aggiuntive
        /// </summary>
        public string AdditionalData { get; set; }
        /// <summary>
        /// E' deceduto?
        /// </summary>
        public bool IsDeceased
        {
            // The indicator is compared case-insensitively. A null DeathTime makes the lifted
            // comparison false, so a patient counts as deceased on either the flag or a real death
            // time.
            get { return (String.Compare(this.DeathIndicator, "Y", true) == 0 || this.DeathTime > DateTime.MinValue); }
        }
        /// <summary>
        /// Prestatore primario di riferimento
        /// </summary>
        public Practitioner PrimaryCareProvider { get; set; }
        /// <summary>
        /// Struttura di riferimento del paziente
        /// </summary>
        public List<Organization> PrimaryFacilities { get; set; }
        /// <summary>
        /// Identificativi aggiuntivi
        /// </summary>
        public List<PatientIdentifier> AdditionalIdentifiers;
        /// <summary>
        /// Indirizzo di nascita del paziente
        /// </summary>
        public PatientAddress BirthAddress;
        /// <summary>
        /// Indirizzo di residenza del paziente
        /// </summary>
        public PatientAddress LegalAddress;
        /// <summary>
        /// Indirizzo di domicilio del paziente
        /// </summary>
        public PatientAddress HomeAddress;

        /// <summary>
        /// Get identifier by assinging authority
        /// </summary>
        /// <param name="aa">The assinging authority</param>
        /// <returns>The pasitent identifier for specified assinging authority</returns>
        public PatientIdentifier GetIdentifier(AssigningAuthority aa)
        {
            // Returns the first identifier whose namespace and universal ID both match, ignoring
            // case, or null if none does.
            foreach (PatientIdentifier pid in this.AdditionalIdentifiers)
            {
                if (String.Compare(pid.IDAssigningAuthority.NamespaceID, aa.NamespaceID, true) == 0 &&
                    String.Compare(pid.IDAssigningAuthority.UniversalID, aa.UniversalID, true) == 0)
                    return pid;
            }
            return null;
        }

        /// <summary>
        /// Costruttore
        /// </summary>
        public X1V1MPIPatient()
            : base()
        {
            AdditionalIdentifiers = new List<PatientIdentifier>();
            BirthAddress = new PatientAddress();
            LegalAddress = new PatientAddress();
            HomeAddress = new PatientAddress();
            // The address type codes follow the role: N for birth, L for legal residence, H for
            // home.
            BirthAddress.AddressType = "N";
            LegalAddress.AddressType = "L";
            HomeAddress.AddressType = "H";
            PrimaryFacilities = new List<Organization>();
        }

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion
    }

    /// <summary>
    /// Related mpi patients (lista identificati associati)
    /// </summary>
    public class X1V1MPIPatientList : List<X1V1MPIPatient>
    {
        public X1V1MPIPatientList()
            : base()
        {
        }
    }

    #endregion

    #region Asl

    /// <summary>
    /// Classe che descrive un'Asl
    /// </summary>
    [Serializable()]
    public class Asl
    {
        #region Metodi Get e Set

        /// <summary>
        /// Chiave intera univoca dell'Asl
        /// </summary>
        internal string Codice
        {
            get
            {
                // The region and district codes are joined with no padding, and a null part prints
                // as empty text. For example, region 5 and district 12 give "512".
                return String.Format("{0}{1}", CodiceRegione, CodiceAsl);
            }
        }

        /// <summary>
        /// Codice della regione a cui l'Asl appartiene.
        /// </summary>
        public int? CodiceRegione = null;
        /// <summary>
        /// Codice Asl
        /// </summary>
        public int? CodiceAsl = null;
        /// <summary>
        /// Descrizione Asl
        /// </summary>
        public string DescrizioneAsl = string.Empty;

        #endregion
    }

    #endregion

    #region CommandHelper

    internal static class CommandHelper
    {
        /// <summary>
        /// Estrai dalla stringa del comando il token successivo
        /// </summary>
        /// <param name="cmd">il comando</param>
        /// <param name="index">posizione del cursore da cui cominciare a
        /// cercare il token. Ritorna con la posizione subito dopo la fine del
        /// token.</param>
        /// <returns>il token</returns>
        private static string GetToken(string cmd, ref int index)
        {
            bool hasToken = false;
            bool isString = false;
            int startIndex = -1;

            // elimina gli spazi ed i separatori iniziali
            while (index < cmd.Length)
            {
                switch (cmd[index])
                {
                    case ' ':
                    case '\t':
                    case '\n':
                    case '\r':
                        // Whitespace ends an unquoted token but is kept inside a quoted one.
                        if (hasToken && !isString)
                            return SetStringToken(cmd.Substring(startIndex, index - startIndex).ToUpper(), isString);
                        break;
                    case '*':
                    case '=':
                        // When '*' or '=' directly follows a word, the word is returned without
                        // advancing, so the next call returns the operator on its own.
                        if (hasToken)
                        {
                            if (isString) break;
                            else return SetStringToken(cmd.Substring(startIndex, index - startIndex).ToUpper(), isString);
                        }
                        else
                        {
                            // An operator with no pending token is a one-character token, and the
                            // cursor moves past it.
                            startIndex = index++;
                            return SetStringToken(cmd.Substring(startIndex, 1).ToUpper(), isString);
                        }
                    case '\'':
                        if (!hasToken)
                        {
                            hasToken = true;
                            startIndex = index;
                        }
                        // Inside a string, a quote ends it unless another quote follows. A doubled
                        // quote stays in the text, and the increment at the end of the loop skips
                        // its second half.
                        if (isString)
                        {
                            ++index;
                            if (index >= cmd.Length || cmd[index] != '\'')
                            {
                                // index already points past the closing quote here, so the usual
                                // increment is skipped.
                                string s = cmd.Substring(startIndex, index - startIndex);
                                // rimuovi apici iniziali e finali e sostituisci gli apici iterni
                                s = s.Substring(1, s.Length - 2);
                                s = s.Replace("''", "'");
                                return SetStringToken(s.ToUpper(), isString); // non fare l'increment
                            }
                        }
                        else isString = true;
                        break;
                    case ',':
                        // A comma outside quotes is always its own token and never gets the "$"
                        // prefix.
                        if (!isString)
                        {
                            if (hasToken)
                                return SetStringToken(cmd.Substring(startIndex, index - startIndex).ToUpper(), isString);
                            ++index;
                            return ",";
                        }
                        break;
                    default:
                        if (!hasToken)
                        {
                            hasToken = true;
                            startIndex = index;
                        }
                        break;
                }
                ++index;
            }

            // Reaching the end while still inside quotes means the closing quote is missing, which
            // is reported as a client error.
            if (isString)
            {
                throw new X1V1GatewayException(
                    ExceptionLevel.Error,
                    ExceptionOrigin.Client,
                    String.Format("Comando <{0}> senza apice di chiusura", cmd));
            }
            if (hasToken)
                return SetStringToken(cmd.Substring(startIndex, index - startIndex).ToUpper(), isString);
            // An empty string signals that the command has no more tokens.
            return String.Empty;
        }

        /// <summary>
        /// The "$" prefix is the only thing that later lets FieldAsString tell quoted values from
        /// bare words.
        /// </summary>
        private static string SetStringToken(string token, bool isString)
        {
            if (isString)
                return "$" + token;
            return token;
        }

        /// <summary>
        /// Accepts only tokens that came from quoted text, and strips the "$" marker. A bare word
        /// is rejected even if it has the same letters.
        /// </summary>
        private static string FieldAsString(string fieldValue, string fieldName, string command)
        {
            if (
                !String.IsNullOrEmpty(fieldValue) &&
                fieldValue.Length >= 1 &&
                fieldValue.StartsWith("$")
                )
            {
                return fieldValue.Substring(1);
            }
            else
            {
                throw new X1V1GatewayException(
                    ExceptionLevel.Error,
                    ExceptionOrigin.Client,
                    String.Format("Errore: il campo <{0}> deve essere una stringa nel comando <{1}>", fieldName, command));
            }
        }

        /// <summary>
        /// A quoted number still carries "$", so the conversion fails and only bare digits are
        /// accepted. Overflow and bad format both become the same client error.
        /// </summary>
        private static int FieldAsInt(string fieldValue, string fieldName, string command)
        {
            try
            {
                return Convert.ToInt32(fieldValue);
            }
            catch
            {
                throw new X1V1GatewayException(
                    ExceptionLevel.Error,
                    ExceptionOrigin.Client,
                    String.Format("Errore: il campo <{0}> deve essere un intero nel comando <{1}>", fieldName, command));
            }
        }

        private static long FieldAsLong(string fieldValue, string fieldName, string command)
        {
            try
            {
                return Convert.ToInt64(fieldValue);
            }
            catch
            {
                throw new X1V1GatewayException(
                    ExceptionLevel.Error,
                    ExceptionOrigin.Client,
                    String.Format(
                        "Errore: il campo <{0}> deve essere un intero lungo nel comando <{1}>",
                        fieldName, command)
                    );
            }
        }

        /// <summary>
        /// The date must be quoted and exactly eight digits in year, month, day order under the
        /// invariant culture. Any failure, including an unquoted value, is reported with one
        /// message.
        /// </summary>
        private static DateTime FieldAsDateTime(string fieldValue, string fieldName, string command)
        {
            try
            {
                return DateTime.ParseExact(
                    FieldAsString(fieldValue, fieldName, command),
                    "yyyyMMdd",
                    System.Globalization.CultureInfo.InvariantCulture
                    );
            }
            catch
            {
                throw new X1V1GatewayException(
                   ExceptionLevel.Error,
                   ExceptionOrigin.Client,
                   String.Format(
                       "Errore: il campo <{0}> deve essere una data nel formato 'AAAAMMGG' (apici compresi) nel comando <{1}>",
                       fieldName, command)
                   );
            }
        }
    }

    #endregion

    #region Comune

    /// <summary>
    /// Classe che decrive un comune d'Italia
    /// </summary>
    [Serializable()]
    public class Comune
    {
        #region Metodi Get e Set

        /// <summary>
        /// Chiave intera univoca del comune
        /// </summary>
        public int? CodiceInternoComune { get; set; }
        /// <summary>
        /// Codice ISTAT del comune
        /// </summary>
        public int? IstatComune { get; set; }
        /// <summary>
        /// Codice Elfico del Comune
        /// </summary>
        public string CodiceCatastale { get; set; }
        private string CodiceDistretto { get; set; }
        /// <summary>
        /// Denominazione completa del comune
        /// </summary>
        public string DescrizioneComune { get; set; }
        /// <summary>
        /// Data di Istituzione del Comune
        /// </summary>
        public DateTime? DataInizioValidita { get; set; }
        /// <summary>
        /// Data Soppressione del Comune
        /// </summary>
        public DateTime? DataFineValidita { get; set; }
        /// <summary>
        /// Codice della regione a cui il comune appartiene
        /// </summary>
        public int? CodiceRegione { get; set; }
        /// <summary>
        /// Codice della Provincia a cui il comune appartiene
        /// </summary>
        public string CodiceProvincia { get; set; }
        /// <summary>
        /// Se Valorizzato a 'CC' indica che il comune è uno stato estero.
        /// </summary>
        public string FlagComuneStatoEstero { get; set; }
        /// <summary>
        /// Se Valorizzato a 'CEE' indica che lo stato estero appartiene alla Comunità Economica Europea
        /// </summary>
        public string FlagStatoEsteroUE { get; set; }

        #endregion

        #region Costruttori

        public Comune()
        {
            CodiceInternoComune = null;
            IstatComune = null;
            CodiceCatastale = String.Empty;
            DescrizioneComune = String.Empty;
            DataInizioValidita = null;
            DataFineValidita = null;
            CodiceRegione = null;
            CodiceProvincia = String.Empty;
            FlagComuneStatoEstero = String.Empty;
            FlagStatoEsteroUE = String.Empty;
        }

        #endregion
    }

    #endregion

    #region DataHelper

    /// <summary>
    /// Classe di utilità di funzioni per la gestione delle date
    /// </summary>
    internal static class DataHelper
    {
        public static string ToString(DateTime? dateTime, string format, IFormatProvider provider)
        {
            if (!dateTime.HasValue)
                return String.Empty;

            return dateTime.Value.ToString(format, provider);
        }

        /// <summary>
        /// Empty input gives null. Text that does not match the format gives DateTime.MinValue, not
        /// null, because the result of TryParseExact is not checked.
        /// </summary>
        public static DateTime? ToNullableDateTime(string dateTime, string format)
        {
            if (String.IsNullOrEmpty(dateTime))
                return null;

            DateTime dtValue = DateTime.MinValue;

            DateTime.TryParseExact(
                dateTime,
                format,
                System.Globalization.CultureInfo.InvariantCulture,
                System.Globalization.DateTimeStyles.None,
                out dtValue);

            return dtValue;
        }

        /// <summary>
        /// A missing column or DBNull gives String.Empty for strings and default(T) for anything
        /// else. Conversion failures are wrapped as internal gateway errors.
        /// </summary>
        public static T CastField<T>(DataRow row, string fieldName)
        {
            try
            {
                if (
                    row.Table.Columns.Contains(fieldName) &&
                    row[fieldName] != System.DBNull.Value)
                {
                    // Convert the input object to the output type, and return it.
                    Type t = typeof(T);

                    // Check if the T is Nullable
                    Type u = System.Nullable.GetUnderlyingType(t);
                    // Convert.ChangeType cannot target Nullable<T>, so the conversion goes to the
                    // underlying type; the boxed result then casts back to T.
                    if (u != null)
                        t = u;

                    return (T)Convert.ChangeType(row[fieldName], t);
                }
                else
                {
                    //Colonna non presente nel resultset. Restituisco valori di default
                    if (typeof(T) == typeof(string))
                    {
                        return (T)(Convert.ChangeType(String.Empty, typeof(T)));
                    }

                    return default(T);
                }
            }
            catch (Exception ex)
            {
                throw new X1V1GatewayException(
                    ExceptionLevel.Error,
                    ExceptionOrigin.Internal,
                    String.Format("Impossibile convertire il campo {0} nel tipo {1}", fieldName, typeof(T).Name),
                    ex);
            }
        }

        public static Type ToNonNullableType(Type type)
        {
            return System.Nullable.GetUnderlyingType(type) ?? type;
        }

        /// <summary>
        /// Parameters need DBNull.Value rather than null to send a database NULL.
        /// </summary>
        public static object NullToDBNullValue(object o)
        {
            return o ?? DBNull.Value;
        }

        /// <summary>
        /// Walks the inner exception chain recursively. For example, outer "A" with inner "B" gives
        /// " --&gt; A --&gt; B".
        /// </summary>
        public static string GetAllExceptionMessages(Exception ex)
        {
            if (ex == null) return "";
            else return " --> " + ex.Message + GetAllExceptionMessages(ex.InnerException);
        }

        public static string TranslateToLHAFormat(string s)
        {
            if (String.IsNullOrEmpty(s))
                return String.Empty;

            // Upper-casing comes first so that lowercase accented letters become the uppercase
            // forms replaced below. For example, "Niccolò" becomes "NICCOLO'".
            s = s.ToUpper(System.Globalization.CultureInfo.InvariantCulture);

            // Only grave and acute accents on vowels are rewritten as the letter plus an
            // apostrophe. Other diacritics pass through unchanged.
            s = s.Replace("À", "A'");
            s = s.Replace("Á", "A'");
            s = s.Replace("È", "E'");
            s = s.Replace("É", "E'");
            s = s.Replace("Ì", "I'");
            s = s.Replace("Í", "I'");
            s = s.Replace("Ò", "O'");
            s = s.Replace("Ó", "O'");
            s = s.Replace("Ù", "U'");
            s = s.Replace("Ú", "U'");

            return s;
        }

        public static string TranslateToLHAFormatXML(string s)
        {
            if (String.IsNullOrEmpty(s))
                return String.Empty;

            // Escaping happens after the translation, so the apostrophes it adds come out as
            // &apos;. For example, "Nicolò" becomes "NICOLO&apos;".
            return SecurityElement.Escape(TranslateToLHAFormat(s));
        }
    }

    #endregion

    #region Diagnosi

    /// <summary>
    /// Classe che descrive la diagnosi associata ad una esenzione
    /// </summary>
    [Serializable()]
    public class Diagnosi
    {
        /// <summary>
        /// Codice ICD9.
        /// </summary>
        public string CodiceDiagnosi = string.Empty;
        /// <summary>
        /// Descrizione ICD9.
        /// </summary>
        public string DescrizioneDiagnosi = string.Empty;
    }

    #endregion

    #region Esenzione

    /// <summary>
    /// Classe che descrive una tipologia di esenzione.
    /// </summary>
    [Serializable()]
    public class Esenzione
    {
        #region Metodi Get e Set

        /// <summary>
        /// Codice univoco dell'esenzione
        /// </summary>
        public string CodiceEsenzione { get; set; }

        /// <summary>
        /// Descrizione dell'esenzione
        /// </summary>
        public string DescrizioneEsenzione { get; set; }

        /// <summary>
        /// Campo note
        /// </summary>
        public string NoteEsenzione { get; set; }

        /// <summary>
        /// Codice della Tipologia dell'esenzione. La tipologia viene utilizzata per raggruppare 
        /// insiemi di esenzioni con caratteristiche simili. 
        /// 01 - Invalidità Civili
        /// 02 - Invalidità di Lavoro
        /// 03 - Lavoratori Socialmente Utili
        /// 04 - Detenuti
        /// 05 - Esenzioni Reddito
        /// 06 - Donne in Gravidanza
        /// 07 - Donne in Puerperio
        /// 08 - Minori
        /// 09 - Alta Specializzazione
        /// </summary>
        public string CodiceTipoEsenzione { get; set; }

        /// <summary>
        /// Se valorizzato a ‘S!, indica che per questa esenzione è previsto il pagamento di una quota fissa indipendentemente dal reddito.
        /// </summary>
        public string QuotaFissa { get; set; }

        /// <summary>
        /// Data di Scadenza dell’esenzione.
        /// </summary>
        public DateTime? DataScadenzaEsenzione { get; set; }

        /// <summary>
        /// Numero di giorni per cui è valida l’esenzione dalla data di rilascio.
        /// </summary>
        public int? GiorniValidita { get; set; }

        /// <summary>
        /// Indica se è prevista la stampa del promemoria per lòesenzione
        /// </summary>
        public string Prescrivibile { get; set; }

        /// <summary>
        /// Età minima prevista per poter solo usufruire dell'ésenzione;
        /// </summary>
        public int? EtaMinima { get; set; }

        /// <summary>
        /// Età massima prevista per poter usufruire dell'ésenzione
        /// </summary>
        public int? EtaMassima { get; set; }

        /// <summary>
        /// Data dell'ultima modifica effettuata sui dati di quell'esenzione.
        /// </summary>
        public DateTime? TimestampUltimaModifica { get; set; }
        #endregion

        public Esenzione()
        {
            CodiceEsenzione = String.Empty;
            DescrizioneEsenzione = String.Empty;
            NoteEsenzione = String.Empty;
            CodiceTipoEsenzione = String.Empty;
            QuotaFissa = String.Empty;
            DataScadenzaEsenzione = null;
            GiorniValidita = null;
            Prescrivibile = string.Empty;
            EtaMinima = null;
            EtaMassima = null;
            TimestampUltimaModifica = null;
        }
    }

    #endregion

    #region EsenzionePersona
    /// <summary>
    /// Classe che descrive l'esenzione di una persona
    /// </summary>
    [Serializable()]
    public class EsenzionePersona
    {
        /// <summary>
        /// CodiceEsenzione and CodiceDiagnosi read and write through these objects, so they must be
        /// non-null before those properties are used.
        /// </summary>
        public Esenzione Esenzione;
        public Diagnosi Diagnosi;

        /// <summary>
        /// Codice dell'esenzione
        /// </summary>
        public string CodiceEsenzione
        {
            get { return this.Esenzione.CodiceEsenzione; }
            set { this.Esenzione.CodiceEsenzione = value; }
        }

        /// <summary>
        /// Codice della diagnosi associata all'esenzione
        /// </summary>
        public string CodiceDiagnosi
        {
            get { return this.Diagnosi.CodiceDiagnosi; }
            set { this.Diagnosi.CodiceDiagnosi = value; }
        }
        /// <summary>
        /// Data di inizio vaidità dell'esenzione
        /// </summary>
        public DateTime? DataInizioValidita
        {
            get;
            set;
        }

        /// <summary>
        /// Data di fine validità dell'esenzione.
        /// </summary>
        public DateTime? DataFineValidita
        {
            get;
            set;
        }

        public int? NumeroAutorizzazione
        {
            get;
            set;
        }

        public EsenzionePersona()
        {
            // These objects are created before the code properties are assigned below, because
            // those setters dereference them.
            this.Esenzione = new Esenzione();
            this.Diagnosi = new Diagnosi();
            CodiceEsenzione = String.Empty;
            CodiceDiagnosi = String.Empty;
            DataInizioValidita = null;
            DataFineValidita = null;
            NumeroAutorizzazione = null;
        }
    }
    #endregion
}
