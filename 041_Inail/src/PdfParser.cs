/*
 * Builds an XML field list for filling a PDF certificate form. It reads a mapping template from
 * disk and copies into the output the template nodes that match the certificate's data.
 * PrepareXMLForPdf creates the output document and calls PopolaCampi. PopolaCampi walks the
 * certificate section by section and, for each populated value, calls AggiungiCampo, which locates
 * the template node with searchIntoTemplate, writes the value into its "valore" children and
 * imports a deep copy into the output. Checkbox-style fields skip AggiungiCampo and import the
 * template node unchanged. The output document is held in a field that every import uses, so
 * PrepareXMLForPdf must run before the other methods.
 */
using Beans;
using log4net;
using Elvetia.Millewin.Contract;
using System;
using System.IO;
using System.Xml;

namespace Inail
{
    /// <summary>
    /// Holds one output document at a time, so each PrepareXMLForPdf call replaces the result of
    /// the previous one on the same instance.
    /// </summary>
    class PdfParser
    {
        /// <summary>
        /// Output document that owns every imported node and the "campi" element. It is created in
        /// PrepareXMLForPdf and read by CreaCampi, AggiungiCampo and the checkbox imports in
        /// PopolaCampi.
        /// </summary>
        XmlDocument doc;
        string versione;
        /// <summary>
        /// Lookup service used to turn an ISTAT code into a comune name in two steps: ISTAT code to
        /// cadastral code, then cadastral code to comune name.
        /// </summary>
        IMillewin mille;
        /// <summary>
        /// The logger is per type, and PrepareXMLForPdf uses it to record any exception raised
        /// while the document is built.
        /// </summary>
        ILog logger;
            
        /// <summary>
        /// Keeps the version string and the lookup service. No template is read here; the template
        /// file is loaded again on every PopolaCampi call.
        /// </summary>
        public PdfParser(string versioneXsd, IMillewin m)
        {
            versione = versioneXsd;
            mille = m;
            logger = LogManager.GetLogger(typeof(PdfParser));
        }

        /// <summary>
        /// Returns a document whose root "documento" holds a single "campi" element with the filled
        /// fields. Any exception raised inside, including one thrown by PopolaCampi or the lookup
        /// service, is logged and turned into a null return, so callers must check for null.
        /// </summary>
        public XmlDocument PrepareXMLForPdf(Inail_CertificatoMedico cert)
        {
            try
            {
                // A fresh document is created before PopolaCampi runs, because PopolaCampi and its
                // helpers import nodes into this field and would otherwise write into an older
                // document.
                doc = new XmlDocument();
                doc.CreateXmlDeclaration("1.0", "UTF-8", null);

                // The root is created from the same document so the "campi" element, also created
                // from it, can be appended without an ownership error.
                XmlElement documento = doc.CreateElement("documento");

                // The field list is fully built before it is attached to the root, so a failure
                // part way through never leaves a partly attached root in the returned document.
                XmlElement campi = PopolaCampi(cert);
                if (campi != null)
                    documento.AppendChild(campi);

                // The root is appended last, so the returned document has "documento" as its only
                // element.
                doc.AppendChild(documento);

                return doc;
            }
            catch (Exception e)
            {
                // Errors are logged, not rethrown; the null return is the only sign of failure the
                // caller gets.
                logger.Error(this, e);
                return null;
            }
        }
        
