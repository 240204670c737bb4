/*
 * Declares the enums StatoPatologia through lista_campi_singoli in the MilleFramework.Enums
 * namespace, with no methods, logic or shared state. No member is given an explicit value, so each
 * member's integer is its zero-based position in the declaration. Any code that stores, casts or
 * compares these values as numbers therefore depends on the declared order, and inserting or
 * reordering members changes those numbers.
 */
using System.Data.SqlClient;
using System.Net.Mail;
using System.Security.AccessControl;
using Eu.Teltaza.MilleCommons.Beans;
using MilleFramework.Enums;

namespace MilleFramework.Enums
{
    /// <summary>
    /// assente is 0, so a default-initialized StatoPatologia reads as assente.
    /// </summary>
    public enum StatoPatologia
    {
        assente,
        presente
    }

    public enum TipoEsenzione
    {
        A,
        B,
        I,
        J,
        E,
        P,
        R
    }

    /// <summary>
    /// ToString returns prescrizioneRR with its mixed casing, and Enum.Parse is case-sensitive
    /// unless told otherwise, so text must match each name exactly.
    /// </summary>
    public enum TipoRicetta
    {
        TER,
        ACC,
        RIA,
        prescrizioneRR
    }

    public enum Evento
    {
        inserita_prescrizione,
        pronto_per_la_stampa
    }

    /// <summary>
    /// Members take values 0 (Citologigico) to 4 (SangueVenoso).
    /// </summary>
    public enum PrescrizioneTipoPrelievo
    {
        Citologigico,
        Microbiologico,
        SangueArterioso,
        SangueCapillare,
        SangueVenoso
    }

    /// <summary>
    /// Ordered from Programmata = 0 to Urgente = 3, so a numeric comparison such as greater-than
    /// follows this sequence.
    /// </summary>
    public enum PrescrizioneLivelloUrgenza
    {
        Programmata,
        Differita,
        Breve,
        Urgente
    }

    /// <summary>
    /// nil is the last member, with value 8; the default value of this type is quesito (0), not
    /// nil.
    /// </summary>
    public enum TipoInfoRichiesta
    {
        quesito,
        motivo,
        livello_urgenza,
        tipo_prelievo,
        accertamento,
        autorizzazione_farmaco,
        scorta_farmaco,
        extra,
        nil
    }

    /// <summary>
    /// nil is 5 and the default value is header (0), so an unset field is not nil.
    /// </summary>
    public enum ExtraInfoType
    {
        header,
        droplist,
        edit,
        label,
        checkbox,
        nil
    }

    /// <summary>
    /// NULL is 0 and is the default. INFO to ALLARME are 1 to 4, and the three MESSAGGIO_ members
    /// take 5 to 7, so they compare as greater than ALLARME numerically.
    /// </summary>
    public enum LivelloGravitaMessaggio
    {
        NULL,
        INFO,
        ATTENZIONE,
        GRAVE,
        ALLARME,
        MESSAGGIO_CON_RISPOSTA_OK_ABORT,
        MESSAGGIO_ABORT,
        MESSAGGIO_GIA_DATO_ABORT
    }

    public enum AttributoGruppoDiFacicolazione
    {
        numero_gruppi_fascicolazione,
        num_ese,
        cod_ese,
        te_tipo_o_branca_finale,
        te_tipo_o_branca_iniziale,
        sigla_ese
    }

    /// <summary>
    /// options_printer and options_printers are separate types, each numbered from 0, and a value
    /// of one needs a cast to become the other.
    /// </summary>
    public enum options_printer
    {
        modulo_continuo,
        modulo_corto,
        modulo_nopapersize,
        stampa_noclip,
        stampa_nome_basso,
        formato_interno_ML,
        formato_interno_MT
    }

    /// <summary>
    /// Sixteen members, 0 (stampa_mai_grassetto) to 15 (dizione_su_equivalenti).
    /// </summary>
    public enum options_printers
    {
        stampa_mai_grassetto,
        non_stampare_posologia,
        ignora_righe,
        codice_sanitario_su_nuova_ricetta,
        formato_interno_printsetup,
        galvevia_stampa_sempre_pa,
        codice_a_barre_prestazioni,
        stampa_asl_provincia,
        stampa_indirizzo_paziente,
        galvevia_stampa_icd9,
        ricetta_nazionale,
        usa_modulo_fasciac,
        codice_NT_su_accertamenti,
        no_cf_non_concessi,
        stampa_codice_a_barre_terapie,
        dizione_su_equivalenti
    }

