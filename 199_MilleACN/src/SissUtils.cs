using System;
using System.Text;
using System.Xml;
using IllnessCertificate;
using Elvetia.Millewin.Contract;
using System.Xml.XPath;
using System.IO;
using log4net;
using System.Collections.Generic;
using Utility;
using Beans;
using pdflib;

namespace MilleACN
{
    /// <summary>
    /// Builds and parses the SOAP envelope for the illness certificate service; sAction selects the
    /// send, correction or cancellation variant.
    /// </summary>
    class SissUtils
    {
        #region ILLNESS CERTIFICATES

        public const string ACTION_COMPILE = "COMPILE";
        public const string ACTION_EDIT = "EDIT";
        public const string ACTION_MODIFY = "MODIFY";
        public const string ACTION_DELETE = "DELETE";

        /// <summary>
        /// Genera il file XML da inviare a SISS
        /// </summary>
        /// <param name="data">Dati del certificato</param>
        /// <param name="sAction">Tipo operazione: COMPILE / MODIFY / DELETE</param>
        /// <param name="millewin">Oggetto millewin</param>
        /// <returns>Xml SISS</returns>
        public static string GenerateXml(IllnessCertificateData data, string sAction, IMillewin millewin)
        {
            #region variabili

            XmlDocument xmlContent;
            XmlElement body, illnessCertificateElement, paramElement, certificateElement, doctorElement, workerElement;
            string sXmlFile = "<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?>" +
                                "<SOAP-ENV:Envelope xmlns:SOAP-ENV=\"http://schemas.xmlsoap.org/soap/envelope/\" " +
                                "xmlns:SOAP-ENC=\"http://schemas.xmlsoap.org/soap/encoding/\" " +
                                "xmlns:xsd=\"http://www.w3.org/1999/XMLSchema\" " +
                                "xmlns:xsi=\"http://www.w3.org/1999/XMLSchema-instance\" " +
                                "SOAP-ENV:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\"></SOAP-ENV:Envelope>";

            #endregion

            // Creo il contenuto xml
            xmlContent = new XmlDocument();
            xmlContent.LoadXml(sXmlFile);

            // Body
            body = xmlContent.CreateElement("SOAP-ENV:Body", "http://schemas.xmlsoap.org/soap/envelope/");
            xmlContent.DocumentElement.AppendChild(body);

            illnessCertificateElement = null;
            switch (sAction)
            {
                case ACTION_COMPILE:
                    // The element name and namespace differ per action; an action other than
                    // COMPILE, MODIFY or DELETE leaves this null, and the attribute append below
                    // then throws NullReferenceException. ACTION_EDIT has no case here, so it
                    // fails the same way.
                    illnessCertificateElement = xmlContent.CreateElement("m", "GCM.invioCertificatoMalattia", "http://www.crs.norneza.it/schemas/DCSanita/GCM/2010-01/invioCertificatoMalattia/");
                    break;
                case ACTION_MODIFY:
                    illnessCertificateElement = xmlContent.CreateElement("m", "GCM.rettificaCertificatoMalattia", "http://www.crs.norneza.it/schemas/DCSanita/GCM/2010-01/rettificaCertificatoMalattia/");
                    break;
                case ACTION_DELETE:
                    illnessCertificateElement = xmlContent.CreateElement("m", "GCM.cancellaCertificatoMalattia", "http://www.crs.norneza.it/schemas/DCSanita/GCM/2010-01/cancellaCertificatoMalattia/");
                    break;
                default:
                    break;
            }

            XmlAttribute datasetAttribute = xmlContent.CreateAttribute("dataSetVersion");
            datasetAttribute.Value = "1.0";
            // dataSetVersion is attached to the operation element, not the envelope, so it must be
            // set after the switch has chosen the element.
            illnessCertificateElement.Attributes.Append(datasetAttribute);

            body.AppendChild(illnessCertificateElement);

            paramElement = xmlContent.CreateElement("param");
            illnessCertificateElement.AppendChild(paramElement);

            certificateElement = null;
            switch (sAction)
            {
                case ACTION_COMPILE:
                    certificateElement = xmlContent.CreateElement("invioCertificato");
                    break;
                case ACTION_MODIFY:
                    certificateElement = xmlContent.CreateElement("rettificaCertificato");
                    break;
                case ACTION_DELETE:
                    certificateElement = xmlContent.CreateElement("cancellaCertificato");
                    break;
                default:
                    break;
            }

            // For an unhandled action certificateElement is still null and AppendChild throws here
            // as well.
            paramElement.AppendChild(certificateElement);

            // Dati medico
            doctorElement = xmlContent.CreateElement("medico");
            certificateElement.AppendChild(doctorElement);

            var codiceFiscaleElement = xmlContent.CreateElement("codiceFiscale");
            doctorElement.AppendChild(codiceFiscaleElement);
            // Each field follows the same pattern: append the element, then write its text through
            // LastChild, so the text always lands in the element just appended. Inserting any
            // other child between the two calls would put the text in the wrong node.
            doctorElement.LastChild.AppendChild(xmlContent.CreateTextNode(data.Medico.CodiceFiscale));

            // A cancellation identifies the doctor only by fiscal code, ASL and region; surname
            // and name are sent for send and correction.
            if (!ACTION_DELETE.Equals(sAction))
            {
                var cognome = xmlContent.CreateElement("cognome");
                doctorElement.AppendChild(cognome);
                doctorElement.LastChild.AppendChild(xmlContent.CreateTextNode(data.Medico.Cognome));

                var nome = xmlContent.CreateElement("nome");
                doctorElement.AppendChild(nome);
                doctorElement.LastChild.AppendChild(xmlContent.CreateTextNode(data.Medico.Nome));
            }

            XmlElement codiceAsl = xmlContent.CreateElement("codiceAsl");
            doctorElement.AppendChild(codiceAsl);
            doctorElement.LastChild.AppendChild(xmlContent.CreateTextNode(data.Medico.CodiceAsl));

            XmlElement regione = xmlContent.CreateElement("regione");
            doctorElement.AppendChild(regione);
            doctorElement.LastChild.AppendChild(xmlContent.CreateTextNode(data.Medico.CodiceRegione));

            // The role is sent only when compiling, with the letters 188 sends INPS: "P" for Privato,
            // "S" for SSN.
            if (ACTION_COMPILE.Equals(sAction))
            {
                var ruoloElement = xmlContent.CreateElement("ruolo");
                doctorElement.AppendChild(ruoloElement);
                if (data.Ruolo == Ruolo.Privato) doctorElement.LastChild.AppendChild(xmlContent.CreateTextNode("P"));
                if (data.Ruolo == Ruolo.SSN) doctorElement.LastChild.AppendChild(xmlContent.CreateTextNode("S"));
            }


            // Dati assistito
            workerElement = xmlContent.CreateElement("lavoratore");
            certificateElement.AppendChild(workerElement);

            var workerCfElement = xmlContent.CreateElement("codiceFiscale");
            workerElement.AppendChild(workerCfElement);
            workerElement.LastChild.AppendChild(xmlContent.CreateTextNode(data.Lavoratore.CodiceFiscale));

            // Worker details beyond the fiscal code, residence and availability address are
            // written only for a new certificate; correction and cancellation identify the worker
            // by fiscal code alone.
            if (ACTION_COMPILE.Equals(sAction))
            {
                var cognomeElement = xmlContent.CreateElement("cognome");
                workerElement.AppendChild(cognomeElement);
                // Hyphens in names are replaced by spaces before sending, e.g. "Rossi-Bianchi"
                // becomes "Rossi Bianchi".
                workerElement.LastChild.AppendChild(xmlContent.CreateTextNode(data.Lavoratore.Cognome.Replace("-", " ")));

                var nomeElement = xmlContent.CreateElement("nome");
                workerElement.AppendChild(nomeElement);
                workerElement.LastChild.AppendChild(xmlContent.CreateTextNode(data.Lavoratore.Nome.Replace("-", " ")));

                var sessoElement = xmlContent.CreateElement("sesso");
                workerElement.AppendChild(sessoElement);
                workerElement.LastChild.AppendChild(xmlContent.CreateTextNode(data.Lavoratore.Sesso));

                var dataNascitaElement = xmlContent.CreateElement("dataNascita");
                workerElement.AppendChild(dataNascitaElement);
                workerElement.LastChild.AppendChild(xmlContent.CreateTextNode(data.Lavoratore.DataNascita.ToString("yyyyMMdd")));

                var comuneNascitaElement = xmlContent.CreateElement("comuneNascita");
                workerElement.AppendChild(comuneNascitaElement);
                workerElement.LastChild.AppendChild(xmlContent.CreateTextNode(data.Lavoratore.ComuneNascita));

                var provinciaNascitaElement = xmlContent.CreateElement("provinciaNascita");
                workerElement.AppendChild(provinciaNascitaElement);
                workerElement.LastChild.AppendChild(xmlContent.CreateTextNode(data.Lavoratore.ProvinciaNascita));

                var residenzaElement = xmlContent.CreateElement("residenzaAbituale");
                workerElement.AppendChild(residenzaElement);

                // When no house number is stored, it is split off the street text; the street is
                // passed by ref and written back without the number. This changes the caller's
                // data object.
                if (string.IsNullOrEmpty(data.Residenza.NCivico))
                {
                    string indirizzo = data.Residenza.Via;
                    data.Residenza.NCivico = GenericUtils.CivicNumberFromIndirizzo(ref indirizzo);
                    data.Residenza.Via = indirizzo;
                }

                // An empty house number becomes "SNC", so civico is never sent empty; otherwise
                // only trailing blanks are trimmed. This result is also written back into data.
                data.Residenza.NCivico = (string.IsNullOrEmpty(data.Residenza.NCivico)) ? "SNC" : data.Residenza.NCivico.TrimEnd();

                var civico = xmlContent.CreateElement("civico");
                residenzaElement.AppendChild(civico);
                residenzaElement.LastChild.AppendChild(xmlContent.CreateTextNode(data.Residenza.NCivico));

                var viaElement = xmlContent.CreateElement("via");
                residenzaElement.AppendChild(viaElement);
                residenzaElement.LastChild.AppendChild(xmlContent.CreateTextNode(data.Residenza.Via));

                var capElement = xmlContent.CreateElement("cap");
                residenzaElement.AppendChild(capElement);
                residenzaElement.LastChild.AppendChild(xmlContent.CreateTextNode(data.Residenza.Cap));

                var idComuneElement = xmlContent.CreateElement("idComune");
                residenzaElement.AppendChild(idComuneElement);
                // idComune is looked up from the town name alone, while the availability address
                // below uses town and province.
                residenzaElement.LastChild.AppendChild(xmlContent.CreateTextNode(millewin.GetIstatFromDenominazione(data.Residenza.Comune)));

                var comuneElement = xmlContent.CreateElement("comune");
                residenzaElement.AppendChild(comuneElement);
                residenzaElement.LastChild.AppendChild(xmlContent.CreateTextNode(data.Residenza.Comune));

                var provElement = xmlContent.CreateElement("provincia");
                residenzaElement.AppendChild(provElement);
                residenzaElement.LastChild.AppendChild(xmlContent.CreateTextNode(data.Residenza.Provincia));

                // The availability block is written only when its street is filled; a missing
                // street drops the whole block, surname included.
                if (!string.IsNullOrEmpty(data.Reperibilita.Indirizzo.Via))
                {
                    var reperibilitaElement = xmlContent.CreateElement("reperibilita");
                    workerElement.AppendChild(reperibilitaElement);

                    var crepElement = xmlContent.CreateElement("cognome");
                    reperibilitaElement.AppendChild(crepElement);
                    reperibilitaElement.LastChild.AppendChild(xmlContent.CreateTextNode(data.Reperibilita.Cognome));

                    var indirizzoElement = xmlContent.CreateElement("indirizzo");
                    reperibilitaElement.AppendChild(indirizzoElement);


                    if (string.IsNullOrEmpty(data.Reperibilita.Indirizzo.NCivico))
                    {
                        string indirizzo = data.Reperibilita.Indirizzo.Via;
                        data.Reperibilita.Indirizzo.NCivico = GenericUtils.CivicNumberFromIndirizzo(ref indirizzo);
                        data.Reperibilita.Indirizzo.Via = indirizzo;
                    }

                    // Same rule as the residence: an empty number becomes "SNC".
                    data.Reperibilita.Indirizzo.NCivico = (string.IsNullOrEmpty(data.Reperibilita.Indirizzo.NCivico)) ? "SNC" : data.Reperibilita.Indirizzo.NCivico.TrimEnd();

                    var reperibilitaCivico = xmlContent.CreateElement("civico");
                    indirizzoElement.AppendChild(reperibilitaCivico);
                    indirizzoElement.LastChild.AppendChild(xmlContent.CreateTextNode(data.Reperibilita.Indirizzo.NCivico));

                    var reperibilitaVia = xmlContent.CreateElement("via");
                    indirizzoElement.AppendChild(reperibilitaVia);
                    indirizzoElement.LastChild.AppendChild(xmlContent.CreateTextNode(data.Reperibilita.Indirizzo.Via));

                    var reperibilitaCap = xmlContent.CreateElement("cap");
                    indirizzoElement.AppendChild(reperibilitaCap);
                    indirizzoElement.LastChild.AppendChild(xmlContent.CreateTextNode(data.Reperibilita.Indirizzo.Cap));

                    var reperibilitaIdComune = xmlContent.CreateElement("idComune");
                    indirizzoElement.AppendChild(reperibilitaIdComune);
                    indirizzoElement.LastChild.AppendChild(xmlContent.CreateTextNode(millewin.GetIstatFromDenominazioneAndProvincia(data.Reperibilita.Indirizzo.Comune, data.Reperibilita.Indirizzo.Provincia)));

                    var reperibilitaComune = xmlContent.CreateElement("comune");
                    indirizzoElement.AppendChild(reperibilitaComune);
                    indirizzoElement.LastChild.AppendChild(xmlContent.CreateTextNode(data.Reperibilita.Indirizzo.Comune));

                    var reperibilitaProvincia = xmlContent.CreateElement("provincia");
                    indirizzoElement.AppendChild(reperibilitaProvincia);
                    indirizzoElement.LastChild.AppendChild(xmlContent.CreateTextNode(data.Reperibilita.Indirizzo.Provincia));
                }
            }


            // Dati certificato

            XmlElement requestElement = certificateElement;
            certificateElement = xmlContent.CreateElement("certificato");
            // For a cancellation certificato is created but never attached; the certificate id
            // goes directly under the request element instead.
            if (!ACTION_DELETE.Equals(sAction))
            {
                requestElement.AppendChild(certificateElement);
            }
            switch (sAction)
            {
                case ACTION_COMPILE:
                    XmlElement dataRilascioElement = xmlContent.CreateElement("dataRilascio");
                    certificateElement.AppendChild(dataRilascioElement);
                    certificateElement.LastChild.AppendChild(xmlContent.CreateTextNode(data.DataRilascio.ToString("yyyyMMdd")));

                    XmlElement dataIniziomalattiaElement = xmlContent.CreateElement("dataInizio");
                    certificateElement.AppendChild(dataIniziomalattiaElement);
                    certificateElement.LastChild.AppendChild(xmlContent.CreateTextNode(data.DataInizio.ToString("yyyyMMdd")));

                    XmlElement dataFinemalattiaElement = xmlContent.CreateElement("dataFine");
                    certificateElement.AppendChild(dataFinemalattiaElement);
                    certificateElement.LastChild.AppendChild(xmlContent.CreateTextNode(data.DataFine.ToString("yyyyMMdd")));

                    XmlElement visitaElement = xmlContent.CreateElement("tipoVisita");
                    certificateElement.AppendChild(visitaElement);
                    // Only the first letter of the enum name is sent, e.g. Ambulatoriale gives "A"
                    // and Domiciliare gives "D". Renaming an enum member changes the code that is
                    // sent.
                    certificateElement.LastChild.AppendChild(xmlContent.CreateTextNode(data.TipoVisita.ToString().Substring(0, 1)));

                    XmlElement tipoCertificatoElement = xmlContent.CreateElement("tipoCertificato");
                    certificateElement.AppendChild(tipoCertificatoElement);
                    // Same first-letter rule: Inizio gives "I", Continuazione "C", Ricaduta "R".
                    certificateElement.LastChild.AppendChild(xmlContent.CreateTextNode(data.TipoCertificato.ToString().Substring(0, 1)));

                    if (!string.IsNullOrEmpty(data.CodiceDiagnosi))
                    {
                        XmlElement cdiagnosiElement = xmlContent.CreateElement("codiceDiagnosi");
                        certificateElement.AppendChild(cdiagnosiElement);
                        certificateElement.LastChild.AppendChild(xmlContent.CreateTextNode(data.CodiceDiagnosi));
                    }

                    // noteDiagnosi is always written, even when empty, unlike codiceDiagnosi,
                    // giornataLavorata and trauma, which are left out when empty.
                    XmlElement ndiagnosiElement = xmlContent.CreateElement("noteDiagnosi");
                    certificateElement.AppendChild(ndiagnosiElement);
                    certificateElement.LastChild.AppendChild(xmlContent.CreateTextNode(data.NoteDiagnosi));

                    if (!string.IsNullOrEmpty(data.GiornataLavorata))
                    {
                        XmlElement gLavoratavaElement = xmlContent.CreateElement("giornataLavorata");
                        certificateElement.AppendChild(gLavoratavaElement);
                        certificateElement.LastChild.AppendChild(xmlContent.CreateTextNode(data.GiornataLavorata));
                    }

                    if (!string.IsNullOrEmpty(data.Trauma))
                    {
                        XmlElement traumaElement = xmlContent.CreateElement("trauma");
                        certificateElement.AppendChild(traumaElement);
                        certificateElement.LastChild.AppendChild(xmlContent.CreateTextNode(data.Trauma));
                    }
                    // With no benefit the element is omitted entirely. For a value not tested
                    // below, an empty agevolazioni element is written.
                    if (data.Agevolazioni == IllnessCertificate.Agevolazioni.NonAssegnato) 
                         break;

                    XmlElement agevolazioniElement = xmlContent.CreateElement("agevolazioni");
                    certificateElement.AppendChild(agevolazioniElement);
                    if (data.Agevolazioni == IllnessCertificate.Agevolazioni.CausaDiServizio)
                    {
                        certificateElement.LastChild.AppendChild(xmlContent.CreateTextNode("C"));
                        break;
                    }
                    if (data.Agevolazioni == IllnessCertificate.Agevolazioni.InvaliditaRiconosciuta)
                    {
                        certificateElement.LastChild.AppendChild(xmlContent.CreateTextNode("I"));
                        break;
                    }
                    if (data.Agevolazioni == IllnessCertificate.Agevolazioni.TerapiaSalvavita)
                    {
                        certificateElement.LastChild.AppendChild(xmlContent.CreateTextNode("T"));
                    }
                    break;
                // A correction sends only the certificate id from the receipt and the new end
                // date.
                case ACTION_MODIFY:
                    XmlElement idLoteElement = xmlContent.CreateElement("idCertificato");
                    certificateElement.AppendChild(idLoteElement);
                    certificateElement.LastChild.AppendChild(xmlContent.CreateTextNode(data.Receipt.IdCertificato));

                    XmlElement datafinemalattiaElement = xmlContent.CreateElement("dataFine");
                    certificateElement.AppendChild(datafinemalattiaElement);
                    certificateElement.LastChild.AppendChild(xmlContent.CreateTextNode(data.DataFine.ToString("yyyyMMdd")));
                    break;
                case ACTION_DELETE:
                    XmlElement idLoteDelElement = xmlContent.CreateElement("idCertificato");
                    requestElement.AppendChild(idLoteDelElement);
                    requestElement.LastChild.AppendChild(xmlContent.CreateTextNode(data.Receipt.IdCertificato));
                    break;
                default:
                    break;
            }

            // InnerXml drops the ISO-8859-1 declaration text from nothing; it returns the document
            // including the declaration as loaded, as a .NET string.
            return xmlContent.InnerXml;
        }