        /// <summary>
        /// Builds and returns the "campi" element by importing filled template nodes into the
        /// output document. It relies on that document having been created by PrepareXMLForPdf, and
        /// it catches nothing itself. Each value goes to page group "1,3,5" (the "contorno" copies)
        /// and/or "2,4" (the "foglio medico" copy), as the inline comments mark.
        /// </summary>
        public XmlElement PopolaCampi(Inail_CertificatoMedico cert)
        {
            // path xml template
            // la versione non è più utilizzata perchè il template viene aggiornato suila base dell'ultima versione disponibile
            XmlElement campi = CreaCampi();

            // The template is loaded into its own document on every call. Writing values into its
            // nodes therefore never carries over to a later call.
            XmlDocument docTemplate = new XmlDocument();
            String PathAssembly = AppDomain.CurrentDomain.BaseDirectory;
            // The template path is the application base directory plus
            // "Dati\inail_ucm_mappings.xml". It depends on the host's base directory, not on the
            // current working directory.
            string PathXml = Path.Combine(Path.Combine(PathAssembly, "Dati"), "inail_ucm_mappings.xml");
            // When the template file is missing, nothing is looked up and the empty "campi"
            // element is returned, with no exception and no log entry.
            if (File.Exists(PathXml))
            {
                // carico il file xml template
                docTemplate.Load(PathXml);

                #region 1. inizio dati certificato
                // tipo certificato
                if (cert.DatiCertificato != null)
                {
                    // The certificate type only selects which checkbox node to copy. Type values
                    // other than P, C and D, or a missing type, add nothing.
                    if (cert.DatiCertificato.TipoCertificato.HasValue)
                    {
                        if (cert.DatiCertificato.TipoCertificato.Value == PCDType.P)
                        {
                            // Checkbox nodes are imported as they are in the template, without
                            // touching any "valore" child, so the mark comes entirely from the
                            // template content.
                            XmlNode nodeCampo = searchIntoTemplate(docTemplate, "campo", "1,3,5", "nome", "primo");
                            if (nodeCampo != null)
                            {
                                campi.AppendChild(doc.ImportNode(nodeCampo, true));
                            }
                        }
                        else if (cert.DatiCertificato.TipoCertificato.Value == PCDType.C)
                        {
                            XmlNode nodeCampo = searchIntoTemplate(docTemplate, "campo", "1,3,5", "nome", "continuativo");
                            if (nodeCampo != null)
                            {
                                campi.AppendChild(doc.ImportNode(nodeCampo, true));
                            }
                        }
                        else if (cert.DatiCertificato.TipoCertificato.Value == PCDType.D)
                        {
                            XmlNode nodeCampo = searchIntoTemplate(docTemplate, "campo", "1,3,5", "nome", "definitivo");
                            if (nodeCampo != null)
                            {
                                campi.AppendChild(doc.ImportNode(nodeCampo, true));
                            }
                        }
                    }
                }
                #endregion

                #region 2. lavoratore
                // Worker data. Each nested object is null-checked separately, so a missing
                // sub-object only skips its own fields.
                if (cert.Lavoratore != null)
                {
                    if (cert.Lavoratore.Anagrafica != null)
                    {
                        // contorno
                        if (!String.IsNullOrEmpty(cert.Lavoratore.Anagrafica.Cognome))
                        {
                            // Surname is written twice, once for the "1,3,5" copies and once for
                            // the "2,4" sheet. Each call looks up a different template node,
                            // chosen by the exact pagina string.
                            AggiungiCampo(docTemplate, campi, "cognome", "1,3,5", cert.Lavoratore.Anagrafica.Cognome);
                            // foglio medico
                            AggiungiCampo(docTemplate, campi, "cognome", "2,4", cert.Lavoratore.Anagrafica.Cognome);
                        }
                        if (!String.IsNullOrEmpty(cert.Lavoratore.Anagrafica.Nome))
                        {
                            AggiungiCampo(docTemplate, campi, "nome", "1,3,5", cert.Lavoratore.Anagrafica.Nome);
                            // foglio medico
                            AggiungiCampo(docTemplate, campi, "nome", "2,4", cert.Lavoratore.Anagrafica.Nome);

                        }
                        // Only the M and F values produce a field. Any other value of the enum
                        // leaves the sex field out.
                        if (cert.Lavoratore.Anagrafica.Sesso.HasValue)
                        {
                            if (cert.Lavoratore.Anagrafica.Sesso.Value == FMType.M)
                            {
                                // contorno
                                AggiungiCampo(docTemplate, campi, "sesso", "1,3,5", "M");
                            }
                            else if (cert.Lavoratore.Anagrafica.Sesso.Value == FMType.F)
                            {
                                // contorno
                                AggiungiCampo(docTemplate, campi, "sesso", "1,3,5", "F");
                            }
                        }
                        // Birth comune, province, birth date and nationality are all read only
                        // when DatiComunali is present. A worker with a birth date but no
                        // DatiComunali gets no birth date fields.
                        if (cert.Lavoratore.Anagrafica.DatiComunali != null)
                        {
                            // A comune name given directly wins. The ISTAT code is decoded only
                            // when the name is empty.
                            if (!String.IsNullOrEmpty(cert.Lavoratore.Anagrafica.DatiComunali.NomeComune))
                            {
                                // contorno
                                AggiungiCampo(docTemplate, campi, "comune_nascita", "1,3,5", cert.Lavoratore.Anagrafica.DatiComunali.NomeComune);
                            }
                            else if (!String.IsNullOrEmpty(cert.Lavoratore.Anagrafica.DatiComunali.CodiceISTAT))
                            {
                                // contorno
                                string comune = mille.DecodificaComuneDaCatastale(mille.DecodificaCatastaleDaIstat(cert.Lavoratore.Anagrafica.DatiComunali.CodiceISTAT));
                                // The decoded name is passed through as it comes from the lookup
                                // service, with no empty check before it is written.
                                AggiungiCampo(docTemplate, campi, "comune_nascita", "1,3,5", comune);
                            }

                            if (!String.IsNullOrEmpty(cert.Lavoratore.Anagrafica.DatiComunali.SiglaProvincia))
                            {
                                // contorno
                                AggiungiCampo(docTemplate, campi, "prov_nascita", "1,3,5", cert.Lavoratore.Anagrafica.DatiComunali.SiglaProvincia);
                            }
                            // Day and month are left-padded to two digits; for example, day 5
                            // gives "05" and month 11 stays "11". The year is written unpadded, as
                            // its plain integer string.
                            if (cert.Lavoratore.Anagrafica.DataNascita.HasValue)
                            {
                                // contorno
                                // giorno
                                string giorno = cert.Lavoratore.Anagrafica.DataNascita.Value.Day.ToString();
                                if (giorno.Length < 2)
                                    giorno = giorno.PadLeft(2, '0');
                                AggiungiCampo(docTemplate, campi, "giorno_nascita", "1,3,5", giorno);
                                // mese
                                string mese = cert.Lavoratore.Anagrafica.DataNascita.Value.Month.ToString();
                                if (mese.Length < 2)
                                    mese = mese.PadLeft(2, '0');
                                AggiungiCampo(docTemplate, campi, "mese_nascita", "1,3,5", mese);
                                // anno
                                AggiungiCampo(docTemplate, campi, "anno_nascita", "1,3,5",
                                    cert.Lavoratore.Anagrafica.DataNascita.Value.Year.ToString());
                            }
                            // Nationality is copied as text from DatiComunali.Nazione, not
                            // decoded.
                            if (!String.IsNullOrEmpty(cert.Lavoratore.Anagrafica.DatiComunali.Nazione))
                            {
                                // contorno
                                AggiungiCampo(docTemplate, campi, "nazionalità", "1,3,5", cert.Lavoratore.Anagrafica.DatiComunali.Nazione);
                            }
                        }
                        // The tax code sits outside the DatiComunali check, so it is written
                        // whenever Anagrafica has one.
                        if (!String.IsNullOrEmpty(cert.Lavoratore.Anagrafica.CodiceFiscale))
                        {
                            // contorno
                            AggiungiCampo(docTemplate, campi, "codice_fiscale", "1,3,5", cert.Lavoratore.Anagrafica.CodiceFiscale);
                        }
                    }
                    // Domicile fields. Comune, province, CAP and ISTAT code depend on DatiComunali
                    // being present; ASL, street, house number and phones only need
                    // DomicilioLavoratore.
                    if (cert.Lavoratore.DomicilioLavoratore != null)
                    {
                        if (cert.Lavoratore.DomicilioLavoratore.DatiComunali != null)
                        {
                            // contorno
                            if (!String.IsNullOrEmpty(cert.Lavoratore.DomicilioLavoratore.DatiComunali.NomeComune))
                            {
                                // contorno
                                AggiungiCampo(docTemplate, campi, "comune_domicilio", "1,3,5", cert.Lavoratore.DomicilioLavoratore.DatiComunali.NomeComune);
                            }
                            else if (!String.IsNullOrEmpty(cert.Lavoratore.DomicilioLavoratore.DatiComunali.CodiceISTAT))
                            {
                                // contorno
                                string comune = mille.DecodificaComuneDaCatastale(mille.DecodificaCatastaleDaIstat(cert.Lavoratore.DomicilioLavoratore.DatiComunali.CodiceISTAT));
                                AggiungiCampo(docTemplate, campi, "comune_domicilio", "1,3,5", comune);
                            }
                            if (!String.IsNullOrEmpty(cert.Lavoratore.DomicilioLavoratore.DatiComunali.SiglaProvincia))
                            {
                                // contorno
                                AggiungiCampo(docTemplate, campi, "prov_domicilio", "1,3,5", cert.Lavoratore.DomicilioLavoratore.DatiComunali.SiglaProvincia);
                            }

                            // This CAP check is nested inside the DatiComunali block, so without
                            // DatiComunali no CAP is written even when DomicilioLavoratore.CAP is
                            // filled.
                            if (!String.IsNullOrEmpty(cert.Lavoratore.DomicilioLavoratore.CAP))
                            {
                                AggiungiCampo(docTemplate, campi, "cap_nascita", "1,3,5", cert.Lavoratore.DomicilioLavoratore.CAP);
                            }
                            // The raw ISTAT code is written as its own field even when it was also
                            // decoded into the comune name above.
                            if (!String.IsNullOrEmpty(cert.Lavoratore.DomicilioLavoratore.DatiComunali.CodiceISTAT))
                            {
                                // contorno
                                AggiungiCampo(docTemplate, campi, "codice_istat", "1,3,5", cert.Lavoratore.DomicilioLavoratore.DatiComunali.CodiceISTAT);
                            }
                        }
                        // ASL code, street and house number are written as text whenever they are
                        // non-empty, regardless of DatiComunali.
                        if (!String.IsNullOrEmpty(cert.Lavoratore.DomicilioLavoratore.ASL))
                        {
                            // contorno
                            AggiungiCampo(docTemplate, campi, "codice_asl", "1,3,5", cert.Lavoratore.DomicilioLavoratore.ASL);
                        }

                        if (!String.IsNullOrEmpty(cert.Lavoratore.DomicilioLavoratore.Indirizzo))
                        {
                            // contorno
                            AggiungiCampo(docTemplate, campi, "indirizzo_domicilio", "1,3,5", cert.Lavoratore.DomicilioLavoratore.Indirizzo);
                        }

                        if (!String.IsNullOrEmpty(cert.Lavoratore.DomicilioLavoratore.Civico))
                        {
                            // contorno
                            AggiungiCampo(docTemplate, campi, "numero_domicilio", "1,3,5", cert.Lavoratore.DomicilioLavoratore.Civico);
                        }
                        // Landline and mobile each need both their sub-object and a non-empty
                        // number. Either one can appear without the other.
                        if (cert.Lavoratore.DomicilioLavoratore.RecapitoTelefonico != null)
                        {
                            RecapitiTelefoniciType rt = cert.Lavoratore.DomicilioLavoratore.RecapitoTelefonico;
                            if (rt.Telefono != null && !String.IsNullOrEmpty(rt.Telefono.Numero))
                            {
                                // contorno
                                AggiungiCampo(docTemplate, campi, "telefono", "1,3,5", rt.Telefono.Numero);
                            }
                            if (rt.Cellulare != null && !String.IsNullOrEmpty(rt.Cellulare.Numero))
                            {
                                // contorno
                                AggiungiCampo(docTemplate, campi, "cellulare", "1,3,5", rt.Cellulare.Numero);

                            }
                        }
                    }
                }
                #endregion

                #region 3. evento
                // Event data. Besides the event fields, this block also holds the prescriptions,
                // the current job and the abandonment date and time, so none of these are written
                // when Evento is null, even if DatiCertificato or DatoreLavoro carry the data.
                if (cert.Evento != null)
                {
                    // contorno
                    if (cert.Evento.DataEvento.HasValue)
                    {
                        // The event date uses the same format as the birth date: two-digit day and
                        // month, unpadded year.
                        string giorno = cert.Evento.DataEvento.Value.Day.ToString();
                        if (giorno.Length < 2)
                            giorno = giorno.PadLeft(2, '0');
                        AggiungiCampo(docTemplate, campi, "giorno_evento", "1,3,5", giorno);

                        string mese = cert.Evento.DataEvento.Value.Month.ToString();
                        if (mese.Length < 2)
                            mese = mese.PadLeft(2, '0');
                        AggiungiCampo(docTemplate, campi, "mese_evento", "1,3,5", mese);

                        AggiungiCampo(docTemplate, campi, "anno_evento", "1,3,5", cert.Evento.DataEvento.Value.Year.ToString());
                    }
                    // A comune name given directly is preferred. Otherwise the ISTAT code in
                    // DatiComunali is decoded, and that is only tried when DatiComunali exists.
                    if (!String.IsNullOrEmpty(cert.Evento.NomeComuneEvento))
                    {
                        // contorno
                        AggiungiCampo(docTemplate, campi, "comune_evento", "1,3,5", cert.Evento.NomeComuneEvento);
                    }
                    else if (cert.Evento.DatiComunali != null && !String.IsNullOrEmpty(cert.Evento.DatiComunali.CodiceISTAT))
                    {
                        // contorno
                        string comune = mille.DecodificaComuneDaCatastale(mille.DecodificaCatastaleDaIstat(cert.Evento.DatiComunali.CodiceISTAT));
                        AggiungiCampo(docTemplate, campi, "comune_evento", "1,3,5", comune);
                    }

                    // prescrizioni
                    if (cert.DatiCertificato != null && !String.IsNullOrEmpty(cert.DatiCertificato.Prescrizioni))
                    {
                        // foglio medico
                        AggiungiCampo(docTemplate, campi, "prescrizioni", "2,4", cert.DatiCertificato.Prescrizioni);
                    }

                    // accertamenti
                    if (!String.IsNullOrEmpty(cert.Evento.Accertamenti))
                    {
                        // foglio medico
                        if (cert.Evento.Accertamenti.Length > 90)
                        {

                            // Text longer than 90 characters is split into up to three lines. For
                            // example, 200 characters become 90, 90 and 20; 150 become 90 and 60;
                            // exactly 90 stays in one field.
                            string accertamenti1 = cert.Evento.Accertamenti.Substring(0, 90);
                            AggiungiCampo(docTemplate, campi, "accertamenti_1", "2,4", accertamenti1);

                            // The rest after the first 90 characters is non-empty here, because
                            // this branch needs a length above 90.
                            string accertamenti2 = cert.Evento.Accertamenti.Substring(90);
                            if (accertamenti2.Length > 90)
                            {
                                // The third line takes everything past 180 characters with no
                                // length limit. For example, 400 characters give a third line of
                                // 220.
                                string accertamenti3 = accertamenti2.Substring(90);
                                accertamenti2 = accertamenti2.Substring(0, 90);
                                AggiungiCampo(docTemplate, campi, "accertamenti_2", "2,4", accertamenti2);
                                AggiungiCampo(docTemplate, campi, "accertamenti_3", "2,4", accertamenti3);
                            }
                            else
                            {
                                AggiungiCampo(docTemplate, campi, "accertamenti_2", "2,4", accertamenti2);
                            }
                        }
                        else
                        {
                            AggiungiCampo(docTemplate, campi, "accertamenti_1", "2,4", cert.Evento.Accertamenti);
                        }
                    }
                    // Only null is checked here, so an empty job description still produces an
                    // empty "lavoro_attuale" field. The check also reads DatoreLavoro, not Evento.
                    if(cert.DatoreLavoro != null && cert.DatoreLavoro.MansioneAttuale != null)
                    {
                        // contorno
                        AggiungiCampo(docTemplate, campi, "lavoro_attuale", "1,3,5", cert.DatoreLavoro.MansioneAttuale);
                    }

                    // descrizioni cause e circostanze
                    if (!String.IsNullOrEmpty(cert.Evento.CauseCircostanze))
                    {
                        // Causes and circumstances use the same 90-character three-line split, but
                        // on the "1,3,5" pages. For example, 100 characters become 90 and 10.
                        if (cert.Evento.CauseCircostanze.Length > 90)
                        {
                            // contorno
                            string descrizioneCause1 = cert.Evento.CauseCircostanze.Substring(0, 90);
                            // Safe to take the rest from index 90, because the length is at least
                            // 91 here.
                            string descrizioneCause2 = cert.Evento.CauseCircostanze.Substring(90);
                            AggiungiCampo(docTemplate, campi, "descrizione_cause_1", "1,3,5", descrizioneCause1);
                            if (descrizioneCause2.Length > 90)
                            {
                                string descrizioneCause3 = descrizioneCause2.Substring(90);
                                descrizioneCause2 = descrizioneCause2.Substring(0, 90);
                                AggiungiCampo(docTemplate, campi, "descrizione_cause_2", "1,3,5", descrizioneCause2);
                                AggiungiCampo(docTemplate, campi, "descrizione_cause_3", "1,3,5", descrizioneCause3);
                            }
                            else
                            {
                                AggiungiCampo(docTemplate, campi, "descrizione_cause_2", "1,3,5", descrizioneCause2);
                            }
                        }
                        else
                        {
                            // contorno
                            AggiungiCampo(docTemplate, campi, "descrizione_cause_1", "1,3,5", cert.Evento.CauseCircostanze);
                        }
                    }
                    // data-ora abbandono lavoro
                    if (cert.Evento.DataAbbandonoLavoro.HasValue)
                    {
                        // contorno
                        // DAA = Data abbandono attivita
                        string giorno = cert.Evento.DataAbbandonoLavoro.Value.Day.ToString();
                        // The abandonment date gets the usual two-digit day and month and an
                        // unpadded year.
                        if (giorno.Length < 2)
                            giorno = giorno.PadLeft(2, '0');
                        AggiungiCampo(docTemplate, campi, "giorno_abbandono", "1,3,5", giorno);

                        string mese = cert.Evento.DataAbbandonoLavoro.Value.Month.ToString();
                        if (mese.Length < 2)
                            mese = mese.PadLeft(2, '0');
                        AggiungiCampo(docTemplate, campi, "mese_abbandono", "1,3,5", mese);

                        AggiungiCampo(docTemplate, campi, "anno_abbandono", "1,3,5", cert.Evento.DataAbbandonoLavoro.Value.Year.ToString());
                    }

                    // Only the hour and minute of the abandonment time are used, each padded to
                    // two digits. For example, 9:05 gives "09" and "05", and 14:30 gives "14" and
                    // "30".
                    if (cert.Evento.OraAbbandonoLavoro.HasValue)
                    {
                        // contorno
                        // OAA = Ora abbandono attivita
                        string ore = cert.Evento.OraAbbandonoLavoro.Value.Hour.ToString();
                        if (ore.Length < 2)
                            ore = ore.PadLeft(2, '0');
                        AggiungiCampo(docTemplate, campi, "ora_abbandono", "1,3,5", ore);

                        string minuti = cert.Evento.OraAbbandonoLavoro.Value.Minute.ToString();
                        if (String.IsNullOrEmpty(minuti))
                            minuti = "00";
                        else if (minuti.Length < 2)
                            minuti = minuti.PadLeft(2, '0');
                        AggiungiCampo(docTemplate, campi, "minuto_abbandono", "1,3,5", minuti);
                    }
                }
                #endregion

                #region 4.Dati certificato medico
                // Certificate data, read only when DatiCertificato is present. Its type checkbox
                // and prescriptions were handled in the earlier regions.
                if (cert.DatiCertificato != null)
                {
                    // diagnosi
                    if (!String.IsNullOrEmpty(cert.DatiCertificato.Diagnosi))
                    {
                        // On the "1,3,5" pages the diagnosis is split into at most two fields at
                        // 114 characters, with the second field unbounded. For example, 300
                        // characters become 114 and 186. The "2,4" copy is handled further down
                        // with a different width.
                        if (cert.DatiCertificato.Diagnosi.Length > 114)
                        {
                            AggiungiCampo(docTemplate, campi, "diagnosi_1", "1,3,5", cert.DatiCertificato.Diagnosi.Substring(0, 114));
                            AggiungiCampo(docTemplate, campi, "diagnosi_2", "1,3,5", cert.DatiCertificato.Diagnosi.Substring(114));
                        }
                        else
                        {
                            // contorno
                            AggiungiCampo(docTemplate, campi, "diagnosi_1", "1,3,5", cert.DatiCertificato.Diagnosi);
                        }
                    }
                    // prognosi
                    if (cert.DatiCertificato.Prognosi != null)
                    {
                        // The prognosis kind is chosen by runtime type. A normal prognosis writes
                        // both start and end dates, a reserved one only the start date, and any
                        // other type writes nothing here.
                        if (cert.DatiCertificato.Prognosi is PrognosiNormale)
                        {
                            // The cast is safe because the type test just above guarantees it.
                            PrognosiNormale prognosi = (PrognosiNormale)cert.DatiCertificato.Prognosi;
                            // data inizio
                            if (prognosi.DataInizioPrognosi.HasValue)
                            {
                                // contorno
                                // giorno
                                string giorno = prognosi.DataInizioPrognosi.Value.Day.ToString();
                                if (giorno.Length < 2)
                                    giorno = giorno.PadLeft(2, '0');
                                AggiungiCampo(docTemplate, campi, "giorno_dal", "1,3,5", giorno);
                                // mese
                                string mese = prognosi.DataInizioPrognosi.Value.Month.ToString();
                                if (mese.Length < 2)
                                    mese = mese.PadLeft(2, '0');
                                AggiungiCampo(docTemplate, campi, "mese_dal", "1,3,5", mese);
                                // anno
                                AggiungiCampo(docTemplate, campi, "anno_dal", "1,3,5", prognosi.DataInizioPrognosi.Value.Year.ToString());
                            }
                            // data fine
                            if (prognosi.DataFinePrognosi.HasValue)
                            {
                                // contorno
                                // giorno
                                string giorno = prognosi.DataFinePrognosi.Value.Day.ToString();
                                // The end date uses the same padding as the start date, so both
                                // ranges print as dd, mm and the unpadded year.
                                if (giorno.Length < 2)
                                    giorno = giorno.PadLeft(2, '0');
                                AggiungiCampo(docTemplate, campi, "giorno_al", "1,3,5", giorno);
                                // mese
                                string mese = prognosi.DataFinePrognosi.Value.Month.ToString();
                                if (mese.Length < 2)
                                    mese = mese.PadLeft(2, '0');
                                AggiungiCampo(docTemplate, campi, "mese_al", "1,3,5", mese);
                                // anno
                                AggiungiCampo(docTemplate, campi, "anno_al", "1,3,5", prognosi.DataFinePrognosi.Value.Year.ToString());
                            }
                        }
                        else if (cert.DatiCertificato.Prognosi is PrognosiRiservata)
                        {
                            // For a reserved prognosis only the "dal" fields are filled. The "al"
                            // fields stay absent from the output.
                            PrognosiRiservata prognosi = (PrognosiRiservata)cert.DatiCertificato.Prognosi;
                            // data inizio
                            if (prognosi.DataInizioPrognosi.HasValue)
                            {
                                // contorno
                                // giorno
                                string giorno = prognosi.DataInizioPrognosi.Value.Day.ToString();
                                if (giorno.Length < 2)
                                    giorno = giorno.PadLeft(2, '0');
                                AggiungiCampo(docTemplate, campi, "giorno_dal", "1,3,5", giorno);
                                // mese
                                string mese = prognosi.DataInizioPrognosi.Value.Month.ToString();
                                if (mese.Length < 2)
                                    mese = mese.PadLeft(2, '0');
                                AggiungiCampo(docTemplate, campi, "mese_dal", "1,3,5", mese);
                                // anno
                                AggiungiCampo(docTemplate, campi, "anno_dal", "1,3,5", prognosi.DataInizioPrognosi.Value.Year.ToString());
                            }
                        }
                    }
                    // luogo rilascio (stampato su contorno foglio medico)
                    if (!String.IsNullOrEmpty(cert.DatiCertificato.NomeComune))
                    {
                        // contorno
                        mille.DecodificaComuneDaCatastale(mille.DecodificaCatastaleDaIstat(cert.DatiCertificato.NomeComune));
                        // The comune name given directly is written to the same field name on both
                        // page groups.
                        AggiungiCampo(docTemplate, campi, "luogo_firma", "1,3,5", cert.DatiCertificato.NomeComune);

                        // foglio medico
                        AggiungiCampo(docTemplate, campi, "luogo_firma", "2,4", cert.DatiCertificato.NomeComune);
                    }
                    else if (!String.IsNullOrEmpty(cert.DatiCertificato.CodiceIstat))
                    {
                        // contorno
                        // comune decodifica catastale
                        string comune = mille.DecodificaComuneDaCatastale(mille.DecodificaCatastaleDaIstat(cert.DatiCertificato.CodiceIstat));
                        // Without a comune name, the ISTAT code is decoded once and the result is
                        // reused for both page groups.
                        AggiungiCampo(docTemplate, campi, "luogo_firma", "1,3,5", comune);

                        // foglio medico
                        AggiungiCampo(docTemplate, campi, "luogo_firma", "2,4", comune);
                    }
                    // data rilascio (stampato su contorno foglio medico)
                    if (cert.DatiCertificato.DataRilascio_perPDF.HasValue)
                    {
                        // giorno
                        string giorno = cert.DatiCertificato.DataRilascio_perPDF.Value.Day.ToString();
                        // Day and month are padded once and then reused for three sets of fields:
                        // signature date on "1,3,5", signature date on "2,4", and the insured
                        // person's date on "1,3,5". All three always show the same release date.
                        if (giorno.Length < 2)
                            giorno = giorno.PadLeft(2, '0');
                        // mese
                        string mese = cert.DatiCertificato.DataRilascio_perPDF.Value.Month.ToString();
                        if (mese.Length < 2)
                            mese = mese.PadLeft(2, '0');

                        // contorno
                        AggiungiCampo(docTemplate, campi, "giorno_firma", "1,3,5", giorno);
                        // Every field in this block is looked up separately by exact name and
                        // pagina. A set whose template node is missing is skipped silently while
                        // the others are still written.
                        AggiungiCampo(docTemplate, campi, "mese_firma", "1,3,5", mese);
                        AggiungiCampo(docTemplate, campi, "anno_firma", "1,3,5", cert.DatiCertificato.DataRilascio_perPDF.Value.Year.ToString());

                        // foglio medico
                        AggiungiCampo(docTemplate, campi, "giorno_firma", "2,4", giorno);
                        AggiungiCampo(docTemplate, campi, "mese_firma", "2,4", mese);
                        AggiungiCampo(docTemplate, campi, "anno_firma", "2,4", cert.DatiCertificato.DataRilascio_perPDF.Value.Year.ToString());
                        // contorno
                        AggiungiCampo(docTemplate, campi, "giorno_assicurato", "1,3,5", giorno);
                        // The "assicurato" date is filled from the same release date, not from any
                        // worker-specific date.
                        AggiungiCampo(docTemplate, campi, "mese_assicurato", "1,3,5", mese);
                        AggiungiCampo(docTemplate, campi, "anno_assicurato", "1,3,5", cert.DatiCertificato.DataRilascio_perPDF.Value.Year.ToString());
                    }

                    // esame obiettivo
                    if (!String.IsNullOrEmpty(cert.DatiCertificato.EsameObiettivo))
                    {
                        // The objective examination goes only to the "2,4" sheet, with the
                        // 90-character three-line split. For example, 95 characters become 90 and
                        // 5.
                        if (cert.DatiCertificato.EsameObiettivo.Length > 90)
                        {
                            string esameObiettivo1 = cert.DatiCertificato.EsameObiettivo.Substring(0, 90);
                            AggiungiCampo(docTemplate, campi, "sintesi_1", "2,4", esameObiettivo1);

                            string esameObiettivo2 = cert.DatiCertificato.EsameObiettivo.Substring(90);
                            if(esameObiettivo2.Length > 90)
                            {
                                string esameObiettivo3 = esameObiettivo2.Substring(90);
                                esameObiettivo2 = esameObiettivo2.Substring(0, 90);
                                AggiungiCampo(docTemplate, campi, "sintesi_2", "2,4", esameObiettivo2);
                                AggiungiCampo(docTemplate, campi, "sintesi_3", "2,4", esameObiettivo3);
                            }
                            else
                            {
                                AggiungiCampo(docTemplate, campi, "sintesi_2", "2,4", esameObiettivo2);
                            }
                        }
                        else
                        {
                            AggiungiCampo(docTemplate, campi, "sintesi_1", "2,4", cert.DatiCertificato.EsameObiettivo);
                        }
                    }

                    // diagnosi
                    if (!String.IsNullOrEmpty(cert.DatiCertificato.Diagnosi))
                    {
                        // The same diagnosis text is written again, this time for the "2,4" sheet
                        // with 90-character lines and up to three fields. For example, 250
                        // characters give 114 and 136 on "1,3,5", and 90, 90 and 70 on "2,4".
                        if (cert.DatiCertificato.Diagnosi.Length > 90)
                        {
                            string diagnosi1 = cert.DatiCertificato.Diagnosi.Substring(0, 90);
                            AggiungiCampo(docTemplate, campi, "diagnosi_1", "2,4", diagnosi1);

                            string diagnosi2 = cert.DatiCertificato.Diagnosi.Substring(90);
                            if(diagnosi2.Length > 90)
                            {
                                string diagnosi3 = diagnosi2.Substring(90);
                                diagnosi2 = diagnosi2.Substring(0, 90);
                                AggiungiCampo(docTemplate, campi, "diagnosi_2", "2,4", diagnosi2);
                                AggiungiCampo(docTemplate, campi, "diagnosi_3", "2,4", diagnosi3);
                            }
                            else
                            {
                                AggiungiCampo(docTemplate, campi, "diagnosi_2", "2,4", diagnosi2);
                            }
                        }
                        else
                        {
                            AggiungiCampo(docTemplate, campi, "diagnosi_1", "2,4", cert.DatiCertificato.Diagnosi);
                        }
                    }

                    // invalidità permanente riconosciuta
                    if (cert.DatiCertificato.InvaliditaRiconosciute.HasValue)
                    {
                        // Permanent invalidity is shown as one of two checkboxes. A missing value
                        // adds neither.
                        if (cert.DatiCertificato.InvaliditaRiconosciute.Value == SINOType.S)
                        {
                            XmlNode nodeCampo = searchIntoTemplate(docTemplate, "campo", "2,4", "nome", "permanente_si");
                            if (nodeCampo != null)
                            {
                                campi.AppendChild(doc.ImportNode(nodeCampo, true));
                            }
                        }
                        else if (cert.DatiCertificato.InvaliditaRiconosciute.Value == SINOType.N)
                        {
                            XmlNode nodeCampo = searchIntoTemplate(docTemplate, "campo", "2,4", "nome", "permanente_no");
                            if (nodeCampo != null)
                            {
                                campi.AppendChild(doc.ImportNode(nodeCampo, true));
                            }
                        }
                    }

                    // prognosi riservata
                    bool nessuna = true;
                    // Tracks whether any special mark was set. It starts true and is cleared by a
                    // reserved prognosis or a judicial autopsy, and the "nessuna" checkbox is
                    // added only if neither happened.
                    if (cert.DatiCertificato.Prognosi != null && cert.DatiCertificato.Prognosi is PrognosiRiservata)
                    {
                        nessuna = false;
                        XmlNode nodeCampo = searchIntoTemplate(docTemplate, "campo", "2,4", "nome", "prognosi_riservata");
                        if (nodeCampo != null)
                        {
                            campi.AppendChild(doc.ImportNode(nodeCampo, true));
                        }
                    }

                    // autopsia giudiziaria
                    if (cert.DatiCertificato.AutopsiaGiudiziaria.HasValue)
                    {
                        // Only the S value clears the flag and adds the autopsy mark. N or a
                        // missing value leave the flag unchanged.
                        if (cert.DatiCertificato.AutopsiaGiudiziaria.Value == SINOType.S)
                        {
                            nessuna = false;
                            XmlNode nodeCampo = searchIntoTemplate(docTemplate, "campo", "2,4", "nome", "autopsia");
                            if (nodeCampo != null)
                            {
                                campi.AppendChild(doc.ImportNode(nodeCampo, true));
                            }
                        }
                    }

                    // nessuna raccomandazione, accertamento, etc...
                    if (nessuna)
                    {
                        // Added when neither the reserved-prognosis mark nor the autopsy mark was
                        // set, so exactly one of the two kinds of output appears.
                        XmlNode nodeCampo = searchIntoTemplate(docTemplate, "campo", "2,4", "nome", "nessuna");
                        if (nodeCampo != null)
                        {
                            campi.AppendChild(doc.ImportNode(nodeCampo, true));
                        }
                    }

                    // ricovero presso
                    if (cert.DatiCertificato.Ricovero != null && cert.DatiCertificato.Ricovero is StrutturaRicovero)
                    {
                        // The cast is guarded by the type test above. GetValue supplies the
                        // facility name that is printed after the checkbox.
                        StrutturaRicovero ricovero = (StrutturaRicovero)cert.DatiCertificato.Ricovero;
                        // X nel campo ricovero
                        XmlNode nodeCampo = searchIntoTemplate(docTemplate, "campo", "2,4", "nome", "ricovero");
                        if (nodeCampo != null)
                        {
                            campi.AppendChild(doc.ImportNode(nodeCampo, true));
                        }
                        // nome struttura
                        string nomeRicovero = ricovero.GetValue();
                        // The facility name is split into two fields at 92 characters, with the
                        // second field unbounded. For example, 100 characters become 92 and 8. The
                        // field names contain a space and must match the template exactly.
                        if (nomeRicovero.Length > 92)
                        {
                            AggiungiCampo(docTemplate, campi, "ricovero presso", "2,4", nomeRicovero.Substring(0, 92));
                            AggiungiCampo(docTemplate, campi, "ricovero presso_2", "2,4", nomeRicovero.Substring(92));
                        }
                        else
                        {
                            AggiungiCampo(docTemplate, campi, "ricovero presso", "2,4", nomeRicovero);
                        }
                    }

                    // osservazioni del medico
                    if (cert.DatiCertificato.OsservazioniMedico != null)
                    {
                        // Only null is checked here, so an empty string takes the short branch and
                        // writes an empty "osservazioni_medico_1". Longer text uses the
                        // 90-character three-line split.
                        if (cert.DatiCertificato.OsservazioniMedico.Length > 90)
                        {
                            string osservazioniMedico1 = cert.DatiCertificato.OsservazioniMedico.Substring(0, 90);
                            AggiungiCampo(docTemplate, campi, "osservazioni_medico_1", "2,4", osservazioniMedico1);

                            string osservazioniMedico2 = cert.DatiCertificato.OsservazioniMedico.Substring(90);
                            if(osservazioniMedico2.Length > 90)
                            {
                                // The third line is everything past 180 characters, with no length
                                // limit.
                                string prova = osservazioniMedico2.Substring(90);
                                osservazioniMedico2 = osservazioniMedico2.Substring(0, 90);
                                AggiungiCampo(docTemplate, campi, "osservazioni_medico_2", "2,4", osservazioniMedico2);
                                AggiungiCampo(docTemplate, campi, "osservazioni_medico_3", "2,4", prova);
                            }
                            else
                            {
                                AggiungiCampo(docTemplate, campi, "osservazioni_medico_2", "2,4", osservazioniMedico2);
                            }
                        }
                        else
                        {
                            AggiungiCampo(docTemplate, campi, "osservazioni_medico_1", "2,4", cert.DatiCertificato.OsservazioniMedico);
                        }
                    }
                    #endregion
                }

                #region 5. medico
                // Doctor data goes only to the "2,4" sheet, independently of the certificate block
                // above.
                if (cert.Medico != null)
                {
                    // codice fiscale (stampato sul foglio del medico)
                    if (!String.IsNullOrEmpty(cert.Medico.CodiceFiscale))
                        AggiungiCampo(docTemplate, campi, "cf_medico_firma", "2,4", cert.Medico.CodiceFiscale);

                    // cognome e nome (stampato sul foglio del medico)
                    if (!String.IsNullOrEmpty(cert.Medico.Cognome) || !String.IsNullOrEmpty(cert.Medico.Nome))
                        AggiungiCampo(docTemplate, campi, "medico_fornitore_descrizione", "2,4", cert.Medico.Cognome + " " + cert.Medico.Nome);
                }
                #endregion

                #region 6. datore di lavoro
                // Employer data goes to the "1,3,5" copies. The company name is written even when
                // Domicilio is missing.
                if (cert.DatoreLavoro != null)
                {
                    // ragione sociale
                    if (!string.IsNullOrEmpty(cert.DatoreLavoro.RagioneSociale))
                    {
                        // contorno 
                        AggiungiCampo(docTemplate, campi, "nome_cognome_datore", "1,3,5", cert.DatoreLavoro.RagioneSociale);
                    }

                    // Only the employer's street is used from the domicile. No comune or CAP is
                    // written for the employer.
                    if (cert.DatoreLavoro.Domicilio != null)
                    {
                        // indirizzo
                        if (!String.IsNullOrEmpty(cert.DatoreLavoro.Domicilio.Indirizzo))
                        {
                            // contorno 
                            AggiungiCampo(docTemplate, campi, "indirizzo_datore", "1,3,5", cert.DatoreLavoro.Domicilio.Indirizzo);
                        }
                    }
                }
                #endregion
            }
            // Returned even when nothing matched, or when the template was missing; in those cases
            // it is simply an empty "campi" element.
            return campi;
        }

