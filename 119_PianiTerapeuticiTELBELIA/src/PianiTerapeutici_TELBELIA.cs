/*
 * Handles therapeutic plans by calling a remote service to cancel, list, send and view them. Each
 * operation copies the reply's outcome code, messages and errors into a reference receipt type. It
 * then passes that receipt to the matching PianiTerapeutici *_Melsarix_Rules method, which builds
 * the XmlDocument that is returned. Every public method initializes the shared `sist` object the
 * first time, using the current user's tax code, regional code and ASL, so the first caller fixes
 * the credentials for every later call on the instance. ElencoPT and VisualizzaPT can replay a
 * stored reply instead of calling the service, and plan documents travel as zip files handled
 * through temporary files on disk.
 */
using System;
using System.IO;
using System.Xml;
using Beans;
using Beans.Interface;
using DAO.Millewin;
using Utility;
using Eu.Teltaza.MilleCommons.Beans;
using PianiTerapeutici_MELSARIX;
using PianiTerapeutici_MELSARIX.AnnullaPTReference;
using PianiTerapeutici_MELSARIX.ElencoProtocolliPTReference;
using PianiTerapeutici_MELSARIX.TrasmissionePTReference;
using PianiTerapeutici_MELSARIX.VisualizzaPTReference;
using PianiTerapeuticiCom;
using PridaLix;
using PridaLix.ServiceConnector.AAGCServiceNew;

namespace PianiTerapeutici_TELBELIA
{
    /// <summary>
    /// One instance keeps a single `sist` connection across all calls, and nothing here ever resets
    /// it to null.
    /// </summary>
    public class PianiTerapeutici_TELBELIA : IServiceManager
    {
        /// <summary>
        /// Stays null until a public method first runs, which then creates and initializes it; its
        /// Servizi member supplies every remote call used below.
        /// </summary>
        private PridaLix.Main sist;

        #region ANNULLAPT

        /// <summary>
        /// Cancels the plan whose protocol number is `protocollo` for this patient. lockCredenziali
        /// comes back false whenever the method returns normally.
        /// </summary>
        public XmlDocument AnnullaPT(XmlDocument xdResponseMw, IUser utente, IPaziente paziente, string protocollo,
            out bool lockCredenziali)
        {
            // Variabili
            var indice = 0;


            if (sist == null)
            {
                sist = new Main();
                // FLAG solo visualizzazioni= true. ad esito negativo pt alza eccezione e si blocca
                sist.InizializzaPridaLix(utente.CodiceFiscale, utente.CodiceRegionale, utente.CodiceAsl, false, null, null, true);
            }

            // The out parameter is assigned before the remote call, and nothing later in the
            // method changes it.
            lockCredenziali = false;
            // Eseguiamo la New AnnullaPT
            var responseSogei = sist.Servizi.New_setAnnullaPianoTerapeutico(paziente.CodiceFiscale, GetCodiceFiscaleMedico(utente), utente.CodiceAsl, utente.CodiceRegione, PianiTerapeutici.GetSpecializzazione(utente), null, protocollo);
            // At top level only the outcome code and transaction protocol are copied. The message
            // and error arrays are created below only when the reply has entries; otherwise they
            // are left unset.
            var risposta = new AnnullamentoPianoTerapeuticoAifaRicevuta
            {
                codEsito = responseSogei.codEsito,
                protocolloTransazione = responseSogei.protocolloTransazione
            };

            //comunicazioni
            //riempiamo l'elenco comunicazioni dell'oggetto di risposta se non è null o vuoto
            if (responseSogei.elencoComunicazioni != null && responseSogei.elencoComunicazioni.Length != 0)
            {
                // The array gets the reply's length and is filled in order through `indice`, so
                // reply entry n goes to index n.
                risposta.elencoComunicazioni = new AnnullaPTReference.comunicazioneType[responseSogei.elencoComunicazioni.Length];

                foreach (var comunicazioni in responseSogei.elencoComunicazioni)
                {
                    risposta.elencoComunicazioni[indice] = new AnnullaPTReference.comunicazioneType();
                    risposta.elencoComunicazioni[indice].codice = comunicazioni.codice;
                    risposta.elencoComunicazioni[indice].messaggio = comunicazioni.messaggio;
                    indice++;
                }
            }

            //riempiamo l'elenco errori dell'oggetto di risposta se non è null o vuoto
            if (responseSogei.elencoErrori != null && responseSogei.elencoErrori.Length != 0)
            {
                // The messages loop left `indice` at the message count, so it must be reset here.
                // Example: with 2 messages and 1 error, and no reset, the error would be written
                // at index 2 of a one-slot array, which throws IndexOutOfRangeException.
                indice = 0;

                risposta.elencoErrori = new AnnullaPTReference.erroreType[responseSogei.elencoErrori.Length];

                foreach (var errori in responseSogei.elencoErrori)
                {
                    risposta.elencoErrori[indice] = new PianiTerapeutici_MELSARIX.AnnullaPTReference.erroreType();
                    risposta.elencoErrori[indice].codEsito = errori.codEsito;
                    risposta.elencoErrori[indice].esito = errori.esito;
                    risposta.elencoErrori[indice].tipoErrore = errori.tipoErrore;
                    indice++;
                }
            }

            // ************** Rules Melsarix *********************************************


            xdResponseMw = PianiTerapeutici.AnnullaPT_Melsarix_Rules(xdResponseMw, risposta);


            // ************** FINE Rules Melsarix ****************************************


            return xdResponseMw;
        }


