using System;
using System.Windows.Forms;

namespace MilleMessage {
    /// <summary>
    /// This selects which icon appears alongside a message.
    /// </summary>
    public enum IconType {
        TIP,
        INFO,
        WIZARD
    }

    /// <summary>
    /// This lists the kinds of action a message can trigger when the user responds to it.
    /// </summary>
    public enum MessageAction {
        OPEN_URL,
        OPEN_MW_FORM,
        SET_POST_ACTION,
        EXEC_DB_QUERY
    }

    /// <summary>
    /// Values are numbered implicitly by declaration order. Add new members at the end of their
    /// group, because inserting one in the middle shifts the integer value of every member after it
    /// wherever those integers are stored or cast.
    /// </summary>
    public enum MilleMessageType {
        DEMO_APRI_SITO_MILLEWIN,
        DEMO_LOREM_IPSUM,
        MILLE_IMPORTER_NEW_ICON,
        MILLE_REPORTER_BTN_INFO,
        PRIDADEX_AUTHORIZE_COLLABS_TO_MSG,
        PRIDADEX_AUTHORIZE_COLLABS_TO_ADD_PATIENTS,
        CERTIFICATE_SELECTION,
        GARROVO_NUOVI_SERVIZI_ANAGRAFICI,
        MILLEUPDATER_FORCED_UPD_WITH_CHOICE,
        MILLEUPDATER_FORCED_UPD_WITHOUT_CHOICE,
        FATTURE_CARTELLA_NUOVO_ANNO,

        #region MILLE-IF

        PROMO_WIZARD_NEW_USER,

        #endregion MILLE-IF

        #region MILLE-IF-721

        PROMO_GALVEVIA_MASCHERA_INTEGRAZIONE,
        PROMO_GALVEVIA_MASCHERA_INTEGRAZIONE_2,

        #endregion MILLE-IF-721

        #region MILLE-IF_793

        PROMO_VISUALIZZA_IMPEGNATIVA,
        PROMO_EROGABILITA_SAC,
        PROMO_EROGABILITA_SAR,

        #endregion MILLE-IF_793

        #region MILLE-IF-911

        PROMO_SISS_NUOVA_AUTENTICAZIONE,

        #endregion MILLE-IF-911

        #region MILLE-IF-1043

        PROMO_SISS_REFERTI_2_0,

        #endregion MILLE-IF-1043

        #region MILLE-IF-1068

        PROMO_SISS_ESENZIONI_PRESCRITTORE,

        #endregion MILLE-IF-1068

        #region MILLE-IF-1308

        PROMO_EXPORT_ANAGRAFICHE_CON_ALLEGATI,

        #endregion MILLE-IF-1308

        #region MILLE-IF-1425

        PROMO_NEW_GESTORE_ALLEGATI,
        PROMO_GESTIONE_STUDIO_NEWRRS,

        #endregion MILLE-IF-1425

        #region MILLE-IF-1770

        PROMO_INVIO_PIPP_ASTERCLOUD,

        #endregion MILLE-IF-1770

        #region MILLE-IF-1872

        PROMO_JALVEBEX_INVIO_VACCINI_ONVAC,

        #endregion MILLE-IF-1872

        #region MILLE-IF-1872

        PROMO_ARPA_NUOVA_AUTENTICAZIONE,

        #endregion MILLE-IF-1872

        #region MILLE-IF-1961

        PROMO_SIST_EDOTTO_INTEGRAZIONE_GESTIONE_FLUSSI,

        #endregion MILLE-IF-1961


        // MULTI-INFO >>>

        #region MULTI-INFO DEMO

        MULTI_INFO_DEMO___1,
        /// <summary>
        /// The pages of a multi-page sequence use the MilleWizardType member name as a prefix,
        /// followed by "___" and a page suffix. Keep this prefix identical to the wizard member so
        /// both can be matched by name.
        /// </summary>
        MULTI_INFO_DEMO___2,
        MULTI_INFO_DEMO___3,

        #endregion MULTI-INFO DEMO 

        #region USER WIZARD

        /// <summary>
        /// The setup wizard pages are declared in the order they are shown, from user type through
        /// to the final page. Keep this order contiguous when adding a page.
        /// </summary>
        WIZARD_NEW_USER___TIPO_UTENTE,
        WIZARD_NEW_USER___DATI_IDENTIFICATIVI,
        WIZARD_NEW_USER___DATI_ANAGRAFICI,
        WIZARD_NEW_USER___DATI_PERSONALI,
        WIZARD_NEW_USER___RECAPITI,
        WIZARD_NEW_USER___ASSOCIATI,
        WIZARD_NEW_USER___ADDON_ATTIVI,
        WIZARD_NEW_USER___CREDENZIALI_MILLEWIN,
        WIZARD_NEW_USER___FINE,

        #endregion USER WIZARD 

        #region MULTI-INFO ATTIVAZIONE GALVEVIA

        /// <summary>
        /// This three-page sequence belongs to MULTI_INFO_CERTIFICATE_SELECTION. The numeric suffix
        /// gives the position of each page within the sequence.
        /// </summary>
        MULTI_INFO_CERTIFICATE_SELECTION___1,
        MULTI_INFO_CERTIFICATE_SELECTION___2,
        MULTI_INFO_CERTIFICATE_SELECTION___3,
        #endregion 

        #region MILLE_IMPORTER (117)

        // The importer's status notice (parameters[0] = TO_VIEW or TO_APPROVE) and the reporter's free text (parameters[0]).
        INFO,
        LOCAL_FREEFORM,

