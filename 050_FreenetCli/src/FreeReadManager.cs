/*
 * Builds an XML change message for one patient from rows loaded through database storage helpers,
 * and sends nothing itself. getXML reads the patient's folder id, remote holder tax code and
 * schema version, then creaRichiestaVARI writes the header and creaXmlVariazioni appends a dati
 * element holding one section per clinical area. Each section builder turns the JSON rows unpacked
 * by DeserializeDataToSync into elements, and several of them open short-lived storage objects for
 * extra lookups. Measurements are first gathered into the misure list by the two aggiorna methods
 * and only then written by creaNodoMisure, so that order must hold. A ref flag reports whether any
 * section produced at least one child.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using FreenetCli.Properties;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using MilleBridge;
using MilleBridge.DBModel;
using MilleBridge.Adapter;
using System.Linq;
using MilleBridge.Adapter.Interface;
using Beans;
using System.Text.RegularExpressions;

namespace FreenetCli
{
    /// <summary>
    /// Holds one set of connection parameters, the requester tax code and two lookup helpers built
    /// in the constructor. The instance methods rely on these, so an instance must come from the
    /// constructor before getXML or the delete helpers are called.
    /// </summary>
    class FreeReadManager
    {
        /// <summary>
        /// Connection parameters derived once from the configured DSN string. Each storage object
        /// and adapter in this class is created from it, and most are opened and disposed within a
        /// single call.
        /// </summary>
        private Utility.DBConnectionParams connMaster;
        private XmlDocument doc;
        /// <summary>
        /// Requester tax code written into the cfrichiedente element of every header; it is set
        /// only in the constructor.
        /// </summary>
        private string cfrichiedente = string.Empty;

        /// <summary>
        /// Format for the dates written to the XML: year, month and day as eight digits with no
        /// separators. A missing date read with GetValueOrDefault renders as 00010101, the default
        /// DateTime.
        /// </summary>
        private const string DATAFOR = "yyyyMMdd";

        /// <summary>
        /// The three loggers are static. They start as loggers keyed by a type and are replaced by
        /// named loggers in each constructor, so all instances share the loggers set by the most
        /// recently constructed one.
        /// </summary>
        private static log4net.ILog logger = log4net.LogManager.GetLogger(typeof(FreenetCli));
        private static log4net.ILog responselogger = log4net.LogManager.GetLogger(typeof(FreenetCli));
        private static log4net.ILog requestlogger = log4net.LogManager.GetLogger(typeof(FreenetCli));

        /// <summary>
        /// Transcoding helper, built by the constructor only when a region code is found; otherwise
        /// it stays null.
        /// </summary>
        private OTranscod otra = null;
        /// <summary>
        /// Exemption lookup used by creaNodoEsenzioni to turn a stored exemption code into the
        /// number written in codiceesenzione.
        /// </summary>
        private IEsenzioniAdapter<IEsenzioneBase> esenzioneAdapter;

        /// <summary>
        /// Instance state holding one entry per measurement date and reading.
        /// aggiornaMisurePressione and aggiornaMisureAltriAccertamenti fill it, and creaNodoMisure
        /// reads it afterwards.
        /// </summary>
        List<Misura> misure = new List<Misura>();

        /// <summary>
        /// Sets up, in this order, the loggers, the connection parameters, the requester code, the
        /// transcoder and the exemption adapter. The region code read from storage decides whether
        /// the transcoder exists.
        /// </summary>
        public FreeReadManager(string _cfrichiedente)
        {
            logger = log4net.LogManager.GetLogger("FreenetCli", "FreenetCliNetLogger");
            responselogger = log4net.LogManager.GetLogger("FreenetCli", "FreenetCliNetResponseLogger");
            requestlogger = log4net.LogManager.GetLogger("FreenetCli", "FreenetCliNetRequestLogger");

            // Parses the connection string into parameters once; later storage objects reuse this
            // value instead of parsing again.
            connMaster = Utility.GenericUtils.GetParamsFromMillePs_dsn(Utility.GenericUtils.MilleDbCnnString());
            cfrichiedente = _cfrichiedente;

            string codiceregione = string.Empty;
            // The storage object is disposed as soon as the region code is read, because nothing
            // else is needed from it here.
            using (var master = new MilleDbStorage(connMaster))
            {
                codiceregione = master.GetRecuperaCodiceRegione();
            }
            // otra is null at this point in a new instance, so only a null or empty region code
            // skips building it.
            if ((otra == null) && (!String.IsNullOrEmpty(codiceregione)))
            {
                string table;

                // The table name joins the prefix, the region code and a fixed suffix: region code
                // X gives REF_X000.
                table = "REF_" + codiceregione + "000";
                otra = new OTranscod(connMaster, table);
            }

            // The exemption adapter uses the same connection parameters as every storage object in
            // the class.
            esenzioneAdapter = new EsenzioniAdapter(connMaster);
        }

        /// <summary>
        /// Returns the change message for one patient, or null when the folder id or the remote
        /// holder code is missing; the three ref parameters carry values back to the caller.
        /// cisonovariazoni is written only when a message is built, so on the null path it keeps
        /// the caller's value.
        /// </summary>
        internal XmlDocument getXML(string codicepaziente, ref string _idcartella, ref string sCFtitolareRemoto, ref bool cisonovariazoni)
        {
            XmlDocument doc = null;
            using (var ops = new MilleDbStorageFreenet(connMaster))
            {
                try
                {
                    // Cleared before the lookup so that an old folder id from the caller cannot
                    // survive when the lookup fills nothing.
                    _idcartella = string.Empty;
                    // Default schema version passed by ref. The storage call may replace it, and
                    // the final value goes into the header's versione element.
                    string versionexsd = "1.0";
                    // Fills the folder id, the remote holder code and the version. The returned
                    // date is the starting point creaXmlVariazioni uses when loading changed rows.
                    DateTime xtac = ops.GetMwXtac(codicepaziente, ref _idcartella, ref sCFtitolareRemoto, ref versionexsd);
                    logger.Debug("getXML per paziente " + _idcartella);
                    // Both values are required: the folder id goes into parametri and the remote
                    // code into cfdestinazione.
                    if ((!string.IsNullOrEmpty(_idcartella)) && (!string.IsNullOrEmpty(sCFtitolareRemoto)) )
                    {
                        bool isvariazione = false;
                        doc = creaRichiestaVARI(codicepaziente, _idcartella, sCFtitolareRemoto, xtac, ref isvariazione, versionexsd);
                        cisonovariazoni = isvariazione;
                    }
                    else
                    {
                        // On this path doc stays null and the caller receives null without an
                        // exception.
                        logger.Error("Non trovati dati mwxtac per paziente di codice " + codicepaziente);
                    }
                }
                catch (Exception e)
                {
                    logger.Error("Errore in getXml " + e.Message);
                    // Rethrows after logging, so the caller sees the failure and no document is
                    // returned.
                    throw e;
                }
                return doc;
            }
        }

        /// <summary>
        /// Creates the document skeleton: the XML declaration, the root element, and a header
        /// holding the version, the requester, an empty chiave, the destination, a fixed method
        /// name and a parametri block with the folder id. The header must be complete before
        /// creaXmlVariazioni appends dati as the second child of the root.
        /// </summary>
        private XmlDocument creaRichiestaVARI(string codicepaziente, string idcartella, string cftitolaremoto, 
            DateTime dt, ref bool cisonovariazoni, string versionexsd)
        {
            XmlDocument xdoc = null;
            try
            {
                xdoc = new XmlDocument();
                XmlNode docNode = xdoc.CreateXmlDeclaration("1.0", "UTF-8", null);
                xdoc.AppendChild(docNode);
                XmlNode rootNode = xdoc.CreateElement("freenet");
                xdoc.AppendChild(rootNode);

                XmlNode headerNode = xdoc.CreateElement("header");
                rootNode.AppendChild(headerNode);
                XmlNode tmpnode = xdoc.CreateElement("versione");
                tmpnode.InnerText = versionexsd;
                headerNode.AppendChild(tmpnode);
                tmpnode = xdoc.CreateElement("cfrichiedente");
                tmpnode.InnerText = cfrichiedente;
                headerNode.AppendChild(tmpnode);
                // chiave is always written empty in this message.
                tmpnode = xdoc.CreateElement("chiave");
                tmpnode.InnerText = string.Empty;
                headerNode.AppendChild(tmpnode);
                tmpnode = xdoc.CreateElement("cfdestinazione");
                tmpnode.InnerText = cftitolaremoto;
                headerNode.AppendChild(tmpnode);
                // The method name is fixed, so every message built here asks the receiver for the
                // same operation.
                tmpnode = xdoc.CreateElement("metodo");
                tmpnode.InnerText = "salvapaziente";
                headerNode.AppendChild(tmpnode);
                // parametri sits inside header, not directly under the root element.
                XmlNode paramsNode = xdoc.CreateElement("parametri");
                headerNode.AppendChild(paramsNode);
                tmpnode = xdoc.CreateElement("idcartella");
                tmpnode.InnerText = idcartella;
                paramsNode.AppendChild(tmpnode);

                // The local flag is copied out only after creaXmlVariazioni returns normally, so
                // an exception leaves the caller's flag unchanged.
                bool cisonovar = false;
                creaXmlVariazioni(xdoc, rootNode, codicepaziente, dt, ref cisonovar);
                cisonovariazoni = cisonovar;

            }
            catch (Exception e)
            {
                logger.Error(e);
                throw e;
            }
            return xdoc;
        }

        /// <summary>
        /// Loads the patient's rows changed since dt as one JSON object, splits it into per-table
        /// lists, appends dati and then one section per clinical area in a fixed order. Empty
        /// sections are still appended. The number of direct children of each section is added up,
        /// and cisonovariazioni becomes true when the total is positive: two allergia elements and
        /// one vaccinazione give 3, so true.
        /// </summary>
        private XmlDocument creaXmlVariazioni(XmlDocument xdoc, XmlNode parent_node, string codicepaziente, DateTime dt, ref bool cisonovariazioni)
        {
            try
            {
                // This storage object stays open for the whole build, while several section
                // builders open their own storage objects alongside it.
                using (var d_Storage = new MilleDbStorageFreenet(connMaster))
                {
                    // The JSON object has one property per table name. DeserializeDataToSync picks
                    // each property by the bean type's name, so a table missing from the payload
                    // just leaves its list empty.
                    var rowToStore = JObject.Parse(d_Storage.PatientLoad(codicepaziente,dt));
                    List<object> pazienti = new List<object>();
                    // Each list ends up with zero or one element, and that element is the whole
                    // typed row list; this is why the section builders loop twice.
                    DeserializeDataToSync<pazienti>(pazienti, rowToStore);

                    List<object> accertamenti = new List<object>();
                    DeserializeDataToSync<cart_accert>(accertamenti, rowToStore);

                    List<object> terapie = new List<object>();
                    DeserializeDataToSync<cart_terap>(terapie, rowToStore);

                    List<object> esenzioni = new List<object>();
                    DeserializeDataToSync<cart_paz_ese>(esenzioni, rowToStore);

                    List<object> problemi = new List<object>();
                    DeserializeDataToSync<cart_pazpbl>(problemi, rowToStore);

                    List<object> vaccini = new List<object>();
                    DeserializeDataToSync<cart_vaccini>(vaccini, rowToStore);

                    List<object> allergie = new List<object>();
                    DeserializeDataToSync<cart_intoll>(allergie, rowToStore);

                    List<object> annotazioni = new List<object>();
                    DeserializeDataToSync<cart_descriz>(annotazioni, rowToStore);

                    List<object> prestazioni_incentivanti = new List<object>();
                    DeserializeDataToSync<cart_incent>(prestazioni_incentivanti, rowToStore);

                    List<object> pressioni = new List<object>();
                    DeserializeDataToSync<cart_press>(pressioni, rowToStore);

                    List<object> certificati = new List<object>();
                    DeserializeDataToSync<cart_certif>(certificati, rowToStore);

                    List<object> nos_002 = new List<object>();
                    DeserializeDataToSync<nos_002>(nos_002, rowToStore);
                    List<object> ple_concessioni_pip = new List<object>();

                    // Therapy-plan concessions feed two sections: codes starting with F go to
                    // farmaciPT and all others go to prestazioni.
                    DeserializeDataToSync<cart_concessioni_pip>(ple_concessioni_pip, rowToStore);

                    int contadatitrasmessi = 0;
                    XmlNode dati = xdoc.CreateElement("dati");
                    parent_node.AppendChild(dati);

                    XmlNode currentrecord = null;
                    string codicefiscalepaziente = "";
                    nos_002 nospaziente = null;
                    // Anagrafica is built from this load when either the patient table or the
                    // contact table came back with a row list. Otherwise the identity rows are
                    // reloaded from a window reaching 1000 days before dt.
                    if ((pazienti !=null) && (nos_002 != null))
                    {
                        if ((1 == pazienti.Count) || (1 == nos_002.Count))
                        {
                            // Besides the node, this call captures the tax code and contact row
                            // used later by creaNodoInpsMalattia.
                            currentrecord = creaNodoAnagrafica(xdoc, pazienti, nos_002, out codicefiscalepaziente, out nospaziente);
                            dati.AppendChild(currentrecord);
                        }
                        else
                        {
                            //anagrafica viene di solito inviata subito, quindi cerco su 1000 giorni
                            var rowToStore2 = JObject.Parse(d_Storage.LightPatientLoad(codicepaziente, dt.AddDays(-1000)));
                            // In this branch the node returned by creaNodoAnagrafica is neither
                            // appended nor counted; the call only fills codicefiscalepaziente and
                            // nospaziente for the sick-leave certificates.
                            List<object> pazienti2 = new List<object>();
                            DeserializeDataToSync<pazienti>(pazienti2, rowToStore2);

                            List<object> nos_002_2 = new List<object>();
                            DeserializeDataToSync<nos_002>(nos_002_2, rowToStore2);

                            creaNodoAnagrafica(xdoc, pazienti2, nos_002_2, out codicefiscalepaziente,out nospaziente);
                        }
                    }
                        
                    // currentrecord is still null when anagrafica was not appended, so nothing is
                    // added to the count in that case.
                    if (currentrecord != null)
                        { contadatitrasmessi += currentrecord.ChildNodes.Count; }

                    // From here on every section is appended even when it has no children, so the
                    // element order in dati is fixed regardless of the data.
                    currentrecord = creaNodoAllergie(xdoc, allergie);
                    dati.AppendChild(currentrecord);
                    contadatitrasmessi +=  currentrecord.ChildNodes.Count;

                    currentrecord = creaNodoEsenzioni(xdoc, esenzioni);
                    dati.AppendChild(currentrecord);
                    contadatitrasmessi += currentrecord.ChildNodes.Count;

                    currentrecord = creaNodoProblemi(xdoc, problemi);
                    dati.AppendChild(currentrecord);
                    contadatitrasmessi += currentrecord.ChildNodes.Count;

                    currentrecord = creaNodoDiarioClinico(xdoc, annotazioni);
                    dati.AppendChild(currentrecord);
                    contadatitrasmessi += currentrecord.ChildNodes.Count;

                    // Receives the concession list as well, because concessions without an F code
                    // are reported as prestazioni of type P.
                    currentrecord = creaNodoPrestazioni(xdoc, accertamenti, terapie, ple_concessioni_pip);
                    dati.AppendChild(currentrecord);
                    contadatitrasmessi += currentrecord.ChildNodes.Count;

                    // The same incentive list is filtered twice, once per node name. A row matches
                    // at most one of the two code sets.
                    currentrecord = creaNodoAdiAdp(xdoc, prestazioni_incentivanti, "adi");
                    dati.AppendChild(currentrecord);
                    contadatitrasmessi += currentrecord.ChildNodes.Count;

                    currentrecord = creaNodoAdiAdp(xdoc, prestazioni_incentivanti, "adp");
                    dati.AppendChild(currentrecord);
                    contadatitrasmessi += currentrecord.ChildNodes.Count;

                    // Pressure runs first and the other measurements second. Pressure rows create
                    // the entries for each date, and the later measurement codes are merged into
                    // the last entry with the same date, so swapping these calls changes which
                    // entry receives height and weight.
                    aggiornaMisurePressione(pressioni);
                    aggiornaMisureAltriAccertamenti(accertamenti);
                    currentrecord = creaNodoMisure(xdoc);
                    dati.AppendChild(currentrecord);
                    contadatitrasmessi += currentrecord.ChildNodes.Count;

                    // dt is passed on for the recall-date lookup done for each vaccination.
                    currentrecord = creaNodoVaccini(xdoc, vaccini, dt);
                    dati.AppendChild(currentrecord);
                    contadatitrasmessi += currentrecord.ChildNodes.Count;

                    // Uses the tax code and contact row captured while handling anagrafica, so it
                    // must run after that step.
                    currentrecord = creaNodoInpsMalattia(xdoc, certificati, codicefiscalepaziente,nospaziente);
                    dati.AppendChild(currentrecord);
                    contadatitrasmessi += currentrecord.ChildNodes.Count;

                    currentrecord = creaNodoPianiTerapeutici(xdoc, ple_concessioni_pip);
                    dati.AppendChild(currentrecord);
                    contadatitrasmessi += currentrecord.ChildNodes.Count;

                    // Any positive count marks the patient as changed; zero means every section
                    // was empty.
                    cisonovariazioni = (contadatitrasmessi > 0) ? true : false;
                }
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
                throw e;
            }
            return xdoc;
        }

        /// <summary>
        /// Writes one prestazione for each concession whose incent_code starts with F. The
        /// remainder of the code after the F is converted by base32_to_minsan into a nine-digit
        /// product code for aic, and several elements are written empty.
        /// </summary>
        private XmlNode creaNodoPianiTerapeutici(XmlDocument xdoc, List<object> prestazioni)
        {
            XmlNode component = xdoc.CreateElement("farmaciPT");

            try
            {
                // Each element of prestazioni is a whole List of concessions added by
                // DeserializeDataToSync, so the cast in this foreach holds.
                foreach (List<cart_concessioni_pip> item in prestazioni)
                {
                    foreach (var concessione_pt in item)
                    {
                        string incentcode = concessione_pt.incent_code;
                        // The Length test adds nothing beyond IsNullOrEmpty. A code of only F
                        // passes an empty string to base32_to_minsan, which returns 000000000.
                        if ((!String.IsNullOrEmpty(incentcode)) && (incentcode.Length >= 1) && (incentcode[0] == 'F'))
                        {
                            XmlNode prestazione = xdoc.CreateElement("prestazione");
                            component.AppendChild(prestazione);

                            XmlNode node = xdoc.CreateElement("datainizio");
                            // The null-conditional operator gives null when the date is missing,
                            // unlike the 00010101 that GetValueOrDefault gives in other sections.
                            node.InnerText = concessione_pt.data_autorizzazione?.ToString(DATAFOR);
                            prestazione.AppendChild(node);

                            node = xdoc.CreateElement("datafine");
                            node.InnerText = concessione_pt.data_fine_autorizz?.ToString(DATAFOR);
                            prestazione.AppendChild(node);

                            node = xdoc.CreateElement("aic");
                            // Skips the leading F. For example, F1B converts 1B to 000000042.
                            var sAIC = base32_to_minsan(incentcode.Substring(1));
                            node.InnerText = sAIC;
                            prestazione.AppendChild(node);

                            node = xdoc.CreateElement("descrizione");
                            string t = concessione_pt.note;
                            // A note of the form PT:text carries a protocol number instead of a
                            // description, so it is blanked here and written to protocollopte
                            // below. For the note PT:123, descrizione is empty and protocollopte
                            // is 123. A bare PT: stays as the description, because the length must
                            // exceed 3.
                            if ((!String.IsNullOrEmpty(t))&& (t.Length >3)&& (t.StartsWith("PT:"))) t = "";
                            node.InnerText = t;
                            prestazione.AppendChild(node);

                            node = xdoc.CreateElement("qta");
                            // A missing maximum count is written as 0.
                            node.InnerText = concessione_pt.numero_massimo == null ? "0" : concessione_pt.numero_massimo.ToString();
                            prestazione.AppendChild(node);

                            node = xdoc.CreateElement("classe");
                            prestazione.AppendChild(node);

                            node = xdoc.CreateElement("notaaifa");
                            prestazione.AppendChild(node);

                            node = xdoc.CreateElement("posologia");
                            node.InnerText = "";
                            prestazione.AppendChild(node);

                            node = xdoc.CreateElement("codiceesenzione");
                            prestazione.AppendChild(node);

                            node = xdoc.CreateElement("codiceicd9");
                            prestazione.AppendChild(node);

                            node = xdoc.CreateElement("descrizionediagnosi");
                            prestazione.AppendChild(node);

                            node = xdoc.CreateElement("codicenonsostituibile");
                            prestazione.AppendChild(node);

                            node = xdoc.CreateElement("protocollopte");
                            string t2 = concessione_pt.note;
                            string t3 = string.Empty;
                            // This test is identical to the one used for descrizione, so a note's
                            // text never lands in both elements.
                            if ((!String.IsNullOrEmpty(t2)) && (t2.Length > 3) && (t2.StartsWith("PT:")))
                            {
                                t3 = t2.Substring(3);
                            }
                            node.InnerText = t3;
                            prestazione.AppendChild(node);

                            prestazione.AppendChild(node);
                        } //fine if se è una ricetta
                    }// fine foreach interno
                }//fine foreach esterno
            }
            catch (Exception e)
            {
                throw e;
            }

            return component;
        }

        /// <summary>
        /// Writes one esenzione for each row that has both an exemption code and a cp_code and
        /// whose code the exemption adapter resolves. Rows that are not resolved are dropped
        /// without logging.
        /// </summary>
        private XmlNode creaNodoEsenzioni(XmlDocument xdoc, List<object> esenzioni)
        {
            XmlNode component = xdoc.CreateElement("esenzioni");
            foreach (List<cart_paz_ese> item in esenzioni)
            {
                foreach (var esenzione in item)
                {
                    // Both codes are needed because the written value joins the resolved number
                    // with cp_code.
                    if ((!String.IsNullOrEmpty(esenzione.cod_ese))&& (!String.IsNullOrEmpty(esenzione.cp_code)))
                    {
                        string codiceEsenzione = "";

                        List<IEsenzioneBase> esenzioniTrovate;
                        // Only the first match is used when the adapter returns several.
                        esenzioniTrovate = esenzioneAdapter.GetEsenzioneFromCodice(esenzione.cod_ese);
                        if ((esenzioniTrovate != null) && (esenzioniTrovate.Count >0))
                        {
                            // Joined as Numero, a dot and cp_code: Numero X and cp_code 12 give
                            // X.12.
                            codiceEsenzione = esenzioniTrovate[0].Numero + "." + esenzione.cp_code;
                        }                        

                        // An empty result means the lookup found nothing, and the row produces no
                        // element.
                        if (!String.IsNullOrEmpty(codiceEsenzione))
                        {
                            XmlNode prestazione = xdoc.CreateElement("esenzione");
                            component.AppendChild(prestazione);

                            XmlNode node = xdoc.CreateElement("codiceesenzione");
                            node.InnerText = codiceEsenzione;
                            prestazione.AppendChild(node);

                            node = xdoc.CreateElement("descrizionesenzione");
                            node.InnerText = esenzione.motese;
                            prestazione.AppendChild(node);

                            node = xdoc.CreateElement("datadecorrenza");
                            node.InnerText = esenzione.dese?.ToString(DATAFOR);
                            prestazione.AppendChild(node);

                            node = xdoc.CreateElement("datascadenza");
                            node.InnerText = esenzione.dscdese?.ToString(DATAFOR);
                            prestazione.AppendChild(node);
                        }
                    }
                }
            }
            return component;
        }

        /// <summary>
        /// Writes identity and contact elements and returns, through out parameters, the patient's
        /// tax code and contact row for later sections. Each argument list holds at most one
        /// element, and a list whose count is not one is ignored. When an inner list holds several
        /// rows, each row adds elements and the last row's values end up in the out parameters.
        /// </summary>
        private XmlNode creaNodoAnagrafica(XmlDocument xdoc, List<object> pazienti, List<object> nos_002, out string codicefiscalepaziente, out nos_002 nospaziente)
        {
            XmlNode component = xdoc.CreateElement("anagrafica");
            codicefiscalepaziente = string.Empty;
            nospaziente = null;

            try
            {
                // The cast holds because DeserializeDataToSync stores a List of pazienti as the
                // single element.
                List<pazienti> pazlist = (List<pazienti>)((pazienti.Count == 1) ? pazienti[0] : null);
                List<nos_002> nos_list = (List<nos_002>)((nos_002.Count == 1) ? nos_002[0] : null);

                // Without a patient list, codicefiscalepaziente stays empty and the certificate
                // section writes an empty tax code.
                if (pazlist != null)
                {
                    foreach (var paz in pazlist)
                    {
                        XmlNode node = xdoc.CreateElement("idcartella");
                        // idcartella is written empty inside anagrafica; the folder id travels in
                        // the header's parametri instead.
                        node.InnerText = "";
                        component.AppendChild(node);

                        node = xdoc.CreateElement("codicefiscale");
                        node.InnerText = paz.codice_fiscale;
                        component.AppendChild(node);
                        codicefiscalepaziente = paz.codice_fiscale;

                        node = xdoc.CreateElement("cognome");
                        node.InnerText = paz.cognome;
                        component.AppendChild(node);

                        node = xdoc.CreateElement("nome");
                        node.InnerText = paz.nome;
                        component.AppendChild(node);
                    }
                }

                // Without a contact list, nospaziente stays null and certificates get an empty
                // residenza element.
                if (nos_list != null)
                {
                    foreach (var nos in nos_list)
                    {
                        XmlNode node = xdoc.CreateElement("cellulare");
                        node.InnerText = nos.tel_cell;
                        component.AppendChild(node);

                        node = xdoc.CreateElement("email");
                        node.InnerText = nos.email;
                        component.AppendChild(node);
                        // Kept for creaNodoInpsMalattia, which reads the residence fields from
                        // this row.
                        nospaziente = nos;

                    }
                }


            }
            catch (Exception e)
            {
                throw e;
            }

            return component;
        }

        /// <summary>
        /// Deletes the remote holder's user record through a storage object that is disposed right
        /// after the call.
        /// </summary>
        internal void DeleteTitolareOspite(string sCFtitolareRemoto)
        {
            using (var d_Storage = new MilleDbStorageFreenet(connMaster))
            {
                d_Storage.DeleteUser(sCFtitolareRemoto);
            }

        }

        /// <summary>
        /// Delegates deletion of the patient to a patient adapter built from the same connection
        /// parameters, passing false as its second argument.
        /// </summary>
        internal void DeletePatient(string patientid)
        {
            IPatientAdapter<IPaziente> itemporaryadapter = new PazienteAdapter(connMaster);
            itemporaryadapter.DeletePatient(patientid, false);
        }

        /// <summary>
        /// Writes one vaccinazione per row. For each row it opens a storage object to run
        /// Trova_va_scad with the row and dt before va_scad is read, and then looks up a
        /// risk-category name from the row's ora value through another storage object. Each
        /// vaccination therefore costs two storage objects.
        /// </summary>
        private XmlNode creaNodoVaccini(XmlDocument xdoc, List<object> vaccini, DateTime dt)
        {
            XmlNode component = xdoc.CreateElement("vaccinazioni");

            foreach (List<cart_vaccini> item in vaccini)
            {
                foreach (var vaccinazione in item)
                {
                    XmlNode vaccino = xdoc.CreateElement("vaccinazione");
                    component.AppendChild(vaccino);

                    XmlNode node = xdoc.CreateElement("datavaccinazione");
                    // A missing vaccination date gives an empty string rather than 00010101.
                    node.InnerText = (vaccinazione.va_data.HasValue)?(vaccinazione.va_data.Value.ToString(DATAFOR)):string.Empty;
                    vaccino.AppendChild(node);

                    string[] minutivaccino;

                    // Must run before va_scad is read just below, so the recall date reflects this
                    // call on the row.
                    using (var d_Storage = new MilleDbStorageFreenet(connMaster))
                    {
                        d_Storage.Trova_va_scad(vaccinazione, dt);
                    }

                    node = xdoc.CreateElement("datarichiamo");
                    node.InnerText = (vaccinazione.va_scad.HasValue) ? (vaccinazione.va_scad.Value.ToString(DATAFOR)) : string.Empty;
                    vaccino.AppendChild(node);

                    node = xdoc.CreateElement("vaccino");
                    node.InnerText = vaccinazione.va_tipo;
                    vaccino.AppendChild(node);

                    node = xdoc.CreateElement("prodotto");
                    node.InnerText = vaccinazione.co_des;
                    vaccino.AppendChild(node);

                    // Collapses runs of spaces and keeps only the first word of the lot field:
                    // AB12 followed by several spaces and more text gives AB12. A null lot gives
                    // an empty string, and a leading space makes the first token empty.
                    minutivaccino = Regex.Replace((String.IsNullOrEmpty(vaccinazione.lotto)?"": vaccinazione.lotto), @" +", " ").Split(new Char[] { ' ' });
                    node = xdoc.CreateElement("lotto");
                    // Split always returns at least one element, so the first token is always
                    // written.
                    if (minutivaccino.Length > 0) node.InnerText = minutivaccino[0]; ;
                    vaccino.AppendChild(node);

                    node = xdoc.CreateElement("motivo");
                    // Opens a separate storage object for each vaccination to resolve the category
                    // name.
                    node.InnerText = trovaNomeCategoriaDiRischio(vaccinazione.ora);
                    vaccino.AppendChild(node);

                    node = xdoc.CreateElement("note");
                    node.InnerText = vaccinazione.va_note;
                    vaccino.AppendChild(node);
                }
            }
            return component;
        }

        /// <summary>
        /// Looks up the risk-category name for the given code through its own short-lived storage
        /// object; the result becomes the motivo element.
        /// </summary>
        private string trovaNomeCategoriaDiRischio(string ora)
        {
            string nome_cat_rischio = string.Empty;
            using (var master = new MilleDbStorageFreenet(connMaster))
            {
                nome_cat_rischio = master.GetCategoriaRischio(ora);
            }

            return nome_cat_rischio;
        }

        /// <summary>
        /// Writes one certificato for each row whose ce_des mentions inps in any letter case, with
        /// dati, lavoratore, residenza, reperibilita and malattia children. Annulled certificates
        /// get dataannullamento and no illness dates; all others get dataricezione, dataInizio and
        /// dataFine.
        /// </summary>
        private XmlNode creaNodoInpsMalattia(XmlDocument xdoc, List<object> certificati, string codicefiscalepaziente, nos_002 nospaziente)
        {
            XmlNode component = xdoc.CreateElement("inpsmalattia");

            foreach (List<cart_certif> item in certificati)
            {
                foreach (var certificato in item)
                {
                    string informativaall19ce = certificato.ce_des;
                    // Only certificates whose ce_des mentions inps in any letter case are
                    // reported; the rest are skipped.
                    if ((!String.IsNullOrEmpty(informativaall19ce))&&(informativaall19ce.ToLower().Contains("inps")))
                    {

                        string datainiziomalattia = null;
                        string datafinemalattia = null;

                        bool isannullato = informativaall19ce.ToUpper().Contains("ANNUL");
                        bool isrettificato = informativaall19ce.ToUpper().Contains("RETT");
                        // The type comes from ce_des: text containing ANNUL gives A, otherwise
                        // text containing RETT gives C, otherwise I. ANNUL wins when both words
                        // occur.
                        string tipocert = (isannullato) ? "A" : ((isrettificato) ? "C" : "I");
                        bool isApertura = (!isannullato);

                        int ngiorni = 0;
                        int ngiorninumerici;
                        // ce_progn is a day count stored as text. A value that does not parse
                        // counts as 0 days, which makes the end date equal to the start date.
                        if (int.TryParse(certificato.ce_progn, out ngiorninumerici))
                        {
                            ngiorni = ngiorninumerici;
                        }
                        // The end date is the start date plus ngiorni: a start date with ce_progn
                        // 5 gives the day five days later. Without ce_inimal both dates stay null.
                        if (certificato.ce_inimal != null)
                        {
                            datainiziomalattia = certificato.ce_inimal?.ToString(DATAFOR);
                            DateTime dt = certificato.ce_inimal.Value.AddDays(ngiorni) ;
                            datafinemalattia = dt.ToString(DATAFOR);
                        }


                        XmlNode xnode = xdoc.CreateElement("certificato");
                        component.AppendChild(xnode);
                        XmlNode prestazione = xdoc.CreateElement("dati");
                        xnode.AppendChild(prestazione);

                        XmlNode node = xdoc.CreateElement("protocollo");
                        node.InnerText = certificato.ce_code;
                        prestazione.AppendChild(node);

                        node = xdoc.CreateElement("protocollo_precedente");
                        node.InnerText = string.Empty;
                        prestazione.AppendChild(node);

                        // Release date taken from data_open, or 00010101 when it is absent. It is
                        // used for the receipt or annulment date and for dataRilascio.
                        string datacert = certificato.data_open.GetValueOrDefault().ToString(DATAFOR);
                        // isApertura is the negation of isannullato, so the else-if branch runs
                        // exactly for annulled certificates and one of the two dates is always
                        // written.
                        if (isApertura)
                        {
                            node = xdoc.CreateElement("dataricezione");
                            node.InnerText = datacert;
                            prestazione.AppendChild(node);
                        }else if (isannullato)
                        {
                            node = xdoc.CreateElement("dataannullamento");
                            node.InnerText = datacert;
                            prestazione.AppendChild(node);
                        }


                        XmlNode xnode2 = xdoc.CreateElement("lavoratore");
                        xnode.AppendChild(xnode2);
                            node = xdoc.CreateElement("codicefiscale");
                            // Tax code captured while handling anagrafica; it is empty when no
                            // patient row was found.
                            node.InnerText = (string.IsNullOrEmpty(codicefiscalepaziente))? "": codicefiscalepaziente;
                            xnode2.AppendChild(node);

                        XmlNode xnode3 = xdoc.CreateElement("residenza");
                        xnode.AppendChild(xnode3);
                        // The residence elements appear only if a contact row was found; otherwise
                        // residenza has no children.
                        if (nospaziente != null)
                        {
                            node = xdoc.CreateElement("via");
                            node.InnerText = nospaziente.resid_indi;
                            xnode3.AppendChild(node);

                            node = xdoc.CreateElement("civico");
                            node.InnerText = nospaziente.resid_civico;
                            xnode3.AppendChild(node);

                            node = xdoc.CreateElement("cap");
                            node.InnerText = nospaziente.resid_cap;
                            xnode3.AppendChild(node);

                            node = xdoc.CreateElement("comune");
                            node.InnerText = nospaziente.comu_resid;
                            xnode3.AppendChild(node);

                            node = xdoc.CreateElement("provincia");
                            node.InnerText = nospaziente.resid_pro;
                            xnode3.AppendChild(node);
                        }


                        // reperibilita is always written with all its fields empty.
                        XmlNode xnode4 = xdoc.CreateElement("reperibilita");
                        xnode.AppendChild(xnode4);
                        node = xdoc.CreateElement("cognome");
                        node.InnerText = "";
                        xnode4.AppendChild(node);
                        node = xdoc.CreateElement("indirizzo");
                        node.InnerText = "";
                        xnode4.AppendChild(node);
                        node = xdoc.CreateElement("via");
                        node.InnerText = "";
                        xnode4.AppendChild(node);
                        node = xdoc.CreateElement("civico");
                        node.InnerText = "";
                        xnode4.AppendChild(node);
                        node = xdoc.CreateElement("cap");
                        node.InnerText = "";
                        xnode4.AppendChild(node);
                        node = xdoc.CreateElement("comune");
                        node.InnerText = "";
                        xnode4.AppendChild(node);
                        node = xdoc.CreateElement("provincia");
                        node.InnerText = "";
                        xnode4.AppendChild(node);

                        XmlNode xnode5 = xdoc.CreateElement("malattia");
                        xnode.AppendChild(xnode5);
                        node = xdoc.CreateElement("ruolomedico");
                        // A fixed role value is written for every certificate.
                        node.InnerText = "01";
                        xnode5.AppendChild(node);

                        node = xdoc.CreateElement("dataRilascio");
                        node.InnerText = datacert;
                        xnode5.AppendChild(node);
                        if (isApertura)
                        {
                            node = xdoc.CreateElement("dataInizio");
                            node.InnerText = datainiziomalattia;
                            xnode5.AppendChild(node);
                            node = xdoc.CreateElement("dataFine");
                            node.InnerText = datafinemalattia;
                            xnode5.AppendChild(node);
                        }
                        
                            // visita, giornataLavorata and trauma are written empty whatever the
                            // certificate type.
                            node = xdoc.CreateElement("visita");
                            node.InnerText = string.Empty;
                            xnode5.AppendChild(node);
                            node = xdoc.CreateElement("tipocertificato");
                            node.InnerText = tipocert;
                            xnode5.AppendChild(node);

                            XmlNode diagnosi = xdoc.CreateElement("diagnosi");
                            xnode5.AppendChild(diagnosi);
                            string cp_code = string.Empty;
                            string pr_descr = string.Empty;
                            // Fetches the code and description of the certificate's linked
                            // problem, using its patient code and problem code, and writes them as
                            // the diagnosis.
                            trovaProblemaEsteso(certificato.codice, certificato.pb_code, out cp_code, out pr_descr);
                            node = xdoc.CreateElement("codiceDiagnosi");
                            node.InnerText = cp_code;
                            diagnosi.AppendChild(node);
                            node = xdoc.CreateElement("noteDiagnosi");
                            node.InnerText = pr_descr;
                            diagnosi.AppendChild(node);
                            node = xdoc.CreateElement("giornataLavorata");
                            node.InnerText = string.Empty;
                            xnode5.AppendChild(node);
                            node = xdoc.CreateElement("trauma");
                            node.InnerText = string.Empty;
                            xnode5.AppendChild(node);
                    }// fine if
                }// fine foreach interno
            }//fine foreach esterno
            return component;
        }


        /// <summary>
        /// Writes one misura for each entry in misure, in insertion order, so it must run after
        /// both aggiorna methods. A field never set on an entry is written from a null string, and
        /// ritmocardiaco is always empty.
        /// </summary>
        private XmlNode creaNodoMisure(XmlDocument xdoc)
        {
            XmlNode component = xdoc.CreateElement("misure");

            foreach (Misura _misura in misure)
            {
                XmlNode misura = xdoc.CreateElement("misura");
                component.AppendChild(misura);

                XmlNode node = xdoc.CreateElement("data");
                node.InnerText = _misura.data;
                misura.AppendChild(node);

                node = xdoc.CreateElement("pesokg");
                node.InnerText = _misura.peso;
                misura.AppendChild(node);

                node = xdoc.CreateElement("altezzacm");
                node.InnerText = _misura.altezza;
                misura.AppendChild(node);

                node = xdoc.CreateElement("cccm");
                node.InnerText = _misura.ccranio;
                misura.AppendChild(node);

                node = xdoc.CreateElement("pmin");
                node.InnerText = _misura.pmin;
                misura.AppendChild(node);

                node = xdoc.CreateElement("pmax");
                node.InnerText = _misura.pmax;
                misura.AppendChild(node);

                node = xdoc.CreateElement("cvitacm");
                node.InnerText = _misura.cvita;
                misura.AppendChild(node);

                node = xdoc.CreateElement("freqcardiaca");
                node.InnerText = _misura.freqc;
                misura.AppendChild(node);

                node = xdoc.CreateElement("ritmocardiaco");
                node.InnerText = string.Empty;
                misura.AppendChild(node);
            }
            return component;
        }

        /// <summary>
        /// Merges pressure rows into misure by date. The search keeps the last entry with the same
        /// date whose empty marker is still unset, and adds a new entry when there is none. The
        /// entry is then marked, so a second pressure reading on the same date gets its own entry:
        /// two readings on one day give two entries with that date.
        /// </summary>
        private void aggiornaMisurePressione(List<object> pressioni)
        {

            foreach (List<cart_press> item in pressioni)
            {
                foreach (var pressione in item)
                {
                    // A missing date becomes 00010101, so all undated rows share that entry date.
                    DateTime dt = pressione.data_open.GetValueOrDefault();
                    string data = String.Empty;
                    data = dt.ToString(DATAFOR);

                    string pmax = pressione.p_max;
                    string pmin = pressione.p_min;
                    string freqc = pressione.frequenza.ToString();


                    int indice = -1;
                    // There is no break, so the last matching index wins.
                    for (int i = 0; i < misure.Count; i++)
                    {
                        if ((data.Equals(misure[i].data)) && (String.IsNullOrEmpty(misure[i].empty)))
                        {
                            indice = i;
                        }
                    }
                    if (indice == -1)
                    {
                        Misura _misura = new Misura();
                        _misura.data = data;
                        misure.Add(_misura);
                        indice = misure.Count - 1;
                    }

                    // Marking the entry stops later pressure rows from reusing it.
                    // aggiornaMisureAltriAccertamenti ignores this marker.
                    misure[indice].empty = "no";
                    misure[indice].pmax = pmax;
                    misure[indice].pmin = pmin;
                    misure[indice].freqc = freqc;
                }
            }
        }

        /// <summary>
        /// Merges the four measurement codes into misure by date, matching the last entry with that
        /// date whatever its marker. If aggiornaMisurePressione made two entries for one day, a
        /// weight taken that day lands in the second. A later row with the same code and date
        /// overwrites the earlier value.
        /// </summary>
        private void aggiornaMisureAltriAccertamenti(List<object> accertamenti)
        {
            foreach (List<cart_accert> item in accertamenti)
            {
                foreach (var accertamento in item)
                {
                    string ac_code = accertamento.ac_code;
                    // isMisura and the switch below list the same four codes, so adding a code
                    // needs both places. creaNodoPrestazioni also uses isMisura to keep these rows
                    // out of prestazioni.
                    if (isMisura(ac_code))
                    {

                        DateTime dt = accertamento.data_open.GetValueOrDefault();
                        String data = String.Empty;
                        data = dt.ToString(DATAFOR);


                        int indice = -1;
                        for (int i = 0; i < misure.Count; i++)
                        {
                            if (data.Equals(misure[i].data))
                            {
                                indice = i;
                            }
                        }
                        if (indice == -1)
                        {
                            Misura _misura = new Misura();
                            _misura.data = data;
                            misure.Add(_misura);
                            indice = misure.Count - 1;
                        }

                        // 1935 fills altezza, 1946 fills peso, 2074 fills ccranio and 3560 fills
                        // cvita; isMisura already restricted ac_code to these four values.
                        switch (ac_code)
                        {
                            case ("1935"):
                                misure[indice].altezza = accertamento.ac_val;
                                break;
                            case ("1946"):
                                misure[indice].peso = accertamento.ac_val;
                                break;
                            case ("2074"):
                                misure[indice].ccranio = accertamento.ac_val;
                                break;
                            case ("3560"):
                                misure[indice].cvita = accertamento.ac_val;
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes one accesso for each incentive row of tipo P whose code belongs to the set for
        /// nomenodo: five codes for adi and two for adp. Any other nomenodo produces an element
        /// with no children.
        /// </summary>
        private XmlNode creaNodoAdiAdp(XmlDocument xdoc, List<object> prestazioni_incentivanti, string nomenodo)
        {
            XmlNode component = xdoc.CreateElement(nomenodo);

            foreach (List<cart_incent> item in prestazioni_incentivanti)
            {
                foreach (var cart_incent in item)
                {
                    string tipo = cart_incent.tipo;
                    string codice = cart_incent.incent_code;
                    // Equals is called on tipo and incent_code themselves, so every incentive row
                    // is expected to carry both values.
                    if ((tipo.Equals("P"))
                        && (((nomenodo.Equals("adi")) && ((codice.Equals("0000024")) || (codice.Equals("0000197")) || (codice.Equals("0000198")) || (codice.Equals("0000199")) || (codice.Equals("0000201"))))
                        || ((nomenodo.Equals("adp")) && ((codice.Equals("0000023")) || (codice.Equals("0000200"))))
                        ))
                    {
                        XmlNode xnode = xdoc.CreateElement("accesso");
                        component.AppendChild(xnode);

                        XmlNode node = xdoc.CreateElement("data");
                        node.InnerText = cart_incent.data_open.GetValueOrDefault().ToString(DATAFOR);
                        xnode.AppendChild(node);

                        // codiceicd9 is written empty; only the diagnosis text is sent.
                        node = xdoc.CreateElement("codiceicd9");
                        node.InnerText = string.Empty;
                        xnode.AppendChild(node);

                        node = xdoc.CreateElement("descrizionediagnosi");
                        node.InnerText = cart_incent.diagnosi;
                        xnode.AppendChild(node);

                        node = xdoc.CreateElement("descrizione");
                        node.InnerText = cart_incent.descriz;
                        xnode.AppendChild(node);
                    }
                }
            }
            return component;
        }

        /// <summary>
        /// Writes one diario per annotation, with no filtering. Each row opens a storage object to
        /// look up the ICD9 code of its linked problem.
        /// </summary>
        private XmlNode creaNodoDiarioClinico(XmlDocument xdoc, List<object> annotazioni)
        {
            XmlNode component = xdoc.CreateElement("diarioclinico");

            foreach (List<cart_descriz> item in annotazioni)
            {
                foreach (var annotazione in item)
                {
                    string ftmp = annotazione.de_flag;
                    string ntmp = string.Empty;
                    // de_flag N, O, S and R map to fixed labels. Any other value, null included,
                    // is written unchanged.
                    switch (ftmp)
                    {
                        case "N":
                            ntmp = "Soggettività";
                            break;
                        case "O":
                            ntmp = "Oggettività";
                            break;
                        case "S":
                            ntmp = "Valutazione";
                            break;
                        case "R":
                            ntmp = "Piano di risoluzione";
                            break;
                        default:
                            ntmp = ftmp;
                            break;
                    }

                    XmlNode xnode = xdoc.CreateElement("diario");
                    component.AppendChild(xnode);

                    XmlNode node = xdoc.CreateElement("tipo");
                    node.InnerText = ntmp;
                    xnode.AppendChild(node);

                    node = xdoc.CreateElement("codiceicd9");
                    node.InnerText = trovaCodiceIcd9Problema(annotazione.codice, annotazione.pb_code);
                    xnode.AppendChild(node);

                    node = xdoc.CreateElement("data");
                    // A missing data_open is written as 00010101.
                    node.InnerText = annotazione.data_open.GetValueOrDefault().ToString(DATAFOR);
                    xnode.AppendChild(node);

                    node = xdoc.CreateElement("descrizione");
                    node.InnerText = annotazione.de_descr;
                    xnode.AppendChild(node);
                }
            }

            return component;
        }


        /// <summary>
        /// Returns the ICD9 code of the problem identified by a patient code and a problem code,
        /// using a short-lived storage object.
        /// </summary>
        private string trovaCodiceIcd9Problema(string codicepaziente, string pb_code)
        {
            string codiceicd9 = string.Empty;

            using (var master = new MilleDbStorageFreenet(connMaster))
            {
                codiceicd9 = master.GetProblemaIcd9(codicepaziente, pb_code);
            }
            return codiceicd9;
        }

        /// <summary>
        /// cp_code is preset to empty, and the storage call then sets both out values.
        /// </summary>
        private void trovaProblemaEsteso(string codicepaziente, string pb_code, out string cp_code, out string pr_descr)
        {
            cp_code = string.Empty;
            using (var master = new MilleDbStorageFreenet(connMaster))
            {
                master.GetProblema(codicepaziente, pb_code, out cp_code, out pr_descr);
            }
        }

        /// <summary>
        /// Writes one problema for each row with a non-empty cp_code; rows without one are skipped.
        /// </summary>
        private XmlNode creaNodoProblemi(XmlDocument xdoc, List<object> problemi)
        {
            XmlNode component = xdoc.CreateElement("problemi");
            foreach (List<cart_pazpbl> item in problemi)
            {
                foreach (var problema in item)
                {
                    if (!String.IsNullOrEmpty(problema.cp_code))
                    {
                        XmlNode prestazione = xdoc.CreateElement("problema");
                        component.AppendChild(prestazione);

                        XmlNode node = xdoc.CreateElement("codiceicd9");
                        node.InnerText = problema.cp_code;
                        prestazione.AppendChild(node);

                        node = xdoc.CreateElement("datainizio");
                        node.InnerText = problema.data_open.GetValueOrDefault().ToString(DATAFOR);
                        prestazione.AppendChild(node);

                        node = xdoc.CreateElement("datafine");
                        // An open problem has no data_close, so the null-conditional operator
                        // gives null here instead of 00010101.
                        node.InnerText = problema.data_close?.ToString(DATAFOR);
                        prestazione.AppendChild(node);

                        node = xdoc.CreateElement("descrizione");
                        node.InnerText = problema.nome_pbl;
                        prestazione.AppendChild(node);
                    }
                }
            }

            return component;
        }

        /// <summary>
        /// Writes one allergia for each intolerance row, with no filtering, and types every one as
        /// I.
        /// </summary>
        private XmlNode creaNodoAllergie(XmlDocument xdoc, List<object> allergie)
        {
            XmlNode component = xdoc.CreateElement("allergie");
            foreach (List<cart_intoll> item in allergie)
            {
                foreach (var allergia in item)
                {
                    XmlNode prestazione = xdoc.CreateElement("allergia");
                    component.AppendChild(prestazione);

                    XmlNode node = xdoc.CreateElement("codiceatc");
                    node.InnerText = allergia.co_atc;
                    prestazione.AppendChild(node);

                    node = xdoc.CreateElement("codiceaic");
                    node.InnerText = allergia.in_codifa;
                    prestazione.AppendChild(node);

                    node = xdoc.CreateElement("descrizionemolecola");
                    node.InnerText = allergia.in_codes;
                    prestazione.AppendChild(node);

                    node = xdoc.CreateElement("datainizio");
                    node.InnerText = allergia.data_open.GetValueOrDefault().ToString(DATAFOR);
                    prestazione.AppendChild(node);

                    node = xdoc.CreateElement("tipo");
                    node.InnerText = "I";
                    prestazione.AppendChild(node);

                    node = xdoc.CreateElement("note");
                    node.InnerText = allergia.in_nota;
                    prestazione.AppendChild(node);
                }
            }
            return component;
        }

        /// <summary>
        /// Combines three sources into one prestazioni element, in this order: non-measurement
        /// tests typed by accertTipoToFreenet, all therapy rows typed F, and concessions whose
        /// incent_code is empty or does not start with F, typed P. Concessions starting with F go
        /// to farmaciPT instead, so the two conditions are complements.
        /// </summary>
        private XmlNode creaNodoPrestazioni(XmlDocument xdoc, List<object> accertamenti, List<object> terapie, List<object> prestazioni)
        {
            XmlNode component = xdoc.CreateElement("prestazioni");
            foreach (List<cart_accert> item in accertamenti)
            {
                foreach (var accertamento in item)
                {
                    string ac_code = accertamento.ac_code;
                    // Measurement codes are reported under misure, not here.
                    if (!isMisura(ac_code))
                    {
                        // The type can be empty, for example for the excluded test kinds, but the
                        // row is still written.
                        string freenettipo = accertTipoToFreenet(accertamento.ac_tipo, accertamento.ac_nt_code);

                        XmlNode prestazione = xdoc.CreateElement("prestazione");
                        component.AppendChild(prestazione);

                        XmlNode node = xdoc.CreateElement("tipo");
                        node.InnerText = freenettipo;
                        prestazione.AppendChild(node);

                        // Gives the request date, or a presumed execution date when the request
                        // date is missing, or an empty string when both are absent.
                        string datarichiesta = dammiDataRichiesta(accertamento);
                        node = xdoc.CreateElement("data");
                        node.InnerText = datarichiesta;
                        prestazione.AppendChild(node);

                        node = xdoc.CreateElement("qta");
                        node.InnerText = string.Empty;
                        prestazione.AppendChild(node);

                        node = xdoc.CreateElement("codiceprestazione");
                        node.InnerText = accertamento.ac_nt_code;
                        prestazione.AppendChild(node);

                        node = xdoc.CreateElement("descrizione");
                        node.InnerText = accertamento.ac_des;
                        prestazione.AppendChild(node);

                        node = xdoc.CreateElement("classe");
                        node.InnerText = string.Empty;
                        prestazione.AppendChild(node);

                        node = xdoc.CreateElement("notaaifa");
                        node.InnerText = string.Empty;
                        prestazione.AppendChild(node);

                        node = xdoc.CreateElement("posologia");
                        node.InnerText = string.Empty;
                        prestazione.AppendChild(node);

                        node = xdoc.CreateElement("flagubdp");
                        node.InnerText = string.Empty;
                        prestazione.AppendChild(node);

                        node = xdoc.CreateElement("codiceesenzione");
                        node.InnerText = accertamento.cod_ese;
                        prestazione.AppendChild(node);

                        node = xdoc.CreateElement("codiceicd9");
                        node.InnerText = string.Empty;
                        prestazione.AppendChild(node);

                        node = xdoc.CreateElement("descrizionediagnosi");
                        node.InnerText = string.Empty;
                        prestazione.AppendChild(node);

                        node = xdoc.CreateElement("datarisultato");
                        // The result date is data_open only when ac_val is non-blank; a blank or
                        // whitespace-only result leaves it empty.
                        node.InnerText = (((string.IsNullOrEmpty(accertamento.ac_val)) || (accertamento.ac_val.Trim().Equals(""))) ? "": accertamento.data_open.GetValueOrDefault().ToString(DATAFOR));
                        prestazione.AppendChild(node);

                        node = xdoc.CreateElement("risultato");
                        node.InnerText = accertamento.ac_val;
                        prestazione.AppendChild(node);

                        node = xdoc.CreateElement("patologico");
                        // 1, T or TRUE becomes S, and everything else becomes N. Matching is
                        // case-sensitive, so true gives N.
                        node.InnerText = normalizzavalore(accertamento.ac_out,"B");
                        prestazione.AppendChild(node);

                        node = xdoc.CreateElement("note");
                        node.InnerText = accertamento.ac_mem;
                        prestazione.AppendChild(node);
                    }
                }
            }
            // Every therapy row is written, typed F, with the pack count as qta and the product
            // code as codiceprestazione.
            foreach (List<cart_terap> item in terapie)
            {
                foreach (var terapia in item)
                {
                    XmlNode prestazione = xdoc.CreateElement("prestazione");
                    component.AppendChild(prestazione);

                    XmlNode node = xdoc.CreateElement("tipo");
                    node.InnerText = "F"; ;
                    prestazione.AppendChild(node);

                    node = xdoc.CreateElement("data");
                    node.InnerText = terapia.data_open.GetValueOrDefault().ToString(DATAFOR);
                    prestazione.AppendChild(node);

                    node = xdoc.CreateElement("qta");
                    node.InnerText = terapia.te_npezzi;
                    prestazione.AppendChild(node);

                    node = xdoc.CreateElement("codiceprestazione");
                    node.InnerText = terapia.co_codifa;
                    prestazione.AppendChild(node);

                    node = xdoc.CreateElement("descrizione");
                    node.InnerText = terapia.co_des;
                    prestazione.AppendChild(node);

                    node = xdoc.CreateElement("classe");
                    node.InnerText = terapia.te_fascia;
                    prestazione.AppendChild(node);

                    node = xdoc.CreateElement("notaaifa");
                    node.InnerText = terapia.te_tipo_o;
                    prestazione.AppendChild(node);

                    node = xdoc.CreateElement("posologia");
                    node.InnerText = terapia.po_des;
                    prestazione.AppendChild(node);

                    // A therapy counts as continuous only when te_c_flag is exactly C.
                    String continuativo = ((terapia.te_c_flag != null) && (terapia.te_c_flag.Equals("C")))?"S":"N";
                    node = xdoc.CreateElement("continuativo");
                    node.InnerText = continuativo;
                    prestazione.AppendChild(node);

                    node = xdoc.CreateElement("flagubdp");
                    node.InnerText = string.Empty;
                    prestazione.AppendChild(node);

                    node = xdoc.CreateElement("codiceesenzione");
                    node.InnerText = string.Empty;
                    prestazione.AppendChild(node);

                    node = xdoc.CreateElement("codiceicd9");
                    node.InnerText = string.Empty;
                    prestazione.AppendChild(node);

                    node = xdoc.CreateElement("descrizionediagnosi");
                    node.InnerText = string.Empty;
                    prestazione.AppendChild(node);

                    node = xdoc.CreateElement("datarisultato");
                    node.InnerText = string.Empty;
                    prestazione.AppendChild(node);

                    node = xdoc.CreateElement("risultato");
                    node.InnerText = string.Empty;
                    prestazione.AppendChild(node);

                    node = xdoc.CreateElement("patologico");
                    node.InnerText = string.Empty; ;
                    prestazione.AppendChild(node);

                    node = xdoc.CreateElement("note");
                    node.InnerText = string.Empty;
                    prestazione.AppendChild(node);
                }
            }

            foreach (List<cart_concessioni_pip> item in prestazioni)
            {
                foreach (var concessione in item)
                {
                    string incentcode = concessione.incent_code;
                    // This is the complement of the F test in creaNodoPianiTerapeutici, so null or
                    // empty codes are kept here.
                    if ((String.IsNullOrEmpty(incentcode)) || ((incentcode.Length>=1) &&(incentcode[0] != 'F')))
                    {
                        XmlNode prestazione = xdoc.CreateElement("prestazione");
                        component.AppendChild(prestazione);

                        XmlNode node = xdoc.CreateElement("tipo");
                        node.InnerText = "P"; 
                        prestazione.AppendChild(node);

                        node = xdoc.CreateElement("data");
                        // Uses the update date, not an opening date.
                        node.InnerText = concessione.data_upd.GetValueOrDefault().ToString(DATAFOR);
                        prestazione.AppendChild(node);

                        node = xdoc.CreateElement("qta");
                        // The quantity is fixed at 1 for every concession.
                        node.InnerText = "1";
                        prestazione.AppendChild(node);

                        node = xdoc.CreateElement("codiceprestazione");
                        node.InnerText = concessione.codice;
                        prestazione.AppendChild(node);

                        node = xdoc.CreateElement("descrizione");
                        prestazione.AppendChild(node);

                        node = xdoc.CreateElement("classe");
                        prestazione.AppendChild(node);

                        node = xdoc.CreateElement("notaaifa");
                        prestazione.AppendChild(node);

                        node = xdoc.CreateElement("posologia");
                        prestazione.AppendChild(node);

                        node = xdoc.CreateElement("flagubdp");
                        prestazione.AppendChild(node);

                        node = xdoc.CreateElement("codiceesenzione");
                        prestazione.AppendChild(node);

                        node = xdoc.CreateElement("codiceicd9");
                        prestazione.AppendChild(node);

                        node = xdoc.CreateElement("descrizionediagnosi");
                        prestazione.AppendChild(node);

                        node = xdoc.CreateElement("datarisultato");
                        prestazione.AppendChild(node);

                        node = xdoc.CreateElement("risultato");
                        prestazione.AppendChild(node);

                        node = xdoc.CreateElement("patologico");
                        prestazione.AppendChild(node);

                        node = xdoc.CreateElement("note");
                        node.InnerText = concessione.note;
                        prestazione.AppendChild(node);
                    }
                }
            }

            return component;
        }

        /// <summary>
        /// True for the four codes that aggiornaMisureAltriAccertamenti maps into misure; a null or
        /// empty code is false.
        /// </summary>
        private bool isMisura(string sCodice)
        {
            return ((!string.IsNullOrEmpty(sCodice)) && ((sCodice.Equals("1935")) || (sCodice.Equals("1946")) || (sCodice.Equals("3560")) || (sCodice.Equals("2074"))));
        }


        /// <summary>
        /// Trims the value, turning null into an empty string, then reshapes it by tipo. For B it
        /// maps 0, F and FALSE to N, maps 1, T and TRUE to S, and turns anything else into N. For
        /// DATA it joins characters 1 to 4, 6 to 7 and 9 to 10, so the input must be at least 11
        /// characters long or Substring throws. Any other tipo returns the trimmed text.
        /// </summary>
        private string normalizzavalore(string _valore, string tipo = "", int dimensione = 0)
        {
            string valore = (_valore == null) ? string.Empty : _valore.Trim();
            if (tipo.Equals("DATA"))
            {
                if (valore != null)
                {
                    valore = valore.Substring(1, 4) + valore.Substring(6, 2) + valore.Substring(9, 2);
                }
            }
            else if (tipo.Equals("B"))
            {
                if ((valore.Equals("0")) || (valore.Equals("F")) || (valore.Equals("FALSE")))
                {
                    valore = "N";
                }
                else if ((valore.Equals("1")) || (valore.Equals("T")) || (valore.Equals("TRUE")))
                {
                    valore = "S";
                }
                else
                {
                    valore = "N";
                }
            }
            return valore;
        }

        /// <summary>
        /// Formats the request date with DATAFOR, falling back to a stored presumed execution date,
        /// and returns an empty string when neither exists.
        /// </summary>
        private string dammiDataRichiesta(cart_accert accertamento)
        {
            string sdtModificaDatiValore = "";
            DateTime? daterichiesta = accertamento.data_richiesta;
            if (daterichiesta == null)
            {
                daterichiesta = trovaDataEsecuzionePresunta(accertamento);
            }
            if (daterichiesta != null)
            {
                sdtModificaDatiValore = ((DateTime)daterichiesta).ToString(DATAFOR);
            }
            return sdtModificaDatiValore;
        }

        /// <summary>
        /// Opens its own storage object and looks up the date by the test's patient code and row
        /// id; the result may be null.
        /// </summary>
        private DateTime? trovaDataEsecuzionePresunta(cart_accert accertamento)
        {
            using (var master = new MilleDbStorageFreenet(connMaster))
            {
                return master.trovaDataEsecuzionePresunta(accertamento.codice, accertamento.rowid);

            }

        }

        /// <summary>
        /// Looks up the property named after T, for example cart_press for List of cart_press. It
        /// expects that property to hold a JSON array serialized as a string value, deserializes it
        /// into a List of T, and adds that list as a single element. A missing property leaves
        /// beansToStore unchanged, and a property holding a non-primitive token fails the JValue
        /// cast.
        /// </summary>
        private void DeserializeDataToSync<T>(List<object> beansToStore, JObject obj)
        {
            JValue currentValue = null;
            if ((currentValue = (JValue)obj[typeof(T).Name]) != null)
            {
                beansToStore.Add(JsonConvert.DeserializeObject<List<T>>(currentValue.ToString()));
            }
        }

        /// <summary>
        /// Maps a test's type and tariff code to a one-letter kind, checking in order. An empty
        /// type gives an empty string. The type is upper-cased before it is compared, so lower-case
        /// values match too.
        /// </summary>
        private string accertTipoToFreenet(string _tipo_mw, string _cod_nom_tariff)
        {
            string TipoAccert = "";

            if (!string.IsNullOrEmpty(_tipo_mw))
            {
                string tipo_mw = _tipo_mw.ToUpper();
                // _MW, EO, FAM and RIC give an empty kind. Next, a null tariff, a tariff starting
                // with 90. or 91., or type L, 00 or _SG gives L. Next, a tariff containing 89.7 or
                // 89.01 gives V, and anything else gives S. For type X, tariff 89.01.1 gives V,
                // and tariff 90.1 gives L.
                if ((tipo_mw.Equals("_MW")) || (tipo_mw.Equals("EO")) || (tipo_mw.Equals("FAM")) || (tipo_mw.Equals("RIC")))
                {
                    TipoAccert = "";
                }
                else if ((_cod_nom_tariff == null) || ( _cod_nom_tariff.StartsWith("90.")) || (_cod_nom_tariff.StartsWith("91.")) || (tipo_mw == "L") || (tipo_mw == "00") || (tipo_mw=="_SG"))
                {
                    TipoAccert = "L";
                }
                else if ((_cod_nom_tariff.Contains("89.7")) || ((_cod_nom_tariff.Contains("89.01"))))
                {
                    TipoAccert = "V";
                }
                else
                {
                    TipoAccert = "S";
                }

            }
            return TipoAccert;
        }
        /// <summary>
        /// Reads the string as a base-32 number over a 32-symbol alphabet of ten digits and 22
        /// consonants, most significant symbol first, and returns it as nine digits with leading
        /// zeros. For 1B, B is at index 10 and 1 is at index 1, so the value is 10 plus 1 times 32,
        /// which is 42, and the result is 000000042.
        /// </summary>
        public string base32_to_minsan(string base32)
        {
            string base32_chars = "";
            string digit = "";
            int i = 0;
            int len = 0;
            int value = 0;
            string sParse = "";
            try
            {
                base32_chars = "0123456789BCDFGHJKLMNPQRSTUVWXYZ";
                len = base32.Length;
                value = 0;
                // i counts positions from the right, so the last character has weight 32 to the
                // power 0. A character outside the alphabet gets index -1 and subtracts its
                // weight.
                for (i = 1; i <= len; i++)
                {
                    digit = base32[len - i].ToString();
                    value = value + (base32_chars.IndexOf(digit.ToString()) * (int)Math.Pow(32, (i - 1)));
                }
                // Padding and then keeping the last nine characters always leaves exactly nine: 42
                // becomes 000000042, and a value with more than nine digits loses its leading
                // digits.
                sParse = "000000000" + value.ToString();
                sParse = sParse.Substring(sParse.Length - 9);
            }
            catch (Exception e)
            {
                logger.Debug("errore gestione minsan " + e.Message);
                // Rethrows after logging, so a failed conversion ends creaNodoPianiTerapeutici and
                // the whole message build.
                throw e;
            }
            return sParse;
        }

    }
}
