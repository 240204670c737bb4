/*
 * Converts one XML document into a list of PazienteMW beans. ToPazienteMW parses the string once
 * and builds patients from the PAZIENTE nodes, keyed by their io_id_paziente attribute. It then
 * walks each other Elenco_* section in turn and appends every decoded record to the patient whose
 * id it carries. Each Decode method reads one node's child elements by fixed relative XPath,
 * copies their text into the matching bean and parses dates with the shared pattern and culture
 * below. Patients must be decoded before any other section, because a record is attached only to
 * an id already in the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Beans;

public static class MWConvert
{
    /// <summary>
    /// Exact pattern for every date element: a four-digit year, then a two-digit month and a
    /// two-digit day, joined by hyphens. ParseExact rejects any other shape, including a trailing
    /// time part, with a FormatException that aborts the whole conversion.
    /// </summary>
    private const string MW_FORMAT_TEMPLATE = "yyyy-MM-dd";
    /// <summary>
    /// Format provider passed to every ParseExact call. With a purely numeric pattern it mainly
    /// supplies the calendar; the true argument lets user overrides of the it-IT settings apply.
    /// </summary>
    private static IFormatProvider theCultureInfo = new CultureInfo("it-IT", true);

    // XML MMG => PazienteMW
    public static List<PazienteMW>? ToPazienteMW(string xml)
    {
        // Keyed by io_id_paziente so that each later section can find the owning patient directly.
        // Dictionary.Add throws ArgumentException if two PAZIENTE nodes carry the same id, so ids
        // in the patient section must be unique.
        Dictionary<string, PazienteMW> listaPazienti = new Dictionary<string, PazienteMW>();

        XmlDocument xml2 = new XmlDocument();
        // LoadXml throws XmlException on malformed input and nothing here catches it, so the
        // caller gets an exception rather than a null result.
        xml2.LoadXml(xml);

        // pazienti
        XmlNodeList? nodoPazientiXml = xml2.SelectNodes("//Cartella_Completa/Elenco_pazienti/PAZIENTE");
        // A null node list and an empty one both end in a null return, so the caller cannot tell a
        // missing patient section from an empty one.
        if (nodoPazientiXml == null)
        {
            return (null);
        }

        if (nodoPazientiXml.Count == 0)
        {
            return (null);
        }

        foreach (XmlNode nodoPazienteXml in nodoPazientiXml)
        {
            string? pazienteId;
            // DecodePaziente returns an object even when the id is empty. The check below is what
            // keeps patients without an id out of the dictionary.
            PazienteMW? pazienteMW = DecodePaziente(nodoPazienteXml, out pazienteId);

            if (pazienteMW != null)
            {
                if (!string.IsNullOrEmpty(pazienteId))
                {
                    listaPazienti.Add(pazienteId, pazienteMW);
                }
            }
        }

        // If no PAZIENTE had a usable id, nothing could own the records below, so the method
        // returns null without reading the other sections.
        if (listaPazienti.Count == 0)
        {
            return (null);
        }

        // esenzioni
        XmlNodeList? nodoEsenzioniXml = xml2.SelectNodes("//Cartella_Completa/Elenco_esenzioni/ESENZIONE");
        if (nodoEsenzioniXml != null)
        {
            foreach (XmlNode nodoEsenzioneXml in nodoEsenzioniXml)
            {
                string? pazienteId = null;
                // Each section follows the same rule: a record whose id is empty, or names no
                // decoded patient, is skipped without error.
                Esenzione esenzioneMW = DecodeEsenzione(nodoEsenzioneXml, out pazienteId);

                if (!string.IsNullOrEmpty(pazienteId))
                {
                    // For example, with patients "7" and "9" decoded, an ESENZIONE with id "9" is
                    // added to patient 9's Esenzioni, while one with id "12" is dropped.
                    if (listaPazienti.ContainsKey(pazienteId))
                    {
                        PazienteMW pazienteMW = listaPazienti[pazienteId];

                        // Lists are created lazily, so a patient with no matching records keeps a
                        // null list rather than an empty one. Consumers must handle both.
                        if (pazienteMW.Esenzioni == null)
                        {
                            pazienteMW.Esenzioni = new List<Esenzione>();
                        }

                        pazienteMW.Esenzioni.Add(esenzioneMW);
                    }
                }
            }
        }

        // problemi
        XmlNodeList? nodoProblemiXml = xml2.SelectNodes("//Cartella_Completa/Elenco_problemi/PROBLEMA");
        if (nodoProblemiXml != null)
        {
            foreach (XmlNode nodoProblemaXml in nodoProblemiXml)
            {
                string? pazienteId = null;
                // Problems attach to their patient in document order, so Problemi keeps the order
                // of the PROBLEMA nodes.
                Problema problemaMW = DecodeProblema(nodoProblemaXml, out pazienteId);
                if (!string.IsNullOrEmpty(pazienteId))
                {
                    if (listaPazienti.ContainsKey(pazienteId))
                    {
                        PazienteMW pazienteMW = listaPazienti[pazienteId];

                        if (pazienteMW.Problemi == null)
                        {
                            pazienteMW.Problemi = new List<Problema>();
                        }

                        pazienteMW.Problemi.Add(problemaMW);
                    }
                }
            }
        }

        // accertamenti
        XmlNodeList? nodoAccertamentiXml = xml2.SelectNodes("//Cartella_Completa/Elenco_prescrizioni_accertamenti/PRESCRIZIONE_ACCERTAMENTO");
        if (nodoAccertamentiXml != null)
        {
            foreach (XmlNode nodoAccertamentoXml in nodoAccertamentiXml)
            {
                string? pazienteId = null;
                // Test prescriptions follow the same lookup. Several nodes for one patient all end
                // up in the same Accertamenti list.
                Accertamento accertamentoMW = DecodeAccertamento(nodoAccertamentoXml, out pazienteId);

                if (!string.IsNullOrEmpty(pazienteId))
                {
                    if (listaPazienti.ContainsKey(pazienteId))
                    {
                        PazienteMW pazienteMW = listaPazienti[pazienteId];

                        if (pazienteMW.Accertamenti == null)
                        {
                            pazienteMW.Accertamenti = new List<Accertamento>();
                        }

                        pazienteMW.Accertamenti.Add(accertamentoMW);
                    }
                }
            }
        }

        // terapie
        XmlNodeList? nodoTerapieXml = xml2.SelectNodes("//Cartella_Completa/Elenco_prescrizioni_farmaci/PRESCRIZIONE_FARMACO");
        if (nodoTerapieXml != null)
        {
            foreach (XmlNode nodoTerapiaXml in nodoTerapieXml)
            {
                string? pazienteId = null;
                // DecodeTerapia can throw on a non-integer quantita, and that exception stops the
                // whole conversion, not just this record.
                Terapia terapia = DecodeTerapia(nodoTerapiaXml, out pazienteId);

                if (!string.IsNullOrEmpty(pazienteId))
                {
                    if (listaPazienti.ContainsKey(pazienteId))
                    {
                        PazienteMW pazienteMW = listaPazienti[pazienteId];

                        if (pazienteMW.Terapie == null)
                        {
                            pazienteMW.Terapie = new List<Terapia>();
                        }

                        pazienteMW.Terapie.Add(terapia);
                    }
                }
            }
        }

        // pressione arteriosa
        XmlNodeList? nodoPressioniXml = xml2.SelectNodes("//Cartella_Completa/Elenco_misure_pressione/PRESSIONE");
        if (nodoPressioniXml != null)
        {
            foreach (XmlNode NodoPressioneXml in nodoPressioniXml)
            {
                string? pazienteId = null;
                // Blood-pressure readings are appended unsorted; any ordering by date is left to
                // the consumer.
                MisurePressione pressioneMW = DecodePressione(NodoPressioneXml, out pazienteId);

                if (!string.IsNullOrEmpty(pazienteId))
                {
                    if (listaPazienti.ContainsKey(pazienteId))
                    {
                        PazienteMW pazienteMW = listaPazienti[pazienteId];

                        if (pazienteMW.Pressioni == null)
                        {
                            pazienteMW.Pressioni = new List<MisurePressione>();
                        }

                        pazienteMW.Pressioni.Add(pressioneMW);
                    }
                }
            }
        }

        // intolleranze
        XmlNodeList? nodoIntolleranzeXml = xml2.SelectNodes("//Cartella_Completa/Elenco_intolleranze_da_farmaco/INTOLLERANZA_DA_FARMACO");
        if (nodoIntolleranzeXml != null)
        {
            foreach (XmlNode nodoIntolleranzaXml in nodoIntolleranzeXml)
            {
                string? pazienteId = null;
                // Intolerance nodes are decoded as Allergia beans and stored in the patient's
                // Allergie list.
                Allergia allergia = DecodeIntolleranza(nodoIntolleranzaXml, out pazienteId);

                if (!string.IsNullOrEmpty(pazienteId))
                {
                    if (listaPazienti.ContainsKey(pazienteId))
                    {
                        PazienteMW pazienteMW = listaPazienti[pazienteId];

                        if (pazienteMW.Allergie == null)
                        {
                            pazienteMW.Allergie = new List<Allergia>();
                        }

                        pazienteMW.Allergie.Add(allergia);
                    }
                }
            }
        }

        // certificati
        XmlNodeList? nodoCertificatiXml = xml2.SelectNodes("//Cartella_Completa/Elenco_certificati/CERTIFICATO");
        if (nodoCertificatiXml != null)
        {
            foreach (XmlNode nodoCertificatoXml in nodoCertificatiXml)
            {
                string? pazienteId = null;
                // Certificates for ids not in the patient section are discarded like every other
                // orphan record.
                Certificato certificato = DecodeCertificato(nodoCertificatoXml, out pazienteId);

                if (!string.IsNullOrEmpty(pazienteId))
                {
                    if (listaPazienti.ContainsKey(pazienteId))
                    {
                        PazienteMW pazienteMW = listaPazienti[pazienteId];

                        if (pazienteMW.Certificati == null)
                        {
                            pazienteMW.Certificati = new List<Certificato>();
                        }

                        pazienteMW.Certificati.Add(certificato);
                    }
                }
            }
        }

        // vaccini
        XmlNodeList? nodoVacciniXml = xml2.SelectNodes("//Cartella_Completa/Elenco_vaccini/VACCINO");
        if (nodoVacciniXml != null)
        {
            foreach (XmlNode nodoVaccinoXml in nodoVacciniXml)
            {
                string? pazienteId = null;
                // Vaccines collect in Vaccini in document order.
                Vaccino vaccino = DecodeVaccino(nodoVaccinoXml, out pazienteId);

                if (!string.IsNullOrEmpty(pazienteId))
                {
                    if (listaPazienti.ContainsKey(pazienteId))
                    {
                        PazienteMW pazienteMW = listaPazienti[pazienteId];

                        if (pazienteMW.Vaccini == null)
                        {
                            pazienteMW.Vaccini = new List<Vaccino>();
                        }

                        pazienteMW.Vaccini.Add(vaccino);
                    }
                }
            }
        }

        // prestazioni incentivanti
        XmlNodeList? nodoPrestazioneIncentivataXml = xml2.SelectNodes("//Cartella_Completa/Elenco_prestazioni_incentivanti/PRESTAZIONE_INCENTIVANTE");
        if (nodoPrestazioneIncentivataXml != null)
        {
            foreach (XmlNode nodoPrestazioneXml in nodoPrestazioneIncentivataXml)
            {
                string? pazienteId = null;
                // Each PRESTAZIONE_INCENTIVANTE node becomes a PPIP in PrestazioniIncentivanti.
                PPIP ppip = DecodePpip(nodoPrestazioneXml, out pazienteId);

                if (!string.IsNullOrEmpty(pazienteId))
                {
                    if (listaPazienti.ContainsKey(pazienteId))
                    {
                        PazienteMW pazienteMW = listaPazienti[pazienteId];

                        if (pazienteMW.PrestazioniIncentivanti == null)
                        {
                            pazienteMW.PrestazioniIncentivanti = new List<PPIP>();
                        }

                        pazienteMW.PrestazioniIncentivanti.Add(ppip);
                    }
                }
            }
        }

        // Copies the dictionary values into a new list. The beans themselves are the same
        // instances that were filled above, not clones.
        return (new List<PazienteMW>(listaPazienti.Values));
    }

    // prestazioni incentivanti per millewin
    private static PPIP? DecodePpip(XmlNode nodo, out string pazid)
    {
        // Precondition shared by every decoder: the node must carry an io_id_paziente attribute.
        // Without it the indexer yields null and .Value throws NullReferenceException. The id is
        // written to pazid before any check, so the caller always receives it.
        pazid = nodo.Attributes["io_id_paziente"].Value;

        // An empty id returns null before any child is read; the caller's own id check then
        // discards the record.
        if (string.IsNullOrEmpty(pazid))
        {
            return null;
        }

        PPIP ppip = new PPIP();

        // data effettuazione
        if (nodo.SelectSingleNode("data_esecuzione") != null)
        {
            string data = nodo.SelectSingleNode("data_esecuzione").InnerText;

            if (!string.IsNullOrEmpty(data))
            {
                // ParseExact with the fixed pattern turns the text into a DateTime at midnight. An
                // empty element leaves DataEffettuazione at the bean's default.
                ppip.DataEffettuazione = DateTime.ParseExact(data, MW_FORMAT_TEMPLATE, theCultureInfo);
            }
        }

        // codice
        if (nodo.SelectSingleNode("codice_mw_pip") != null)
        {
            ppip.Codice = nodo.SelectSingleNode("codice_mw_pip").InnerText;
        }

        // The type code stays local. It only drives the two flags set below and is not stored on
        // the PPIP.
        string? tipo = null;
        if (nodo.SelectSingleNode("codice_mw_tipo_pip") != null)
        {
            tipo = nodo.SelectSingleNode("codice_mw_tipo_pip").InnerText;
        }

        // descrizione
        if (nodo.SelectSingleNode("nome_prestazione") != null)
        {
            ppip.Descrizione = nodo.SelectSingleNode("nome_prestazione").InnerText;
        }

        // Both comparisons are exact and case-sensitive. Any other value, or a missing
        // codice_mw_tipo_pip, leaves TipoDiagnosi and Tipologia at their defaults.
        if ("R".Equals(tipo))
        {
            ppip.TipoDiagnosi = TipoDiagnosi.DiagnosiAccertata;
        }

        if ("P".Equals(tipo))
        {
            // Tipologia depends on Codice, so codice_mw_pip must be read before this block. A "P"
            // record with any code other than these two keeps the default Tipologia.
            if ("0000024".Equals(ppip.Codice))
            {
                ppip.Tipologia = Tipologia.Adi;
            }

            if ("0000023".Equals(ppip.Codice))
            {
                ppip.Tipologia = Tipologia.Adp;
            }
        }

        return (ppip);
    }

    // vaccini per millewin
    private static Vaccino? DecodeVaccino(XmlNode nodo, out string pazid)
    {
        pazid = nodo.Attributes["io_id_paziente"].Value;

        if (string.IsNullOrEmpty(pazid))
        {
            return null;
        }

        // The data variable is reused for both dates in this method.
        Vaccino vaccino = new Vaccino();
        string? data;

        // data
        if (nodo.SelectSingleNode("data_esecuzione") != null)
        {
            data = nodo.SelectSingleNode("data_esecuzione").InnerText;

            if (!string.IsNullOrEmpty(data))
            {
                vaccino.DataEsecuzione = DateTime.ParseExact(data, MW_FORMAT_TEMPLATE, theCultureInfo);
            }
        }

        // codice vaccino
        if (nodo.SelectSingleNode("CODICE_VACCINO") != null)
        {
            // Once CODICE_VACCINO exists, both of its attributes are required; a missing one makes
            // .Value throw. Note that tipo_codice goes into CodiceCodifa and codice into
            // CodiceVaccino.
            vaccino.CodiceCodifa = nodo.SelectSingleNode("CODICE_VACCINO").Attributes["tipo_codice"].Value;
            vaccino.CodiceVaccino = nodo.SelectSingleNode("CODICE_VACCINO").Attributes["codice"].Value;
        }

        // nome
        if (nodo.SelectSingleNode("nome_vaccino") != null)
        {
            vaccino.Nome = nodo.SelectSingleNode("nome_vaccino").InnerText;
        }

        // note
        if (nodo.SelectSingleNode("breve_nota_vaccino") != null)
        {
            vaccino.Note = nodo.SelectSingleNode("breve_nota_vaccino").InnerText;
        }

        // data scadenza
        if (nodo.SelectSingleNode("data_scadenza") != null)
        {
            // An expiry element that is present but empty leaves DataScadenza unset instead of
            // failing the parse.
            data = nodo.SelectSingleNode("data_scadenza").InnerText;

            if (!string.IsNullOrEmpty(data))
            {
                vaccino.DataScadenza = DateTime.ParseExact(data, MW_FORMAT_TEMPLATE, theCultureInfo);
            }
        }

        return (vaccino);
    }

    // certificati per millewin
    private static Certificato? DecodeCertificato(XmlNode nodo, out string pazid)
    {
        pazid = nodo.Attributes["io_id_paziente"].Value;

        if (string.IsNullOrEmpty(pazid))
        {
            return null;
        }

        Certificato cert = new Certificato();
        string? data;

        // data
        if (nodo.SelectSingleNode("data_registrazione") != null)
        {
            data = nodo.SelectSingleNode("data_registrazione").InnerText;

            if (!string.IsNullOrEmpty(data))
            {
                cert.DataRegistrazione = DateTime.ParseExact(data, MW_FORMAT_TEMPLATE, theCultureInfo);
            }
        }

        // nome
        if (nodo.SelectSingleNode("nome_certificato") != null)
        {
            // Name and text are independent; either may be missing and is then simply not set.
            cert.Nome = nodo.SelectSingleNode("nome_certificato").InnerText;
        }

        if (nodo.SelectSingleNode("testo_certificato") != null)
        {
            // InnerText joins all descendant text, so any markup nested inside testo_certificato
            // is flattened into one string.
            cert.Testo = nodo.SelectSingleNode("testo_certificato").InnerText;
        }

        return (cert);
    }

    // intolleranze per millewin
    private static Allergia? DecodeIntolleranza(XmlNode nodo, out string pazid)
    {
        pazid = nodo.Attributes["io_id_paziente"].Value;

        if (string.IsNullOrEmpty(pazid))
        {
            return null;
        }

        // Every record built here gets the same fixed code type and Tipo, whatever the XML says.
        // Only dates, code, name and reaction come from the node.
        Allergia intol = new Allergia(TipoCodice.AIC);
        intol.Tipo = TipoAllergia.INTOLLERANZA;
        string? data;

        // data
        if (nodo.SelectSingleNode("data_registrazione") != null)
        {
            data = nodo.SelectSingleNode("data_registrazione").InnerText;

            if (!string.IsNullOrEmpty(data))
            {
                intol.DataRegistrazione = DateTime.ParseExact(data, MW_FORMAT_TEMPLATE, theCultureInfo);
            }
        }

        // codice
        if (nodo.SelectSingleNode("codice_atc") != null)
        {
            // The code is taken from the codice_atc element.
            intol.Codice = nodo.SelectSingleNode("codice_atc").InnerText;
        }

        // nome
        if (nodo.SelectSingleNode("nome_intolleranza") != null)
        {
            intol.Nome = nodo.SelectSingleNode("nome_intolleranza").InnerText;
        }

        // reazione
        if (nodo.SelectSingleNode("breve_nota_intolleranza") != null)
        {
            // The short note element fills Reazione.
            intol.Reazione = nodo.SelectSingleNode("breve_nota_intolleranza").InnerText;
        }

        return (intol);
    }

    // misure pressioni per millewin
    private static MisurePressione? DecodePressione(XmlNode nodo, out string pazid)
    {
        pazid = nodo.Attributes["io_id_paziente"].Value;

        if (string.IsNullOrEmpty(pazid))
        {
            return null;
        }

        MisurePressione press = new MisurePressione();
        string? data = null;
        // data
        if (nodo.SelectSingleNode("data_esecuzione") != null)
        {
            data = nodo.SelectSingleNode("data_esecuzione").InnerText;

            if (!string.IsNullOrEmpty(data))
            {
                press.DataEsecuzione = DateTime.ParseExact(data, MW_FORMAT_TEMPLATE, theCultureInfo);
            }
        }

        // minima
        if (nodo.SelectSingleNode("pressione_minima") != null)
        {
            // Readings are kept as raw strings with no numeric validation, so "120" and "n.d."
            // both pass through unchanged.
            press.Minima = nodo.SelectSingleNode("pressione_minima").InnerText;
        }

        // massima
        if (nodo.SelectSingleNode("pressione_massima") != null)
        {
            press.Massima = nodo.SelectSingleNode("pressione_massima").InnerText;
        }

        // freq card
        if (nodo.SelectSingleNode("frequenza_cardiaca") != null)
        {
            // The heart rate is stored on the same bean as the two pressure values, so one
            // PRESSIONE node yields a single MisurePressione.
            press.FrequenzaCardiaca = nodo.SelectSingleNode("frequenza_cardiaca").InnerText;
        }

        // note
        if (nodo.SelectSingleNode("breve_nota_pressione") != null)
        {
            press.Nota = nodo.SelectSingleNode("breve_nota_pressione").InnerText;
        }

        return press;
    }

    // terapia result MW
    public static Terapia? DecodeTerapia(XmlNode nodo, out string pazid)
    {
        // This decoder is public and can be called on a single PRESCRIZIONE_FARMACO node outside
        // ToPazienteMW. The same id precondition applies.
        pazid = nodo.Attributes["io_id_paziente"].Value;
        if (string.IsNullOrEmpty(pazid))
        {
            return null;
        }

        Terapia terapia = new Terapia();
        string? data = null;
        // data
        if (nodo.SelectSingleNode("data_prescrizione") != null)
        {
            data = nodo.SelectSingleNode("data_prescrizione").InnerText;

            if (!string.IsNullOrEmpty(data))
            {
                terapia.DataPrecrizione = DateTime.ParseExact(data, MW_FORMAT_TEMPLATE, theCultureInfo);
            }
        }

        // nome
        if (nodo.SelectSingleNode("nome_prescrizione") != null)
        {
            terapia.Nome = nodo.SelectSingleNode("nome_prescrizione").InnerText;
        }

        // codice farmaco
        if (nodo.SelectSingleNode("codice_minsan") != null)
        {
            // The code is copied as text, so leading zeros are preserved.
            terapia.CodiceMinsan = nodo.SelectSingleNode("codice_minsan").InnerText;
        }

        // codice atc
        if (nodo.SelectSingleNode("codice_atc") != null)
        {
            // An ATCcode is allocated only when codice_atc exists; otherwise ATC keeps the bean's
            // default.
            terapia.ATC = new ATCcode();
            terapia.ATC.CodiceAtc = nodo.SelectSingleNode("codice_atc").InnerText;
        }

        // fascia
        if (nodo.SelectSingleNode("farmaco_fascia") != null)
        {
            terapia.Fascia = nodo.SelectSingleNode("farmaco_fascia").InnerText;
        }

        // indotto
        if (nodo.SelectSingleNode("codice_mw_indotto") != null)
        {
            terapia.CodiceMwIndotto = nodo.SelectSingleNode("codice_mw_indotto").InnerText;
        }

        // quantita
        if (nodo.SelectSingleNode("quantita") != null)
        {
            // The data variable is reused here for a non-date value.
            data = nodo.SelectSingleNode("quantita").InnerText;

            if (!string.IsNullOrEmpty(data))
            {
                // Convert.ToInt32 parses with the current culture, not theCultureInfo. "30" gives
                // 30, while "2.5" throws FormatException and a value beyond Int32 range throws
                // OverflowException.
                terapia.Quantita = Convert.ToInt32(data);
            }
        }

        // posologia
        if (nodo.SelectSingleNode("posologia") != null)
        {
            terapia.Posologia = nodo.SelectSingleNode("posologia").InnerText;
        }

        return terapia;
    }

    // accertamento result MW
    public static Accertamento? DecodeAccertamento(XmlNode nodo, out string pazid)
    {
        pazid = nodo.Attributes["io_id_paziente"].Value;

        if (string.IsNullOrEmpty(pazid))
        {
            return null;
        }

        Accertamento accertamento = new Accertamento();

        // nome
        if (nodo.SelectSingleNode("io_nome_mittente_accertamento") != null)
        {
            // The name comes from io_nome_mittente_accertamento.
            accertamento.Nome = nodo.SelectSingleNode("io_nome_mittente_accertamento").InnerText;
        }

        // data
        string? data = null;
        if (nodo.SelectSingleNode("data_richiesta") != null)
        {
            data = nodo.SelectSingleNode("data_richiesta").InnerText;

            if (!string.IsNullOrEmpty(data))
            {
                // The request date and the execution date are parsed independently; either may be
                // absent.
                accertamento.DataRichiesta = DateTime.ParseExact(data, MW_FORMAT_TEMPLATE, theCultureInfo);
            }
        }

        // data
        if (nodo.SelectSingleNode("data_esecuzione") != null)
        {
            data = nodo.SelectSingleNode("data_esecuzione").InnerText;

            if (!string.IsNullOrEmpty(data))
            {
                accertamento.DataEsecuzione = DateTime.ParseExact(data, MW_FORMAT_TEMPLATE, theCultureInfo);
            }
        }

        //valore breve
        if (nodo.SelectSingleNode("risultato_valore_breve") != null)
        {
            // The short result and the normal-range text go to separate fields: ValoreBreve and
            // Risultato.
            accertamento.ValoreBreve = nodo.SelectSingleNode("risultato_valore_breve").InnerText;
        }

        // valori normali
        if (nodo.SelectSingleNode("risultato_valori_normali") != null)
        {
            accertamento.Risultato = nodo.SelectSingleNode("risultato_valori_normali").InnerText;
        }

        return accertamento;
    }

    // esenzione result MW
    public static Esenzione? DecodeEsenzione(XmlNode nodo, out string pazid)
    {
        pazid = nodo.Attributes["io_id_paziente"].Value;

        if (string.IsNullOrEmpty(pazid))
        {
            return null;
        }

        Esenzione esenzione = new Esenzione();

        // An exemption without CODICE_ESENZIONE is rejected with null even when the id is present.
        // When the element exists, both its codice and tipo_codice attributes are required.
        if (nodo.SelectSingleNode("CODICE_ESENZIONE") != null)
        {
            esenzione.Codice = nodo.SelectSingleNode("CODICE_ESENZIONE").Attributes["codice"].Value;
            // The tipo_codice attribute is stored as Sigla.
            esenzione.Sigla = nodo.SelectSingleNode("CODICE_ESENZIONE").Attributes["tipo_codice"].Value;
        }
        else
        {
            return (null);
        }

        // data rilascio
        string? data = null;
        if (nodo.SelectSingleNode("data_rilascio") != null)
        {
            data = nodo.SelectSingleNode("data_rilascio").InnerText;

            if (!string.IsNullOrEmpty(data))
            {
                // Release and expiry dates share the data variable but are assigned to separate
                // fields.
                esenzione.DataRilascio = DateTime.ParseExact(data, MW_FORMAT_TEMPLATE, theCultureInfo);
            }
        }

        // data scadenza
        if (nodo.SelectSingleNode("data_scadenza") != null)
        {
            data = nodo.SelectSingleNode("data_scadenza").InnerText;

            if (!string.IsNullOrEmpty(data))
            {
                // The expiry date is written into DataScadenza.
                esenzione.DataScadenza = DateTime.ParseExact(data, MW_FORMAT_TEMPLATE, theCultureInfo);

            }
        }

        // numero
        if (nodo.SelectSingleNode("numero_esenzione") != null)
        {
            // The exemption number is kept as text, not parsed.
            esenzione.Numero = nodo.SelectSingleNode("numero_esenzione").InnerText;
        }

        // nome
        if (nodo.SelectSingleNode("nome_esenzione") != null)
        {
            esenzione.Nome = nodo.SelectSingleNode("nome_esenzione").InnerText;
        }

        // icd9 cm
        if (nodo.SelectSingleNode("codice_icd9_cm") != null)
        {
            // The ICD9-CM code is copied verbatim from codice_icd9_cm.
            esenzione.Icd9 = nodo.SelectSingleNode("codice_icd9_cm").InnerText;
        }

        return esenzione;
    }

    // problema result MW
    public static Problema? DecodeProblema(XmlNode nodo, out string pazid)
    {
        pazid = nodo.Attributes["io_id_paziente"].Value;

        if (string.IsNullOrEmpty(pazid))
        {
            return null;
        }

        string? data = null;
        Problema problema = new Problema();

        // descrizione
        if (nodo.SelectSingleNode("nome_problema") != null)
        {
            // The description comes from nome_problema.
            problema.Descrizione = nodo.SelectSingleNode("nome_problema").InnerText;
        }

        // cod
        if (nodo.SelectSingleNode("codice_icd9_cm") != null)
        {
            problema.Icd9 = nodo.SelectSingleNode("codice_icd9_cm").InnerText;
        }

        // data
        if (nodo.SelectSingleNode("data_inizio") != null)
        {
            data = nodo.SelectSingleNode("data_inizio").InnerText;

            if (!string.IsNullOrEmpty(data))
            {
                // An empty data_inizio leaves DataInizio at the bean's default.
                problema.DataInizio = DateTime.ParseExact(data, MW_FORMAT_TEMPLATE, theCultureInfo);
            }
        }

        // certezza
        if (nodo.SelectSingleNode("certezza") != null)
        {
            // Certezza is stored as the raw element text; no set of allowed values is checked.
            problema.Certezza = nodo.SelectSingleNode("certezza").InnerText;
        }

        return problema;
    }

    /// <summary>
    /// Restituisce un PazienteMW dal xml passato
    /// </summary>
    public static PazienteMW? DecodePaziente(XmlNode nodo, out string pazid)
    {
        // Unlike the other decoders, this one has no empty-id check and always builds a bean.
        // Filtering is left to ToPazienteMW through pazid.
        pazid = nodo.Attributes["io_id_paziente"].Value;

        PazienteMW pazienteMW = new PazienteMW();

        string? data = null;

        nodo.SelectSingleNode("data_notifica");

        nodo.SelectSingleNode("assistito_ssn");

        nodo.SelectSingleNode("codice_sanitario");

        nodo.SelectSingleNode("privacy_data_consenso");

        nodo.SelectSingleNode("privacy_data_revoca");

        if (nodo.SelectSingleNode("mmg_data_scelta") != null)
        {
            data = nodo.SelectSingleNode("mmg_data_scelta").InnerText;

            if (!string.IsNullOrEmpty(data))
            {
                // The choice date and the revocation date both use the shared yyyy-MM-dd pattern.
                pazienteMW.MmgDataScelta = DateTime.ParseExact(data, MW_FORMAT_TEMPLATE, theCultureInfo);
            }
        }

        if (nodo.SelectSingleNode("mmg_data_revoca") != null)
        {
            data = nodo.SelectSingleNode("mmg_data_revoca").InnerText;

            if (!string.IsNullOrEmpty(data))
            {
                pazienteMW.MmgDataRevoca = DateTime.ParseExact(data, MW_FORMAT_TEMPLATE, theCultureInfo);
            }
        }

        nodo.SelectSingleNode("mmg_motivo_revoca");

        nodo.SelectSingleNode("note_di_storia_clinica");

        // All personal fields live under PERSONA. If that node is absent, the patient keeps only
        // the MMG dates, the ASL data and the doctor.
        XmlNode? nodoPersonaXml = nodo.SelectSingleNode("PERSONA");
        if (nodoPersonaXml != null)
        {
            // cognome
            if (nodoPersonaXml.SelectSingleNode("cognome") != null)
            {
                pazienteMW.Cognome = nodoPersonaXml.SelectSingleNode("cognome").InnerText;
            }

            // nome
            if (nodoPersonaXml.SelectSingleNode("nome_persona") != null)
            {
                pazienteMW.Nome = nodoPersonaXml.SelectSingleNode("nome_persona").InnerText;
            }

            //codice fiscale
            if (nodoPersonaXml.SelectSingleNode("codice_fiscale") != null)
            {
                pazienteMW.CodiceFiscale = nodoPersonaXml.SelectSingleNode("codice_fiscale").InnerText;
            }

            // sesso
            if (nodoPersonaXml.SelectSingleNode("sesso") != null)
            {
                data = nodoPersonaXml.SelectSingleNode("sesso").InnerText;

                // Only an exact "F" or "M" sets Sesso; lowercase or other codes leave it
                // unchanged.
                if ("F".Equals(data))
                {
                    pazienteMW.Sesso = Eu.Teltaza.MilleCommons.Beans.Sesso.Femmina;
                }

                if ("M".Equals(data))
                {
                    pazienteMW.Sesso = Eu.Teltaza.MilleCommons.Beans.Sesso.Maschio;
                }
            }

            // email
            if (nodoPersonaXml.SelectSingleNode("e-mail") != null)
            {
                // The element name contains a hyphen, which XPath accepts as part of a name.
                pazienteMW.Email = nodoPersonaXml.SelectSingleNode("e-mail").InnerText;
            }

            // ATTRIBUTI PERSONA
            nodoPersonaXml.SelectSingleNode("ATTRIBUTI_PERSONA");

            // telefono
            if (nodoPersonaXml.SelectSingleNode("TELEFONO") != null)
            {
                // SelectSingleNode returns the first match, so only the first TELEFONO's number is
                // kept.
                if (nodoPersonaXml.SelectSingleNode("TELEFONO/numero_telefono") != null)
                {
                    pazienteMW.Telefono = nodoPersonaXml.SelectSingleNode("TELEFONO/numero_telefono").InnerText;
                }
            }

            // nascita
            if (nodoPersonaXml.SelectSingleNode("NASCITA") != null)
            {
                if (nodoPersonaXml.SelectSingleNode("NASCITA/data_evento") != null)
                {
                    data = nodoPersonaXml.SelectSingleNode("NASCITA/data_evento").InnerText;

                    if (!string.IsNullOrEmpty(data))
                    {
                        // The birth date sits under NASCITA/data_evento.
                        pazienteMW.DataNascita = DateTime.ParseExact(data, MW_FORMAT_TEMPLATE, theCultureInfo);
                    }
                }

                if (nodoPersonaXml.SelectSingleNode("NASCITA/comune") != null)
                {
                    // Birthplace and province are stored as plain strings, not as a Comune object.
                    pazienteMW.ComuneNascita = nodoPersonaXml.SelectSingleNode("NASCITA/comune").InnerText;
                }

                if (nodoPersonaXml.SelectSingleNode("NASCITA/sigla_provincia") != null)
                {
                    pazienteMW.ProvinciaNascita = nodoPersonaXml.SelectSingleNode("NASCITA/sigla_provincia").InnerText;
                }
            }

            // residenza
            if (nodoPersonaXml.SelectSingleNode("RESIDENZA/INDIRIZZO") != null)
            {
                // An Indirizzo is built whenever RESIDENZA/INDIRIZZO exists, even if all its
                // children are missing.
                Eu.Teltaza.MilleCommons.Beans.Indirizzo indirizzo = new Eu.Teltaza.MilleCommons.Beans.Indirizzo();

                if (nodoPersonaXml.SelectSingleNode("RESIDENZA/INDIRIZZO/via_piazza") != null)
                {
                    indirizzo.Via = nodoPersonaXml.SelectSingleNode("RESIDENZA/INDIRIZZO/via_piazza").InnerText;
                }

                if (nodoPersonaXml.SelectSingleNode("RESIDENZA/INDIRIZZO/numero_civico") != null)
                {
                    indirizzo.Numero = nodoPersonaXml.SelectSingleNode("RESIDENZA/INDIRIZZO/numero_civico").InnerText;
                }

                if (nodoPersonaXml.SelectSingleNode("RESIDENZA/INDIRIZZO/cap") != null)
                {
                    indirizzo.Cap = nodoPersonaXml.SelectSingleNode("RESIDENZA/INDIRIZZO/cap").InnerText;
                }

                if (nodoPersonaXml.SelectSingleNode("RESIDENZA/INDIRIZZO/comune") != null)
                {
                    // A Comune is created only when the comune element exists. The province and
                    // ISTAT code hang off it, so a sigla_provincia without comune is ignored and
                    // Indirizzo.Provincia stays unset.
                    Eu.Teltaza.MilleCommons.Beans.Comune comune = new Eu.Teltaza.MilleCommons.Beans.Comune();
                    comune.Nome = nodoPersonaXml.SelectSingleNode("RESIDENZA/INDIRIZZO/comune").InnerText;

                    if (nodoPersonaXml.SelectSingleNode("RESIDENZA/INDIRIZZO/sigla_provincia") != null)
                    {
                        comune.Provincia = nodoPersonaXml.SelectSingleNode("RESIDENZA/INDIRIZZO/sigla_provincia").InnerText;
                        // The province is stored on both the Comune and the Indirizzo, so both
                        // carry the same value.
                        indirizzo.Provincia = comune.Provincia;
                    }

                    if (nodoPersonaXml.SelectSingleNode("RESIDENZA/INDIRIZZO/codice_comune_istat") != null)
                    {
                        comune.CodiceIstat = nodoPersonaXml.SelectSingleNode("RESIDENZA/INDIRIZZO/codice_comune_istat").InnerText;
                    }

                    // This copies the cap read a few lines above. That block must run first, or
                    // Comune.Cap would keep its default.
                    comune.Cap = indirizzo.Cap;

                    indirizzo.Comune = comune;
                }

                pazienteMW.Residenza = indirizzo;
            }

            // domicilio
            if (nodoPersonaXml.SelectSingleNode("DOMICILIO/INDIRIZZO") != null)
            {
                // The domicile mirrors the residence logic under DOMICILIO/INDIRIZZO, but fills a
                // separate Indirizzo and Comune, so the two addresses never share objects.
                Eu.Teltaza.MilleCommons.Beans.Indirizzo indirizzo = new Eu.Teltaza.MilleCommons.Beans.Indirizzo();

                if (nodoPersonaXml.SelectSingleNode("DOMICILIO/INDIRIZZO/via_piazza") != null)
                {
                    indirizzo.Via = nodoPersonaXml.SelectSingleNode("DOMICILIO/INDIRIZZO/via_piazza").InnerText;
                }

                if (nodoPersonaXml.SelectSingleNode("DOMICILIO/INDIRIZZO/numero_civico") != null)
                {
                    indirizzo.Numero = nodoPersonaXml.SelectSingleNode("DOMICILIO/INDIRIZZO/numero_civico").InnerText;
                }

                if (nodoPersonaXml.SelectSingleNode("DOMICILIO/INDIRIZZO/cap") != null)
                {
                    indirizzo.Cap = nodoPersonaXml.SelectSingleNode("DOMICILIO/INDIRIZZO/cap").InnerText;
                }

                if (nodoPersonaXml.SelectSingleNode("DOMICILIO/INDIRIZZO/comune") != null)
                {
                    Eu.Teltaza.MilleCommons.Beans.Comune comune = new Eu.Teltaza.MilleCommons.Beans.Comune();
                    comune.Nome = nodoPersonaXml.SelectSingleNode("DOMICILIO/INDIRIZZO/comune").InnerText;

                    if (nodoPersonaXml.SelectSingleNode("DOMICILIO/INDIRIZZO/sigla_provincia") != null)
                    {
                        comune.Provincia = nodoPersonaXml.SelectSingleNode("DOMICILIO/INDIRIZZO/sigla_provincia").InnerText;
                        indirizzo.Provincia = comune.Provincia;
                    }

                    if (nodoPersonaXml.SelectSingleNode("DOMICILIO/INDIRIZZO/codice_comune_istat") != null)
                    {
                        comune.CodiceIstat = nodoPersonaXml.SelectSingleNode("DOMICILIO/INDIRIZZO/codice_comune_istat").InnerText;
                    }

                    // As with the residence, the cap must already be set on indirizzo before this
                    // copy.
                    comune.Cap = indirizzo.Cap;

                    indirizzo.Comune = comune;
                }

                pazienteMW.Domicilio = indirizzo;
            }
        }

        nodo.SelectSingleNode("DECESSO");

        // asl
        XmlNode? nodoAsl = nodo.SelectSingleNode("ASL_DI_ASSISTENZA");
        if (nodoAsl != null)
        {
            // Paths are relative to ASL_DI_ASSISTENZA, so the expected shape is
            // ASL_DI_ASSISTENZA/ASL/codice_asl.
            if (nodoAsl.SelectSingleNode("ASL/codice_asl") != null)
            {
                // This fills fields of Assistenza in place and assigns no new object. It assumes a
                // fresh PazienteMW exposes a non-null Assistenza.
                pazienteMW.Assistenza.Codice = nodoAsl.SelectSingleNode("ASL/codice_asl").InnerText;
            }

            if (nodoAsl.SelectSingleNode("ASL/sigla_provincia") != null)
            {
                pazienteMW.Assistenza.Provincia = nodoAsl.SelectSingleNode("ASL/sigla_provincia").InnerText;
            }
        }

        // identificativo privato
        nodo.SelectSingleNode("IDENTIFICATIVO_PRIVATO");

        // persona di rif
        nodo.SelectSingleNode("PERSONA_DI_RIFERIMENTO");

        // attributi paz
        nodo.SelectSingleNode("ATTRIBUTI_PAZIENTE");

        // mmg
        XmlNode? nodoMmg = nodo.SelectSingleNode("MMG");
        if (nodoMmg != null)
        {
            // The doctor's data goes into a User, which is assigned to Medico only when the MMG
            // node exists.
            User mmg = new User();

            // codice regionale
            if (nodoMmg.SelectSingleNode("codice_regionale_mmg") != null)
            {
                mmg.CodiceRegionale = nodoMmg.SelectSingleNode("codice_regionale_mmg").InnerText;
            }

            // cognome
            if (nodoMmg.SelectSingleNode("PERSONA/cognome") != null)
            {
                // The doctor's name fields sit under MMG/PERSONA, unlike codice_regionale_mmg,
                // which is a direct child.
                mmg.Cognome = nodoMmg.SelectSingleNode("PERSONA/cognome").InnerText;
            }

            // nome
            if (nodoMmg.SelectSingleNode("PERSONA/nome_persona") != null)
            {
                mmg.Nome = nodoMmg.SelectSingleNode("PERSONA/nome_persona").InnerText;
            }

            // codice fiscale
            if (nodoMmg.SelectSingleNode("PERSONA/codice_fiscale") != null)
            {
                mmg.CodiceFiscale = nodoMmg.SelectSingleNode("PERSONA/codice_fiscale").InnerText;
            }

            // email
            if (nodoMmg.SelectSingleNode("PERSONA/e-mail") != null)
            {
                mmg.Email = nodoMmg.SelectSingleNode("PERSONA/e-mail").InnerText;
            }

            // asl convenzione
            if (nodoMmg.SelectSingleNode("ASL_DI_CONVENZIONE") != null)
            {
                // The ASL code and region code are read only when the ASL_DI_CONVENZIONE wrapper
                // exists.
                if (nodoMmg.SelectSingleNode("ASL_DI_CONVENZIONE/codice_asl") != null)
                {
                    mmg.CodiceAsl = nodoMmg.SelectSingleNode("ASL_DI_CONVENZIONE/codice_asl").InnerText;
                }

                if (nodoMmg.SelectSingleNode("ASL_DI_CONVENZIONE/codice_regione") != null)
                {
                    mmg.CodiceRegione = nodoMmg.SelectSingleNode("ASL_DI_CONVENZIONE/codice_regione").InnerText;
                }
            }

            pazienteMW.Medico = mmg;
        }

        return pazienteMW;
    }
}