        #endregion

        #region ELENCOPT

        /// <summary>
        /// Lists the plans of type tipoPiano for the patient between dataDa and dataA, filtered by
        /// listaPiani, and converts the reply with ElencoPT_Melsarix_Rules. Neither date is used
        /// when a stored reply is replayed.
        /// </summary>
        public XmlDocument ElencoPT(XmlDocument xdResponseMw, IUser utente, IPaziente paziente, string tipoPiano,
            string listaPiani, DateTime? dataDa, DateTime? dataA, out bool lockCredenziali)
        {
            // Variabili
            var indice = 0;
            String tipoPiano2 = String.Empty;

            if (sist == null)
            {
                sist = new Main();
                // FLAG solo visualizzazioni= true. ad esito negativo pt alza eccezione e si blocca
                sist.InizializzaPridaLix(utente.CodiceFiscale, utente.CodiceRegionale, utente.CodiceAsl, false, null, null, true);
            }

            lockCredenziali = false;

            // "97" is sent as "FANV". Any other value passes through unchanged, so a caller that
            // already sends "FANV" gets the same result.
            tipoPiano2 = tipoPiano.Equals("97") ? "FANV" : tipoPiano;

            // Only the exact string "yes" turns on replay; any other value, or a missing one,
            // leads to the live call.
            var forced_Response =
                (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "TELBELIA_forced_response");

            getElencoPianoTerapeuticoDemResponse responseSogeiElenco = null;

            // When the national setting TELBELIA_forced_response is exactly "yes", a canned reply
            // file is deserialized instead of calling the service. If that file is empty or
            // missing, the live call below still runs.
            if (forced_Response == "yes")
            {
                // The serializer is built for the list reply type, so the stored text must have
                // that type's root element, or Deserialize throws InvalidOperationException.
                var serializer = new System.Xml.Serialization.XmlSerializer(typeof(getElencoPianoTerapeuticoDemResponse));

                // The stored reply is looked up under the keys "TELBELIA" and "ElencoPT".
                var response_ForcedString = ManagerProxy.getInstance().DebugMessageManager.GetForcedExchangeFile(
                    "TELBELIA", "ElencoPT", true,
                    2);

                if (!string.IsNullOrEmpty(response_ForcedString))
                {
                    using (TextReader reader = new StringReader(response_ForcedString))
                    {
                        // L'oggetto originale
                        responseSogeiElenco = (getElencoPianoTerapeuticoDemResponse)serializer.Deserialize(reader);
                    }
                }
            }

            // Null here means either replay is off or the stored text was empty. Both dates are
            // then dereferenced with .Value, which throws InvalidOperationException if either is
            // null. They are formatted as four-digit year, two-digit month and two-digit day
            // joined by hyphens.
            if (responseSogeiElenco == null)
            {
                responseSogeiElenco = sist.Servizi.New_GetElencoPianoTerapeutico(tipoPiano2, paziente.CodiceFiscale,
                GetCodiceFiscaleMedico(utente), utente.CodiceAsl, utente.CodiceRegione, PianiTerapeutici.GetSpecializzazione(utente), null,
                dataDa.Value.ToString("yyyy-MM-dd"), dataA.Value.ToString("yyyy-MM-dd"), listaPiani);
            }

            // Unlike the cancel receipt, this one also carries the reply's timestamp.
            var risposta = new ElencoProtocolliPianiTerapeuticiRicevuta
            {
                codEsito = responseSogeiElenco.codEsito,
                protocolloTransazione = responseSogeiElenco.protocolloTransazione,
                timestamp = responseSogeiElenco.timestamp
            };


            if (responseSogeiElenco.elencoComunicazioni != null && responseSogeiElenco.elencoComunicazioni.Length != 0)
            {
                risposta.elencoComunicazioni = new ElencoProtocolliPTReference.comunicazioneType[responseSogeiElenco.elencoComunicazioni.Length];

                foreach (var comunicazioni in responseSogeiElenco.elencoComunicazioni)
                {
                    risposta.elencoComunicazioni[indice] = new ElencoProtocolliPTReference.comunicazioneType();
                    risposta.elencoComunicazioni[indice].codice = comunicazioni.codice;
                    risposta.elencoComunicazioni[indice].messaggio = comunicazioni.messaggio;
                    indice++;
                }
            }

            if (responseSogeiElenco.elencoErrori != null && responseSogeiElenco.elencoErrori.Length != 0)
            {
                // Reset after the messages loop, for the same reason as in AnnullaPT.
                indice = 0;
                risposta.elencoErrori = new ElencoProtocolliPTReference.erroreType[responseSogeiElenco.elencoErrori.Length];

                foreach (var errori in responseSogeiElenco.elencoErrori)
                {
                    risposta.elencoErrori[indice] = new ElencoProtocolliPTReference.erroreType();
                    risposta.elencoErrori[indice].codEsito = errori.codEsito;
                    risposta.elencoErrori[indice].esito = errori.esito;
                    risposta.elencoErrori[indice].tipoErrore = errori.tipoErrore;
                    indice++;
                }
            }

            // ************** Rules Melsarix *********************************************

            if (responseSogeiElenco.listaProtocolliPT != null && responseSogeiElenco.listaProtocolliPT.Length != 0)
            {
                // Reset again because the errors loop left `indice` at the error count.
                indice = 0;
                // Each protocol entry keeps its topic, start and end of validity, and protocol
                // number, in the reply's order.
                risposta.listaProtocolliPT = new ElencoProtocolliPTReference.listaProtocolliPTType[responseSogeiElenco.listaProtocolliPT.Length];

                foreach (var ricevuta in responseSogeiElenco.listaProtocolliPT)
                {
                    risposta.listaProtocolliPT[indice] = new ElencoProtocolliPTReference.listaProtocolliPTType();
                    risposta.listaProtocolliPT[indice].argomento = ricevuta.argomento;
                    risposta.listaProtocolliPT[indice].dataFineValidita = ricevuta.dataFineValidita;
                    risposta.listaProtocolliPT[indice].dataInizioValidita = ricevuta.dataInizioValidita;
                    risposta.listaProtocolliPT[indice].numProtocollo = ricevuta.numProtocollo;
                    indice++;
                }
            }

            // The rules method receives the whole receipt, including the protocol list when it
            // exists.
            xdResponseMw = PianiTerapeutici.ElencoPT_Melsarix_Rules(xdResponseMw, risposta);

            // ************** FINE Rules Melsarix ****************************************

            return xdResponseMw;
        }