        /// <summary>
        /// Legge il file xml e lo mappa sull'oggetto Certificategg
        /// </summary>
        /// <param name="xmlFile">Path file xml da parserizzare</param>
        /// <returns>Dati del certificato</returns>
        public static IllnessCertificateData ParseXml(string xmlFile)
        {
            // Oggetto certificato in cui vado a mappare il file xml
            IllnessCertificateData certificate = new IllnessCertificateData();
            // oggetto xml in cui carico il file (certificato) e lo parserizzo
            XmlDocument xmlContent = new XmlDocument();

            // Load the Xml file in the document
            xmlContent.Load(xmlFile);
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlContent.NameTable);
            nsmgr.AddNamespace("SOAP-ENV", "http://schemas.xmlsoap.org/soap/envelope/");
            nsmgr.AddNamespace("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
            nsmgr.AddNamespace("xsd", "http://www.w3.org/1999/XMLSchema");
            nsmgr.AddNamespace("xsi", "http://www.w3.org/1999/XMLSchema-instance");
            nsmgr.AddNamespace("m", "http://www.crs.norneza.it/schemas/DCSanita/GCM/2010-01/invioCertificatoMalattia/");

            XmlNode rootNode = xmlContent.DocumentElement.SelectSingleNode("SOAP-ENV:Body/m:GCM.invioCertificatoMalattia/param/invioCertificato", nsmgr);

            // Defaults used when a date is empty in the file: issue and start today, end tomorrow.
            DateTime now = System.DateTime.Today;
            certificate.DataRilascio = now;
            DateTime tomorrow = now.AddDays(1);
            certificate.DataInizio = now;
            certificate.DataFine = tomorrow;
            // Each SelectSingleNode is dereferenced directly, so any missing element throws
            // NullReferenceException. Paths are case sensitive.
            certificate.Medico.CodiceFiscale = rootNode.SelectSingleNode("medico/codiceFiscale", nsmgr).InnerText;
            certificate.Medico.Cognome = rootNode.SelectSingleNode("medico/cognome", nsmgr).InnerText;
            certificate.Medico.Nome = rootNode.SelectSingleNode("medico/nome", nsmgr).InnerText;
            // This reads codiceAsl or codiceASL and, below, residenzaAbituale/via or indirizzo and
            // cap or CAP, so both the names GenerateXml writes and the other names load.
            certificate.Medico.CodiceAsl = rootNode.SelectSingleNode("medico/codiceAsl | medico/codiceASL", nsmgr).InnerText;
            certificate.Medico.CodiceRegione = rootNode.SelectSingleNode("medico/regione", nsmgr).InnerText;

            certificate.Lavoratore.CodiceFiscale = rootNode.SelectSingleNode("lavoratore/codiceFiscale", nsmgr).InnerText;
            certificate.Lavoratore.Cognome = rootNode.SelectSingleNode("lavoratore/cognome", nsmgr).InnerText;
            certificate.Lavoratore.Nome = rootNode.SelectSingleNode("lavoratore/nome", nsmgr).InnerText;
            certificate.Lavoratore.Sesso = rootNode.SelectSingleNode("lavoratore/sesso", nsmgr).InnerText;
            string nascita = rootNode.SelectSingleNode("lavoratore/dataNascita", nsmgr).InnerText;
            if (!string.IsNullOrEmpty(nascita))
            {
                // Turns yyyyMMdd into yyyy-MM-dd for Convert.ToDateTime, e.g. "19800315" becomes
                // "1980-03-15". A value shorter than 8 characters throws
                // ArgumentOutOfRangeException.
                nascita = nascita.Substring(0, 4) + "-" + nascita.Substring(4, 2) + "-" + nascita.Substring(6, 2);
                certificate.Lavoratore.DataNascita = Convert.ToDateTime(nascita);
            }
            certificate.Lavoratore.ComuneNascita = rootNode.SelectSingleNode("lavoratore/comuneNascita", nsmgr).InnerText;
            certificate.Lavoratore.ProvinciaNascita = rootNode.SelectSingleNode("lavoratore/provinciaNascita", nsmgr).InnerText;

            certificate.Residenza.Via = rootNode.SelectSingleNode("lavoratore/residenzaAbituale/via | lavoratore/residenzaAbituale/indirizzo", nsmgr).InnerText;
            certificate.Residenza.Cap = rootNode.SelectSingleNode("lavoratore/residenzaAbituale/cap | lavoratore/residenzaAbituale/CAP", nsmgr).InnerText;
            certificate.Residenza.CodiceCatastale = rootNode.SelectSingleNode("lavoratore/residenzaAbituale/idComune", nsmgr).InnerText;
            certificate.Residenza.Comune = rootNode.SelectSingleNode("lavoratore/residenzaAbituale/comune", nsmgr).InnerText;
            certificate.Residenza.Provincia = rootNode.SelectSingleNode("lavoratore/residenzaAbituale/provincia", nsmgr).InnerText;
            
            string dataRilascio = rootNode.SelectSingleNode("certificato/dataRilascio", nsmgr).InnerText;
            if (!string.IsNullOrEmpty(dataRilascio))
            {
                dataRilascio = dataRilascio.Substring(0, 4) + "-" + dataRilascio.Substring(4, 2) + "-" + dataRilascio.Substring(6, 2);
                certificate.DataRilascio = Convert.ToDateTime(dataRilascio);
            }
            dataRilascio = rootNode.SelectSingleNode("certificato/dataInizio", nsmgr).InnerText;
            if (!string.IsNullOrEmpty(dataRilascio))
            {
                dataRilascio = dataRilascio.Substring(0, 4) + "-" + dataRilascio.Substring(4, 2) + "-" + dataRilascio.Substring(6, 2);
                certificate.DataInizio = Convert.ToDateTime(dataRilascio);
            }

            dataRilascio = rootNode.SelectSingleNode("certificato/dataFine", nsmgr).InnerText;
            if (!string.IsNullOrEmpty(dataRilascio))
            {
                dataRilascio = dataRilascio.Substring(0, 4) + "-" + dataRilascio.Substring(4, 2) + "-" + dataRilascio.Substring(6, 2);
                certificate.DataFine = Convert.ToDateTime(dataRilascio);
            }
            XmlNode diagnosiNode = rootNode.SelectSingleNode("certificato/codiceDiagnosi", nsmgr);
            dataRilascio = diagnosiNode == null ? string.Empty : diagnosiNode.InnerText;
            if (!string.IsNullOrEmpty(dataRilascio))
            {
                certificate.CodiceDiagnosi = dataRilascio;
            }
            dataRilascio = rootNode.SelectSingleNode("certificato/noteDiagnosi", nsmgr).InnerText;
            if (!string.IsNullOrEmpty(dataRilascio))
            {
                certificate.NoteDiagnosi = dataRilascio;
            }

            dataRilascio = rootNode.SelectSingleNode("certificato/tipoVisita", nsmgr).InnerText;
            if (!string.IsNullOrEmpty(dataRilascio))
            {
                // Unknown letters leave TipoVisita at its default value.
                if (dataRilascio == "A") certificate.TipoVisita = IllnessCertificate.TipoVisita.Ambulatoriale;
                else if (dataRilascio == "D") certificate.TipoVisita = IllnessCertificate.TipoVisita.Domiciliare;
            }

            dataRilascio = rootNode.SelectSingleNode("certificato/tipoCertificato", nsmgr).InnerText;
            if (!string.IsNullOrEmpty(dataRilascio))
            {
                // Unknown letters leave TipoCertificato at its default value.
                if (dataRilascio == "I") certificate.TipoCertificato = IllnessCertificate.TipoCertificato.Inizio;
                else if (dataRilascio == "C") certificate.TipoCertificato = IllnessCertificate.TipoCertificato.Continuativo;
                else if (dataRilascio == "R") certificate.TipoCertificato = IllnessCertificate.TipoCertificato.Ricaduta;
            }
            return certificate;
        }

       

