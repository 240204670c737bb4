using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml.Serialization;

using System.Xml.Linq;
using Beans.ConfigManager;
using Beans.Interface;

namespace Beans
{
    /// <summary>
    /// Full user profile built on INorvatecUser, adding contract, type, identifiers, default printers
    /// and credential flags.
    /// </summary>
    public interface IUser : INorvatecUser
    {
        string PartitaIva { get; set; }
        Eu.Teltaza.MilleCommons.Beans.TipoContratto Contratto { get; set; }
        Eu.Teltaza.MilleCommons.Beans.TipoUtente Tipo { get; set; }
        IdMwUser IdMw { get; set; }
        IList<String> TitolariAssociati { get; set; }
        IdMwUser SostitutoAttualeIdMw { get; set; }
        /// <summary>
        /// StampaDiretta is an integer here, whereas UserExtraInfo holds the same setting as a
        /// bool.
        /// </summary>
        Int32 StampaDiretta { get; set; }

        String DefaultPrinter { get; set; }
        String DefaultPrinterNoSSN { get; set; }
        String DefaultPrinterDemat { get; set; }
        String DefaultPrinterDematColl { get; set; }

        Indirizzo Domicilio { get; set; }
        String Telefono { get; set; }
        String Cellulare { get; set; }

        String RrsnetUsername { get; set; }
        String RrsnetPassword { get; set; }

        bool CollaboratoriAbilitatiAScarico { get; set; }
        string CodiceEsterno { get; set; }

        /// <summary>
        /// The three password flags describe how Password is stored and compared.
        /// </summary>
        bool PasswordProvvisoria { get; set; }
        bool PasswordCriptata { get; set; }
        bool PasswordCriptataCaseSensitive { get; set; }

        String Qualifica { get; set; }
		Nullable<DateTime> DataNascita { get; set; }
		Nullable<DateTime> DataAggiornamento { get; set; }
		string TitoloProfessionale { get; set; }
		string BloccoNote { get; set; }
        string NumeroIscrizioneAlbo { get; set; }
        string ProvinciaIscrizioneAlbo { get; set; }
        string RegioneIscrizioneAlbo { get; set; }
    }

    public interface INorvatecUser
    {
        String Username { get; set; }

        String Cognome { get; set; }
        String Nome { get; set; }

        String CodiceRegionale { get; set; }

        String CodiceRegione { get; set; }
        String CodiceFiscale { get; set; }
        String CodiceAsl { get; set; }
        String CodiceDistretto { get; set; }

        String Password { get; set; }
        String Email { get; set; }

        Boolean SonoOspite { get; set; }
        String CodiceStrutturaSanitaria { get; set; }

        Boolean IsSostitutoCensitoAsl { get; set; }
    }

    /// <summary>
    /// String forms of typed members of IUser, such as Tipo_s, IdMw_s and Contratto_s, for storage
    /// or transfer as text.
    /// </summary>
    public interface INorvatecUserExt
    {
        String Tipo_s { get; set; }
        String SostitutoAttualeIdMw_s { get; set; }

        String IdMw_s { get; set; }

        String SogeiUsr { get; set; }
        String SogeiPwd { get; set; }
        String SogeiPin { get; set; }

        String Contratto_s { get; set; }
    }

    namespace Interface
    {
#if REPEAT_OF_GINOAPP // IIdMw and IPazienteBase are built from GinoApp.cs, the fuller copies
        public interface IIdMw
        {
            String IdStr { get; set; }
        }