        /// <summary>
        /// Finds the template node for a field name and page group, sets the text of every direct
        /// "valore" child to the value, and imports a deep copy into the output. Nothing is added
        /// when no template node matches both name and pagina exactly.
        /// </summary>
        private void AggiungiCampo(XmlDocument docTemplate, XmlElement campi, string nome, string pagina, string valore)
        {
            XmlNode nodeCampo = searchIntoTemplate(docTemplate, "campo", pagina, "nome", nome);
            if (nodeCampo != null)
            {
                // Only direct children are examined, so a "valore" element nested deeper in the
                // field node keeps its template text. A node with no "valore" child is still
                // imported, unchanged.
                if(nodeCampo.ChildNodes.Count > 0)
                {
                    for(int i = 0; i < nodeCampo.ChildNodes.Count; i++)
                    {
                        if(nodeCampo.ChildNodes[i].Name == "valore")
                        {
                            // This writes into the template document itself. A later call for the
                            // same field overwrites it again, but copies already imported into the
                            // output keep the value they had when imported.
                            nodeCampo.ChildNodes[i].InnerText = valore;
                        }
                    }
                }
                // ImportNode with deep set to true copies the node and its subtree into the output
                // document, which is required before appending to "campi", because nodes cannot
                // move between documents directly.
                campi.AppendChild(doc.ImportNode(nodeCampo, true));
            }
        }

