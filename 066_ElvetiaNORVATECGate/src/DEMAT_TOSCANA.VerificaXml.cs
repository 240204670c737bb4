/*
 * Reads a regional service's acknowledgement response and turns it into a ServerResponseStatusType
 * plus message text for the caller. VerificaXml parses a raw SOAP string with XmlDocument and
 * walks the HL7 acknowledgement nodes by XPath. VerificaXmlPrepaUv01 works on an already
 * deserialized MCCI_IN000002UV01 object and picks individual acknowledgementDetail entries by
 * their code. Both methods sort entries by comparing codes and types against AllegatoBRegione
 * constants and build up detail text line by line. They share no fields, and each fills every out
 * parameter on every path that returns.
 */
#pragma warning disable 1591
#pragma warning restore 1591

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Eu.Teltaza.MilleDemat;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using log4net;
using System.Xml;
using log4net.Config;
using Elvetia.NORVATEC.Gate.ePrescriptionService;

namespace Elvetia.NORVATEC.Gate
{
    public partial class DEMAT_TOSCANA : DEMAT_BASE
    {
        /// <summary>
        /// Returns ERROR with both out messages empty when any acknowledgement marks an error.
        /// Otherwise it returns SUCCESS and puts the accumulated parzialeDetail text in both out
        /// messages.
        /// </summary>
        private ServerResponseStatusType VerificaXml(string res, out string messaggioAMille, out string messaggioAMilleLog)
        {
            // Gestione errori in risposta da Regionale
            Stream stream = new MemoryStream(Encoding.UTF8.GetBytes(res));

            XmlDocument doc = new XmlDocument();
            // Load throws an XmlException if res is not well-formed XML, so a malformed response
            // never reaches the classification below.
            doc.Load(stream);

            // The prefixes registered here are the ones the XPath expressions must use. Only hl7
            // and SOAP-ENV appear in the queries below.
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
            nsmgr.AddNamespace("hl7", "urn:hl7-org:v3");
            nsmgr.AddNamespace("SOAP-ENV", "http://schemas.xmlsoap.org/soap/envelope/");
            nsmgr.AddNamespace("SOAP", "http://schemas.xmlsoap.org/soap/http");
            nsmgr.AddNamespace("wsa", "http://schemas.xmlsoap.org/ws/2004/08/addressing");

            bool errore = false;
            string parzialeDetail = "";
            string messaggioEOF = "";

            // The path is evaluated from the document root, so nodes are found only when Envelope
            // is the root element. If nothing matches, the loop does not run and the method
            // returns SUCCESS with empty messages.
            XmlNodeList epAckList = doc.SelectNodes("SOAP-ENV:Envelope/SOAP-ENV:Body/hl7:PRPA_IN201312UV02/hl7:acknowledgement", nsmgr);

            foreach (XmlNode node in epAckList)
            {
                // The code attribute of acknowledgementDetail/code is read without a presence
                // check, so every acknowledgement is expected to carry it.
                string code = node.SelectSingleNode("hl7:acknowledgementDetail/hl7:code", nsmgr).Attributes["code"].Value;

                // text stays empty when there is no text element. InnerXml keeps any child markup
                // as literal text.
                string text = "";
                if (node.SelectSingleNode("hl7:acknowledgementDetail/hl7:text", nsmgr) != null)
                {
                    text = node.SelectSingleNode("hl7:acknowledgementDetail/hl7:text", nsmgr).InnerXml;
                }

                // An "ER" code with one of these two text values flags the response as an error
                // and skips the prefix handling below. Any other "ER" text falls through to the
                // prefix checks.
                if (code == "ER")
                {
                    if (text == "2.160.123.1.1.1000.1.403")
                    {
                        errore = true;
                        continue;
                    }
                    else if (text == "2.160.123.1.1.1000.1.109")
                    {
                        errore = true;
                        continue;
                    }
                }

                // Ora va gestita la parte di detail.
                if (code.StartsWith(AllegatoBRegione.CarattereDettaglio))
                {
                    // se esiste text allora leggi xmlName e xmlValue dal text
                    if (node.SelectSingleNode("hl7:acknowledgementDetail/hl7:text", nsmgr) != null)
                    {
                        // A detail entry that has a text node is written as "name : value".
                        string xmlName = node.SelectSingleNode("hl7:acknowledgementDetail/hl7:text", nsmgr).InnerXml;
                        string xmlValue = node.SelectSingleNode("hl7:acknowledgementDetail/hl7:text", nsmgr).InnerXml;

                        string tipo = "";
                        if (node.SelectSingleNode("hl7:acknowledgementDetail/hl7:type", nsmgr) != null)
                        {
                            tipo = node.SelectSingleNode("hl7:acknowledgementDetail/hl7:type", nsmgr).InnerXml;
                        }

                        // The type is lowercased before it is compared with CarattereErrore. A
                        // match goes to messaggioEOF and every other type goes to parzialeDetail.
                        if (AllegatoBRegione.CarattereErrore.Equals(tipo.ToLower()))
                        {
                            // The separator is added only when text is already present, so the
                            // first line has no leading CRLF. For example, two entries give "x :
                            // x\r\ny : y".
                            if (!String.IsNullOrEmpty(messaggioEOF))
                            {
                                messaggioEOF += "\r\n";
                            }

                            messaggioEOF += xmlName + " : " + xmlValue;
                        }
                        else
                        {
                            if (!String.IsNullOrEmpty(parzialeDetail))
                            {
                                parzialeDetail += "\r\n";
                            }

                            parzialeDetail += xmlName + " : " + xmlValue;
                        }
                    }
                    else
                    {
                        // With no text node, text is still the empty string here, so only the
                        // separator, if any, is added.
                        if (!String.IsNullOrEmpty(messaggioEOF))
                        {
                            messaggioEOF += "\r\n";
                        }

                        messaggioEOF += text;
                    }
                }
                else if (code.StartsWith(AllegatoBRegione.CarattereParziale))
                {
                    // Among codes with the partial prefix, only an exact match with
                    // CodeDetailErrore marks an error. Every other code is formatted by
                    // ElaboraValoreTipoCode from the code and its text.
                    if (code == AllegatoBRegione.CodeDetailErrore)
                    {
                        errore = true;
                    }
                    else
                    {
                        if (!String.IsNullOrEmpty(parzialeDetail))
                        {
                            parzialeDetail += "\r\n";
                        }

                        parzialeDetail += ElaboraValoreTipoCode(code, text);
                    }

                }
            }

            // errore takes precedence: a single error entry discards all detail collected from the
            // other acknowledgements.
            if (errore)
            {
                messaggioAMille = String.Empty;
                messaggioAMilleLog = String.Empty;
                return ServerResponseStatusType.ERROR;
            }
            else
            {
                messaggioAMille = parzialeDetail;
                messaggioAMilleLog = parzialeDetail;

                return ServerResponseStatusType.SUCCESS;
            }
        }