        public interface IPazienteBase
        {
            /// <summary>
            /// Kept alongside IdMw; PazienteBase builds Id on top of IdMw.IdStr.
            /// </summary>
            [Obsolete]
            string Id { get; set; }
            IdMwPatient IdMw { get; set; }
            string Cognome { get; set; }
            string Nome { get; set; }
            DateTime? DataNascita { get; set; }
            string CodiceFiscale { get; set; }
            string ComuneNascita { get; set; }
            string CodiceComuneNascita { get; set; }
            string CodiceCatastaleComuneNascita { get; set; }
            string ProvinciaNascita { get; set; }
            Eu.Teltaza.MilleCommons.Beans.IAddress Residenza { get; set; }
            Eu.Teltaza.MilleCommons.Beans.IAddress Domicilio { get; set; }
            Eu.Teltaza.MilleCommons.Beans.Sesso Sesso { get; set; }
            Eu.Teltaza.MilleCommons.Beans.IAsl Appartenenza { get; set; }
            Eu.Teltaza.MilleCommons.Beans.IAsl Assistenza { get; set; }
            string CodiceSanitario { get; set; }
            string Email { get; set; }
            string Cellulare { get; set; }
            string Telefono { get; set; }
            Lingua Lingua { get; set; }
            string ErrorMessage { get; set; }
            Convenzione? TipoConvenzione { get; set; }
            TipoAssistito? DettaglioConvenzione { get; set; }
            Morte Decesso { get; set; }
            DateTime? MmgDataScelta { get; set; }
            DateTime? MmgDataRevoca { get; set; }
            StatoAffiliazione StatoRevoca { get; set; }
            string Titolo { get; set; }
            string Istruzione { get; set; }
            string StatoCivile { get; set; }
        }
#endif
    }

    public interface ICredenzialiManager
    {
        Credenziali GetCredenziali();
        void SetCredenziali(Credenziali cred);
    }

	public interface IEsenzioneBase
	{
		String Codice { get; set; }
		String Numero { get; set; }
		String Nome { get; set; }
		String Sigla { get; set; }
	}

    public interface INosologico
    {
        string Codice { get; set; }
        string Descrizione { get; set; }
    }

	public interface IPaziente : IPazienteBase
	{
		PrivacySole? LivelloPrivacySole { get; set; }
		LivelloPrivacy LivelloPrivacy { get; set; }

		String GruppoSanguigno { get; set; }
		String Rh { get; set; }

		String CodiceTesseraSanitaria { get; set; }

		String CFTitolare { get; set; }
		IdMwUser IDTitolare { get; set; }
		String CodiceRegionaleTitolare { get; set; }
		IPazienteBase Referente { get; set; }

		String NoteEmergenza { get; set; }
		String Flash { get; set; }
		String StoriaClinica { get; set; }
		String Avvertenza { get; set; }
		bool IsDonatore { get; set; }
		bool IsDonatoreOrgani { get; set; }
		String NotaPrivacy { get; set; }

		String Etnicita { get; set; }
		String ServizioMilitare { get; set; }

		Nullable<DateTime> ScadenzaTesseraSantiaria { get; set; }
		String IdentificativoIstituzioneTessera { get; set; }
		String IdentificativoPersonaleTessera { get; set; }
		String CodiceNazioneTessera { get; set; }

		/// <summary>
		/// Extra identifiers keyed by an external system name.
		/// </summary>
		Dictionary<string, string> IdentificativoEsterno { get; set; }

		EsamiFemminili EsamiDonna { get; set; }
		string OrganiMancanti { get; set; }
		MenopausaCause? CauseMenopausa { get; set; }

		/// <summary>
		/// Implants are keyed by an integer code.
		/// </summary>
		Dictionary<int, string> Impianti { get; set; }

        Famiglia FamigliaPaziente { get; set; }
    }

    public enum TipoCodice
    {
        AIC = 0,
        ICD9 = 1,
        MINISTERIALE = 2,
        // Names the DAO uses for the same codes
        MINSAN = AIC,
        ICD9CM = ICD9,
    }

    #region ENUM
    /// <summary>
    /// Explicit values keep stored integers stable; insert new members only with new numbers.
    /// </summary>
    public enum Convenzione
    {
        SSN = 0,
        Libera_Professione = 1,
        Speciali = 2,
        Altro = 3,
        // Values the callers name (numbered on from Altro)
        Convenzionato,
        S,
        Regionale,
        Straniero,
        Privato,
        Libera_Scelta,
        CostoStandardAziende,
    }