        #endregion

        #region INVIAPIANO

        /// <summary>
        /// Sends the plan in xmlData. For types "97" and "FANV" the XML is rewritten first, then it
        /// is zipped and sent together with `protocollo` and a code unique per patient and second.
        /// </summary>
        public XmlDocument InviaPiano(XmlDocument xdResponseMw, IUser utente, IPaziente paziente, string tipoPiano,
            string protocollo, string tipoScheda, string xmlData, string xmlDatiAggiuntivi, out bool lockCredenziali)
        {
            if (sist == null)
            {
                sist = new Main();
                // FLAG solo visualizzazioni= true. ad esito negativo pt alza eccezione e si blocca
                sist.InizializzaPridaLix(utente.CodiceFiscale, utente.CodiceRegionale, utente.CodiceAsl, false, null, null, true);
            }

            // Generiamo un codice univoco 
            var codiceFiscalePaziente = paziente.CodiceFiscale;
            // The code joins the patient tax code and the local time to the second. For tax code X
            // it has the form X_yyyyMMddHHmmss, so two sends for the same patient within one
            // second get the same code.
            const string separatore = "_";
            var now = DateTime.Now;
            var codiceXmlFile = codiceFiscalePaziente + separatore + now.ToString("yyyyMMddHHmmss");


            // Variabili
            var indice = 0;
            // Always false on normal return, as in the other operations.
            lockCredenziali = false;
            string tipoPianoModificato = String.Empty;

            // Metodi

            if (tipoPiano.Equals("97") || tipoPiano.Equals("FANV"))
            {
                // Modifica Xml PT 97
                xmlData = ManageFileNota97(xmlData, utente, paziente, tipoScheda);
                // Both "97" and "FANV" are sent as "FANV". Only these two types have their XML
                // passed through ManageFileNota97, which also needs tipoScheda.
                tipoPianoModificato = "FANV";
            }
            else
            {
                // Any other type is sent as given, and its XML is zipped unchanged.
                tipoPianoModificato = tipoPiano;
            }

            // Creazione zip contenente l'Xml da inviare come allegato
            var documentoPt = generateZipAttach(xmlData, tipoPianoModificato);

            // The zip bytes come from generateZipAttach, which names its temporary files after the
            // plan type. A "FANV" send therefore writes FANV.xml and FANV.zip before they are read
            // back and deleted.
            var responseSogei = sist.Servizi.New_setPianoTerapeutico(tipoPianoModificato, paziente.CodiceFiscale, GetCodiceFiscaleMedico(utente), utente.CodiceAsl,
                        utente.CodiceRegione, PianiTerapeutici.GetSpecializzazione(utente),
                        null, protocollo, documentoPt, codiceXmlFile);

            // Creiamo l'oggetto dell'invioPT di ritorno che andrà valorizzato successivamente in base ai dati di ritorno da SOGEI
            var risposta = new TrasmissionePianiTerapeuticiAifaRicevuta();

            //riempiamo l'elenco comunicazioni dell'oggetto di risposta se non è null o vuoto
            if (responseSogei.elencoComunicazioni != null && responseSogei.elencoComunicazioni.Length != 0)
            {
                //devo comunque dire all'oggetto che ho una comunicazione rispetto al Melsarix
                risposta.elencoComunicazioni = new TrasmissionePTReference.comunicazioneType[
                    responseSogei.elencoComunicazioni.Length];

                // Same index-ordered copy as in the other operations; the receipt holds the
                // message array only when the reply has messages.
                foreach (var value in responseSogei.elencoComunicazioni)
                {
                    risposta.elencoComunicazioni[indice] = new TrasmissionePTReference.comunicazioneType();
                    risposta.elencoComunicazioni[indice].codice = value.codice;
                    risposta.elencoComunicazioni[indice].messaggio = value.messaggio;
                    indice++;
                }
            }

            //riempiamo l'elenco errori dell'oggetto di risposta se non è null o vuoto
            if (responseSogei.elencoErrori != null && responseSogei.elencoErrori.Length != 0)
            {
                // Reset after the messages loop so the errors start at index 0.
                indice = 0;
                risposta.elencoErrori = new TrasmissionePTReference.erroreType[responseSogei.elencoErrori.Length];

                foreach (var errori in responseSogei.elencoErrori)
                {
                    risposta.elencoErrori[indice] = new TrasmissionePTReference.erroreType();
                    risposta.elencoErrori[indice].codEsito = errori.codEsito;
                    risposta.elencoErrori[indice].esito = errori.esito;
                    risposta.elencoErrori[indice].tipoErrore = errori.tipoErrore;
                    indice++;
                }
            }

            //riempiamo il numero di protocollo SOGEI
            risposta.numProtocollo = responseSogei.numProtocollo;


            // These scalar fields are copied after the lists and are copied whatever the outcome,
            // so a failed send still passes through whatever protocol, date, PDF and timestamp the
            // reply holds.
            risposta.protocolloTransazione = responseSogei.protocolloTransazione;
            risposta.dataInserimento = responseSogei.dataInserimento;
            risposta.codEsito = responseSogei.codEsito; //-- obbligatorio
            risposta.pdf = responseSogei.pdf; //-- obbligatorio
            risposta.timestamp = responseSogei.timestamp;

            // The rules method gets the full receipt, including the PDF bytes.
            xdResponseMw = PianiTerapeutici.InviaPT_Melsarix_Rules(xdResponseMw, risposta);

            return xdResponseMw;
        }