        /// <summary>
        /// Each lookup below takes the first detail whose code equals a given constant. The ?.
        /// chains turn an absent entry, text or dataInfo into null rather than an exception.
        /// </summary>
        private ServerResponseStatusType VerificaXmlPrepaUv01(
            MCCI_IN000002UV01 xml,
            out string messaggioAMille,
            out string messaggioAMilleLog,
            out string erroreRicerca,
            out string esitoRicerca,
            out string validazioneAnomalia,
            out string nre,
            out string codPrestazioneErogata,
            out string codPrestazioneErogataOld,
            out string messaggioAnomalia,
            out string listaRicerca
            )
        {

            bool errore = false;

            string esito_ricerca = null;
            string errore_ricerca = null;
            string errore_validazione_anomalia = null;
            string codicePrescrizioneAnnullata = null;
            string codice_prestazione_erogata = null;
            string codice_prestazione_erogata_old = null;
            string messaggio_anomalia = null;
            string esito_lista_ricerca = null;
            string parzialeDetail = "";
            string messaggioEOF = "";

            // Only the first acknowledgement is examined. Details in any later acknowledgement are
            // ignored.
            MCCI_MT000200UV01AcknowledgementDetail[] epAckList = xml.acknowledgement.FirstOrDefault().acknowledgementDetail;


            //Recupero dell'elemento del `type epAck` 
            MCCI_MT000200UV01AcknowledgementDetail epAck = epAckList.FirstOrDefault(
            x => x.code.code.Equals(AllegatoBRegione.CodeDetailErrore));

            // esito_ricerca is the first text string of the entry coded CodeDetailErrore.
            esito_ricerca = epAck?.text?.Text?.FirstOrDefault();
            //Recupero dell'elemento del `type epAck` 
            epAck =
                epAckList.FirstOrDefault(
                    x =>x.code.code.Equals(AllegatoBRegione.RisultatoRicercaPrescrizioneCodeDetail));
            // errore_ricerca is the first text string of the entry coded
            // RisultatoRicercaPrescrizioneCodeDetail.
            errore_ricerca = epAck?.text?.Text?.FirstOrDefault();

            // && binds tighter than ||, so either a non-empty errore_ricerca or an esito_ricerca
            // starting with CarattereErrore is enough. A null esito_ricerca with an empty
            // errore_ricerca gives no error.
            errore = !String.IsNullOrEmpty(errore_ricerca) || esito_ricerca != null && esito_ricerca.StartsWith(AllegatoBRegione.CarattereErrore);

            //Recupero dell'elemento del `type epAck`
            epAck =
                epAckList.FirstOrDefault(
                    x => x.code.code.Equals(AllegatoBRegione.RisultatoValidazioneAnomaliaCodeDetail));

            errore_validazione_anomalia = epAck?.text?.Text?.FirstOrDefault();

            //Recupero dell'elemento del `type epAck`
            epAck =
                epAckList.FirstOrDefault(
                    x => x.code.code.Equals(AllegatoBRegione.RicercaListaPrescrizioniCodeDetail));
            esito_lista_ricerca = epAck?.text?.Text?.FirstOrDefault();

            // A list result shorter than 100 characters is blanked. For example, a 40-character
            // text becomes empty, while a 150-character text is kept unchanged.
            if (!String.IsNullOrEmpty(esito_lista_ricerca) && esito_lista_ricerca.Length  < 100)
            {
                esito_lista_ricerca =  String.Empty;
            }

            //Recupero dell'elemento del `type acknowledgementDetail`
            epAck =
                epAckList.FirstOrDefault(
                    x => x.code.code.Equals(AllegatoBRegione.PrescrizioneAnnullataCodeDetail));
            // Takes the dataInfo value of the matching type and strips spaces, so "AB 12" becomes
            // "AB12".
            codicePrescrizioneAnnullata = epAck?.dataInfo?.FirstOrDefault(a => AllegatoBRegione.CodicePrescrizioneAnnullataCodeDetail.Equals(a.type))?.Value?.Replace(@" ", string.Empty);

            //Recupero dell'elemento del `type epAck`
            epAck =
                epAckList.FirstOrDefault(
                    x => x.code.code.Equals(AllegatoBRegione.CodicePrestazioneErogataCodeDetail));
            // Pipe characters are removed, so "X|Y" becomes "XY".
            codice_prestazione_erogata = epAck?.dataInfo?.FirstOrDefault(a => AllegatoBRegione.CodiceCodifica.Equals(a.type))?.Value?.Replace(@"|", string.Empty);

            //Recupero dell'elemento del `type epAck`
            epAck =
                epAckList.FirstOrDefault(
                    x => x.code.code.Equals(AllegatoBRegione.CodiceIdPremioneCodeDetail));
            // Uses the same CodiceCodifica type key as above, but the value is kept exactly as it
            // is.
            codice_prestazione_erogata_old = epAck?.dataInfo?.FirstOrDefault(a => AllegatoBRegione.CodiceCodifica.Equals(a.type))?.Value;

            //Recupero dell'elemento del `type epAck`
            epAck =
                epAckList.FirstOrDefault(
                    x => x.code.code.Equals(AllegatoBRegione.MessaggioAnomaliaCodifica));
            // Reads the MessaggioAnomalia dataInfo value from the entry coded
            // MessaggioAnomaliaCodifica.
            messaggio_anomalia = epAck?.dataInfo?.FirstOrDefault(a => AllegatoBRegione.MessaggioAnomalia.Equals(a.type))?.Value;

            //Ciclo per tutti gli `epAck`
            List<MCCI_MT000200UV01AcknowledgementDetail> epAckFilter = epAckList.ToList().FindAll(x => x.code.code.StartsWith(AllegatoBRegione.CarattereDettaglio)); 

            //Estraggo i dettagli
            foreach (var ePack in epAckFilter)
            {
                //Estraggo per nome ed ottengo il valore
                string tipo = ePack.dataInfo.FirstOrDefault(a => AllegatoBRegione.Tipo.Equals(a.type))?.Value;

                // The five listed types are skipped. Any other type adds " tipo  errore:msg" to
                // parzialeDetail, and entries are separated only by that leading space.
                if (!tipo.Equals(AllegatoBRegione.CodiceTIpoErroreAvvertimento) && 
                    !tipo.Equals(AllegatoBRegione.CodiceTIpoErroreDiRicerca) && 
                    !tipo.Equals(AllegatoBRegione.CodiceTIpoErrorePrescrizioneSelezionata) && 
                    !tipo.Equals(AllegatoBRegione.CodiceTIpoErroreListaValidata) &&
                    !tipo.Equals(AllegatoBRegione.CodiceTIpoErroreRicercaListaPrescrizioniResponse))
                {
                    string messaggioCampoIncongruente = ePack.dataInfo.FirstOrDefault(a => AllegatoBRegione.MessaggioCampoIncongruente.Equals(a.type))?.Value;

                    //prepara il messaggio di errore
                    parzialeDetail += string.Format(@" {0}  errore:{1}", tipo, messaggioCampoIncongruente);
                }
                
            }

            // Optional detail entries are handled separately. An entry whose type equals this one
            // literal string is skipped.
            foreach(MCCI_MT000200UV01AcknowledgementDetail epAckOpz in epAckList.ToList().FindAll(
                x => x.code.code.StartsWith(AllegatoBRegione.CarattereDettaglioOpzionale)))
            {
                string tipo = epAckOpz.dataInfo.FirstOrDefault(a => AllegatoBRegione.Tipo.Equals(a.type))?.Value;
                if (!tipo.Equals("2.160.123.1.1.1000.1.403"))
                {
                    string messaggioCampoIncongruente = epAckOpz.dataInfo.FirstOrDefault(a => AllegatoBRegione.MessaggioCampoIncongruente.Equals(a.type))?.Value;
                    string descrizioneErrore = epAckOpz.dataInfo.FirstOrDefault(a => AllegatoBRegione.DescrizioneErrore.Equals(a.type))?.Value;

                    // descrizioneErrore is lowercased before the comparison. Error entries go to
                    // parzialeDetail and the rest go to messaggioEOF in the "nomecampo/dati
                    // inviati" format.
                    if (AllegatoBRegione.CarattereErrore.Equals(descrizioneErrore.ToLower()))
                    {
                        parzialeDetail += string.Format(@" {0}  errore:{1}", tipo, messaggioCampoIncongruente);
                    }
                    else
                    {
                        messaggioEOF += string.Format(@" nomecampo:{0}  dati inviati:{1}", tipo, messaggioCampoIncongruente);
                    }
                }
            }


            // On error the extracted search values are passed back to the caller. An empty
            // parzialeDetail gives ERROR, and any collected detail gives ERROR_WARNING with that
            // text.
            if (errore)
            {
                esitoRicerca = esito_ricerca;
                erroreRicerca = errore_ricerca;
                validazioneAnomalia = errore_validazione_anomalia;
                nre = codicePrescrizioneAnnullata;
                codPrestazioneErogata = codice_prestazione_erogata;
                codPrestazioneErogataOld = codice_prestazione_erogata_old;
                messaggioAnomalia = messaggio_anomalia;
                listaRicerca = esito_lista_ricerca;

                if (String.IsNullOrEmpty(parzialeDetail))
                {
                    messaggioAMille = "";
                    messaggioAMilleLog = "";

                    return ServerResponseStatusType.ERROR;
                }

                messaggioAMille = parzialeDetail;
                messaggioAMilleLog = parzialeDetail;

                return ServerResponseStatusType.ERROR_WARNING;
            }
            else
            {
                // On success all extracted values are replaced by empty strings, and the messages
                // carry messaggioEOF instead of parzialeDetail.
                esitoRicerca = String.Empty;
                erroreRicerca = String.Empty;
                validazioneAnomalia = String.Empty;
                nre = String.Empty;
                codPrestazioneErogata = String.Empty;
                codPrestazioneErogataOld = String.Empty;
                messaggioAnomalia = String.Empty;
                listaRicerca = String.Empty;

                messaggioAMille = messaggioEOF;
                messaggioAMilleLog = messaggioEOF;

                return ServerResponseStatusType.SUCCESS;
            }
        }

       
    }
}