    /// <summary>
    /// No explicit values, so the order defines the numbers: Italiano is 0 and the default.
    /// </summary>
    public enum Lingua
    {
        Italiano,
        Tedesco,
        // Values the callers name
        ITALIANO,
        TEDESCO,
        Inglese
    }

    public enum TipoAssistito
    {
        ApolideSSN = 0,
        AssistitiSASNAmbulatoriale = 1,
        AssistitiSASNDomiciliare = 2,
        ItalianiResEsteroSSN = 3,
        ItalianiResEsteroMob = 4,
        SASNIstEstereEur = 5,
        SASNIstEstereExtraEur = 6,
        AssicuratiEuropei = 7,
        AssicuratiExtraEuropei = 8,
        FamigliaOlimpica = 9,
        StranieriTemp = 10,
        StranieriTempCaricoMin = 11,
        StranieriTempCaricoSSN = 12,
        // Kinds the 59-bis / lifestyle flows (122 PelleRa) map to the regional assisted-person types
        EC, C, AIRE, EC_T, STPX, STP_CM, C_T, SSN_STP_Z, RNSTP
    }

    public enum TipoDomanda
    {
        Invalidita = 0,
        Cecita = 1,
        Sordita = 2,
        Handicap = 3,
        Disabilita = 4,
        Sordocecita = 5,
        // Values the invalidity certificate (127 LACN) names
        Civile = 6,
        Collocamento = 7,
        Lavoro = 8,
        Accompagnamento = 9,
        Impotenza = 10
    }

    public enum TipoDiagnosi
    {
        IpotesiDiagnostica = 0,
		DiagnosiAccertata = 1,
		Problema = 2,
        // Kinds of the hospital and rehabilitation entries the DAO reads
        Principale = 3,
        Secondaria = 4,
        Riabilitazione = 5,
        // Values the 59-bis flows (127 LACN) name
        Accessoria = 6,
        Prima = 7,
        Seconda = 8
    }

    /// <summary>
    /// NonRegistrata is -1, so default(PrivacySole) is Negato, not NonRegistrata; use a nullable to
    /// represent absence, as IPaziente does.
    /// </summary>
    public enum PrivacySole
    {
        NonRegistrata = -1,
        Negato = 0,
        Revocato = 1,
        RevocatoConCancellazione = 2,
        Scaduto = 3,
		Livello0 = 4,
		Livello1 = 5,
		Livello2 = 6,
    }

    public enum MenopausaCause
    {
        Non_specificato,
        Fisiologica,
        Chirurgica,
        Farmacologica,
    }

    public enum TipoAssociabilita
    {
        UsoInterno = 0,
        Associabile = 1,
        NonAssociabile = 2,
        StampaSingola = 3
    }

    /// <summary>
    /// NonRevocato is 0, so a fresh patient reads as not revoked.
    /// </summary>
    public enum StatoAffiliazione
    {
        NonRevocato = 0,
        Revocato = 1,
        Trasferito = 2,
        Militare = 3,
        Scadenza = 4,
        Deceduto = 5,
        Ultraquattordicenne = 6,
        Altro = 7,
    }