        #endregion

        #region METODI PRIVATI

        /// <summary>
        /// Returns the doctor's tax code sent to the service. A non-empty regional setting
        /// PT_force_cf_medico replaces utente.CodiceFiscale; an empty or missing setting falls back
        /// to it. The initialization of `sist` always uses utente.CodiceFiscale, whatever this
        /// returns.
        /// </summary>
        private static string GetCodiceFiscaleMedico(IUser utente)
        {
            var codiceFiscalePT =
                (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "PT_force_cf_medico", "");
            if (!string.IsNullOrEmpty(codiceFiscalePT))
            {
                return codiceFiscalePT;
            }

            return utente.CodiceFiscale;
        }

        /// <summary>
        /// Writes the patient's tax code and residence into the plan XML, then returns it
        /// re-serialized. tipoScheda "V" selects the evaluation form node, and any other value
        /// selects the follow-up form.
        /// </summary>
        private string ManageFileNota97(string sData, IUser utente, IPaziente paziente, string tipoScheda)
        {
            var nodo_strPianoTerapeutico = tipoScheda.Equals("V")
                ? "schedaValutazioneNota97"
                : "schedaFollowUpNota97";
            // LoadXml throws XmlException if sData is not well-formed XML, so an invalid plan
            // fails before anything is sent.
            var documentoXmlPianoTerapeuticoPt = new XmlDocument();
            // Carichiamo il documento all'interno dell'xmlDocument
            documentoXmlPianoTerapeuticoPt.LoadXml(sData);

            // Non si può fare if visto che non sai quale font di piano è.
            var selectSingleNode =
                documentoXmlPianoTerapeuticoPt.SelectSingleNode("//PianoTerapeuticoNota97/" + nodo_strPianoTerapeutico + "/cfAssistito");
            // If the form node or field is missing, the field is left alone and no error is
            // raised.
            if (selectSingleNode != null)
            {
                selectSingleNode.InnerText = paziente.CodiceFiscale;
            }

            // Builds Via|Cap|Comune|Provincia, adding each separator only after a non-empty part.
            // Example: Via "A", empty Cap, Comune "B", Provincia "C" gives "A|B|C". With an empty
            // Provincia the result ends in "A|B|". A null Residenza gives an empty string.
            var strResidenza = paziente.Residenza?.Via +
                               (string.IsNullOrEmpty(paziente.Residenza?.Via) ? "" : "|") +
                               paziente.Residenza?.Cap +
                               (string.IsNullOrEmpty(paziente.Residenza?.Cap) ? "" : "|") +
                               paziente.Residenza?.Comune?.Nome +
                               (string.IsNullOrEmpty(paziente.Residenza?.Comune?.Nome) ? "" : "|") +
                               paziente.Residenza?.Provincia;


            // Non si può fare if visto che non sai quale font di piano è.
            selectSingleNode =
                documentoXmlPianoTerapeuticoPt.SelectSingleNode("//PianoTerapeuticoNota97/" + nodo_strPianoTerapeutico + "/residenzaPaziente");
            // As with the tax code, the residence is written only when the field exists in the
            // selected form.
            if (selectSingleNode != null)
            {
                selectSingleNode.InnerText = strResidenza;
            }

            // Riformattazione Aggiunta/rimozione carriage return.
            return System.Xml.Linq.XDocument.Parse(documentoXmlPianoTerapeuticoPt.InnerXml).ToString();
        }

