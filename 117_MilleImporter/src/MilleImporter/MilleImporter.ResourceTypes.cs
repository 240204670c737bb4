/*
 * Holds the in-memory model for imported records: patient registry entries, vaccinations,
 * diagnostic reports and import-report rows. Five classes implement IResource, each pairing the
 * shared file, hash, status and patient-matching fields with the fields of its own kind. Each
 * parameterless constructor allocates the nested detail objects the class owns. Each
 * dictionary-taking constructor first chains to that constructor and then passes the row to
 * MilleImporterExtensionMethods.SetValues, so the nested objects already exist when the row is
 * applied. The enums give the resource kind and the status a resource moves through, and CONST
 * names the tables and the file pattern used with them.
 */
using Elvetia.Millewin.Contract;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace MilleImporter
{
    /// <summary>
    /// Compile-time constants, so their values are copied into every assembly that uses them;
    /// changing one needs those assemblies rebuilt as well.
    /// </summary>
    public class CONST
    {
        public const string TABLE_PATIENTS = "imp_patients";
        public const string TABLE_VACCINATIONS = "imp_vaccinations";
        public const string TABLE_DIAGNOSTICS = "imp_diagnostics";
        public const string TABLE_4_REPORT = "imp_4_reports";
        /// <summary>
        /// Wildcard pattern that matches file names ending in .xml.
        /// </summary>
        public const string DIR_FILTER = "*.xml";
    }

    /// <summary>
    /// Pair of strings that each IResource implementation's constructor allocates, so the property
    /// is non-null after construction unless it is reassigned.
    /// </summary>
    public class IDENTIFICATIVO_PRIVATO
    {
        public string Identificativo { get; set; }
        public string Identificativo_codice_fonte { get; set; }
    }


    /// <summary>
    /// Generic resource carrying only the members IResource requires, with no kind-specific fields.
    /// </summary>
    public class Resource : IResource
    {
        public int Rowid { get; set; }

        public string Mcchn_idntfctr { get; set; }
        public string File_id { get; set; }
        public string File_md5 { get; set; }
        public string File_fullname { get; set; }
        public DateTime File_timestamp { get; set; }
        public DateTime Import_timestamp { get; set; }
        public string Resource_md5 { get; set; }
        /// <summary>
        /// Nullable, so a missing report link can be told apart from an id of 0.
        /// </summary>
        public int? Report_id { get; set; }
        /// <summary>
        /// Not set by the constructors, so it stays at TIPO_RISORSA_NON_GESTITO, the enum's 0
        /// value, until assigned.
        /// </summary>
        public ResourceType Tipo_risorsa { get; set; }
        /// <summary>
        /// Defaults to DA_ACQUISIRE, the first and therefore 0-valued member, until assigned.
        /// </summary>
        public ResourceStatus Status { get; set; }
        public string Userid { get; set; }

        //Match Paziente / Risorsa


        public string Codice_fiscale_medico_destinatario { get; set; }
        public string Attribute_io_id_paziente { get; set; }
        public string Attribute_id_paziente_mw { get; set; }
        public string Attribute_id_risorsa_mw { get; set; }

        public string Codice_fiscale { get; set; }
        public string Cognome { get; set; }
        public string Nome_persona { get; set; }

        public IDENTIFICATIVO_PRIVATO IDENTIFICATIVO_PRIVATO { get; set; }

        /// <summary>
        /// Allocating the nested identifier here lets code read
        /// IDENTIFICATIVO_PRIVATO.Identificativo without a null check on a fresh instance.
        /// </summary>
        public Resource()
        {
            IDENTIFICATIVO_PRIVATO = new IDENTIFICATIVO_PRIVATO();
        }

        /// <summary>
        /// The `: this()` chain runs the parameterless constructor before this body, so SetValues
        /// receives an object whose nested identifier already exists.
        /// </summary>
        public Resource(Dictionary<string, string> resourceRow) : this()
        {
            MilleImporterExtensionMethods.SetValues(this, resourceRow);
        }

    }

    /// <summary>
    /// Patient registry entry: adds the registry, consent, validation and GP fields, and the nested
    /// address, health-authority and birth/death objects, to the shared IResource members.
    /// </summary>
    public class Patient : IResource
    {
        public int Rowid { get; set; }

        public string Mcchn_idntfctr { get; set; }
        public string File_id { get; set; }
        public string File_md5 { get; set; }
        public string File_fullname { get; set; }
        public DateTime File_timestamp { get; set; }
        public DateTime Import_timestamp { get; set; }
        public string Resource_md5 { get; set; }
        public int? Report_id { get; set; }
        public ResourceType Tipo_risorsa { get; set; }
        public ResourceStatus Status { get; set; }
        public string Userid { get; set; }

        //Match Paziente / Risorsa

        public string Codice_fiscale_medico_destinatario { get; set; }
        public string Attribute_io_id_paziente { get; set; }
        public string Attribute_id_paziente_mw { get; set; }
        /// <summary>
        /// The getter reads Attribute_id_paziente_mw, so code going through IResource sees the
        /// patient's own id as its resource id.
        /// </summary>
        public string Attribute_id_risorsa_mw { get { return Attribute_id_paziente_mw; } set { value = Attribute_id_paziente_mw; } }
        
        /// <summary>
        /// Dates and times here are kept as raw strings; nothing in this class parses or validates
        /// them.
        /// </summary>
        public string Tipo_xml { get; set; }
        public string Elenco_completo_assistiti { get; set; }
        public string Data_trasmissione { get; set; }
        public string Ora_trasmissione { get; set; }
        public string Data_compilazione { get; set; }
        public string Ora_compilazione { get; set; }

        public string Assistito_ssn { get; set; }
        public string Codice_sanitario { get; set; }

        public string Privacy_codice_livello_consenso_from_asl { get; set; }
        public string Privacy_autore_raccolta { get; set; }
        public string Privacy_data_consenso { get; set; }
        public string Privacy_data_revoca { get; set; }
        public string Privacy_invio_asl { get; set; }

        public string Validazione_anagrafica_data { get; set; }
        public string Validazione_anagrafica_scadenza { get; set; }

        public string Arruolamento_pcs { get; set; }

        public string Mmg_data_scelta { get; set; }
        public string Mmg_data_revoca { get; set; }
        public string Mmg_motivo_revoca { get; set; }

        public string Cognome { get; set; }
        public string Nome_persona { get; set; }
        public string Codice_fiscale { get; set; }
        public string Validazione_codice_fiscale { get; set; }
        public string Sesso { get; set; }

        //TELEFONO
        public string Telefono_cellulare { get; set; }
        public string Email { get; set; }

        public TELEFONO TELEFONO { get; set; }

        public TEAM TEAM { get; set; }

        public IDENTIFICATIVO_PRIVATO IDENTIFICATIVO_PRIVATO { get; set; }

        public NASCITA NASCITA { get; set; }

        public DECESSO DECESSO { get; set; }

        /// <summary>
        /// RESIDENZA and DOMICILIO share the INDIRIZZO type but get distinct instances in the
        /// constructor, so writing one address never changes the other.
        /// </summary>
        public INDIRIZZO RESIDENZA { get; set; }

        public INDIRIZZO DOMICILIO { get; set; }

        /// <summary>
        /// The two ASL properties likewise get separate instances, one for the authority the
        /// patient belongs to and one for the authority giving care.
        /// </summary>
        public ASL ASL_DI_APPARTENENZA { get; set; }

        public ASL ASL_DI_ASSISTENZA { get; set; }

        public MMG MMG { get; set; }

        /// <summary>
        /// Allocates all ten nested objects, so every dotted path such as NASCITA.Comune or
        /// MMG.Codice_fiscale can be read or assigned on a new patient without null checks.
        /// </summary>
        public Patient()
        {
            IDENTIFICATIVO_PRIVATO = new IDENTIFICATIVO_PRIVATO();
            TELEFONO = new TELEFONO();
            TEAM = new TEAM();
            NASCITA = new NASCITA();
            DECESSO = new DECESSO();
            RESIDENZA = new INDIRIZZO();
            DOMICILIO = new INDIRIZZO();
            ASL_DI_APPARTENENZA = new ASL();
            ASL_DI_ASSISTENZA = new ASL();
            MMG = new MMG();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so all ten nested objects exist before
        /// SetValues receives the row.
        /// </summary>
        public Patient(Dictionary<string, string> resourceRow) : this()
        {
            MilleImporterExtensionMethods.SetValues(this, resourceRow);
        }
    }

    public class TELEFONO
    {
        public string Tipo_telefono { get; set; }
        public string Numero_telefono { get; set; }
    }

    public class TEAM
    {
        public string Numero_tessera { get; set; }
    }

    /// <summary>
    /// Data_evento is a plain string here, as in DECESSO, with no date parsing.
    /// </summary>
    public class NASCITA
    {
        public string Data_evento { get; set; }
        public string Comune { get; set; }
        public string Codice_comune_istat { get; set; }
        public string Sigla_provincia { get; set; }
        public string Citta_estera_nascita { get; set; }
    }

    public class DECESSO
    {
        public string Data_evento { get; set; }
        public string Causa { get; set; }
        public string Codice_icd9_cm { get; set; }
    }

    public class INDIRIZZO
    {
        public string Via_piazza { get; set; }
        public string Numero_civico { get; set; }
        public string Cap { get; set; }
        public string Comune { get; set; }
        public string Codice_comune_istat { get; set; }
        public string Sigla_provincia { get; set; }
        public string Codice_regione { get; set; }
    }

    public class ASL
    {
        public string Codice_asl { get; set; }
        public string Codice_regione { get; set; }
        public string Distretto_asl { get; set; }
        public string Sigla_provincia { get; set; }
    }

    /// <summary>
    /// GP details kept as strings; Nominativo is stored beside Cognome and Nome_persona rather than
    /// built from them.
    /// </summary>
    public class MMG
    {
        //CODICE_REGIONALE_MMG
        public string Codice_regionale_mmg { get; set; }
        public string Cognome { get; set; }
        public string Nome_persona { get; set; }
        public string Codice_fiscale { get; set; }
        public string Nominativo { get; set; }
    }


    /// <summary>
    /// Vaccination record: the shared IResource members plus administration, batch, risk-category,
    /// adverse-reaction and contact fields.
    /// </summary>
    public class Vaccination : IResource
    {
        public int Rowid { get; set; }

        public string Mcchn_idntfctr { get; set; }
        public string File_id { get; set; }
        public string File_md5 { get; set; }
        public string File_fullname { get; set; }
        public DateTime File_timestamp { get; set; }
        public DateTime Import_timestamp { get; set; }
        public string Resource_md5 { get; set; }
        public int? Report_id { get; set; }
        public ResourceType Tipo_risorsa { get; set; }
        public ResourceStatus Status { get; set; }
        public string Userid { get; set; }

        //Match Paziente / Risorsa

        public string Codice_fiscale_medico_destinatario { get; set; }
        public string Attribute_io_id_paziente { get; set; }
        public string Attribute_id_paziente_mw { get; set; }

        public string Codice_fiscale { get; set; }
        public string Cognome { get; set; }
        public string Nome_persona { get; set; }

        public IDENTIFICATIVO_PRIVATO IDENTIFICATIVO_PRIVATO { get; set; }

        /// <summary>
        /// The getter reads Attribute_id_vaccino_mw, so through IResource the resource id of a
        /// vaccination is its vaccine id.
        /// </summary>
        public string Attribute_id_risorsa_mw { get { return Attribute_id_vaccino_mw; } set { value = Attribute_id_vaccino_mw; } }
        public string Attribute_id_vaccino_mw { get; set; }

        //xml
        public string Id_esterno_vaccino { get; set; }
        public string Codice_fiscale_prescrittore_vaccino { get; set; }
        public string Codice_regionale_prescrittore_vaccino { get; set; }
        public string Data_esecuzione { get; set; }
        public string Codice_mw_vaccino { get; set; }
        public string Codice_esterno_vaccino { get; set; }
        public string Nome_vaccino { get; set; }
        public string Numero_richiamo { get; set; }
        public string Nome_farmaco { get; set; }
        public string Codice_minsan { get; set; }
        public string Codice_atc { get; set; }
        public string Breve_nota_vaccino { get; set; }
        public string Codice_mw_categoria_rischio_vaccino { get; set; }
        public string Codice_regionale_categoria_rischio_vaccino { get; set; }
        public string Nome_categoria_rischio_vaccino { get; set; }
        public string Codice_mw_condizione_sanitaria_vaccino { get; set; }
        public string Codice_regionale_condizione_sanitaria_vaccino { get; set; }
        public string Nome_condizione_sanitaria_vaccino { get; set; }
        public string Codice_mw_motivazione_vaccino { get; set; }
        public string Codice_regionale_motivazione_vaccino { get; set; }
        public string Nome_motivazione_vaccino { get; set; }
        public string Data_scadenza_lotto { get; set; }
        public string Lotto { get; set; }
        public string Vaccino_fornito_da_asl { get; set; }

        public string Luogo_esecuzione { get; set; }
        public string Sito_inoculo { get; set; }
        public string Via_somministrazione { get; set; }
        public string Pregresso_covid { get; set; }
        public string Data_tampone_covid { get; set; }

        public string Recapito_cellulare { get; set; }
        public string Recapito_email { get; set; }

        /// <summary>
        /// A nested code/type pair held apart from the flat Codice_mw_vaccino and
        /// Codice_esterno_vaccino strings; the class does not copy between them.
        /// </summary>
        public CODICE_VACCINO CODICE_VACCINO { get; set; }

        public REAZIONE_AVVERSA REAZIONE_AVVERSA { get; set; }

        /// <summary>
        /// Allocates the identifier, vaccine-code and adverse-reaction objects so their properties
        /// can be set directly on a new instance.
        /// </summary>
        public Vaccination()
        {
            IDENTIFICATIVO_PRIVATO = new IDENTIFICATIVO_PRIVATO();
            CODICE_VACCINO = new CODICE_VACCINO();
            REAZIONE_AVVERSA = new REAZIONE_AVVERSA();
        }

        /// <summary>
        /// The `: this()` chain means SetValues receives an object whose three nested objects are
        /// already allocated.
        /// </summary>
        public Vaccination(Dictionary<string, string> vaccinationRow) : this()
        {
            MilleImporterExtensionMethods.SetValues(this, vaccinationRow);
        }
    }

    public class CODICE_VACCINO
    {
        public string Attribute_tipo_codice { get; set; }
        public string Attribute_codice { get; set; }
    }
    

    public class REAZIONE_AVVERSA
    {
        public string Codice_reazione_vaccino { get; set; }
        public string Data_reazione_vaccino { get; set; }
        public string Nota_reazione_vaccino { get; set; }
    }


    /// <summary>
    /// Diagnostic report: the shared IResource members plus prescription links, external ids,
    /// result values, specialty and up to two attachments; unlike the other resource kinds it also
    /// carries compilation and transmission dates.
    /// </summary>
    public class Diagnostic : IResource
    {
        public int Rowid { get; set; }

        public string Mcchn_idntfctr { get; set; }
        public string File_id { get; set; }
        public string File_md5 { get; set; }
        public string File_fullname { get; set; }
        public DateTime File_timestamp { get; set; }
        public DateTime Import_timestamp { get; set; }
        public string Data_compilazione { get; set; }
        public string Data_trasmissione { get; set; }
        public string Resource_md5 { get; set; }
        public int? Report_id { get; set; }
        public ResourceType Tipo_risorsa { get; set; }
        public ResourceStatus Status { get; set; }
        public string Userid { get; set; }

        //Match Paziente / Risorsa

        public string Codice_fiscale_medico_destinatario { get; set; }
        public string Attribute_io_id_paziente { get; set; }
        public string Attribute_id_paziente_mw { get; set; }

        public string Codice_fiscale { get; set; }
        public string Cognome { get; set; }
        public string Nome_persona { get; set; }

        public IDENTIFICATIVO_PRIVATO IDENTIFICATIVO_PRIVATO { get; set; }

        /// <summary>
        /// The getter reads Attribute_id_referto_mw, so through IResource the resource id of a
        /// diagnostic is its report id.
        /// </summary>
        public string Attribute_id_risorsa_mw { get { return Attribute_id_referto_mw; } set { value = Attribute_id_referto_mw; } }
        public string Attribute_id_referto_mw { get; set; }

        public string Attribute_lista_possibili_id_aggiuntivi_impegnativa { get; set; }
        public string Attribute_id_aggiuntivo_impegnativa { get; set; }
        public string Attribute_io_id_prescrizione { get; set; }
        public string Attribute_acquisire_automaticamente { get; set; }
        public string Attribute_lista_possibili_codici_richiesta { get; set; }

        /// <summary>
        /// Parent-prescription link, with its own prescription and report ids kept apart from the
        /// flat Attribute_io_id_prescrizione on this class.
        /// </summary>
        public PRESCRIZIONE_PADRE PRESCRIZIONE_PADRE { get; set; }

        #region DATI ESTERNI
        public string Io_nome_mittente_accertamento { get; set; }
        public string Data_richiesta { get; set; }
        public string Data_esecuzione { get; set; }
        public string Codice_mw_prescrizione { get; set; }
        public string Codice_nomenclatore_tariffario { get; set; }
        public string Rowid_esterno { get; set; }
        public string Lista_codici_prescritti { get; set; }
        public string Codice_loinc { get; set; }
        public string Risultato_valore_breve { get; set; }
        public string Risultato_referto { get; set; }
        public string Risultato_valori_normali { get; set; }
        public string Risultato_fuori_norma { get; set; }
        public string Risultato_unita_di_misura { get; set; }
        public string Codice_branca { get; set; }
        public string Descrizione_branca { get; set; }
        public ID_ESTERNO ID_ESTERNO { get; set; }
        public CODICE_PRESCRIZIONE CODICE_PRESCRIZIONE { get; set; }
        
        /// <summary>
        /// ALLEGATO_1 and ALLEGATO_2 are distinct instances from the constructor, so filling one
        /// attachment leaves the other untouched.
        /// </summary>
        public ALLEGATO ALLEGATO_1 { get; set; }
        
        public ALLEGATO ALLEGATO_2 { get; set; }

        public GRUPPO GRUPPO { get; set; }

        #endregion

        /// <summary>
        /// Allocates all seven nested objects, including both attachments, before any values are
        /// applied.
        /// </summary>
        public Diagnostic()
        {
            IDENTIFICATIVO_PRIVATO = new IDENTIFICATIVO_PRIVATO();
            ID_ESTERNO = new ID_ESTERNO();
            CODICE_PRESCRIZIONE = new CODICE_PRESCRIZIONE();
            PRESCRIZIONE_PADRE = new PRESCRIZIONE_PADRE();
            ALLEGATO_1 = new ALLEGATO();
            ALLEGATO_2 = new ALLEGATO();
            GRUPPO = new GRUPPO();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so SetValues receives an object whose
        /// seven nested objects already exist.
        /// </summary>
        public Diagnostic(Dictionary<string, string> diagnosticRow) : this()
        {
            MilleImporterExtensionMethods.SetValues(this, diagnosticRow);
        }
    }

    public class ID_ESTERNO
    {
        public string Codice_univoco_documento_corrente { get; set; }
        public string Codice_univoco_documento_originale { get; set; }
        public string Sostituzione_di_documento { get; set; }
        public string Addendum_di_documento { get; set; }
        public string Codice_univoco_documento_sostituito_o_addendato { get; set; }
        public string Versione_revisione { get; set; }
    }

    public class CODICE_PRESCRIZIONE
    {
        public string Attribute_tipo_codice { get; set; }
        public string Attribute_codice { get; set; }
        public string Attribute_codice_regione { get; set; }
        public string Attribute_codice_asl_di_convenzione { get; set; }
        public string Attribute_tipo_codice_non_transcodificato { get; set; }
    }

    public class PRESCRIZIONE_PADRE
    {
        public string Attribute_io_id_prescrizione { get; set; }
        public string Attribute_id_referto_mw { get; set; }
    }

    public class ALLEGATO
    {
        public string Attribute_nome_file { get; set; }
        public string Attribute_tipo_file { get; set; }
        public string Attribute_breve_nota_allegato { get; set; }
    }

    public class GRUPPO
    {
        public string Attribute_codice_gruppo { get; set; }
        public string Attribute_descrizione_gruppo { get; set; }
    }

    /// <summary>
    /// Import-report row: besides the shared members it records the archive flag, the recipient
    /// doctor's name, a resource description, detail text and a status note. Here
    /// Attribute_id_risorsa_mw is an independent auto-property rather than a mirror of another id.
    /// </summary>
    public class Report : IResource
    {
        public int Rowid { get; set; }

        public string Mcchn_idntfctr { get; set; }
        public string File_id { get; set; }
        public string File_md5 { get; set; }
        public string File_fullname { get; set; }
        public DateTime File_timestamp { get; set; }
        public DateTime Import_timestamp { get; set; }
        public string Resource_md5 { get; set; }
        public int? Report_id { get; set; }
        public ResourceType Tipo_risorsa { get; set; }
        public ResourceStatus Status { get; set; }
        public string Archiviato { get; set; }
        public string Userid { get; set; }

        //Match Paziente / Risorsa

        public string Codice_fiscale_medico_destinatario { get; set; }
        public string Cognome_medico_destinatario { get; set; }
        public string Nome_medico_destinatario { get; set; }
        public string Attribute_io_id_paziente { get; set; }
        public string Attribute_id_paziente_mw { get; set; }
        public string Codice_fiscale { get; set; }
        public string Cognome { get; set; }
        public string Nome_persona { get; set; }

        public IDENTIFICATIVO_PRIVATO IDENTIFICATIVO_PRIVATO { get; set; }

        public string Attribute_id_risorsa_mw { get; set; }
        public string Descrizione_risorsa { get; set; }
        public string Dettaglio { get; set; }
        public string Info_aggiuntive { get; set; }
        public string Nota_status { get; set; }

        /// <summary>
        /// Only the nested identifier is allocated, since that is the only nested object this class
        /// has.
        /// </summary>
        public Report()
        {
            IDENTIFICATIVO_PRIVATO = new IDENTIFICATIVO_PRIVATO();
        }

        public Report(Dictionary<string, string> resourceRow) : this()
        {
            MilleImporterExtensionMethods.SetValues(this, resourceRow);
        }

    }

    /// <summary>
    /// Implicit values run NO_ACTION = 0, TO_VIEW = 1, TO_APPROVE = 2, so a default ImportStatus is
    /// NO_ACTION.
    /// </summary>
    public enum ImportStatus
    {
        NO_ACTION,
        TO_VIEW,
        TO_APPROVE
    }

    /// <summary>
    /// Values are implicit, from DA_ACQUISIRE = 0 up to NOTIFICATO = 11. Inserting or reordering a
    /// member shifts the number of every member after it, so any status stored as a number would
    /// change meaning.
    /// </summary>
    public enum ResourceStatus
    {
        DA_ACQUISIRE,
        DA_APPROVARE,
        IN_ELABORAZIONE,
        DA_CANCELLARE,
        SOSPESO,
        DA_NOTIFICARE_NO_PAZIENTE,
        ACQUISITO,
        AGGIORNATO,
        INVARIATO,
        RIFIUTATO,
        SCARTATO,
        NOTIFICATO
    }

    /// <summary>
    /// The explicit 0 makes TIPO_RISORSA_NON_GESTITO the default for unset fields; the rest follow
    /// as VACCINAZIONE = 1, REFERTO = 2 and ANAGRAFICA = 3.
    /// </summary>
    public enum ResourceType
    {
        TIPO_RISORSA_NON_GESTITO = 0,
        VACCINAZIONE,
        REFERTO,
        ANAGRAFICA
    }
}
