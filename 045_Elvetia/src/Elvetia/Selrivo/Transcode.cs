/*
 * Holds fixed lookup tables that turn local row identifiers and short codes into coded entries
 * with Italian display labels: ICPC-2 descriptions, two procedure catalogs, two home-care entries,
 * health-check visits, and vaccine administration routes and injection sites. The entries in the
 * Ppip-typed lists carry an icpc2 value, and icpc2Dict turns that value into its description. A
 * lookup therefore runs from a rowid to a catalog entry, then from its icpc2 value to descriptive
 * text. The class has no methods, so any search or lookup is done by whatever code reads these
 * fields. Every table is a public static, non-readonly field built on first access to the class,
 * so all callers share the same instances and see any change made to them.
 */
using System.Collections.Generic;
using System.Security.Cryptography;

namespace Elvetia.Selrivo
{
    /// <summary>
    /// Has only static fields. Their initializers run once, in declaration order, before the class
    /// is first used, and none of them reads another. A duplicate key added to either dictionary
    /// would make Add throw while the class is being initialized, and every later access to the
    /// class would then fail with TypeInitializationException.
    /// </summary>
    public class Transcode
    {
        /// <summary>
        /// Maps ICPC-2 codes to Italian descriptions. Keys that begin with a minus sign are ICPC-2
        /// process codes. Keys such as S03, H13, L80 and D20 start with a chapter letter. Every
        /// non-empty icpc2 value used in Ppip, PpipPLS and ADIADP is a key here, so indexing this
        /// dictionary with one of them does not throw. Example: code R102 in Ppip has icpc2 "-54",
        /// which resolves to "Sutura/fissazione/riparaz./gesso/protesi". Keys are compared with the
        /// default ordinal, case-sensitive comparer, and the indexer throws KeyNotFoundException
        /// for any other key, so use TryGetValue for input from outside these lists.
        /// </summary>
        public static Dictionary<string, string> icpc2Dict = new Dictionary<string, string>
        {
            {"-59", "Altre proc. terap./chirurgia minore NAC" },
            {"-56", "Tamponamento/compressione/bendaggio" },
            {"-55", "Infiltrazione/trattamento locale" },
            {"-54", "Sutura/fissazione/riparaz./gesso/protesi" },
            {"-53", "Intub./dilat./cateterizz./interv.strumentale" },
            {"-50", "Prescrizione-somm. di farm./iniezione" },
            {"-44", "Immunizzazione/profilassi" },
            {"-69", "Altri motivi di incontro NAC" },
            {"-49", "Altre procedure preventive" },
            {"-43", "Altre procedure diagnostiche" },
            {"-39", "Test funzionale" },
            {"-35", "Esame urine" },
            {"S03", "Verruche" },
            {"-32", "Test di sensibilità" },
            {"H13", "Sensazione di orecchio chiuso" },
            { "-51", "Incisione/drenaggio/aspiraz./rimoz. fluidi" },
            {"L80", "Lussazione/sublussazione" },
            {"D20", "Sintomo o disturbo bocca/lingua/labbra" }

        };