        // Metodo utilizzato per scrivere l'XML da inviare come allegato
        private byte[] generateZipAttach(string sData, string nomeFile)
        {
            // The folder is a fixed subfolder of the application base directory and is not created
            // here. If it is missing, File.WriteAllText throws DirectoryNotFoundException.
            var destinationPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SOGEI");
            // Both temporary names come only from nomeFile; for example "FANV" gives FANV.xml and
            // FANV.zip in that folder.
            var strXmlFileName = Path.Combine(destinationPath, nomeFile + ".xml");
            var zipFileName = Path.Combine(destinationPath, nomeFile + ".zip");

            File.WriteAllText(strXmlFileName, sData);

            // The XML file must be fully written before it is zipped, which is why the write comes
            // first.
            Utility.Zip.ZipFile(strXmlFileName, zipFileName, false);

            // The whole zip is read into memory, and its length is cast to int for ReadBytes.
            var br = new BinaryReader(new FileStream(zipFileName, FileMode.Open, FileAccess.Read));
            var len = new FileInfo(zipFileName).Length;
            var documentoPt = br.ReadBytes((int)len);
            br.Close();

            // Both temporary files are removed once the bytes are in memory, so the folder is left
            // as it was.
            File.Delete(strXmlFileName);
            File.Delete(zipFileName);

            return documentoPt;
        }