        // scorro ogni campo del template per cercare il valore di "nomeCampo" il cui nome = nomeCampo
        // e poi il cui attributo = valoreCampo
        // es. nomeCampo = campo, campoPagina = pagina, valoreCampo = 1
        private XmlNode searchIntoTemplate(XmlDocument docTemplate, string nomeCampo, string pagina, string attributoCampo, string valoreCampo)
        {
            // Holds the candidate node. It is set when the name attribute matches and reset to
            // null when the page does not, so the search goes on to the next node with the same
            // name.
            XmlNode campi = null;
            // Never reset inside the loop. That works because the loop exits as soon as it becomes
            // true.
            bool foundPagina = false;

            // seleziono il tag generale campo
            XmlNodeList templates = docTemplate.GetElementsByTagName(nomeCampo);
            // GetElementsByTagName returns matching elements at any depth, in document order, so
            // the first node matching both name and page wins. For example, with "cognome" defined
            // for "1,3,5" and then for "2,4", asking for "2,4" skips the first and returns the
            // second.
            foreach (XmlNode nodeCampo in templates)
            {
                // prendo solo i campi
                if (nodeCampo.Name == nomeCampo)
                {
                    // mi trovo sempre due tag campo, uno e il contenitore e il suo figlio "valore" 
                    // cerco quello con l'attributo che cerco
                    foreach (XmlAttribute attrCampo in nodeCampo.Attributes)
                    {
                        // prendo solo il campo con l'attributo che cerco
                        if (attrCampo.Name == attributoCampo && attrCampo.Value == valoreCampo)
                        {
                            // XML allows an attribute name only once per element, so at most one
                            // attribute can match here.
                            campi = nodeCampo;
                        }
                    }

                    // se ho trovato il campo cerco quello con la pagina che mi interessa
                    if (campi != null)
                    {
                        // The page check is an exact string comparison. "1,3,5" does not match "1,
                        // 3, 5" or "1", so the template must spell pagina exactly as the callers
                        // do.
                        foreach(XmlAttribute attrCampo in nodeCampo.Attributes)
                        {
                            // prendo il campo con la pagina che cerco 
                            // (spesso pagina = "1,3,5", ma è un solo campo, e non precisa)
                            if (attrCampo.Name == "pagina" && attrCampo.Value == pagina)
                            {
                                // When this match is found, the inner break below stops the search
                                // with this node selected.
                                foundPagina = true;
                            }
                        }

                        //se mi sono trovato il campo e la pagina che cerco aggiungo
                        if (foundPagina)
                            break;
                        else
                            campi = null;
                    }
                }
                // esco prima dal ciclo
                if (campi != null && foundPagina)
                    break;
            }

            // Null when no element has both the requested name attribute and the requested pagina
            // string. Callers treat null as "field not in the template" and skip it.
            return campi;
        }

        /// <summary>
        /// Creates the "campi" container from the output document, so that document must already
        /// exist when this is called.
        /// </summary>
        private XmlElement CreaCampi()
        {
            return doc.CreateElement("campi");
        }
    }
}