        #endregion
    }
 



#if SISSUTILS_STAMPAESITI // nothing calls it; its icons (MilleACN.Images.*.png) and pdflib's tables are not in the code
    /// <summary>
    /// Prints a PDF report of prescription submission results, one row per prescription followed by
    /// one row per error with a status icon.
    /// </summary>
    public class StampaEsitoInvii
    {
       
        public string StampaEsiti(List<EsitoRicetta> esiti)
        { 
            string result = string.Empty;

            using (MemoryStream tmpStream = new MemoryStream())
            {
                PDF pdf = new PDF(tmpStream);
                try
                {
                    // Any failure while drawing is swallowed, so a partial or empty PDF can still
                    // be returned.
                    CreaPdfEsitoInvii(pdf,esiti);
                }
                catch (Exception ex)
                {
                    string sMess = ex.Message;
                }
                pdf.Flush();
                // ToArray returns only the written data. Encoding.Default is the
                // system ANSI code page, and decoding binary PDF data through it can alter bytes.
                result = Encoding.Default.GetString(tmpStream.ToArray()); 
                pdf = null;
            }

            return result;
        }


        public void CreaPdfEsitoInvii(PDF pdf, List<EsitoRicetta> esiti)
        {
            //Defining fonts to be used when adding text
            Font font1 = new Font(pdf, CoreFont.TIMES_BOLD);
            Font font2 = new Font(pdf, CoreFont.TIMES_ROMAN);
            Image alert = null;
            Image error = null;
            Image ok = null;
            // Importazione immagini
            using (Stream myStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("MilleACN.Images.alert.png"))
            {
                alert = new Image(pdf, myStream, ImageType.PNG);
            }
            alert.ScaleBy(0.7);
            using (Stream myStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("MilleACN.Images.stop-error.png"))
            {
                error = new Image(pdf, myStream, ImageType.PNG);
            }
            error.ScaleBy(0.7);
            using (Stream myStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("MilleACN.Images.ok.png"))
            {
                ok = new Image(pdf, myStream, ImageType.PNG);
            }
            ok.ScaleBy(0.7);
            
            Page p1 = new Page(pdf, Letter.PORTRAIT);

            Table tblArt = new Table(font1, font2);
          
            // Creating a list of elements that go in the DataTable
            List<string> imgErrori = new List<string>();
            // GetData fills imgErrori with "kind|rowIndex" entries, e.g. "E|3" means an error icon
            // on table row 3, counting the header as row 0.
            List<List<Cell>> artTableData1 =
                GetData(esiti, imgErrori, font1, font2);

            tblArt.SetData(artTableData1, Table.DATA_HAS_1_HEADER_ROWS);

            //Setting properties of the artTable
            tblArt.SetLineWidth(0.2);
            tblArt.SetPosition(70, 30);
            // Widths set per column: icon 15, ricetta 100, protocol 200, date 100. Every row must
            // have at least four cells, which appendMissingCells ensures.
            for (int i = 0; i < artTableData1.Count; i++)
            {
                List<Cell> RiData = artTableData1[i];
                RiData[0].SetWidth(15);
                RiData[1].SetWidth(100);
                RiData[2].SetWidth(200);
                RiData[3].SetWidth(100);
            }

            tblArt.GetNumberOfPages(p1);
            int start = 0;
            int end = 0;
            // Draws the table page by page. Rendered is the first row not yet drawn, or -1 once
            // all rows are done, so [start, end) is the range of rows on the current page.
            while (true)
            {
                try
                {
                    start = tblArt.Rendered;

                    //Now drawing it on the page, however the table returned may not be fully finished.
                    tblArt.DrawOn(p1);

                    end = tblArt.Rendered == -1 ? artTableData1.Count : tblArt.Rendered;
                    foreach (string a in imgErrori)
                    {
                        string[] b = a.Split(new char[] { '|' });
                        // Icons are placed only for rows drawn on this page, aligned to the second
                        // cell of that row.
                        if (int.Parse(b[1]) >= start && int.Parse(b[1]) < end)
                        {
                            Image i = b[0] == "A" ? alert : b[0] == "O" ? ok : error;
                            if (tblArt.GetCellAt(int.Parse(b[1]), 1).GetPoint()!=null)
                            {
                                i.SetPosition(tblArt.X + 2, tblArt.GetCellAt(int.Parse(b[1]), 1).GetPoint().GetY()+2);
                                i.DrawOn(p1);
                            }
                        }
                     }
                    // A new page is added only while rows remain. An exception inside the loop is
                    // swallowed; the loop repeats only if rows were drawn, otherwise it stops.
                    if (!tblArt.HasMoreData())
                        break;
                    p1 = new Page(pdf, Letter.PORTRAIT);
                }
                catch( Exception ex)
                {
                    string err = ex.Message;
                    if (tblArt.Rendered == start)
                        break;
                }
            }
        }