        #endregion

        #region VISUALIZZAPT

        /// <summary>
        /// Fetches the plan with protocol number `protocollo`. If the reply carries a document, it
        /// unzips it and passes the first XML's text and the first PDF's bytes to
        /// VisualizzaPT_Melsarix_Rules, together with the receipt.
        /// </summary>
        public XmlDocument VisualizzaPT(XmlDocument xdResponseMw, IUser utente, IPaziente paziente, string protocollo,
            out bool lockCredenziali)
        {
            // Variabili

            var indice = 0;
            // These defaults reach the rules method unchanged when the reply has no document, or
            // when the zip holds no XML or no PDF.
            var strXml = string.Empty;
            byte[] documentoPt = null;
            lockCredenziali = false;

            if (sist == null)
            {
                sist = new Main();
                // FLAG solo visualizzazioni= true. ad esito negativo pt alza eccezione e si blocca
                sist.InizializzaPridaLix(utente.CodiceFiscale, utente.CodiceRegionale, utente.CodiceAsl, false, null, null, true);
            }


            // Same replay switch as ElencoPT; only the exact value "yes" enables it.
            var forced_Response =
                (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "TELBELIA_forced_response");

            pianoTerapeuticoDemResponse responseSogei = null;

            if (forced_Response == "yes")
            {
                // Here the stored text is deserialized as a single-plan reply, so its root element
                // must match that type.
                var serializer = new System.Xml.Serialization.XmlSerializer(typeof(pianoTerapeuticoDemResponse));

                // The stored reply is looked up under the keys "TELBELIA" and "ElencoPT".
                var response_ForcedString =
                    ManagerProxy.getInstance().DebugMessageManager.GetForcedExchangeFile("TELBELIA", "ElencoPT", true,
                        2);


                if (!string.IsNullOrEmpty(response_ForcedString))
                {
                    using (TextReader reader = new StringReader(response_ForcedString))
                    {
                        // L'oggetto originale
                        responseSogei = (pianoTerapeuticoDemResponse)serializer.Deserialize(reader);
                    }
                }
            }

            // Live call when replay is off or returned nothing; no dates are involved here.
            if (responseSogei == null)
            {
                responseSogei = sist.Servizi.New_GetPianoTerapeutico(paziente.CodiceFiscale,
                GetCodiceFiscaleMedico(utente),
                utente.CodiceAsl,
                utente.CodiceRegione,
                PianiTerapeutici.GetSpecializzazione(utente),
                null,
                protocollo);
            }



            // The document bytes are copied onto the receipt, and the unzip block below tests the
            // receipt's copy.
            var risposta = new VisualizzazionePianoTerapeuticoAifaRicevuta
            {
                codEsito = responseSogei?.codEsito,
                protocolloTransazione = responseSogei?.protocolloTransazione,
                documento = responseSogei?.documento
            };

            //riempiamo l'elenco errori dell'oggetto di risposta se non è null o vuoto
            if (responseSogei.elencoErrori != null && responseSogei.elencoErrori.Length != 0)
            {
                // In this method errors are filled before messages, so `indice` starts from its
                // initial 0 here.
                risposta.elencoErrori = new VisualizzaPTReference.erroreType[responseSogei.elencoErrori.Length];

                foreach (var errori in responseSogei.elencoErrori)
                {
                    risposta.elencoErrori[indice] = new VisualizzaPTReference.erroreType();
                    risposta.elencoErrori[indice].codEsito = errori.codEsito;
                    risposta.elencoErrori[indice].esito = errori.esito;
                    risposta.elencoErrori[indice].tipoErrore = errori.tipoErrore;
                    indice++;
                }
            }

            if (responseSogei.elencoComunicazioni != null && responseSogei.elencoComunicazioni.Length != 0)
            {
                // Reset because the errors loop left `indice` at the error count.
                indice = 0;
                risposta.elencoComunicazioni = new VisualizzaPTReference.comunicazioneType[responseSogei.elencoComunicazioni.Length];

                foreach (var comunicazioni in responseSogei.elencoComunicazioni)
                {
                    risposta.elencoComunicazioni[indice] = new VisualizzaPTReference.comunicazioneType();
                    risposta.elencoComunicazioni[indice].codice = comunicazioni.codice;
                    risposta.elencoComunicazioni[indice].messaggio = comunicazioni.messaggio;
                    indice++;
                }
            }

            // Se ci sono documenti nella risposta di ritorno si aprono per visualizzarli 
            // Uso l'if per farlo uscire facilmente logicamente
            // C'è solo uno zip cosi facendo prendo quello in primis.
            if (risposta.documento != null)
            {
                // The working folder is named after the patient's tax code plus the time to the
                // second, inside the same fixed subfolder used for sending. CreateDirectory also
                // creates that subfolder if it is missing.
                var now = DateTime.Now;
                // Codice univoco
                var codiceXmlFile = paziente.CodiceFiscale + "_" + now.ToString("yyyyMMddHHmmss");
                var destinationPath = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SOGEI"),
                    codiceXmlFile);
                // Creiamo la cartella
                Directory.CreateDirectory(destinationPath);
                // Decompattrizziamo i file
                UnZip(risposta.documento, destinationPath);

                // Prendiamo i file, possiamo solo prendere il primo visto che non possiamo avere piani per paziente.

                // XML
                var filesXml = Directory.GetFiles(destinationPath, "*.xml");
                // Only the first XML and the first PDF are read and deleted. The later
                // non-recursive Directory.Delete needs an empty folder, so any extra file in the
                // zip makes it throw IOException.
                if (filesXml.Length > 0)
                {
                    strXml = File.ReadAllText(filesXml[0]);
                    File.Delete(filesXml[0]);
                }

                // Il PDF 
                var filesPdf = Directory.GetFiles(destinationPath, "*.pdf");
                if (filesPdf.Length > 0)
                {
                    // The PDF is kept as raw bytes, while the XML above is read as text.
                    documentoPt = File.ReadAllBytes(filesPdf[0]);
                    File.Delete(filesPdf[0]);
                }

                // cancelliamo la cartella
                Directory.Delete(destinationPath);
            }