        /// <summary>
        /// Procedure catalog whose codes are in the R1xx range, with R16 as the closing entry.
        /// Rowids are unique within this list, but codes are not. R125 appears under both 0000292
        /// and 0000185 with the same label, so a first-match search by code returns the 0000292
        /// entry. The list is not sorted by code (R125 comes before R124), so any search must scan
        /// it rather than rely on order. The icpc2 values repeat heavily, for example "-59" and
        /// "-69", so grouping by icpc2 gives several procedures per ICPC-2 description.
        /// </summary>
        public static List<Ppip> Ppip = new List<Ppip>
        {
            new Ppip{rowid="0000001", icpc2="-59",code="R101",display="Prima medicazione"},
            new Ppip{rowid="0000002", icpc2="-54",code="R102",display="Sutura di ferita superficiale"},
            new Ppip{rowid="0000003", icpc2="-59",code="R103",display="Successive medicazioni"},
            new Ppip{rowid="0000004", icpc2="-59",code="R104",display="Rimozione punti sutura e medicazione"},
            new Ppip{rowid="0000005", icpc2="-53",code="R105",display="Cateterismo uretrale nell’uomo"},
            new Ppip{rowid="0000006", icpc2="-53",code="R106",display="Cateterismo uretrale nella donna"},
            new Ppip{rowid="0000007", icpc2="-59",code="R107",display="Tamponamento nasale anteriore"},
            new Ppip{rowid="0000008", icpc2="-59",code="R108",display="Fleboclisi (unica eseguibile in caso di urgenza)"},
            new Ppip{rowid="0000009", icpc2="-59",code="R109",display="Lavanda gastrica"},
            new Ppip{rowid="0000012", icpc2="-55",code="R111",display="Iniezione sottocutanea desensibilizzante"},
            new Ppip{rowid="0000013", icpc2="-59",code="R112",display="Tampone faringeo, prelievo per esame batteriologico (solo su pazienti non ambulabili)"},
            new Ppip{rowid="0000015", icpc2="-59",code="R113",display="Ciclo fleboclisi"},
            new Ppip{rowid="0000016", icpc2="-55",code="R114",display="Ciclo curativo di iniezioni endovenose (per ogni iniezione)"},
            new Ppip{rowid="0000017", icpc2="-59",code="R115",display="Ciclo aerosol e inalazione caldo-umide nello studio professionale del medico (per prestazione singola)"},
            new Ppip{rowid="0000247", icpc2="-69",code="R117",display="Attivazione/rinnovo UVMD (presso il Distretto o sede diversa dal domicilio del paziente)"},
            new Ppip{rowid="ACC1855", icpc2="-39",code="R118",display="Spirometria"},
            new Ppip{rowid="0000293", icpc2="-39",code="R119",display="Test GP Cog"},
            new Ppip{rowid="0000294", icpc2="-50",code="R120",display="Iniezione particolari farmaci (Enantone e simili; Hypstil, Stelara, Pegasys)"},
            new Ppip{rowid="0000295", icpc2="-56",code="R121",display="Bendaggio elastico/funzionale"},
            new Ppip{rowid="ACC39", icpc2="-43",code="R122",display="Holter pressorio"},
            new Ppip{rowid="0000021", icpc2="-69",code="R123",display="Visita ambulatoriale a cittadino straniero"},
            new Ppip{rowid="0000292", icpc2="-69",code="R125",display="Compilazione impegnativa di cura domiciliare (ex assegno di cura – legge 28/1991)"},
            new Ppip{rowid="0000022", icpc2="-69",code="R124",display="Visita domiciliare a cittadino straniero"},
            new Ppip{rowid="0D+OLBC", icpc2="-69",code="R126",display="Partecipazione UCAD"},
            new Ppip{rowid="0000185", icpc2="-69",code="R125",display="Compilazione impegnativa di cura domiciliare (ex assegno di cura – legge 28/1991)"},
            new Ppip{rowid="0E32NI=", icpc2="-69",code="R127",display="SVAMA"},
            new Ppip{rowid="0D+PM1[", icpc2="-69",code="R128",display="Visita occasionale ambulatoriale"},
            new Ppip{rowid="0D+PM51", icpc2="-69",code="R129",display="Visita occasionale domiciliare"},
            new Ppip{rowid="", icpc2="",code="R16",display="Altro"}

        };