        /// <summary>
        /// esegue la formattazione del dati per l'inserimento nella tabella
        /// </summary>
        /// <param name="imgErrori">lista in cui va ad inserire le eventuali immagini di errori da inserire nella tabella</param>
        public static List<List<Cell>> GetData(List<EsitoRicetta> esiti, List<string> imgErrori, Font f1, Font f2)
        {
            List<List<Cell>> data = new List<List<Cell>>();
            Cell c;
            List<Cell> row = new List<Cell>();
            // The header has four cells; the first spans two columns, and the empty cell after it
            // fills the slot covered by that span.
            c = new Cell(f1, "Ricetta");
            c.setColspan(2);
            row.Add(c);
            c = new Cell(f2, string.Empty);
            row.Add(c);
            c = new Cell(f1, "Protocollo Sac");
            row.Add(c);
            c = new Cell(f1, "Data Accoglienza");
            row.Add(c);
            data.Add(row);
            foreach (EsitoRicetta esito in esiti)
            {
                row = new List<Cell>();
                c = new Cell(f2, esito.Ricetta);
                c.setColspan(2);
                row.Add(c);
                c = new Cell(f2, string.Empty);
                row.Add(c);
                c = new Cell(f2, esito.ProtocolloSac);
                row.Add(c);
                c = new Cell(f2, esito.DataAccoglienza.ToString("dd/MM/yyyy"));
                row.Add(c);
                data.Add(row);
                if (esito.Errori != null)
                {
                    foreach (ErroreEsito errore in esito.Errori)
                    {
                        row = new List<Cell>();
                        c = new Cell(f2, string.Empty);
                        row.Add(c);
                        c = new Cell(f2, errore.Descrizione);

                        c.SetColSpan(3);
                        // The index recorded is data.Count before the row is added, which equals
                        // the index this error row will have once added. Code "2" gets the success
                        // icon, codes listed in IsErrore the error icon, and anything else the
                        // warning icon.
                        if (errore.Codice == "2")
                            imgErrori.Add("O|" + data.Count.ToString());
                        else
                                if (IsErrore(errore.Codice))
                            imgErrori.Add("E|" + data.Count.ToString());
                        else
                            imgErrori.Add("A|" + data.Count.ToString());
                        row.Add(c);
                        data.Add(row);
                    }
                }
            }

            // Error rows have only two cells, so they are padded to the header width here.
            appendMissingCells(data, f2);
            return data;
        }
        /// <summary>
        /// Pads each row to the header row's cell count with empty cells and widens the last
        /// original cell to cover them, e.g. a 2-cell row in a 4-cell table gets two empty cells
        /// and its second cell spans 3. An empty tableData throws on tableData[0], and a row with
        /// no cells throws on row[cells - 1].
        /// </summary>
        private static void  appendMissingCells(List<List<Cell>> tableData, Font f2)
        {
            // sometimes there are defect in the data (not all row have the same cell number), so let's insert empty cells to fix that
            int maxCells = tableData[0].Count;
            for (int i = 0; i < tableData.Count; i++)
            {
                List<Cell> row = tableData[i];
                int cells = row.Count;
                if (cells < maxCells)
                {
                    for (int j = 0; j < maxCells - cells; j++)
                    {
                        row.Add(new Cell(f2));
                    }
                    // expand last cell to all remaining columns to improve appearance
                    row[cells - 1].setColspan((maxCells - cells) + 1);
                }
            }
        }
        /// <summary>
        /// Returns true for error codes given the error icon. A value that does not parse becomes
        /// 0, and 0 is not in the list, so it gets the warning icon.
        /// </summary>
        public static bool IsErrore(string Value)
        {
            int errorCode = 0;
            try
            {
                errorCode = Convert.ToInt32(Value);
            }
            catch { }

            if (errorCode == 2091) return true;
            if (errorCode == 2092) return true;
            if (errorCode == 2093) return true;
            if (errorCode == 2094) return true;
            if (errorCode == 2095) return true;

            if (errorCode == 2101) return true;
            if (errorCode == 2102) return true;
            if (errorCode == 2103) return true;
            if (errorCode == 2104) return true;
            if (errorCode == 2105) return true;
            if (errorCode == 2106) return true;
            if (errorCode == 2107) return true;
            if (errorCode == 2108) return true;
            if (errorCode == 2109) return true;
            if (errorCode == 2110) return true;
            if (errorCode == 2111) return true;
            if (errorCode == 2112) return true;
            if (errorCode == 2113) return true;
            if (errorCode == 2114) return true;
            if (errorCode == 2115) return true;
            if (errorCode == 2116) return true;

            if (errorCode == 2120) return true;
            if (errorCode == 2121) return true;
            if (errorCode == 2122) return true;

            if (errorCode == 2150) return true;

            if (errorCode == 2201) return true;
            if (errorCode == 2213) return true;
            if (errorCode == 2214) return true;

            if (errorCode == 2221) return true;

            if (errorCode == 2231) return true;

            if (errorCode == 2302) return true;

            if (errorCode == 2981) return true;
            if (errorCode == 2982) return true;
            if (errorCode == 2983) return true;
            if (errorCode == 2984) return true;

            if (errorCode == 2990) return true;

            if (errorCode == 2993) return true;
            if (errorCode == 2994) return true;

            if (errorCode == 2997) return true;

            if (errorCode == 2999) return true;
            if (errorCode == 5001) return true;
            if (errorCode == 5002) return true;
            if (errorCode == 5012) return true;

            if (errorCode == 4) return true;
            if (errorCode == 5) return true;
          
            return false;
        }
    }
#endif
}
