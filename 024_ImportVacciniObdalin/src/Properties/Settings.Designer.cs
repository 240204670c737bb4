namespace ImportVacciniObdalin.Properties
{
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.4.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string searchfolder
        {
            get
            {
                return ((string)(this["searchfolder"]));
            }
            set
            {
                this["searchfolder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string reportfolder
        {
            get
            {
                return ((string)(this["reportfolder"]));
            }
            set
            {
                this["reportfolder"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n<transcodifiche>\r\n  <transcod codi" +
            "ce=\"CODICE_CAMPAGNA\" name=\"Transcodifica Campagna Vaccinale\">\r\n    <transco codice_e" +
            "s=\"CVA\" codice_mw=\"0005\" descr=\"INFLUENZA\"></transco>\r\n    <transco codice_es=\"CVP\" codice_" +
            "mw=\"000Q\" descr=\"PNEUMOCOCCO\" ></transco>\r\n    <transco codice_es=\"CVZ\" codice_mw=\"AHZ0\"" +
            " descr=\"ANTI H.ZOSTER\" ></transco>\r\n  </transcod>\r\n  <transcod codice=\"CODICE_CATEGORIA" +
            "\" name=\"Transcodifica Categorie Vaccinale\">\r\n\r\n    <transco codice_es=\"C1\" descr=\"Sog" +
            "getti di età pari o superiore a 65 anni\" codice_mw=\"A01\" togliereescluse=\"si\" ></transco" +
            ">\r\n    <transco codice_es=\"C11\"  descr=\"Popolazione generale (RL: età compresa tra 6 me" +
            "si e 6 anni, tra 60 e 65 anni)\" codice_mw=\"A14\" inserireincluse=\"si\"></transco>\r\n    <tran" +
            "sco codice_es=\"C2\" descr=\"Soggetti di età compresa fra 6 mesi e 65 anni con condizioni d" +
            "i rischio\" codice_mw=\"A02\" inserireincluse=\"si\" ></transco>\r\n    <transco codice_es=\"C3\"" +
            " descr=\"Bambini e adolescenti in trattamento a lungo termine con acido acetilsalicilico\"" +
            " codice_mw=\"A07\" inserireincluse=\"si\" ></transco>\r\n\r\n    <transco codice_es=\"C4\" descr=\"Do" +
            "nne in gravidanza\" codice_mw=\"A11\" inserireincluse=\"si\"  ></transco>\r\n    <transco codice_" +
            "es=\"C5\" descr=\"Individui di qualunque età ricoverati presso strutture per lungodegenti\"" +
            " codice_mw=\"A04\"></transco>\r\n    <transco codice_es=\"C6\" descr=\"Medici e personale sanita" +
            "rio di assistenza\" codice_mw=\"A03\"></transco>\r\n    <transco codice_es=\"C7\" descr=\"Familia" +
            "ri e contatti di soggetti ad alto rischio\" codice_mw=\"A09\"></transco>\r\n    <transco codic" +
            "e_es=\"C8\" descr=\"Soggetti addetti a servizi pubblici di primario interesse collettivo e " +
            "categorie di lavoratori\" codice_mw=\"A05\" ></transco>\r\n    <transco codice_es=\"C8B\" descr=" +
            "\"SCUOLA - personale scolastico (soggetti addetti a servizi pubblici di primario interesse" +
            " collettivo\" codice_mw=\"C8B\" aggiunggere=\"si\" ></transco>\r\n    <transco codice_es=\"C9\" desc" +
            "r=\"Personale che, per motivi di lavoro, è a contatto con animali che potrebbero costitui" +
            "re fonte di infezione da virus influenzali non umani.\" codice_mw=\"A10\"></transco>\r\n    <tr" +
            "ansco codice_es=\"C10\" descr=\"Donatori di sangue\" codice_mw=\"A13\" inserireincluse=\"si\"></trans" +
            "co>\r\n    <transco codice_es=\"C24\" descr=\"Adulti con età compresa tra 65 e 75 anni\" codice" +
            "_mw=\"S87\" aggiunggere=\"si\" ></transco>\r\n    <transco codice_es=\"C20\" descr=\"Soggetti a r" +
            "ischio\" codice_mw=\"C20\" aggiunggere=\"si\"  ></transco>\r\n    <transco codice_es=\"C30\" descr=" +
            "\"Soggetti che compiono 65 anni nell\'anno in corso (coorte di nascita 1956 nell\'anno 2021)" +
            "\" codice_mw=\"C30\"   ></transco>\r\n    <transco codice_es=\"C31\" descr=\"Soggetti di età >50" +
            ", con almeno una condizioni di rischio\" codice_mw=\"C31\"   ></transco>\r\n    <transco codice" +
            "_es=\"C40\" descr=\"Popolazione generale (escluse dalle altre categorie)\" codice_mw=\"A14\"   >" +
            "</transco>\r\n    <transco codice_es=\"C42\" descr=\"Bambini con età compresa tra 6 mesi e 6" +
            " anni senza condizioni di rischio\" codice_mw=\"C42\" ></transco>\r\n    <transco codice_es=\"S" +
            "40\" descr=\"Donatori di sangue\" codice_mw=\"A13\" ></transco>\r\n    <transco codice_es=\"S41\" d" +
            "escr=\"Donatore di sangue appartenente a gruppo sanguigno raro\" codice_mw=\"Z41\" ></transco" +
            ">\r\n    <transco codice_es=\"S42\" descr=\"Allevatori\" codice_mw=\"B22\" ></transco>\r\n    <transc" +
            "o codice_es=\"S43\" descr=\"Addetti all\'attività di allevamento\" codice_mw=\"S21\" ></transco>" +
            "\r\n    <transco codice_es=\"S44\" descr=\"Addetti al trasporto di animali vivi\" codice_mw=\"S2" +
            "1\" ></transco>\r\n    <transco codice_es=\"S45\" descr=\"Macellatori e vaccinatori\" codice_mw=\"" +
            "S21\" ></transco>\r\n    <transco codice_es=\"S46\" descr=\"Veterinari pubblici e libero-profess" +
            "ionisti\" codice_mw=\"S21\" ></transco>\r\n    <transco codice_es=\"S47\" descr=\"Medici e personal" +
            "e sanitario di assistenza\" codice_mw=\"A03\" ></transco>\r\n    <transco codice_es=\"S48\" d" +
            "escr=\"Forze di polizia\" codice_mw=\"S17\" ></transco>\r\n    <transco codice_es=\"S49\" descr=\"" +
            "Vigili del fuoco\" codice_mw=\"S17\" ></transco>\r\n    <transco codice_es=\"S50\" descr=\"Altri l" +
            "avoratori addetti a servizi pubblici di primario interesse collettivo/categorie socialme" +
            "nte utili \" codice_mw=\"S20\" ></transco>\r\n    <transco codice_es=\"S51\" descr=\"Donne che al" +
            "l\'inizio della stagione epidemica si trovano in gravidanza\" codice_mw=\"VD8\" ></transco>\r\n" +
            "    <transco codice_es=\"S52\" descr=\"Donne che all\'inizio della stagione epidemica si trova" +
            "no nel periodo postpartum \" codice_mw=\"VD8\" ></transco>\r\n    <transco codice_es=\"S53\" descr=" +
            "\"Soggetti dai 6 mesi ai 59 anni di età affetti da patologie che aumentano il rischio di " +
            "complicanze da influenza\" codice_mw=\"VD8\" ></transco>\r\n    <transco codice_es=\"S54\" descr=\"S" +
            "oggetti di età pari a 60 anni\" codice_mw=\"VD7\" ></transco>\r\n    <transco codice_es=\"S55\" descr=" +
            "\"Soggetti di età maggiore di 60 anni\" codice_mw=\"VD7\" ></transco>\r\n    <transco codice_es=\"" +
            "S56\" descr=\"Bambini e adolescenti in trattamento a lungo termine con acido acetilsalicil" +
            "ico, a rischio di Sindrome di Reye in caso di infezione influenzale.\" codice_mw=\"A07\" ></tra" +
            "nsco>\r\n    <transco codice_es=\"S57\" descr=\"Individui di qualunque età ricoverati presso stru" +
            "tture per lungodegenti\" codice_mw=\"A04\" ></transco>\r\n    <transco codice_es=\"S58\" descr=\"Fami" +
            "liari e contatti (adulti e bambini) di soggetti ad alto rischio di complicanze (indipende" +
            "ntemente dal fatto che il soggetto a rischio sia stato o meno vaccinato)\" codice_mw=\"S58\" ><" +
            "/transco>\r\n    \r\n    \r\n  </transcod>\r\n</transcodifiche>\r\n")]
        public string transcod
        {
            get
            {
                return ((string)(this["transcod"]));
            }
            set
            {
                this["transcod"] = value;
            }
        }
    }
}