        /// <summary>
        /// Second procedure catalog, using N0xx, R0xx and Y0xx codes. Several rowids also appear in
        /// Ppip with a different code. For example, 0000247 gives R117 in Ppip but R047 here, and
        /// 0000185 gives R125 there but R069 here. A rowid is therefore only meaningful together
        /// with the list it is looked up in. Rowid 0000172 occurs twice in this list, for R041 and
        /// Y003, so a first-match search by that rowid returns R041. N015 and N016 share the same
        /// label and ICPC-2 code and differ only in rowid and code.
        /// </summary>
        public static List<Ppip> PpipPLS = new List<Ppip>
        {
            new Ppip{rowid= "0000139", icpc2= "-54", code= "N001", display="Sutura di ferita superficiale"},
            new Ppip{rowid= "0000140", icpc2= "-54", code= "N002", display="Rimozione di punti di sutura e medicazione"},
            new Ppip{rowid= "0000141", icpc2= "-59", code= "N003", display="Fleboclisi unica urgente"},
            new Ppip{rowid= "0000142", icpc2= "-59", code= "N004", display="Tamponamento nasale anteriore"},
            new Ppip{rowid= "0000160", icpc2= "H13", code= "N005", display="Rimozione tappo di cerume"},
            new Ppip{rowid= "0000161", icpc2= "-59", code= "N006", display="Rimozione di corpo estraneo"},
            new Ppip{rowid= "0000143", icpc2= "-59", code= "N007", display="Prima medicazione"},
            new Ppip{rowid= "0000144", icpc2= "-59", code= "N008", display="Medicazioni successive"},
            new Ppip{rowid= "0000145", icpc2= "-51", code= "N009", display="Toilette di perionichia suppurata"},
            new Ppip{rowid= "0000146", icpc2= "L80", code= "N010", display="Riduzione della pronazione dolorosa dell’ulna"},
            new Ppip{rowid= "0000147", icpc2= "L80", code= "N011", display="Riduzione della sublussazione articolare scapolo-omerale"},
            new Ppip{rowid= "0000148", icpc2= "-55", code= "N012", display="Terapia iniettoria desensibilizzante (per seduta)"},
            new Ppip{rowid= "0000149", icpc2= "S03", code= "N013", display="Asportazione di verruche"},
            new Ppip{rowid= "0000150", icpc2= "-55", code= "N014", display="Iniezione endovenosa"},
            new Ppip{rowid= "0000151", icpc2= "L80", code= "N015", display="Trattamento provvisorio di frattura o lussazione piccoli segmenti"},
            new Ppip{rowid= "0000152", icpc2= "L80", code= "N016", display="Trattamento provvisorio di frattura o lussazione piccoli segmenti"},
            new Ppip{rowid= "0000157", icpc2= "D20", code= "N017", display="Frenulectomia linguale"},
            new Ppip{rowid= "0000158", icpc2= "-53", code= "N018", display="Cateterismo vescicale"},
            new Ppip{rowid= "0000159", icpc2= "-51", code= "N019", display="Drenaggio di ascesso sottocutaneo"},
            new Ppip{rowid= "0000164", icpc2= "-49", code= "R020", display="Test rapido per SBEGA"},
            new Ppip{rowid= "0000163", icpc2= "-49", code= "R021", display="Test rapido per PCR"},
            new Ppip{rowid= "ACC3854", icpc2= "-35", code= "R022", display="Esame urine completo (stick) per la determinazione di 10 parametri"},
            new Ppip{rowid= "ACC2801", icpc2= "-32", code= "R023", display="Prick test"},
            new Ppip{rowid= "0D}{B0Q", icpc2= "-39", code= "R024", display="Spirometria"},
            new Ppip{rowid= "ACC1744", icpc2= "-39", code= "R025", display="Impedenzometria"},
            new Ppip{rowid= "ACC3856", icpc2= "-39", code= "R026", display="Otoscopia pneumatica o reflettometria acustica"},
            new Ppip{rowid= "ACC3855", icpc2= "-49", code= "R027", display="Podoscopia"},
            new Ppip{rowid= "0000168", icpc2= "-49", code= "R028", display="Scoliometria"},
            new Ppip{rowid= "ACC3857", icpc2= "-49", code= "R030", display="MicroVES"},
            new Ppip{rowid= "ACC937", icpc2= "-49", code= "R031", display="Conta leucocitaria (con microscopio e camera di Burker)"},
            new Ppip{rowid= "ACC3858", icpc2= "-35", code= "R032", display="Esame microscopico urine (con microscopio e camera di Burker)"},
            new Ppip{rowid= "0000178", icpc2= "-49", code= "R038", display="Test alla luce di Wood"},
            new Ppip{rowid= "0000246", icpc2= "-49", code= "R039", display="Riflesso rosso"},
            new Ppip{rowid= "0000153", icpc2= "-49", code= "R040", display="Test per l’identificazione dell’ambliopia (Cover test/stereo test)"},
            new Ppip{rowid= "0000172", icpc2= "-49", code= "R041", display="Test per acuità visiva (Tavole optometriche)"},
            new Ppip{rowid= "0000154", icpc2= "-49", code= "R042", display="Boel test"},
            new Ppip{rowid= "0000245", icpc2= "-49", code= "R044", display="Ossimetria"},
            new Ppip{rowid= "0D+O&(&", icpc2= "-49", code= "R045", display="Refrattometria ottica per ricerca disturbi rifrattivi"},
            new Ppip{rowid= "0000247", icpc2= "-49", code= "R047", display="UVMD (presso il Distretto o sede diversa dal domicilio del paziente)"},
            new Ppip{rowid= "0000180", icpc2= "-49", code= "R048", display="Test rapido immunodosaggio celiachia"},
            new Ppip{rowid= "0000156", icpc2= "-49", code= "R049", display="Test rapido immunodosaggio allergia"},
            new Ppip{rowid= "0D+OM{1", icpc2= "-49", code= "R051", display="Screening per autismo (CHAT)"},
            new Ppip{rowid= "0D+OE1O", icpc2= "-49", code= "R052", display="Audiometria tonale"},
            new Ppip{rowid= "0D+OF=F", icpc2= "-49", code= "R053", display="Scheda audiologica"},
            new Ppip{rowid= "0D+O$EH", icpc2= "-49", code= "R054", display="Consegna libretto vaccinazioni dubbi e risposte"},
            new Ppip{rowid= "0000244", icpc2= "-49", code= "R055", display="Dimissione precoce"},
            new Ppip{rowid= "0000021", icpc2= "-69", code= "R056", display="Visita ambulatoriale a cittadino straniero"},
            new Ppip{rowid= "0000022", icpc2= "-69", code= "R057", display="Visita domiciliare a cittadino straniero"},
            new Ppip{rowid= "0D+O$OB", icpc2= "-49", code= "R058", display="Consegna profilo sanitario sintetico"},
            new Ppip{rowid= "0D+O$_M", icpc2= "-49", code= "R059", display="Consegna schede ARP"},
            new Ppip{rowid= "0D+PNM&", icpc2= "-49", code= "R060", display="Colloquio vaccinale Bilancio di salute primo mese"},
            new Ppip{rowid= "0D+PNS^", icpc2= "-49", code= "R061", display="Colloquio vaccinale Bilancio di salute terzo mese"},
            new Ppip{rowid= "0D+PN0T", icpc2= "-49", code= "R062", display="Colloquio prevaccinale 12 mesi"},
            new Ppip{rowid= "0D+PN3D", icpc2= "-49", code= "R063", display="Colloquio prevaccinale 24 mesi"},
            new Ppip{rowid= "0D+PMHN", icpc2= "-69", code= "R064", display="Consegna scheda prevenzioni incidenti"},
            new Ppip{rowid= "0D+PMAE", icpc2= "-49", code= "R065", display="Consegna carta dei servizi"},
            new Ppip{rowid= "0D+PL_E", icpc2= "-49", code= "R066", display="Presenza seduta UOD"},
            new Ppip{rowid= "0D+PM1[", icpc2= "-69", code= "R067", display="Visita occasionale ambulatoriale"},
            new Ppip{rowid= "0D+PM51", icpc2= "-69", code= "R068", display="Visita occasionale domiciliare"},
            new Ppip{rowid= "0000185", icpc2= "-49", code= "R069", display="SVAMA"},
            new Ppip{rowid= "0D+PM+/", icpc2= "-49", code= "Y001", display="Riflesso rosso 60-120 gg."},
            new Ppip{rowid= "0D+PM^^", icpc2= "-49", code= "Y002", display="Riflesso rosso 360 gg."},
            new Ppip{rowid= "0000172", icpc2= "-49", code= "Y003", display="Test di valutazione acuità visiva (3 anni)"},
            new Ppip{rowid= "0D+PMU*", icpc2= "-49", code= "Y004", display="Test di valutazione acuità visiva (6 anni)"},
            new Ppip{rowid= "0D-EDP0", icpc2= "-49", code= "Y005", display="Test di valutazione acuità visiva (11 anni)"}


        };

