/*
 * Converts patient data to and from the XML exchanged in "freenet" messages. GetLoadPazienteDati
 * calls one private GetNodo* builder per section. Each builder makes its element in a scratch
 * XmlDocument of its own, and GetLoadPazienteDati deep-imports each result under a single dati
 * root. ParseSalvaPazienteRequest goes the other way: it reads the sections of an incoming dati
 * node back into the lists of a BundlePaziente. The two public response builders wrap content in a
 * freenet envelope with a header whose metodo is caricapaziente or cercapaziente.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

using Freenet.Commons;
using Freenet.Commons.Entities;

namespace FreenetClient.Net45.Xml
{
    /// <summary>
    /// Builds on XmlManagerBase, whose AppendXmlChild, DateToString, StringToDate and
    /// RemoveInvalidXmlChars do all element creation and date or text conversion here. This class
    /// declares no fields, so each method works only on the document it creates or receives.
    /// </summary>
    public class XmlManagerPatient : XmlManagerBase
    {
        #region load paziente

        /// <summary>
        /// Wraps an already prepared payload string in the caricapaziente envelope. The header
        /// always reports esito OK with empty error fields, so this builder has no way to signal a
        /// failure.
        /// </summary>
        public String GetLoadPazienteResponse(String base64Zip)
        {
            XmlDocument xmldoc_request = new XmlDocument();
            XmlDeclaration xmldecl;
            // InnerXml of an XmlDocument includes the declaration. The returned string therefore
            // begins with version 1.0, the encoding name "utf-8" (UTF8.WebName) and standalone
            // "no".
            xmldecl = xmldoc_request.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, "no");
            xmldoc_request.AppendChild(xmldecl);

            XmlElement topElement = xmldoc_request.CreateElement("", "freenet", "");
            xmldoc_request.AppendChild(topElement);

            // AppendXmlChild returns the element it adds, which is why its result can serve as the
            // parent for the header fields below.
            XmlElement headerNode = AppendXmlChild(xmldoc_request, topElement, "header", "");
            AppendXmlChild(xmldoc_request, headerNode, "versione", "1.0");
            AppendXmlChild(xmldoc_request, headerNode, "metodo", "caricapaziente");
            AppendXmlChild(xmldoc_request, headerNode, "esito", "OK");
            AppendXmlChild(xmldoc_request, headerNode, "errorecodice", "");
            AppendXmlChild(xmldoc_request, headerNode, "erroredescrizione", "");

            // The payload goes in as the text of dati, so it is escaped as character data and not
            // parsed as markup.
            AppendXmlChild(xmldoc_request, topElement, "dati", base64Zip);

            return xmldoc_request.InnerXml;
        }

        /// <summary>
        /// Builds the anagrafica element from the patient's identity, addresses, contacts and
        /// assistance dates. It also reads the exemption list to derive tipoassistito.
        /// </summary>
        private XmlElement GetNodoAnagrafica(Paziente paziente, List<Esenzione> esenzioni)
        {
            String tessera = String.Empty;
            XmlDocument xmldoc = new XmlDocument();
            XmlDeclaration xmldecl;
            xmldecl = xmldoc.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, "no");
            xmldoc.AppendChild(xmldecl);

            // The root is created by xmldoc but never appended to it. It still belongs to xmldoc,
            // so the caller has to ImportNode it before adding it elsewhere.
            XmlElement root = xmldoc.CreateElement("", "anagrafica", "");

            // The end of assistance is written only when the revocation date is now or later. A
            // revocation set for tomorrow is output, while one from yesterday leaves
            // fineAssistenza null and passes null to DateToString.
            DateTime? fineAssistenza = null;
            if (paziente.DataRevoca.HasValue)
            {
                DateTime dataRevoca = paziente.DataRevoca.Value;
                if (dataRevoca >= DateTime.Now)
                {
                    fineAssistenza = dataRevoca;
                }
            }

            // The civic number is appended only when present. Via "Roma" with NumeroCivico "5"
            // gives "Roma, 5", and an empty number leaves just "Roma".
            String paz_indirizzo_dom = paziente.Domicilio.Via;
            if (!String.IsNullOrEmpty(paziente.Domicilio.NumeroCivico))
                paz_indirizzo_dom += ", " + paziente.Domicilio.NumeroCivico;

            String paz_indirizzo_res = paziente.Residenza.Via;
            if (!String.IsNullOrEmpty(paziente.Residenza.NumeroCivico))
                paz_indirizzo_res += ", " + paziente.Residenza.NumeroCivico;

            // The fiscal code also serves as idcartella, matching the record identifiers written
            // by GetCercaPazientiResponse.
            AppendXmlChild(xmldoc, root, "idcartella", paziente.CodiceFiscale);
            AppendXmlChild(xmldoc, root, "codicefiscale", paziente.CodiceFiscale);
            AppendXmlChild(xmldoc, root, "tessera", tessera);
            AppendXmlChild(xmldoc, root, "cognome", paziente.Cognome);
            AppendXmlChild(xmldoc, root, "nome", paziente.Nome);
            AppendXmlChild(xmldoc, root, "sesso", paziente.Sesso);
            // Unlike the other dates, the birth date is formatted directly. 5 March 1970 becomes
            // "19700305".
            AppendXmlChild(xmldoc, root, "datanascita", paziente.DataNascita.ToString("yyyyMMdd"));
            AppendXmlChild(xmldoc, root, "comunenascita", paziente.ComuneNascita);
            AppendXmlChild(xmldoc, root, "provincianascita", paziente.ProvinciaNascita);
            AppendXmlChild(xmldoc, root, "indirizzodomicilio", paz_indirizzo_dom);
            AppendXmlChild(xmldoc, root, "comunedomicilio", paziente.Domicilio.Comune);
            AppendXmlChild(xmldoc, root, "provinciadomicilio", paziente.Domicilio.Provincia);
            AppendXmlChild(xmldoc, root, "capdomicilio", paziente.Domicilio.Cap);
            AppendXmlChild(xmldoc, root, "indirizzoresidenza", paz_indirizzo_res);
            AppendXmlChild(xmldoc, root, "comuneresidenza", paziente.Residenza.Comune);
            AppendXmlChild(xmldoc, root, "provinciaresidenza", paziente.Residenza.Provincia);
            AppendXmlChild(xmldoc, root, "capprovincia", paziente.Residenza.Cap);
            AppendXmlChild(xmldoc, root, "aslappartenenza", paziente.AslAppartenenza);
            AppendXmlChild(xmldoc, root, "aslassistenza", paziente.AslAssistenza);
            AppendXmlChild(xmldoc, root, "grupposang", paziente.GruppoSanguigno);
            AppendXmlChild(xmldoc, root, "fattorerh", paziente.Rh);
            AppendXmlChild(xmldoc, root, "telefono", paziente.Telefono);
            AppendXmlChild(xmldoc, root, "cellulare", paziente.Cellulare);
            AppendXmlChild(xmldoc, root, "email", paziente.EMail);
            AppendXmlChild(xmldoc, root, "inizioassistenza", DateToString(paziente.DataSceltaMMG));
            AppendXmlChild(xmldoc, root, "fineassistenza", DateToString(fineAssistenza));

            // Scans the exemptions in list order and keeps only the first one whose CodiceMillewin
            // is one of the six listed codes. If none matches, tipoassistito is written empty.
            String tipoAssistito = String.Empty;
            foreach (Esenzione pe in esenzioni)
            {
                if (pe.CodiceMillewin == "_EE" ||
                    pe.CodiceMillewin == "_UE" ||
                    pe.CodiceMillewin == "_NE" ||
                    pe.CodiceMillewin == "_NX" ||
                    pe.CodiceMillewin == "_ND" ||
                    pe.CodiceMillewin == "_NA")
                {
                    // Drops the first two characters of the code, so "_EE" yields "E" and "_NX"
                    // yields "X".
                    tipoAssistito = pe.CodiceMillewin.Substring(2);
                    break;
                }
            }
            AppendXmlChild(xmldoc, root, "tipoassistito", tipoAssistito);
            AppendXmlChild(xmldoc, root, "note", tessera);

            return root;
        }

        /// <summary>
        /// Writes one esenzione child per exemption, in list order, with the national code, name
        /// and the start and expiry dates. An empty list produces an empty esenzioni element.
        /// </summary>
        private XmlElement GetNodoEsenzioni(List<Esenzione> esenzioni)
        {
            XmlDocument xmldoc = new XmlDocument();
            XmlDeclaration xmldecl;
            xmldecl = xmldoc.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, "no");
            xmldoc.AppendChild(xmldecl);

            XmlElement root = xmldoc.CreateElement("", "esenzioni", "");

            foreach (Esenzione pe in esenzioni)
            {
                XmlElement e = xmldoc.CreateElement("esenzione");
                root.AppendChild(e);

                AppendXmlChild(xmldoc, e, "codiceesenzione", pe.CodiceNazionale);
                AppendXmlChild(xmldoc, e, "descrizioneesenzione", pe.Nome);
                AppendXmlChild(xmldoc, e, "datadecorrenza", DateToString(pe.DataDecorrenza));
                AppendXmlChild(xmldoc, e, "datascadenza", DateToString(pe.DataScadenza));
            }

            return root;
        }

        /// <summary>
        /// Merges two sources into allergia children. Coded problems become tipo "A" entries with
        /// the problem name as the note, and intolerances become tipo "I" entries carrying ATC and
        /// AIC codes.
        /// </summary>
        private XmlElement GetNodoAllergie(List<Problema> problemi, List<Intolleranza> intolleranze)
        {
            String vuota = String.Empty;
            XmlDocument xmldoc = new XmlDocument();
            XmlDeclaration xmldecl;
            xmldecl = xmldoc.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, "no");
            xmldoc.AppendChild(xmldecl);

            XmlElement root = xmldoc.CreateElement("", "allergie", "");

            foreach (Problema p in problemi)
            {
                if (String.IsNullOrEmpty(p.ICD9)) { continue; }
                // Keeps only problems whose ICD9 starts with 995.3, 995.9 or V14. GetNodoProblemi
                // excludes exactly these prefixes, so a coded problem lands in only one of the two
                // sections.
                if (!p.ICD9.StartsWith("995.3") && !p.ICD9.StartsWith("995.9") && !p.ICD9.StartsWith("V14")) { continue; }

                String descrizione = p.NomeProblema;
                // A matching problem with an empty name is skipped as well, so it appears in
                // neither allergie nor problemi.
                if (!String.IsNullOrEmpty(descrizione))
                {
                    XmlElement e = xmldoc.CreateElement("allergia");
                    root.AppendChild(e);

                    AppendXmlChild(xmldoc, e, "codiceatc", vuota);
                    AppendXmlChild(xmldoc, e, "codiceaic", vuota);
                    AppendXmlChild(xmldoc, e, "descrizionemolecola", vuota);
                    AppendXmlChild(xmldoc, e, "datainizio", DateToString(p.DataInizio));
                    AppendXmlChild(xmldoc, e, "tipo", "A");
                    AppendXmlChild(xmldoc, e, "note", descrizione);
                }
            }

            foreach (Intolleranza i in intolleranze)
            {
                String stringaData = DateToString(i.DataRegistrazione);
                String descrizione = i.Nome;
                String breveNota = i.Nota;
                String codiceAic = i.CodiceMinsan;
                String codiceAtc = i.CodiceAtc;

                // The note combines name and free note. Nome "X" with Nota "rash" gives "X rash",
                // and an empty Nota gives just "X".
                if (String.IsNullOrEmpty(breveNota))
                {
                    breveNota = descrizione;
                }
                else
                {
                    breveNota = descrizione + " " + breveNota;
                }

                // An intolerance is kept if it has at least one of name, AIC code or ATC code; a
                // free note on its own does not keep it.
                if (String.IsNullOrEmpty(descrizione) && String.IsNullOrEmpty(codiceAic) && String.IsNullOrEmpty(codiceAtc))
                {
                    continue;
                }

                XmlElement e = xmldoc.CreateElement("allergia");
                root.AppendChild(e);

                AppendXmlChild(xmldoc, e, "codiceatc", codiceAtc);
                AppendXmlChild(xmldoc, e, "codiceaic", codiceAic);
                AppendXmlChild(xmldoc, e, "descrizionemolecola", vuota);
                AppendXmlChild(xmldoc, e, "datainizio", stringaData);
                AppendXmlChild(xmldoc, e, "tipo", "I");
                AppendXmlChild(xmldoc, e, "note", breveNota);
            }

            return root;
        }

        /// <summary>
        /// Returns the text of the first node matching the relative path, or an empty string when
        /// nothing matches. Callers therefore never receive null and cannot tell a missing element
        /// from an empty one.
        /// </summary>
        private String GetValueFromNode(XmlNode node, String nodePath)
        {
            XmlNode xmlNode = node.SelectSingleNode(nodePath);
            if (xmlNode != null)
            {
                return xmlNode.InnerText;
            }

            return String.Empty;
        }

        /// <summary>
        /// Loads a request, locates its dati node and fills a BundlePaziente from the sections it
        /// finds there. Each present section's children become entities, and absent sections leave
        /// empty lists.
        /// </summary>
        public BundlePaziente ParseSalvaPazienteRequest(String xml_request)
        {
            XmlDocument xdoc = new XmlDocument();
            // The DTD is skipped and no external resource is resolved.
            using (XmlReader reader = XmlReader.Create(new System.IO.StringReader(xml_request), new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
            {
                xdoc.Load(reader);
            }
            // Matches a dati element whose parent is freenet anywhere in the document; the first
            // match in document order is used.
            XmlNode xmlDati = xdoc.SelectSingleNode("//freenet/dati");

            // Controllo se è presente anche il nodo dati
            if (xmlDati == null)
            {
                // Without a dati node the caller receives null, not an empty bundle.
                return null;
            }

            BundlePaziente bundlePaziente = new BundlePaziente();

            // A path starting with // is evaluated from the document root, so these lookups search
            // the whole document and not only the inside of dati. Each takes the first match.
            XmlNode esenzioniNode = xmlDati.SelectSingleNode("//esenzioni");
            XmlNode allergieNode = xmlDati.SelectSingleNode("//allergie");
            XmlNode problemiNode = xmlDati.SelectSingleNode("//problemi");
            XmlNode diarioNode = xmlDati.SelectSingleNode("//diarioclinico");
            XmlNode terapieNode = xmlDati.SelectSingleNode("//terapiecroniche");
            XmlNode prestazioniNode = xmlDati.SelectSingleNode("//prestazioni");
            XmlNode misureNode = xmlDati.SelectSingleNode("//misure");
            XmlNode vaccinazioniNode = xmlDati.SelectSingleNode("//vaccinazioni");

            List<Esenzione> esenzioni = new List<Esenzione>();
            List<Intolleranza> intolleranze = new List<Intolleranza>();
            List<FarmacoPrescrizione> farmaci = new List<FarmacoPrescrizione>();
            List<Problema> problemi = new List<Problema>();
            List<Annotazione> diario = new List<Annotazione>();
            List<Accertamento> accertamenti = new List<Accertamento>();
            List<MisuraPressione> misure = new List<MisuraPressione>();
            List<Vaccino> vaccini = new List<Vaccino>();

            if (esenzioniNode != null)
            {
                // Each child node is read as one exemption, with its codes, description and two
                // dates.
                foreach (XmlNode item in esenzioniNode.ChildNodes)
                {
                    Esenzione esenzione = new Esenzione();
                    esenzione.CodiceNazionale = GetValueFromNode(item, "codiceesenzione");
                    esenzione.Nome = GetValueFromNode(item, "descrizioneesenzione");
                    esenzione.DataDecorrenza = StringToDate(GetValueFromNode(item, "datadecorrenza"));
                    esenzione.DataScadenza = StringToDate(GetValueFromNode(item, "datascadenza"));
                    esenzioni.Add(esenzione);
                }
            }

            if (allergieNode != null)
            {
                foreach (XmlNode item in allergieNode.ChildNodes)
                {
                    String tipo = GetValueFromNode(item, "tipo");

                    // The comparison ignores case, so "i" is accepted too. Entries of tipo "A" are
                    // skipped and do not become problems.
                    if (tipo.ToUpper() != "I") { continue; }

                    Intolleranza intolleranza = new Intolleranza();
                    intolleranza.CodiceAtc = GetValueFromNode(item, "codiceatc");
                    intolleranza.CodiceMinsan = GetValueFromNode(item, "codiceaic");

                    // The start date is required. If StringToDate yields no value, reading Value
                    // throws InvalidOperationException and the whole parse fails.
                    intolleranza.DataRegistrazione = StringToDate(GetValueFromNode(item, "datainizio")).Value;
                    intolleranza.Nota = GetValueFromNode(item, "note");

                    intolleranze.Add(intolleranza);
                }
            }

            if (terapieNode != null)
            {
                foreach (XmlNode item in terapieNode.ChildNodes)
                {
                    FarmacoPrescrizione farmacoPrescrizione = new FarmacoPrescrizione();
                    farmacoPrescrizione.DataPrescrizione = StringToDate(GetValueFromNode(item, "data"));
                    farmacoPrescrizione.Quantita = GetValueFromNode(item, "qta");
                    farmacoPrescrizione.CodiceMinsan = GetValueFromNode(item, "codiceprestazione");
                    farmacoPrescrizione.NomePrescrizione = GetValueFromNode(item, "descrizione");
                    farmacoPrescrizione.Fascia = GetValueFromNode(item, "classe");
                    farmacoPrescrizione.NotaCuf = GetValueFromNode(item, "notaaifa");
                    farmacoPrescrizione.Posologia = GetValueFromNode(item, "posologia");
                    // Every entry in terapiecroniche is marked continuative. This is the same "C"
                    // code that GetNodoPrestazioni turns back into continuativo "S".
                    farmacoPrescrizione.CodiceMwContinuativo = "C";
                    farmaci.Add(farmacoPrescrizione);
                }
            }

            if (problemiNode != null)
            {
                foreach (XmlNode item in problemiNode.ChildNodes)
                {
                    Problema problema = new Problema();
                    problema.ICD9 = GetValueFromNode(item, "codiceicd9");
                    // Each problem needs a convertible datainizio; otherwise Value throws.
                    problema.DataInizio = StringToDate(GetValueFromNode(item, "datainizio")).Value;
                    problema.NomeProblema = GetValueFromNode(item, "descrizione");
                    problemi.Add(problema);
                }
            }

            if (diarioNode != null)
            {
                foreach (XmlNode item in diarioNode.ChildNodes)
                {
                    Annotazione annotazione = new Annotazione();
                    annotazione.DataRegistrazione = StringToDate(GetValueFromNode(item, "data")).Value;
                    // The type label and the text are joined with a space. Tipo "Valutazione" and
                    // descrizione "stable" give "Valutazione stable", and a missing tipo gives "
                    // stable".
                    annotazione.Testo = GetValueFromNode(item, "tipo") + " " + GetValueFromNode(item, "descrizione");
                    diario.Add(annotazione);
                }
            }

            if (prestazioniNode != null)
            {
                foreach (XmlNode item in prestazioniNode.ChildNodes)
                {
                    // Uppercasing makes the dispatch below case-insensitive. A tipo not equal to
                    // F, L, V or S is ignored.
                    String tipo = GetValueFromNode(item, "tipo").ToUpper();

                    if (tipo == "F")
                    {
                        FarmacoPrescrizione farmacoPrescrizione = new FarmacoPrescrizione();
                        farmacoPrescrizione.DataPrescrizione = StringToDate(GetValueFromNode(item, "data")).Value;
                        farmacoPrescrizione.Quantita = GetValueFromNode(item, "qta");
                        farmacoPrescrizione.CodiceMinsan = GetValueFromNode(item, "codiceprestazione");
                        farmacoPrescrizione.NomePrescrizione = GetValueFromNode(item, "descrizione");
                        farmacoPrescrizione.Fascia = GetValueFromNode(item, "classe");
                        farmacoPrescrizione.NotaCuf = GetValueFromNode(item, "notaaifa");
                        farmacoPrescrizione.Posologia = GetValueFromNode(item, "posologia");

                        // Only "S", in either case, marks the drug as continuative; any other
                        // value leaves CodiceMwContinuativo as the new object has it.
                        if (GetValueFromNode(item, "continuativo").ToUpper() == "S")
                        {
                            farmacoPrescrizione.CodiceMwContinuativo = "C";
                        }

                        farmaci.Add(farmacoPrescrizione);
                    }

                    // Laboratory-style entries keep their tipo letter as CodiceTipoPrescrizione,
                    // and the exemption code is wrapped in a new Esenzione holding only the
                    // national code.
                    if (tipo == "L" || tipo == "V" || tipo == "S")
                    {
                        Accertamento accertamento = new Accertamento();
                        accertamento.NomePrescrizione = GetValueFromNode(item, "descrizione");
                        accertamento.RisultatoValoreBreve = GetValueFromNode(item, "risultato");
                        accertamento.RisultatoReferto = GetValueFromNode(item, "note");
                        accertamento.CodiceNomenclatoreTariffario = GetValueFromNode(item, "codiceprestazione");
                        accertamento.Esenzione = new Esenzione { CodiceNazionale = GetValueFromNode(item, "codiceesenzione") };
                        accertamento.CodiceFuoriNorma = GetValueFromNode(item, "patologico");
                        accertamento.CodiceTipoPrescrizione = tipo;

                        DateTime dtDataRich = StringToDate(GetValueFromNode(item, "data")).Value;
                        DateTime? dtDataRisul = StringToDate(GetValueFromNode(item, "datarisultato"));
                        // Without datarisultato, the execution date falls back to the request
                        // date. Data "20240110" with no datarisultato sets both dates to that day.
                        if (!dtDataRisul.HasValue) { dtDataRisul = dtDataRich; }

                        accertamento.DataRichiesta = dtDataRich;
                        accertamento.DataEsecuzione = dtDataRisul.Value;

                        accertamenti.Add(accertamento);
                    }
                }
            }

            if (misureNode != null)
            {
                foreach (XmlNode item in misureNode.ChildNodes)
                {
                    // A misura without a convertible data throws here, before any of its values
                    // are read.
                    DateTime data = StringToDate(GetValueFromNode(item, "data")).Value;

                    // Anche presente il RITMO CARDIACO
                    String pesoKg = GetValueFromNode(item, "pesokg");
                    String altezzaCm = GetValueFromNode(item, "altezzacm");
                    String cvitaCm = GetValueFromNode(item, "cvitacm");
                    String pressioneMin = GetValueFromNode(item, "pmin");
                    String pressioneMax = GetValueFromNode(item, "pmax");
                    String frequenzaCardiaca = GetValueFromNode(item, "freqcardiaca");
                    String note = GetValueFromNode(item, "note");

                    // Se presente viene aggiunto in nota
                    String ritmoCardiaco = GetValueFromNode(item, "ritmocardiaco");
                    // The heart rhythm is folded into the note. An empty note with ritmo
                    // "regolare" becomes " [Ritmo Cardiaco=regolare]".
                    if (!String.IsNullOrEmpty(ritmoCardiaco))
                    {
                        note += " [Ritmo Cardiaco=" + ritmoCardiaco + "]";
                    }

                    // Weight, height and waist each become a separate Accertamento of type "EO",
                    // identified by an MW_ code. GetNodoMisure switches on these same codes to
                    // write the values back.
                    if (!String.IsNullOrEmpty(pesoKg))
                    {
                        Accertamento a = new Accertamento();
                        a.CodiceMw = "1946";
                        a.CodiceNomenclatoreTariffario = "MW_1946";
                        a.RisultatoValoreBreve = pesoKg;
                        a.DataEsecuzione = data;
                        a.DataRichiesta = data;
                        a.CodiceTipoPrescrizione = "EO";
                        a.NomePrescrizione = "PESO";
                        accertamenti.Add(a);
                    }

                    if (!String.IsNullOrEmpty(altezzaCm))
                    {
                        Accertamento a = new Accertamento();
                        a.CodiceMw = "1935";
                        a.CodiceNomenclatoreTariffario = "MW_1935";
                        a.RisultatoValoreBreve = altezzaCm;
                        a.DataEsecuzione = data;
                        a.DataRichiesta = data;
                        a.CodiceTipoPrescrizione = "EO";
                        a.NomePrescrizione = "ALTEZZA";
                        accertamenti.Add(a);
                    }

                    if (!String.IsNullOrEmpty(cvitaCm))
                    {
                        Accertamento a = new Accertamento();
                        a.CodiceMw = "3560";
                        a.CodiceNomenclatoreTariffario = "MW_3560";
                        a.RisultatoValoreBreve = cvitaCm;
                        a.DataEsecuzione = data;
                        a.DataRichiesta = data;
                        a.CodiceTipoPrescrizione = "EO";
                        a.NomePrescrizione = "CIRCONFERENZA VITA";
                        accertamenti.Add(a);
                    }

                    // One pressure record is made if any of pmin, pmax or freqcardiaca is present.
                    // The note and heart rhythm are stored only here, so without those three
                    // values they do not reach the bundle.
                    if (!String.IsNullOrEmpty(pressioneMin) || !String.IsNullOrEmpty(pressioneMax) || !String.IsNullOrEmpty(frequenzaCardiaca))
                    {
                        MisuraPressione mp = new MisuraPressione();
                        mp.PressioneMassima = pressioneMax;
                        mp.PressioneMinima = pressioneMin;
                        mp.FrequenzaCardiaca = frequenzaCardiaca;
                        mp.BreveNotaPressione = note;
                        mp.DataEsecuzione = data;
                        misure.Add(mp);
                    }
                }
            }

            if (vaccinazioniNode != null)
            {
                foreach (XmlNode item in vaccinazioniNode.ChildNodes)
                {
                    Vaccino vaccino = new Vaccino();
                    // Both vaccine dates are assigned as StringToDate returns them, so a missing
                    // date does not throw here. Prodotto, lotto and motivo are not read.
                    vaccino.DataEsecuzione = StringToDate(GetValueFromNode(item, "datavaccinazione"));
                    vaccino.DataScadenza = StringToDate(GetValueFromNode(item, "datarichiamo"));
                    vaccino.NomeVaccino = GetValueFromNode(item, "vaccino");
                    vaccino.BreveNotaVaccino = GetValueFromNode(item, "note");

                    vaccini.Add(vaccino);
                }
            }

            // Only the clinical lists are assigned; Paziente and Familiari are not set by this
            // method.
            bundlePaziente.Esenzioni = esenzioni;
            bundlePaziente.Intolleranze = intolleranze;
            bundlePaziente.Farmaci = farmaci;
            bundlePaziente.Problemi = problemi;
            bundlePaziente.AnnotazioniProblemi = diario;
            bundlePaziente.Accertamenti = accertamenti;
            bundlePaziente.MisurePressione = misure;
            bundlePaziente.Vaccini = vaccini;

            return bundlePaziente;
        }

        /// <summary>
        /// Writes one problema child per coded problem that is not an allergy. It fills the end
        /// date only for problems whose state is "I", and turns certainty into a diagnosis type.
        /// </summary>
        private XmlElement GetNodoProblemi(List<Problema> problemi)
        {
            String vuota = String.Empty;
            String codiceTipoDiagnosi = String.Empty;

            XmlDocument xmldoc = new XmlDocument();
            XmlDeclaration xmldecl;
            xmldecl = xmldoc.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, "no");
            xmldoc.AppendChild(xmldecl);

            XmlElement root = xmldoc.CreateElement("", "problemi", "");

            foreach (Problema p in problemi)
            {
                // Scarto le allergie
                if (String.IsNullOrEmpty(p.ICD9)) { continue; }
                // Problems without ICD9, and the allergy prefixes already written by
                // GetNodoAllergie, are left out.
                if (p.ICD9.StartsWith("995.3") || p.ICD9.StartsWith("995.9") || p.ICD9.StartsWith("V14")) { continue; }

                XmlElement e = xmldoc.CreateElement("problema");
                root.AppendChild(e);

                AppendXmlChild(xmldoc, e, "codiceicd9", p.ICD9);
                AppendXmlChild(xmldoc, e, "datainizio", DateToString(p.DataInizio));

                String dataFine = String.Empty;
                // For Stato "I" in any case, the end date is DataFine, else DataAggiornamento. If
                // that still yields a blank string, DataInizio is used. A closed problem with
                // neither date thus ends on its start date, while any other state leaves datafine
                // empty.
                if (p.Stato.ToUpper() == "I")
                {
                    if (p.DataFine.HasValue)
                    {
                        dataFine = DateToString(p.DataFine);
                    }
                    else if (p.DataAggiornamento.HasValue)
                    {
                        dataFine = DateToString(p.DataAggiornamento);
                    }
                    if (String.IsNullOrEmpty(dataFine.Trim()))
                    {
                        dataFine = DateToString(p.DataInizio);
                    }
                }

                AppendXmlChild(xmldoc, e, "datafine", dataFine);
                AppendXmlChild(xmldoc, e, "descrizione", p.NomeProblema);
                AppendXmlChild(xmldoc, e, "note", vuota);
                codiceTipoDiagnosi = String.Empty;
                // This comparison is case-sensitive: only "S" gives tipo "1", and every other
                // value gives an empty tipo. The variable is reset on each pass so a value cannot
                // carry over.
                if (p.Certezza == "S")
                {
                    codiceTipoDiagnosi = "1";
                }
                AppendXmlChild(xmldoc, e, "tipo", codiceTipoDiagnosi);
            }

            return root;
        }

        /// <summary>
        /// Writes annotations newest first, each with a readable label derived from its type letter
        /// and its cleaned text.
        /// </summary>
        private XmlElement GetNodoDiarioClinico(List<Annotazione> annotazioni)
        {
            // OrderByDescending is lazy and runs once, when the foreach enumerates it. Entries
            // with equal dates keep their relative input order.
            var annotazioniOrdinate = annotazioni.OrderByDescending(dd => dd.DataRegistrazione);

            String vuota = String.Empty;

            // Creo il nodo diariocinico
            XmlDocument xmldoc = new XmlDocument();
            XmlDeclaration xmldecl;
            xmldecl = xmldoc.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, "no");
            xmldoc.AppendChild(xmldecl);

            XmlElement root = xmldoc.CreateElement("", "diarioclinico", "");

            // Append diario
            foreach (Annotazione a in annotazioniOrdinate)
            {
                XmlElement e = xmldoc.CreateElement("diario");
                root.AppendChild(e);

                String codice = String.Empty;
                String tipo = a.Tipo;

                // A missing type becomes "?", which matches no case, so codice stays empty.
                if (String.IsNullOrEmpty(tipo))
                {
                    tipo = "?";
                }

                switch (tipo.ToUpper())
                {
                    case "N":
                        codice = "Soggettività";
                        break;
                    case "O":
                        codice = "Oggettività";
                        break;
                    case "S":
                        codice = "Valutazione";
                        break;
                    case "R":
                        codice = "Piano di risoluzione";
                        break;
                }

                AppendXmlChild(xmldoc, e, "tipo", codice);
                AppendXmlChild(xmldoc, e, "codiceicd9", vuota);
                AppendXmlChild(xmldoc, e, "data", DateToString(a.DataRegistrazione));
                // Only the annotation text passes through RemoveInvalidXmlChars before being
                // written.
                AppendXmlChild(xmldoc, e, "descrizione", RemoveInvalidXmlChars(a.Testo));
            }

            return root;
        }

        /// <summary>
        /// Writes accertamenti first, then drugs, all as prestazione children. The two kinds carry
        /// different fields: "um" appears only on accertamenti and "continuativo" only on drugs.
        /// </summary>
        private XmlElement GetNodoPrestazioni(List<Accertamento> accertamenti, List<FarmacoPrescrizione> farmaci)
        {
            String vuota = String.Empty;

            XmlDocument xmldoc = new XmlDocument();
            XmlDeclaration xmldecl;
            xmldecl = xmldoc.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, "no");
            xmldoc.AppendChild(xmldecl);

            XmlElement root = xmldoc.CreateElement("", "prestazioni", "");

            foreach (Accertamento a in accertamenti)
            {
                String tipo = a.TipoFreenet;

                // An accertamento without a TipoFreenet is omitted here, though GetNodoMisure may
                // still write it as a measurement.
                if (String.IsNullOrEmpty(tipo))
                {
                    continue;
                }

                XmlElement e = xmldoc.CreateElement("prestazione");
                root.AppendChild(e);

                String patologico = String.Empty;
                // The out-of-range code becomes S for "1" and N for "0". Any other value leaves
                // patologico empty.
                if (a.CodiceFuoriNorma == "1")
                {
                    patologico = "S";
                }
                else if (a.CodiceFuoriNorma == "0")
                {
                    patologico = "N";
                }

                // The request date is preferred; DataEsecuzionePresunta is used only when
                // DataRichiesta has no value.
                DateTime dataPrescEs = (a.DataRichiesta.HasValue ? a.DataRichiesta.GetValueOrDefault() : a.DataEsecuzionePresunta);

                AppendXmlChild(xmldoc, e, "tipo", tipo);
                AppendXmlChild(xmldoc, e, "data", DateToString(dataPrescEs));
                AppendXmlChild(xmldoc, e, "qta", vuota);
                AppendXmlChild(xmldoc, e, "codiceprestazione", a.CodiceNomenclatoreTariffario);
                AppendXmlChild(xmldoc, e, "descrizione", a.NomePrescrizione);
                AppendXmlChild(xmldoc, e, "classe", vuota);
                AppendXmlChild(xmldoc, e, "notaaifa", vuota);
                AppendXmlChild(xmldoc, e, "posologia", vuota);
                AppendXmlChild(xmldoc, e, "flagubdp", vuota);
                // Every accertamento reaching this line needs a non-null Esenzione, or a
                // NullReferenceException stops the whole build.
                AppendXmlChild(xmldoc, e, "codiceesenzione", a.Esenzione.CodiceNazionale);
                AppendXmlChild(xmldoc, e, "codiceicd9", vuota);
                AppendXmlChild(xmldoc, e, "descrizionediagnosi", vuota);
                AppendXmlChild(xmldoc, e, "datarisultato", DateToString(a.DataEsecuzione));
                AppendXmlChild(xmldoc, e, "risultato", a.RisultatoValoreBreve);
                AppendXmlChild(xmldoc, e, "patologico", patologico);
                AppendXmlChild(xmldoc, e, "note", a.RisultatoReferto);
                AppendXmlChild(xmldoc, e, "patologico", patologico);
                AppendXmlChild(xmldoc, e, "um", a.UM);
            }

            foreach (FarmacoPrescrizione fp in farmaci)
            {
                XmlElement e = xmldoc.CreateElement("prestazione");
                root.AppendChild(e);

                // Reverses the parse side: the code "C" is written as "S", and anything else,
                // including null, as "N".
                String continuativo = "N";
                if (!String.IsNullOrEmpty(fp.CodiceMwContinuativo) && fp.CodiceMwContinuativo == "C")
                {
                    continuativo = "S";
                }

                AppendXmlChild(xmldoc, e, "tipo", "F");
                AppendXmlChild(xmldoc, e, "data", DateToString(fp.DataPrescrizione));
                AppendXmlChild(xmldoc, e, "qta", fp.Quantita);
                AppendXmlChild(xmldoc, e, "codiceprestazione", fp.CodiceMinsan);
                AppendXmlChild(xmldoc, e, "descrizione", fp.NomePrescrizione);
                AppendXmlChild(xmldoc, e, "classe", fp.Fascia);
                AppendXmlChild(xmldoc, e, "notaaifa", fp.NotaCuf);
                AppendXmlChild(xmldoc, e, "posologia", fp.Posologia);
                AppendXmlChild(xmldoc, e, "continuativo", continuativo);
                AppendXmlChild(xmldoc, e, "flagubdp", vuota);
                AppendXmlChild(xmldoc, e, "codiceesenzione", vuota);
                AppendXmlChild(xmldoc, e, "codiceicd9", vuota);
                AppendXmlChild(xmldoc, e, "descrizionediagnosi", vuota);
                AppendXmlChild(xmldoc, e, "datarisultato", vuota);
                AppendXmlChild(xmldoc, e, "risultato", vuota);
                AppendXmlChild(xmldoc, e, "patologico", vuota);
                AppendXmlChild(xmldoc, e, "note", vuota);
            }

            return root;
        }

        /// <summary>
        /// Writes pressure records first, then one misura per accertamento whose tariff code is a
        /// known measurement. In each of these only the matching field is filled.
        /// </summary>
        private XmlElement GetNodoMisure(List<MisuraPressione> misure, List<Accertamento> accertamenti)
        {
            String vuota = String.Empty;

            XmlDocument xmldoc = new XmlDocument();
            XmlDeclaration xmldecl;
            xmldecl = xmldoc.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, "no");
            xmldoc.AppendChild(xmldecl);

            XmlElement root = xmldoc.CreateElement("", "misure", "");

            // Pressure records carry their own note, while the weight, height and circumference
            // fields stay empty.
            foreach (MisuraPressione mp in misure)
            {
                XmlElement e = xmldoc.CreateElement("misura");
                root.AppendChild(e);

                AppendXmlChild(xmldoc, e, "data", DateToString(mp.DataEsecuzione));
                AppendXmlChild(xmldoc, e, "pesokg", vuota);
                AppendXmlChild(xmldoc, e, "altezzacm", vuota);
                AppendXmlChild(xmldoc, e, "cccm", vuota);
                AppendXmlChild(xmldoc, e, "pmin", mp.PressioneMinima);
                AppendXmlChild(xmldoc, e, "pmax", mp.PressioneMassima);
                AppendXmlChild(xmldoc, e, "cvitacm", vuota);
                AppendXmlChild(xmldoc, e, "freqcardiaca", mp.FrequenzaCardiaca);
                AppendXmlChild(xmldoc, e, "ritmocardiaco", vuota);
                AppendXmlChild(xmldoc, e, "note", mp.BreveNotaPressione);
            }

            foreach (Accertamento a in accertamenti)
            {
                String altezza = String.Empty;
                String peso = String.Empty;
                String circonferenzaVita = String.Empty;
                String cc = String.Empty;

                Boolean trovato = true;
                // Maps tariff codes to fields. MW_1935 is height, MW_1946 weight, MW_3560 waist
                // and MW_2074 the cccm field; any other code sets trovato to false and the
                // accertamento is skipped.
                switch (a.CodiceNomenclatoreTariffario)
                {
                    case "MW_1935":
                        altezza = a.RisultatoValoreBreve;
                        break;
                    case "MW_1946":
                        peso = a.RisultatoValoreBreve;
                        break;
                    case "MW_3560":
                        circonferenzaVita = a.RisultatoValoreBreve;
                        break;
                    case "MW_2074":
                        cc = a.RisultatoValoreBreve;
                        break;
                    default:
                        trovato = false;
                        break;
                }

                if (!trovato)
                {
                    continue;
                }

                // No grouping by date is done. Weight and height measured on the same day produce
                // two misura elements, each with one value.
                XmlElement e = xmldoc.CreateElement("misura");
                root.AppendChild(e);

                AppendXmlChild(xmldoc, e, "data", DateToString(a.DataEsecuzione));
                AppendXmlChild(xmldoc, e, "pesokg", peso);
                AppendXmlChild(xmldoc, e, "altezzacm", altezza);
                AppendXmlChild(xmldoc, e, "cccm", cc);
                AppendXmlChild(xmldoc, e, "pmin", vuota);
                AppendXmlChild(xmldoc, e, "pmax", vuota);
                AppendXmlChild(xmldoc, e, "cvitacm", circonferenzaVita);
                AppendXmlChild(xmldoc, e, "freqcardiaca", vuota);
                AppendXmlChild(xmldoc, e, "ritmocardiaco", vuota);
                AppendXmlChild(xmldoc, e, "note", vuota);
            }

            return root;
        }

        private XmlElement GetNodoVaccinazioni(List<Vaccino> vaccini)
        {
            XmlDocument xmldoc = new XmlDocument();
            XmlDeclaration xmldecl;
            xmldecl = xmldoc.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, "no");
            xmldoc.AppendChild(xmldecl);

            XmlElement root = xmldoc.CreateElement("", "vaccinazioni", "");

            foreach (Vaccino v in vaccini)
            {
                XmlElement e = xmldoc.CreateElement("vaccinazione");
                root.AppendChild(e);

                // Both vaccine dates go through DateToString as stored, and product, batch and
                // risk category are written though the parse side does not read them back.
                AppendXmlChild(xmldoc, e, "datavaccinazione", DateToString(v.DataEsecuzione));
                AppendXmlChild(xmldoc, e, "datarichiamo", DateToString(v.DataScadenza));
                AppendXmlChild(xmldoc, e, "vaccino", v.NomeVaccino);
                AppendXmlChild(xmldoc, e, "prodotto", v.NomeFarmaco);
                AppendXmlChild(xmldoc, e, "lotto", v.Lotto);
                AppendXmlChild(xmldoc, e, "motivo", v.NomeCategoriaRischioVaccino);
                AppendXmlChild(xmldoc, e, "note", v.BreveNotaVaccino);
            }

            return root;
        }

        /// <summary>
        /// Produces an empty inpsmalattia element; this class never fills it.
        /// </summary>
        private XmlElement GetNodoCertificati()
        {
            XmlDocument xmldoc = new XmlDocument();
            XmlDeclaration xmldecl;
            xmldecl = xmldoc.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, "no");
            xmldoc.AppendChild(xmldecl);

            return xmldoc.CreateElement("", "inpsmalattia", "");
        }

        /// <summary>
        /// The argument becomes the element name itself, so it must be a valid XML name or
        /// CreateElement throws an XmlException.
        /// </summary>
        private XmlElement GetNodoAccessi(String tipo_accesso)
        {
            XmlDocument xmldoc = new XmlDocument();
            XmlDeclaration xmldecl;
            xmldecl = xmldoc.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, "no");
            xmldoc.AppendChild(xmldecl);

            return xmldoc.CreateElement("", tipo_accesso, "");
        }

        /// <summary>
        /// Produces an empty visite element.
        /// </summary>
        private XmlElement GetNodoVisite()
        {
            XmlDocument xmldoc = new XmlDocument();
            XmlDeclaration xmldecl;
            xmldecl = xmldoc.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, "no");
            xmldoc.AppendChild(xmldecl);

            return xmldoc.CreateElement("", "visite", "");
        }

        /// <summary>
        /// Writes one familiare per relative, using residence data and leaving the perurgenze field
        /// empty.
        /// </summary>
        private XmlElement GetNodoFamiliari(List<Paziente> familiari)
        {
            String vuota = String.Empty;

            XmlDocument xmldoc = new XmlDocument();
            XmlDeclaration xmldecl;
            xmldecl = xmldoc.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, "no");
            xmldoc.AppendChild(xmldecl);

            XmlElement root = xmldoc.CreateElement("", "familiari", "");

            foreach (Paziente p in familiari)
            {
                XmlElement e = xmldoc.CreateElement("familiare");
                root.AppendChild(e);

                AppendXmlChild(xmldoc, e, "codicefiscale", p.CodiceFiscale);
                AppendXmlChild(xmldoc, e, "cognome", p.Cognome);
                AppendXmlChild(xmldoc, e, "nome", p.Nome);
                // Only the street is written; unlike the patient's address in anagrafica, the
                // civic number is not appended.
                AppendXmlChild(xmldoc, e, "indirizzo", p.Residenza.Via);
                AppendXmlChild(xmldoc, e, "comune", p.Residenza.Comune);
                AppendXmlChild(xmldoc, e, "provincia", p.Residenza.Provincia);
                AppendXmlChild(xmldoc, e, "cap", p.Residenza.Cap);
                AppendXmlChild(xmldoc, e, "telefono", p.Telefono);
                AppendXmlChild(xmldoc, e, "perurgenze", vuota);
            }

            return root;
        }

        /// <summary>
        /// Assembles the full dati document in a fixed section order. Some bundle lists feed two
        /// sections: Esenzioni feed anagrafica and esenzioni, Problemi feed allergie and problemi,
        /// and Accertamenti feed prestazioni and misure.
        /// </summary>
        public String GetLoadPazienteDati(BundlePaziente bundlePaziente)
        {
            // Creo raw xml request
            XmlDocument xmldoc = new XmlDocument();
            XmlDeclaration xmldecl;

            xmldecl = xmldoc.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, "no");
            xmldoc.AppendChild(xmldecl);

            // Dati
            XmlElement datiElement = xmldoc.CreateElement("", "dati", "");
            // The root is dati with a cartella attribute; unlike the response builders, no freenet
            // envelope or header is added.
            datiElement.SetAttribute("cartella", "Millewin");
            xmldoc.AppendChild(datiElement);

            // Each helper's element belongs to the helper's own XmlDocument. Appending it here
            // directly would throw ArgumentException, so a deep import into this document is made
            // first.
            XmlNode imported = xmldoc.ImportNode(GetNodoAnagrafica(bundlePaziente.Paziente, bundlePaziente.Esenzioni), true); // true copies all children
            datiElement.AppendChild(imported);

            imported = xmldoc.ImportNode(GetNodoEsenzioni(bundlePaziente.Esenzioni), true); // true copies all children
            datiElement.AppendChild(imported);

            // The Problemi list is split by ICD9 prefix between this section and the next one.
            imported = xmldoc.ImportNode(GetNodoAllergie(bundlePaziente.Problemi, bundlePaziente.Intolleranze), true); // true copies all children
            datiElement.AppendChild(imported);

            imported = xmldoc.ImportNode(GetNodoProblemi(bundlePaziente.Problemi), true); // true copies all children
            datiElement.AppendChild(imported);

            imported = xmldoc.ImportNode(GetNodoDiarioClinico(bundlePaziente.AnnotazioniProblemi), true); // true copies all children
            datiElement.AppendChild(imported);

            imported = xmldoc.ImportNode(GetNodoPrestazioni(bundlePaziente.Accertamenti, bundlePaziente.Farmaci), true); // true copies all children
            datiElement.AppendChild(imported);

            // Accertamenti are read a second time here, after GetNodoPrestazioni; measurement
            // codes can therefore appear in both sections.
            imported = xmldoc.ImportNode(GetNodoMisure(bundlePaziente.MisurePressione, bundlePaziente.Accertamenti), true); // true copies all children
            datiElement.AppendChild(imported);

            imported = xmldoc.ImportNode(GetNodoVaccinazioni(bundlePaziente.Vaccini), true); // true copies all children
            datiElement.AppendChild(imported);

            imported = xmldoc.ImportNode(GetNodoCertificati(), true); // true copies all children
            datiElement.AppendChild(imported);

            // The access sections adi and adp are always present but empty.
            imported = xmldoc.ImportNode(GetNodoAccessi("adi"), true); // true copies all children
            datiElement.AppendChild(imported);

            imported = xmldoc.ImportNode(GetNodoAccessi("adp"), true); // true copies all children
            datiElement.AppendChild(imported);

            imported = xmldoc.ImportNode(GetNodoVisite(), true); // true copies all children
            datiElement.AppendChild(imported);

            imported = xmldoc.ImportNode(GetNodoFamiliari(bundlePaziente.Familiari), true); // true copies all children
            datiElement.AppendChild(imported);

            // The string includes the declaration followed by the dati element and its sections.
            return xmldoc.InnerXml;
        }
        #endregion load paziente

        #region cerca paziente
        /// <summary>
        /// Builds the cercapaziente response with one record per patient that has a surname, a name
        /// and a fiscal code. An empty or fully filtered list yields an empty dati element.
        /// </summary>
        public String GetCercaPazientiResponse(List<Paziente> pazienti)
        {
            XmlDocument xmldoc_request = new XmlDocument();
            XmlDeclaration xmldecl;
            xmldecl = xmldoc_request.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, "no");
            xmldoc_request.AppendChild(xmldecl);

            XmlElement topElement = xmldoc_request.CreateElement("", "freenet", "");
            xmldoc_request.AppendChild(topElement);

            XmlElement headerNode = AppendXmlChild(xmldoc_request, topElement, "header", "");
            AppendXmlChild(xmldoc_request, headerNode, "versione", "1.0");
            AppendXmlChild(xmldoc_request, headerNode, "metodo", "cercapaziente");
            AppendXmlChild(xmldoc_request, headerNode, "esito", "OK");
            AppendXmlChild(xmldoc_request, headerNode, "errorecodice", "");
            AppendXmlChild(xmldoc_request, headerNode, "erroredescrizione", "");

            XmlElement dati = AppendXmlChild(xmldoc_request, topElement, "dati", "");

            foreach (Paziente p in pazienti)
            {
                // Patients missing any of surname, name or fiscal code are skipped without notice
                // in the output.
                if (!String.IsNullOrEmpty(p.Cognome) && !String.IsNullOrEmpty(p.Nome) && !String.IsNullOrEmpty(p.CodiceFiscale))
                {
                    XmlElement record = AppendXmlChild(xmldoc_request, dati, "record", "");
                    AppendXmlChild(xmldoc_request, record, "idcartella", p.CodiceFiscale);
                    AppendXmlChild(xmldoc_request, record, "codicefiscale", p.CodiceFiscale);
                    // The fiscal code fills idcartella, codicefiscale and tessera alike. The
                    // address fields come from the domicile, with the street only.
                    AppendXmlChild(xmldoc_request, record, "tessera", p.CodiceFiscale);
                    AppendXmlChild(xmldoc_request, record, "cognome", p.Cognome);
                    AppendXmlChild(xmldoc_request, record, "nome", p.Nome);
                    AppendXmlChild(xmldoc_request, record, "sesso", p.Sesso);
                    AppendXmlChild(xmldoc_request, record, "datanascita", DateToString(p.DataNascita));
                    AppendXmlChild(xmldoc_request, record, "indirizzo", p.Domicilio.Via);
                    AppendXmlChild(xmldoc_request, record, "comune", p.Domicilio.Comune);
                    AppendXmlChild(xmldoc_request, record, "provincia", p.Domicilio.Provincia);
                }
            }

            return xmldoc_request.InnerXml;
        }
        #endregion
    }
}