    /// <summary>
    /// Nessuno is 0 and therefore the default level.
    /// </summary>
    public enum LivelloPrivacy
    {
        Nessuno = 0,
        SoloMedico = 1,
        MedicoECollaboratori = 2,
        Tutti = 3,
        // Names the DAO gives the patient's privacy code (0 = none, 1-3 as stored)
        PrivacyNonCaricata = Nessuno,
        PrivacyNonFirmata = Nessuno,
        PrivacyAperta = SoloMedico,
        PrivacyTipo1 = SoloMedico,
        PrivacyChiusa = MedicoECollaboratori,
        PrivacyTipo2 = MedicoECollaboratori,
        PrivacyCriptata = Tutti,
        PrivacyTipo3 = Tutti,
        // Named by the attachments' cloud check (172): a patient whose documents stay out of the cloud
        privacy_con_consenso = 4,
        // The same level as HealthBook's panelPendenze names it when it keeps an attachment out of the cloud
        SENZAMED = privacy_con_consenso,
        // Named by the 59-bis flows (127 LACN): the patient gave the single consent to electronic processing
        PrivacyElettronicaUnicoConsenso = 5,
        // Named by the 59-bis PDTA screens (160): privacy level 3, the patients whose data may be processed
        liv3 = Tutti,
        Privitrattabile = liv3,
    }

    /// <summary>
    /// Implicit numbering from 0 in declaration order; reordering changes stored values.
    /// </summary>
    public enum LuogoEsecuzioneVaccino
    {
        InOffice,
        Domicilio,
        Rsa,
        NonEseguito,
        Altro_esecutore,
        // Values the callers name
        Ambulatorio,
        NonEsequitoGiàPrenotato,
        EseguitoFuoriRegione,
        AltraSede,
        // Named by the importer (117) for vaccinations given by the doctor or an associate
        Luogo_generico
    }

    public enum TipoAllegato
    {
        Dato,
        Immagine,
        Blob,
        // Values the callers name
        VaccinazioneEstesa,
        Json,
        testo,
        splittato,
        unico,
        JSON,
        immagine,
        generico,
        TestoCertificato,
        XMLCert,
        PDF_SIGNED,
        PDF,
        ALLEG_IMMAGINE,
        ALLEG_BLOB,
        descr,
        // Kinds the patient export (073) selects
        ACR,
        BACHECA,
        // Named by the importer (117): a document received with an imported report
        EXTERNAL_DOCUMENT
    }

    public enum TipoAllergia
    {
        INTOLLERANZA,
        ALLERGIA,
        // Values the callers name
        DaFarmaco,
        Farmaco
    }

    /// <summary>
    /// F [F]emminile
    /// M [M]aschile
    /// </summary>
    public enum FMType
    {
        M, F
    };

    public enum PCDType
    {
        P, C, D, RTP, RTC, RTD
    };

    /// <summary>
    /// S [S]oggettività
    /// O [O]ggettività
    /// V [V]alutazione
    /// P [P]iano
    /// </summary>
    public enum SOVPType
    {
        Soggettivita, Oggettivita, Valutazione, Piano, SeguitoDa,
        // Values the callers name
        RichAccertamenti
    };

    /// <summary>
    /// S [S]ì
    /// N [N]o
    /// </summary>
    public enum SINOType
    {
        S, N
    }

    /// <summary>
    /// I - Industria
    /// S - Scuola
    /// A - Agricultura
    /// X - Servizi commerciali pubblici - Terziario
    /// Z - Servizi commerciali privati - Terziario
    /// Y - Servizi non commerciali pubblici  - Terziario
    /// </summary>
    public enum SettoreLavorativoType
    {
        I, A, S, X, Y, Z
    }