        /// <summary>
        /// Two home-care entries stored with the same Ppip shape as the procedure catalogs, so code
        /// written for those lists can read them too. Both carry icpc2 "-69", which icpc2Dict
        /// resolves to "Altri motivi di incontro NAC". Their rowids 0000023 and 0000024 do not
        /// appear in Ppip or PpipPLS, so a rowid search across all three lists finds at most one
        /// match for either of them.
        /// </summary>
        public static List<Ppip> ADIADP = new List<Ppip>
        {
            new Ppip{rowid="0000023", icpc2="-69",code="ADP",display="Assistenza domiciliare programmata"},
            new Ppip{rowid="0000024", icpc2="-69",code="ADI",display="Assistenza domiciliare integrata"}
        };

        /// <summary>
        /// Health-check visits keyed by numeric-looking rowid strings, built from CodingElement and
        /// with no ICPC-2 link. Rowids are unique here, but the mapping to codes is many-to-one.
        /// P05 ("dodici mesi") is reached from 3526, 4118, 4119, 4133, 4141, 4142 and 4324, and
        /// 3532 maps to P03 just as 3524 does. A rowid-to-code lookup gives one answer, while a
        /// code-to-rowid search must expect several matches. The rowids are strings, so a caller
        /// holding an integer must format it without padding or sign before comparing, since "3522"
        /// only equals itself as an ordinal string.
        /// </summary>
        public static List<CodingElement> BilanciSalute = new List<CodingElement>
        {
            new CodingElement{rowid="3522",code="P01",display="Bilancio di salute primo mese"},
            new CodingElement{rowid="3523",code="P02",display="Bilancio di salute terzo mese"},
            new CodingElement{rowid="3524",code="P03",display="Bilancio di salute sesto mese"},
            new CodingElement{rowid="3525",code="P04",display="Bilancio di salute nono mese"},
            new CodingElement{rowid="3526",code="P05",display="Bilancio di salute dodici mesi"},
            new CodingElement{rowid="3527",code="P06",display="Bilancio di salute due anni"},
            new CodingElement{rowid="3528",code="P07",display="Bilancio di salute tre anni"},
            new CodingElement{rowid="3529",code="P08",display="Bilancio di salute sei anni"},
            new CodingElement{rowid="3530",code="P09",display="Bilancio di salute undici anni"},
            new CodingElement{rowid="3531",code="P10",display="Bilancio di salute 12-14 anni"},
            new CodingElement{rowid="3532",code="P03",display="Bilancio di salute sesto mese"},
            new CodingElement{rowid="4117",code="P02",display="Bilancio di salute terzo mese"},
            new CodingElement{rowid="4118",code="P05",display="Bilancio di salute dodici mesi"},
            new CodingElement{rowid="4119",code="P05",display="Bilancio di salute dodici mesi"},
            new CodingElement{rowid="4120",code="P06",display="Bilancio di salute due anni"},
            new CodingElement{rowid="4121",code="P06",display="Bilancio di salute due anni"},
            new CodingElement{rowid="4122",code="P07",display="Bilancio di salute tre anni"},
            new CodingElement{rowid="4123",code="P08",display="Bilancio di salute sei anni"},
            new CodingElement{rowid="4126",code="P03",display="Bilancio di salute sesto mese"},
            new CodingElement{rowid="4127",code="P06",display="Bilancio di salute due anni"},
            new CodingElement{rowid="4128",code="P07",display="Bilancio di salute tre anni"},
            new CodingElement{rowid="4129",code="P08",display="Bilancio di salute sei anni"},
            new CodingElement{rowid="4130",code="P08",display="Bilancio di salute sei anni"},
            new CodingElement{rowid="4131",code="P10",display="Bilancio di salute 12-14 anni"},
            new CodingElement{rowid="4132",code="P03",display="Bilancio di salute sesto mese"},
            new CodingElement{rowid="4133",code="P05",display="Bilancio di salute dodici mesi"},
            new CodingElement{rowid="4134",code="P08",display="Bilancio di salute sei anni"},
            new CodingElement{rowid="4135",code="P09",display="Bilancio di salute undici anni"},
            new CodingElement{rowid="4136",code="P04",display="Bilancio di salute nono mese"},
            new CodingElement{rowid="4137",code="P07",display="Bilancio di salute tre anni"},
            new CodingElement{rowid="4138",code="P08",display="Bilancio di salute sei anni"},
            new CodingElement{rowid="4139",code="P09",display="Bilancio di salute undici anni"},
            new CodingElement{rowid="4140",code="P10",display="Bilancio di salute 12-14 anni"},
            new CodingElement{rowid="4141",code="P05",display="Bilancio di salute dodici mesi"},
            new CodingElement{rowid="4142",code="P05",display="Bilancio di salute dodici mesi"},
            new CodingElement{rowid="4143",code="P02",display="Bilancio di salute terzo mese"},
            new CodingElement{rowid="4144",code="P02",display="Bilancio di salute terzo mese"},
            new CodingElement{rowid="4145",code="P06",display="Bilancio di salute due anni"},
            new CodingElement{rowid="4146",code="P08",display="Bilancio di salute sei anni"},
            new CodingElement{rowid="4147",code="P09",display="Bilancio di salute undici anni"},
            new CodingElement{rowid="4148",code="P09",display="Bilancio di salute undici anni"},
            new CodingElement{rowid="4318",code="P08",display="Bilancio di salute sei anni"},
            new CodingElement{rowid="4323",code="P01",display="Bilancio di salute primo mese"},
            new CodingElement{rowid="4324",code="P05",display="Bilancio di salute dodici mesi"},
            new CodingElement{rowid="4325",code="P06",display="Bilancio di salute due anni"},
            new CodingElement{rowid="4326",code="P08",display="Bilancio di salute sei anni"}
        };