            // strXml and documentoPt stay at their defaults when there was no document, and the
            // rules method gets them either way.
            xdResponseMw = PianiTerapeutici.VisualizzaPT_Melsarix_Rules(xdResponseMw, risposta, strXml, documentoPt);

            return xdResponseMw;
        }

        /// <summary>
        /// Writes zipData to a file inside unzipPath, named after that folder plus ".zip", extracts
        /// it there, then deletes it. Example: the folder X_stamp gets X_stamp/X_stamp.zip. The zip
        /// is deleted before the caller lists files, so only the extracted files remain.
        /// </summary>
        private void UnZip(byte[] zipData, string unzipPath)
        {
            var tmpDirZip = Path.Combine(unzipPath, new DirectoryInfo(unzipPath).Name + ".zip");
            File.WriteAllBytes(tmpDirZip, zipData);
            Utility.Zip.Unzip(tmpDirZip, unzipPath);
            File.Delete(tmpDirZip);
        }

        #endregion

        /// <summary>
        /// Always throws NotSupportedException, so lockCredenziali is never assigned and callers
        /// get no XmlDocument.
        /// </summary>
        public XmlDocument InterrompiPT(XmlDocument xdResponseMw, IUser utente, IPaziente paziente, string protocollo,
            out bool lockCredenziali)
        {
            throw new NotSupportedException();
        }
    }
}