    /// <summary>
    /// Values are not contiguous: the 1500 range sits between 27 and 39, so a new member must not
    /// reuse a number in either block.
    /// </summary>
    public enum DettaglioFarmaco
    {
        atc = 1,
        tipo_prodotto = 2,
        contenitore = 3,
        forma = 4,
        ragione_sociale_ditta = 5,
        generico_o_ha_generico = 6,
        temperatura = 7,
        prezzo_rif_generico = 8,
        differenza_con_prezzo_rif = 9,
        codice_tipo_mw = 10,
        codice_forma = 11,
        codice_principio_attivo = 12,
        codice_atc = 13,
        principio_attivo = 14,
        classe = 15,
        nome = 16,
        tipo_ricetta = 17,
        codice_nota_farmadati = 18,
        commercio = 19,
        euro = 20,
        lista_altri_id_nota = 21,
        nota_ssn = 22,
        numero_originale_nota_ssn = 23,
        prescrivibilita = 24,
        registro_usl = 25,
        testo_atc = 26,
        codice_tabella_ssn = 27,
        descrizione_tipo_ricetta = 1500,
        descrizione_prescrivibilita = 1501,
        descrizione_regime_ssn = 1502,
        codice_monografia = 1503,
        composizione = 1504,
        particolarita = 1505,
        descrizione_particolarita = 1506,
        id_prescrivibilita = 1507,
        conferma_nota = 1508,
        conferma_particolarita = 1509,
        conferma_prescrivibilita = 1510,
        codice_forma_ridotto = 39,
        n_unita_posologice_se_uniche = 40,
        nome_ridotto = 41,
        principio_attivo_ridotto = 42,
        sintesi_per_scelta = 43,
        tipo_sintesi_per_scelta = 44,
        messaggio_dopo_scelta_da_lista = 45,
        farmaco_potenzialmente_sostituibile = 46,
        rowid6_per_scadenza_piano = 47,
        codice_tipo_prodotto = 48,

        // The DAO's names for the details: the short ones of MillepatPorting's direct
        // reading and the long ones of Millewin, each the detail it reads (by its comment); the
        // details with no numbered member above get numbers from 2001.
        ll = atc,
        aad = tipo_prodotto,
        pdl = contenitore,
        pl = forma,
        ppp = ragione_sociale_ditta,
        prod = temperatura,
        lst = prezzo_rif_generico,
        lt = differenza_con_prezzo_rif,
        lv = codice_forma,
        lw = codice_principio_attivo,
        hh = codice_atc,
        lk = principio_attivo,
        laa = classe,
        llu = nome,
        lap = tipo_ricetta,
        laq = codice_nota_farmadati,
        lav = commercio,
        lal = euro,
        lau = prescrivibilita,
        fff = registro_usl,
        hjb = descrizione_tipo_ricetta,
        laj = descrizione_prescrivibilita,
        lcc = descrizione_regime_ssn,
        fk = codice_monografia,
        ffg = composizione,
        gf = particolarita,
        gg = descrizione_particolarita,
        gh = id_prescrivibilita,
        gi = conferma_nota,
        gj = conferma_prescrivibilita,
        maj = codice_forma_ridotto,
        lu = 2001,
        mai = 2002,
        laay = 2003,
        gr = 2004,
        xcl = 2005,
        gk = 2006,
        alt = 2007,
        herr = 2008,
        CodiceItalianoFarmaco = 2009,
        CodiceForma = codice_forma,
        CodiceParticolarita = particolarita,
        CodicePrescrivibilita = id_prescrivibilita,
        CodiceTabellaSSN = codice_tabella_ssn,
        CodiceTipoRicetta = tipo_ricetta,
        PrincipioAttivoDescrizione = principio_attivo,
        CodiceNotaSSN = codice_nota_farmadati,
        PrezzoRifGenerico = prezzo_rif_generico,
        NotaStupefacente = registro_usl,
        TipoProdotto = tipo_prodotto,
        DESCRIZIONE = nome,
        PRINCIPIO_ATTIVO = codice_principio_attivo,
        CodiceAtcDalPiano = codice_atc,
        CodiceClasseFarmaco = classe,
        CodicePaDalPiano = codice_principio_attivo
    };

    /// <summary>
    /// Implicit numbering from 0; members must keep their order if values are persisted.
    /// </summary>
    public enum ExtendedImpegnativaType
    {
        TIPO,
        NRE,
        XDIMP,
        PROTOCOLLO,
        PROGETTO,
        BAR1BAR2,
        FIRMATARIO,
        DATA,
        OTTO_PER_REGIONE,
        NRBE,
        PINNRBE
    };

    public enum TipoCategoriaRischio
    {
        Legacy,
        categoria_sanitaria,
        categoria_condizione,
        categoria_motivo
    };

    #endregion
}