        /// <summary>
        /// Vaccine administration routes keyed by short uppercase codes (ID, IM, PO, SQ), with
        /// ALTRO as the label for any other route. Lookup is case-sensitive, so "im" is not found,
        /// and the indexer throws KeyNotFoundException for a missing key. Mapping an unknown route
        /// to ALTRO is left to the reader of this table, which must do it explicitly, for example
        /// with TryGetValue.
        /// </summary>
        public static Dictionary<string, string> ViaDiSomministrazione = new Dictionary<string, string>
        {
            {"ID","Intradermico" },
            {"IM","Intramuscolo" },
            {"PO","Orale" },
            {"SQ","Sottocutaneo" },
            {"ALTRO","Altra via di somministrazione" }
        };

        /// <summary>
        /// Injection sites keyed by a side letter followed by a site letter, as the values show: LD
        /// and RD are the left and right deltoid, LG and RG the gluteus, LT and RT the thigh
        /// quadriceps. ALTRO covers any other site. Like the other dictionaries, it uses ordinal,
        /// case-sensitive keys and throws on a missing key when indexed.
        /// </summary>
        public static Dictionary<string, string> SitoDiInoculo = new Dictionary<string, string>
        {
            {"LD","Deltoide sinistro" },
            {"LG","Gluteo sinistro" },
            {"LT","Quadricipite della coscia sinistra" },
            {"RD","Deltoide destro" },
            {"RG","Gluteo destro" },
            {"RT","Quadricipite della coscia destra" },
            {"ALTRO","Altro sito d'inoculo" }
        };
    }
}