        #endregion MILLE_IMPORTER (117)
    }

    /// <summary>
    /// Each member is the shared prefix of a group of pages in MilleMessageType. Renaming a member
    /// here without renaming its pages breaks the link between them.
    /// </summary>
    public enum MilleWizardType {
        MULTI_INFO_DEMO,
        MULTI_INFO_CERTIFICATE_SELECTION,

        WIZARD_NEW_USER,
        WIZARD_PRINTERS
    }

    /// <summary>
    /// Like the other enums, values follow declaration order. Append new actions rather than
    /// reordering existing ones.
    /// </summary>
    public enum WizardAction {
        REMEMBER_CHOICE, //come ricordare la scelta fatta all'utente

        SET_REGISTRY_MW_GATE, //mille writable di default nel registro in hk local machine
        SET_REGISTRY_ELVETIA, //mille writable di default nel registro in hk local machine

        SET_OPZIONE_DI_UTENTE, //inserisce in database una opzione_di_utente o la modifica se esiste
        SET_OPZIONE_DI_TITOLARE, //inserisce in database una opzione_di_titolare o la modifica se esiste
        SET_OPZIONE_DI_MACCHINA, //inserisce in database una opzione_di_macchina o la modifica se esiste
        SET_OPZIONE_DI_DATABASE, //inserisce in database una opzione_di_database o la modifica se esiste
        SET_OPZIONE_DI_SISTEMA, //inserisce in database una opzione_di_sistema o la modifica se esiste

        CREA_UTENTE_MILLEWIN, //inserisce o aggiorna un utente di millewin con UTENTI_INSERT o UTENTI_MODIFICA
        SET_ATTRIBUTO_UTENTE, //per aggiungere 'MEDICO','COLLABORATORE','OPERATORE_NORE','OPERATORE_TECNICO', 'UTENTE_TELTAZA', 'TIROCINANTE', ILLUMINAMEDICI....
        ASSOCIA_UTENTE_TITOLARE, //associa l'utente creato a se stesso
        ASSOCIA_UTENTE_SOSTITUTO, //associa l'utente creato ad un sostituto
        ASSOCIA_UTENTE_COLLABORATORE, //associa l'utente creato ad un collaboratore
        REGISTRA_ADDON, //esegue UTENTE_CHIEDI_LICENZA_ADDON
        SALVA_CREDENZIALI, //su un json oppure su registro il Username e l'hash della password MilleWin per l'autenticazione automatica a logon
    }

    /// <summary>
    /// A field may carry several requirements, and each member names one independent check on that
    /// field.
    /// </summary>
    public enum WizardFieldRequirement {
        REQUIRED_FIELD, //campo obbligatorio (diversi significati a seconda del campo)
        IS_NUMERIC, //campo numerico (trim().Replace(",",".") --> se double)
        IS_NOT_NUMERIC, //campo non numerico (!double ||  !int)
        CONFIRM_PASSWORD, //conferma Password
        CONFIRM_PIN, //conferma pin

        VERIFY_USER_ON_ASSO, //login mille su username associazione --> mi segno id_utente[asso] e id_titolare[me stesso]
        VERIFY_DUPLICATE_FISCAL_CODE_IN_DB, //controlla che il codice fiscale non sia già presente in db
        VERIFY_DUPLICATE_USERNAME_MW_IN_DB, //controlla che lo username mille writable  non sia già presente in db
        VERIFY_MW_ACTIVATION_CODE, //controlla la rispondenza create su key-generator per l'utente inserito con il codice fiscale dell'utente dichiarato nello wizard

        VERIFY_FISCAL_CODE_SINTAX, //VERIFY CODICE FISCALE
        VERIFY_ISTAT_CODE, //VERIFY_CODICE_ISTAT
        VERIFY_EMAIL_ADDRESS, //VERIFY_EMAIL
        VERIFY_PEC_ADDRESS, //VERIFY_PEC
        VERIFY_MOBILE_NUMBER, //VERIFY_TELEFONO_MOBILE
        VERIFY_PHONE_NUMBER, // VERIFICA_TELEFONO_FISSO
        /// <summary>
        /// The VERIFY_LENGHT_n members require exactly n characters. Keep the existing spelling,
        /// since the names may be matched as text.
        /// </summary>
        VERIFY_LENGHT_2, //verifica che il numero di caratteri inseriti nel campo sia 2
        VERIFY_LENGHT_3, //verifica che il numero di caratteri inseriti nel campo sia 3
        VERIFY_LENGHT_5, // verifica che il numero di caratteri inseriti nel campo sia 5
        VERIFY_LENGHT_7,
        VERIFY_LENGHT_8, // verifica che il numero di caratteri inseriti nel campo sia 8
        /// <summary>
        /// These two bounds are strict: "greater than 3" accepts 4 or more characters, and "less
        /// than 11" accepts at most 10.
        /// </summary>
        VERIFY_LENGHT_GREATER_THAN_3, //verifica che il numero di caratteri inseriti nel campo sia maggiore di 3
        VERIFY_LENGHT_LESS_THAN_11, //verifica che il numero di caratteri inseriti nel campo sia minore di 11
        VERIFY_NOT_WHITE_SPACES, //verifica che il campo non contenga white spaces
        VERIFY_NOT_ACCENTED, //verica che non ci siano caratteri accentati nel campo
        // Values the callers name
        VERIFY_FISCAL_CODE_ON_ASSO,
        NONE
    }
}