    /// <summary>
    /// Three members, 0 to 2.
    /// </summary>
    public enum options_generic
    {
        regione,
        fasciaC_numVoci,
        riabil_numVoci
    }

    /// <summary>
    /// FINE_CAMPI is 15, equal to the number of members before it, so counting from 0 up to but
    /// excluding it visits each other member once.
    /// </summary>
    public enum lista_campi_multipli
    {
        ROWID,
        ADESCR,
        ANOME,
        APEZZI,
        APOSOL,
        APROBL,
        ATIPO,
        AINDOTTO,
        CODE_MILLE,
        CODE_MINSAN,
        NUMPEZZI,
        FASCIA,
        NOTA_FARMADATI,
        ANOTA,
        NUM_NOTA_CUF,
        FINE_CAMPI
    }

    /// <summary>
    /// PA_MEDI_ID is 0 and ROWID_IMP is last. A member added mid-list shifts the value of every
    /// member after it.
    /// </summary>
    public enum lista_campi_singoli
    {
        PA_MEDI_ID,
        PA_CODE,
        XPA_PRIMONOME,
        XPA_COGNOME,
        XPA_TOTVIS,
        XPA_NOME,
        XPA_email,
        XPA_CAP,
        XPA_DNASC,
        XPA_PNASC,
        XPA_LNASC,
        XPA_CODFIS,
        XPA_SEX,
        XPA_MF,
        XPA_SIG,
        XPA_SEX_F,
        XPA_SEX_M,
        XPA_NOTE,
        XPA_PRO,
        XPA_CIT,
        XPA_IND,
        XPA_INDCIT,
        XPA_USLCODE,
        XPA_USL,
        XPA_ETA,
        XPA_ETA_R,
        XPA_TEL,
        XPA_SCIV,
        XPA_ISTR,
        XPA_DSCELTA,
        XPA_DREVOCA,
        XPA_DMORTE,
        XPA_CMORTE,
        XUT_NOME,
        XUT_email,
        XUT_CODREG,
        XUT_IND,
        XUT_CITTA,
        XUT_CAP,
        XUT_TEL,
        XUT_PROV,
        XUT_TIT,
        XUT_ID,
        XUT_CF,
        XUT_IVA,
        USER_NOME,
        USER_email,
        USER_CODREG,
        USER_IND,
        USER_CAP,
        USER_CITTA,
        USER_TEL,
        USER_TIT,
        USER_ID,
        USER_CF,
        USER_IVA,
        XCE_INIMAL,
        XCE_SCAD,
        XCE_PROGN,
        TOT_QTI,
        PREZZO_RIC,
        NON_CONCESSI,
        XVI_DATA,
        VI_DATA,
        PROBNAME,
        SINTESI,
        MOTIVO,
        MOTIVO2,
        COMMENTO,
        URGENZA,
        URG_CODE,
        XPA_cod_ese,
        XPA_icd9_ese,
        XPA_DESE,
        XPA_ESE_ST,
        XPA_ESE_A,
        XPA_ESE_R,
        XPA_NUMESE,
        XPA_NUMESE_R,
        XPA_MOTESE,
        ID_IMP,
        XID_IMP,
        ACC_RIGA_1,
        ACC_RIGA_2,
        ACC_RIGA_3,
        ACC_RIGA_4,
        NOME_REGIONE,
        TIMBRO_RIGA_1,
        TIMBRO_RIGA_2,
        TIMBRO_RIGA_3,
        TIMBRO_RIGA_4,
        TIMBRO_RIGA_5,
        TIMBRO_RIGA_6,
        MARCA_SUGGERITO_NAZ,
        MARCA_ETA_NAZ,
        MARCA_NON_ESENTE_NAZ,
        NOTA_1_NAZ,
        NOTA_2_NAZ,
        MARCA_RICOV_NAZ,
        MARCA_ALTRO_NAZ,
        MARCA_URGENZA_U_NAZ,
        MARCA_URGENZA_B_NAZ,
        MARCA_URGENZA_D_NAZ,
        MARCA_URGENZA_P_NAZ,
        MARCA_STAMPA_PC,
        TOTALE_CONF_NAZ,
        TIPO_RICETTA_NAZ,
        SIGLA_PR_ASL_NAZ,
        OTTO_PER_REGIONE_NAZ,
        PRELIEVO,
        RETRO_COD_IST,
        RETRO_NUM_ID_PERS,
        RETRO_NUM_TESSERA,
        RETRO_STATO_ESTERO,
        ROWID_IMP
    }
}
