/*
 * Checks a prescribed drug, identified by its ATC code and active-ingredient code, and returns the
 * outcome as indented JSON. Do creates a Results and a Valori holder and hands both to
 * SubAppropriatezza. When the patient is flagged as pregnant, SubAppropriatezza first builds
 * pregnancy notes through FindEffetto, then maps the ATC code to named drug classes through
 * ListaClassFromFarmaco and ATCAppartieneALista. For each class it looks for a matching answer in
 * the lk_array_valori_aggiuntivi array: a found answer may append a warning and set a severity,
 * while a missing one queues a request in singole_richieste and sets valore_esecuzione to 0. Once
 * that flag is 0, the output carries the request list instead of the message and severity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using RalbeVel.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RalbeVel.Algorithms
{
    /// <summary>
    /// Holds no static fields, so separate calls share nothing; all working state lives in the
    /// Results and Valori objects created inside Do.
    /// </summary>
    public static class Appropriatezza
    {
        /// <summary>
        /// funzione di ingresso di appropriatezza_regime
        /// </summary>
        public static string Do(Dictionary<string, object> parameters)
        {
            // Receives the message, severity and request list; its valore_esecuzione flag decides
            // which of these SubAppropriatezza copies in after each class check.
            Results results = new Results();

            // valori locali    -----------------------------------------------
            Valori valori = new Valori();

            // found is set before any check runs, so it is true in the output whatever the checks
            // find, including when the drug belongs to no class.
            results.found = true;
            // Both objects are passed by ref, but SubAppropriatezza only changes their members and
            // never assigns a new object, so the locals here see every change.
            SubAppropriatezza(ref results, parameters, ref valori);
            // The serialized Results object is the only output; Valori is discarded once the
            // checks finish.
            return JsonConvert.SerializeObject(results, Formatting.Indented);
        }

        /// <summary>
        /// Per-call working state shared by every step of SubAppropriatezza: the parameters read at
        /// the start, the message being built, the running severity and the requests collected for
        /// missing answers.
        /// </summary>
        private class Valori
        {
            /// <summary>
            /// Left at the int default of 0 and used as the no-message severity, both as the
            /// starting level and when no pregnancy note is found.
            /// </summary>
            public int def_messaggio_null;
            /// <summary>
            /// Severity 2, set by the pregnancy notes, the clozapine, TSH, heart-failure coding,
            /// HbA1c, INR, renal-function and ulcer messages.
            /// </summary>
            public int def_messaggio_attenzione = 2;
            /// <summary>
            /// Severity 3, set only by the favism, aminaftone and epilepsy findings.
            /// </summary>
            public int def_messaggio_grave = 3;
            /// <summary>
            /// Running severity; each check overwrites it instead of keeping the highest value, so
            /// the last class that sets it decides what is reported.
            /// </summary>
            public int livello_gravita_messaggio;
            /// <summary>
            /// Requests for missing answers, one dictionary per request; the same list object is
            /// stored in the results, so entries added on later iterations also appear there.
            /// </summary>
            public List<Dictionary<string, string>> singole_richieste = new List<Dictionary<string, string>>();

            /// <summary>
            /// ATC code of the drug, or the text "false" when the parameter is missing or empty,
            /// which matches no rule and no class.
            /// </summary>
            public string code_atc;
            /// <summary>
            /// Compared against three fixed codes to replace the pregnancy notes with one specific
            /// sentence.
            /// </summary>
            public string sCodifa;
            /// <summary>
            /// Active-ingredient code; only the value 024800 is recognised, and it maps to the
            /// aminaftone class.
            /// </summary>
            public string sAttivo;
            public string stato_gravidanza;
            /// <summary>
            /// Pregnancy notes found for the ATC code, joined with ~r~n when several rules match.
            /// </summary>
            public string effetto;
            /// <summary>
            /// Class names matched by the drug, each followed by a pipe, such as "fans|", or empty
            /// when none match.
            /// </summary>
            public string lista;
            /// <summary>
            /// Message being built; it stays null unless the pregnancy block assigns it, and every
            /// later check appends to it with +=, which also works on null.
            /// </summary>
            public string sMsg;
            /// <summary>
            /// Region code; "080" switches the amiodarone request from the long id to a catalogue
            /// code, and "030" is the only region in which the diuretic and digitalis check runs.
            /// </summary>
            public string regione;
        }



        /// <summary>
        /// Runs the pregnancy block, then one check per matched class, and writes into results
        /// after each class. The pregnancy block must come first because it assigns sMsg outright,
        /// while each class check only appends. parameters must contain lk_array_valori_aggiuntivi,
        /// which is read with the indexer; when that value is neither null nor an empty string, it
        /// must be a JArray, because every branch that reads it casts it.
        /// </summary>
        private static void SubAppropriatezza(ref Results results, Dictionary<string, object> parameters, ref Valori valori)
        {
            // Starts from severity 0, so a drug that triggers nothing reports no severity.
            valori.livello_gravita_messaggio = valori.def_messaggio_null;
            valori.stato_gravidanza = GetParametroAsString(parameters, "stato.stato3.in_gravidanza");

            #region var_lettura

            // After these reads none of the four values is null; a missing or empty parameter
            // becomes the text "false".
            valori.code_atc = GetParametroAsString(parameters, "code_atc");
            valori.sAttivo = GetParametroAsString(parameters, "sAttivo");
            valori.sCodifa = GetParametroAsString(parameters, "sCodifa");
            valori.regione = GetParametroAsString(parameters, "codice_regione");

            #endregion



            // GetParametroAsString returns "false" for a missing or empty value, so only the string
            // "true", in any case, enables the pregnancy block.
            if (string.Equals(valori.stato_gravidanza, "true", StringComparison.OrdinalIgnoreCase))
            {

                // Raised to warning level at once; it drops back to 0 below only when no rule
                // matches the ATC code.
                valori.livello_gravita_messaggio = valori.def_messaggio_attenzione;

                // Each rule is a comma-separated list of ATC codes, where % means any
                // continuation, followed by "-> " and the note. Rules can overlap, so one code may
                // collect several notes: A11CB01 matches both A11CB% and A11%.
                List<string> lista_appropriatezza_gravidanza = new List<string>()
                {
                    "J01GB% -> Rischio ototossicità nel feto.",
                    "A11CB% -> Alte dosi di vitamina A portano ad anomalie congenite.",
                    "C01DA% -> Cautela anche durante l'allattamento.",
                    "J01A%,P01BC01,C08%,C03CC01,B01AA03,A10BB%,A11CA%,A02BB01,G03B%,A02BC%,G03C% -> Controindicazione",
                    "C03DA01 -> Controindicazione relativa",
                    "J01EE01 -> Controindicazione relativa. Teoricamente Trimetoprim può provocare anomalie congenite. Passaggio nel latte del sulfatetossazolo (rischio di kernicterus)",
                    "J01E% -> Controindicazione ultimo trimestre di gravidanza. Passano nel latte. La contrindicazione va estesa al periodo dell'allattamento (rischio di kernicterus)",
                    "C09%,G03A% -> Controindicazione. Passano nel latte.",
                    "A05AA% -> Controindicazione. Se il trattamento è iniziato prima della gravidanza deve essere interrotto. Non usare durante allattamento",
                    "N03AG01,N05AN% -> Effetti teratogeni",
                    "D10BA01 -> Effetti teratogeni. Evitare la gravidanza nei tre mesi successivi alla sospensione del farmaco.",
                    "C01BA03,C01BC04 -> Embriotossico in animali da esperimento",
                    "N02BA% -> Evitare se possibile soprattutto nel III trimestre.",
                    "R01A% -> I decongestionanti nasali hanno in genere un impiego sicuro.",
                    "C03CA01 -> Impiegare con cautela per possibili squilibri elettrolitici",
                    "G03D% -> Impiego controverso. Evitare i derivati del nortestosterone. Preferire Progesterone puro, Idrossiprogesterone, Diidroprogesterone, Medrogestone.",
                    "C02DD01 -> Impiego controverso. Limitare l'uso alle gravi crisi.",
                    "C03AA% -> Impiego controverso. Non è consigliabile sospendere una terapia ipertensiva già in atto prima della gravidanza.",
                    "C02DA01 -> Impiego controverso. Riservare trattamento a pz c/ipertensione acuta severa",
                    "N03AF01 -> Impiego controverso.",
                    "R03DA04 -> Impiego relativamente sicuro, cautela nel 1° trimestre",
                    "N03AD01 -> Impiego relativamente sicuro",
                    "J04AB02,N04BB01,N06AB% -> Impiego sconsigliato",
                    "J01C%,C02DB02,C02AB%,N02BE01,B01AB01,A10A%,A02A%,B03BB%,A12AA%,B03AB%,A11GA%,B03AA%,V03AF03,V03AF% -> Impiego sicuro",
                    "N03AA02,C01AA05,C01AA04,H03A%,A07DA03,A02BA%,A03FA01,R05DA09 -> Impiego sufficientemente sicuro",
                    "R06A% -> Impiego sufficientemente sicuro, escluso la bromfeniramina. Limitare l'uso nei primi 3 mesi.",
                    "C01BA01 -> Solo se necessario",
                    "A11% -> In gravidanza controindicata la vitamina A. La vitamina D deve essere usata solo a basse dosi anche in allattamento.",
                    "A11CC% -> In gravidanza ed in allattamento non devono essere somministrate forti dosi di Vitamina D.",
                    "R03AC% -> Limitare l'impiego, soprattutto nelle fasi finali della gravidanza: effetto spasmolitico sulla muscolatura uterina.",
                    "N05AB% -> Limitare l'uso alle pazienti che, per il loro stato, richiedono un trattamento continuo. Sospendere 2 settimane prima del parto.",
                    "P01BA01 -> Non dimostrata teratogenicità a basse dosi, ma il suo uso deve essere riservato alla profilassi antimalarica. Le dosi antiinfiammatorie possono dare aborto o danni vestibolari fetali.",
                    "H02AB% -> Non dimostrata teratogenicità nell'uomo, mentre è stata dimostrata nell'animale. Il prednisone supera scarsamente la barriera placentare.",
                    "N04A% -> Non dimostrati effetti embriotossici. Più attenzione nel I trimestre.",
                    "C01BA02 -> Non documentata azione teratogena, ma non studi adeguati.",
                    "C01BB02 -> Non riscontrati effetti negativi sul feto. Studi ancora scarsi. Ricorrere solo quando indispensabile. Passa nel latte.",
                    "J01DA% -> Non segnalati effetti teratogeno. Passano in piccole quantità nel latte materno. Cefalosporine di III generazione poco studiate.",
                    "J05AB01 -> Non teratogeno sugli animali, ma studi insufficienti. Impiegare solo se indispensabile. Sconsigliato in allattamento.",
                    "N01BB02 -> Può ridurre il flusso ematico uteroplacentare provocando lo spamo delle arterie uterine.",
                    "G04AC01 -> Non teratogeno. Sconsigliato nella gravidanza a termine in quanto può provocare, in donne con deficit di 6 P Deidrogenasi, anemia emolitica nel feto.",
                    "J04AC01 -> Non teratogeno. Usare con prudenza nelle donne che allattano al seno per epatotossicità nel feto",
                    "A07AA07 -> Non vi sono studi che ne dimostrino la teragenocità, ma l'impiego deve essere riservato alle infezioni gravi.",
                    "J01FA% -> Nuovi macrolidi non sufficientemente studiati. Impiego sufficientemente sicuro di Eritromicina.",
                    "J01XD01 -> Passa la placenta, nei roditori ha avuto effetti carcinogenetici. Sconsigliato anche in allattamento.",
                    "C01BD01 -> Possibile associazione tra cretinismo ed assunzione di Amiodarone da parte della madre. Sconsigliato anche in allattamento.",
                    "N06AA%,N05BA% -> Potenziali rischi di malformazioni congenite",
                    "N03AB02 -> Potenzialmente teratogena",
                    "R05DA% -> Preferire destrometorfano come antitosse. Limitare l'uso di codeina anche in allattamento.",
                    "D01AC% -> Sconsigliati. Non vi sono problemi per l'uso topico.",
                    "J01BA01 -> Sconsigliato. Da evitare nel III trimestre e nel periodo perinatale.",
                    "J01MA% -> Sconsigliato. Non si può escludere la possibilità di danni cartilaginei nel feto.",
                    "J01GB04,J01GA% -> Segnalati casi di sordità congenita",
                    "J01XA01,C08DA01,C02AC01,M01AB%,M01CB%,N02BE71,A03FA% -> Solo in caso di effettiva necessità",
                    "C07% -> Sufficiente sicurezza. Possono dare un ritardo di crescita, ma non hanno effetto teratogeno.",
                    "D01BA01 -> Teratogena in studi su animali",
                    "B01AC10,B01AC03,B01AC05 -> Uso sconsigliato"
                };

                // Example: J01GB04 matches the J01GB% rule and the J01GB04,J01GA% rule, so effetto
                // holds the ototoxicity note, then ~r~n, then the congenital deafness note.
                valori.effetto = FindEffetto(lista_appropriatezza_gravidanza, valori.code_atc);

                // The override applies only when some rule matched; the test looks for sCodifa as
                // a substring of the comma-joined text, so 027103035 qualifies.
                if (!string.IsNullOrEmpty(valori.effetto) && "027103023,027103035,027103047".Contains(valori.sCodifa))
                {
                    // Replaces every matched note instead of adding to them.
                    valori.effetto = "Non ci sono sufficienti dati sull’uso di RIOPAN in gravidanza.";
                }

                // With no note the fixed placeholder text is still shown, but the severity returns
                // to 0.
                if (string.IsNullOrEmpty(valori.effetto))
                {
                    valori.effetto = "Nessuna informazione disponibile";
                    valori.livello_gravita_messaggio = valori.def_messaggio_null;
                }

                // Assigns instead of appending, which is why this block precedes the class checks;
                // the ~r~n sequences are literal text, the same separator FindEffetto uses between
                // notes.
                valori.sMsg = "INFORMAZIONI SULL'USO IN GRAVIDANZA:~r~n" +
                valori.effetto + "~r~n" +
                "N.B.~r~n" +
                "Queste informazioni sono un utile riferimento per l'attività prescrittivama, in nessun caso, intendono sostituire il medico che, per una corretta prescrizione,deve basarsi sulle sue conoscenze, sulla letteratura specifica e, soprattutto, sulle informazionicontenute nelle schede ministeriali dei farmaci.";
            }

            // Example: ATC N02BA01 matches both controindicati_favismo_bif_vii_2 and
            // acido_salicilico_e_derivati through N02BA%, so both checks run for it.
            valori.lista = ListaClassFromFarmaco(valori.code_atc, valori.sAttivo);

            // Because each name ends with a pipe, Split gives a trailing empty element; for a drug
            // in no class, the empty list gives one empty element. Empty elements match no case
            // but still reach the result-writing step after the switch, so results are written at
            // least once.
            var parizalidivisione = valori.lista.Split('|');

            // The class checks share valori and results, so messages pile up across classes, and a
            // valore_esecuzione of 0 set by one class stays 0 for every class after it.
            foreach (var parziale in parizalidivisione)
            {
                // Read with the indexer on every iteration, so a missing key throws
                // KeyNotFoundException; each case treats null or an empty string as having no
                // answers at all.
                var val_soft = parameters["lk_array_valori_aggiuntivi"];

                // Names are matched in lower case. Each break below leaves only the switch, not
                // the loop, so control always goes on to the result-writing step.
                switch (parziale.ToLower())
                {
                    // Clozapine needs no earlier answer: it only appends a fixed reminder and sets
                    // the warning level.
                    case "clozapina":

                        valori.sMsg +=
                            "~r~n" +
                            "Riportare sulla ricetta Numero globuli bianchi e data accertamento!";

                        valori.livello_gravita_messaggio = valori.def_messaggio_attenzione;

                        break;
                    
                    case "amiodarone":

                        // With no answers at all, the TSH request is queued and the flag is
                        // lowered without adding any message.
                        if(val_soft == null || ((val_soft is string str) && string.IsNullOrEmpty(str)))
                        {
                            
                            // Setting the flag to 0 makes the block after the switch publish
                            // singole_richieste instead of the message.
                            results.valore_esecuzione = 0;
                       
                            // Region 080 identifies the test by catalogue code 4494.154; every
                            // other region uses the long id tsh|tsh_reflex, with the same 180-day
                            // window.
                            if (valori.regione == "080")
                            {
                                valori.singole_richieste.Add(new Dictionary<string, string>
                                {
                                    { "tipo_richiesta", "UA" },
                                    { "richiesta_accertamento_giorni", "180" },
                                    { "richiesta_codice_catalogo", "4494.154" },
                                    { "dettaglio_tipo_richiesta", "valido" },
                                    { "richiesta_accertamento_solo_con_risultato", "false" }
                                });
                            }
                            else
                            {
                                valori.singole_richieste.Add(new Dictionary<string, string>
                                {
                                    { "tipo_richiesta", "UA" },
                                    { "richiesta_id_lunga", "tsh|tsh_reflex" },
                                    { "richiesta_accertamento_giorni", "180" },
                                    { "dettaglio_tipo_richiesta", "valido" },
                                    { "richiesta_accertamento_solo_con_risultato", "false" }
                                });
                            }

                        }
                        else
                        {
                            // The search targets repeat the fields of the queued request, so an
                            // answer matches only if it carries those values exactly.
                            string targetTipoRichiesta = "UA";
                            string targetRichiestaIdLunga = "tsh|tsh_reflex";
                            string targetGiorni = "180";
                            string targetDettaglioTipoRichiesta = "valido";
                            string targetAccertamentoRisultato = "false";
                            // Chooses which field the search compares, the catalogue code for
                            // region 080 or the long id otherwise, matching the request shape each
                            // region queues.
                            bool perCodiceCatalogo = valori.regione == "080";

                            // Takes the first JObject that satisfies every field; entries of other
                            // token types are skipped by OfType, and a field missing from an entry
                            // reads as null and fails its comparison.
                            var primoValoreUA = ((JArray)parameters["lk_array_valori_aggiuntivi"])
                                .OfType<JObject>()
                                .FirstOrDefault(item =>
                                    (string)item["tipo_richiesta"] == targetTipoRichiesta &&
                                    (perCodiceCatalogo
                                        ? (string)item["richiesta_codice_catalogo"] == "4494.154"
                                        : (string)item["richiesta_id_lunga"] == targetRichiestaIdLunga) &&
                                    (string)item["richiesta_accertamento_giorni"] == targetGiorni &&
                                    (string)item["dettaglio_tipo_richiesta"] == targetDettaglioTipoRichiesta &&
                                    (string)item["richiesta_accertamento_solo_con_risultato"] == targetAccertamentoRisultato);

                            // A found answer ends the check here, either silently or with a
                            // warning; only a missing answer reaches the request code after this
                            // block.
                            if (primoValoreUA != null)
                            {
                                // bool.TryParse accepts true or false in any letter case; a
                                // missing, null or unparseable value counts like false and leads
                                // to the warning.
                                if (bool.TryParse((string)primoValoreUA["valore_aggiuntivo_ua_valido"], out bool valoreAggiuntivoUA) && valoreAggiuntivoUA)
                                {
                                    break; 
                                }
                                else
                                {
                                    valori.sMsg += "~r~nIl paziente non ha eseguito TSH da oltre 6 mesi!";
                                    valori.livello_gravita_messaggio = valori.def_messaggio_attenzione;
                                    break;
                                }
                            }

                            // No matching answer was among the existing ones, so the same request
                            // as in the no-answers case is queued.
                            results.valore_esecuzione = 0;
                            
                            if (valori.regione == "080")
                            {
                                valori.singole_richieste.Add(new Dictionary<string, string>
                                {
                                    { "tipo_richiesta", "UA" },
                                    { "richiesta_accertamento_giorni", "180" },
                                    { "richiesta_codice_catalogo", "4494.154" },
                                    { "dettaglio_tipo_richiesta", "valido" },
                                    { "richiesta_accertamento_solo_con_risultato", "false" }
                                });
                            }
                            else
                            {
                                valori.singole_richieste.Add(new Dictionary<string, string>
                                {
                                    { "tipo_richiesta", "UA" },
                                    { "richiesta_id_lunga", "tsh|tsh_reflex" },
                                    { "richiesta_accertamento_giorni", "180" },
                                    { "dettaglio_tipo_richiesta", "valido" },
                                    { "richiesta_accertamento_solo_con_risultato", "false" }
                                });
                            }
                        }
                        break;

                    

                    // Diuretics and digitalis share one check, and it runs only in region 030; in
                    // any other region this case adds nothing.
                    case "diuretici_per_scompenso":
                    case "digitale":
                       if (valori.regione == "030")
                        {
                            if(val_soft == null || ((val_soft is string str2) && string.IsNullOrEmpty(str2)))
                            {
                                results.valore_esecuzione = 0;
                                // PC requests carry only a type and a problem code string; the
                                // answer is read back from valore_aggiuntivo_pc.
                                valori.singole_richieste.Add(new Dictionary<string, string>
                                {
                                    { "tipo_richiesta", "PC" },
                                    { "richiesta_problema_conclamato_codice", "428|402.91" }
                                });
                            }

                            else
                            {
                                string targetTipoRichiesta = "PC";
                                string targetRichiestaProblemaConclamatoCodice = "428|402.91";

                                // Matched on type and the whole code string, so an answer must
                                // carry 428|402.91 exactly as written.
                                var primoValorePC = ((JArray)parameters["lk_array_valori_aggiuntivi"])
                                    .OfType<JObject>()
                                    .FirstOrDefault(item =>
                                        (string)item["tipo_richiesta"] == targetTipoRichiesta &&
                                        (string)item["richiesta_problema_conclamato_codice"] == targetRichiestaProblemaConclamatoCodice);

                                if (primoValorePC != null)
                                {
                                    // Only a value that parses to true passes silently; false,
                                    // missing or unparseable values produce the coding reminder
                                    // below.
                                    if (bool.TryParse((string)primoValorePC["valore_aggiuntivo_pc"], out bool valoreAggiuntivoPC) && valoreAggiuntivoPC)
                                    {
                                        break; 
                                    }
                                    else
                                    {
                                        valori.sMsg += "~r~nIl paziente presenta insufficienza cardiaca e non è stato codificato il problema?~r~n" +
                                                    "~r~n" +
                                                    "Per dubbi consultare la guida professionale.";
                                        valori.livello_gravita_messaggio = valori.def_messaggio_attenzione;

                                        break;
                                    }
                                }

                                results.valore_esecuzione = 0;
                                valori.singole_richieste.Add(new Dictionary<string, string>
                                {
                                    { "tipo_richiesta", "PC" },
                                    { "richiesta_problema_conclamato_codice", "428|402.91" }
                                });
                            }
                        }
                        break;


                    // Unlike the checks above, a true answer here is the finding, giving the
                    // severe favism warning, while any other value passes silently.
                    case "controindicati_favismo_bif_vii_2":

                        if(val_soft == null || ((val_soft is string str3) && string.IsNullOrEmpty(str3)))
                        {
                            results.valore_esecuzione = 0;
                            valori.singole_richieste.Add(new Dictionary<string, string>
                            {
                                { "tipo_richiesta", "PC" },
                                { "richiesta_problema_conclamato_codice", "282.2" }
                            });
                        }

                        else
                        {
                            string targetTipoRichiesta = "PC";
                            string targetRichiestaProblemaConclamatoCodice = "282.2";

                            var primoValorePC = ((JArray)parameters["lk_array_valori_aggiuntivi"])
                                .OfType<JObject>()
                                .FirstOrDefault(item =>
                                    (string)item["tipo_richiesta"] == targetTipoRichiesta &&
                                    (string)item["richiesta_problema_conclamato_codice"] == targetRichiestaProblemaConclamatoCodice);

                            // A found answer ends the check either way; only when no entry carries
                            // 282.2 is the request queued again.
                            if (primoValorePC != null)
                            {
                                if (bool.TryParse((string)primoValorePC["valore_aggiuntivo_pc"], out bool valoreAggiuntivoPC) && valoreAggiuntivoPC)
                                {
                                    valori.sMsg += "~r~nPuò provocare anemia per carenza di G6PD (favismo)~r~nda: Bollettino informazione sui farmaci Anno VII N° 2, pagg. 28-9.";
                                    valori.livello_gravita_messaggio = valori.def_messaggio_grave;
                                    break;
                                }
                                else
                                {
                                    break; 
                                }
                            }

                            results.valore_esecuzione = 0;
                            valori.singole_richieste.Add(new Dictionary<string, string>
                            {
                                { "tipo_richiesta", "PC" },
                                { "richiesta_problema_conclamato_codice", "282.2" }
                            });
                        }

                        break;


                    // Reached only through the active-ingredient code 024800, never the ATC code.
                    // It asks for the same problem code 282.2 as the favism class, but its warning
                    // quotes the drug monograph.
                    case "aminaftone":

                        if(val_soft == null || ((val_soft is string str4) && string.IsNullOrEmpty(str4)))
                        {
                            results.valore_esecuzione = 0;
                            valori.singole_richieste.Add(new Dictionary<string, string>
                            {
                                { "tipo_richiesta", "PC" },
                                { "richiesta_problema_conclamato_codice", "282.2" }
                            });
                        }

                        else
                        {
                            string targetTipoRichiesta = "PC";
                            string targetRichiestaProblemaConclamatoCodice = "282.2";

                            var primoValorePC = ((JArray)parameters["lk_array_valori_aggiuntivi"])
                                .OfType<JObject>()
                                .FirstOrDefault(item =>
                                    (string)item["tipo_richiesta"] == targetTipoRichiesta &&
                                    (string)item["richiesta_problema_conclamato_codice"] == targetRichiestaProblemaConclamatoCodice);

                            if (primoValorePC != null)
                            {
                                if (bool.TryParse((string)primoValorePC["valore_aggiuntivo_pc"], out bool valoreAggiuntivoPC) && valoreAggiuntivoPC)
                                {
                                    valori.sMsg +=  "~r~nPuò provocare anemia per carenza di G6PD (favismo)~r~nda: Monografia Farmadati~r~n~r~n" +
                                                    "[CONTROINDICAZIONI]  Ipersensibilita' al principio attivo o ad uno qualsiasi degli eccipienti; soggetti con deficit di glucosio-6-fosfato deidrogenasi (G6PD),  a causa del rischio di anemia emolitica; gravidanza e allattamento." +
                                                    "~r~nMonografia sul farmaco fornita da Farmadati Italia S.r.l.";
                                    valori.livello_gravita_messaggio = valori.def_messaggio_grave;
                                    break;
                                }
                                else
                                {
                                    break; 
                                }
                            }

                            results.valore_esecuzione = 0;
                            valori.singole_richieste.Add(new Dictionary<string, string>
                            {
                                { "tipo_richiesta", "PC" },
                                { "richiesta_problema_conclamato_codice", "282.2" }
                            });
                        }

                        break;


                    // Needs two answers, an hba1c test within 365 days and problem code 250; with
                    // no answers both requests are queued together.
                    case "terapia_ipoglicemizzante":

                        if(val_soft == null || ((val_soft is string str5) && string.IsNullOrEmpty(str5)))
                        {
                            results.valore_esecuzione = 0;
                            valori.singole_richieste.Add(new Dictionary<string, string>
                            {
                                { "tipo_richiesta", "UA" },
                                { "richiesta_id_lunga", "hba1c" },
                                { "richiesta_accertamento_giorni", "365" },
                                { "dettaglio_tipo_richiesta", "valido" },
                                { "richiesta_accertamento_solo_con_risultato", "false" }
                            });

                            valori.singole_richieste.Add(new Dictionary<string, string>
                            {
                                { "tipo_richiesta", "PC" },
                                { "richiesta_problema_conclamato_codice", "250" }
                            });
                        }

                        else
                        {
                            // targetTipoRichiestaHb holds the long id hba1c and is compared with
                            // richiesta_id_lunga, not with tipo_richiesta.
                            string targetTipoRichiestaHb = "hba1c";
                            string targetGiorniHb = "365";
                            string targetDettaglioTipoRichiestaHb = "valido";
                            string targetAccertamentoRisultatoHb = "false";
                            string targetRichiestaProblemaConclamatoCodiceHb = "250";

                            JArray valoriAggiuntiviArray = (JArray)parameters["lk_array_valori_aggiuntivi"];

                             // Unlike the other checks, only the first UA entry and the first PC
                             // entry are taken, and their fields are tested afterwards; a matching
                             // entry that comes after a different UA or PC entry is not
                             // considered.
                             var primoValoreUAHb = valoriAggiuntiviArray
                                .OfType<JObject>()
                                .FirstOrDefault(item =>
                                    (string)item["tipo_richiesta"] == "UA");

                            var primoValorePCHb = valoriAggiuntiviArray
                                .OfType<JObject>()
                                .FirstOrDefault(item =>
                                    (string)item["tipo_richiesta"] == "PC");

                           // Example: if the first UA entry is the INR request, this is false even
                           // when an hba1c entry follows it, and both requests are queued again.
                           bool trovatoRisultatoUAHb = primoValoreUAHb != null &&
                                        (string)primoValoreUAHb["richiesta_id_lunga"] == targetTipoRichiestaHb &&
                                        (string)primoValoreUAHb["richiesta_accertamento_giorni"] == targetGiorniHb &&
                                        (string)primoValoreUAHb["dettaglio_tipo_richiesta"] == targetDettaglioTipoRichiestaHb &&
                                        (string)primoValoreUAHb["richiesta_accertamento_solo_con_risultato"] == targetAccertamentoRisultatoHb;

                            bool trovatoValorePCHb = primoValorePCHb != null &&
                                                    (string)primoValorePCHb["richiesta_problema_conclamato_codice"] == targetRichiestaProblemaConclamatoCodiceHb;

                            // Both answers must be present; if either is missing, both requests
                            // are queued below, even when one of them was already answered.
                            if (trovatoRisultatoUAHb && trovatoValorePCHb)
                            {
                                bool valoreAggiuntivoUAHb;
                                bool valoreAggiuntivoPCHb;

                                // For A10BK01 the HbA1c reminder depends on the problem answer:
                                // without a true value for code 250, nothing is reported.
                                if (valori.code_atc == "A10BK01")
                                {
                                    if (bool.TryParse((string)primoValorePCHb["valore_aggiuntivo_pc"], out valoreAggiuntivoPCHb) && valoreAggiuntivoPCHb)
                                    {
                                        
                                        if (bool.TryParse((string)primoValoreUAHb["valore_aggiuntivo_ua_valido"], out valoreAggiuntivoUAHb) && valoreAggiuntivoUAHb)
                                        {
                                            break;
                                        }
                                        else
                                        {
                                            valori.sMsg += "~r~nIl paziente non ha eseguito Emoglobina Glicata da oltre 1 anno!";
                                            valori.livello_gravita_messaggio = valori.def_messaggio_attenzione;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }

                                // For every other code in A10% the problem answer is ignored, and
                                // only the HbA1c validity decides whether the warning is added.
                                if (bool.TryParse((string)primoValoreUAHb["valore_aggiuntivo_ua_valido"], out valoreAggiuntivoUAHb) && valoreAggiuntivoUAHb)
                                {
                                    break;
                                }
                                else
                                {
                                    valori.sMsg += "~r~nIl paziente non ha eseguito Emoglobina Glicata da oltre 1 anno!";
                                    valori.livello_gravita_messaggio = valori.def_messaggio_attenzione;
                                    break;
                                }

                                
                            }

                            results.valore_esecuzione = 0;
                            valori.singole_richieste.Add(new Dictionary<string, string>
                            {
                                { "tipo_richiesta", "UA" },
                                { "richiesta_id_lunga", "hba1c" },
                                { "richiesta_accertamento_giorni", "365" },
                                { "dettaglio_tipo_richiesta", "valido" },
                                { "richiesta_accertamento_solo_con_risultato", "false" }
                            });

                            valori.singole_richieste.Add(new Dictionary<string, string>
                            {
                                { "tipo_richiesta", "PC" },
                                { "richiesta_problema_conclamato_codice", "250" }
                            });
                        }
                     
                        break;
                    


                    // Queues the inr|pt|inr con stick request with a 43-day window; the empty
                    // nomenclature and catalogue fields are sent with the request but play no part
                    // in the search below.
                    case "anti_coagulanti":

                        if(val_soft == null || ((val_soft is string str6) && string.IsNullOrEmpty(str6)))
                        {
                            results.valore_esecuzione = 0;
                            valori.singole_richieste.Add(new Dictionary<string, string>
                            {
                                { "tipo_richiesta", "UA" },
                                { "richiesta_id_lunga", "inr|pt|inr con stick" },
                                { "richiesta_accertamento_giorni", "43" },
                                { "richiesta_codice_nomenclatore", "" },
                                { "richiesta_codice_catalogo", "" },
                                { "dettaglio_tipo_richiesta", "valido" },
                                { "richiesta_accertamento_solo_con_risultato", "false" }
                            });
                        }

                        else
                        {
                            string targetTipoRichiestaInr = "UA";
                            string targetRichiestaIdLungaInr = "inr|pt|inr con stick";
                            string targetGiorniInr = "43";
                            string targetDettaglioTipoRichiestaInr = "valido";
                            string targetAccertamentoRisultatoInr = "false";


                            // Compares the five fields shown; richiesta_codice_nomenclatore and
                            // richiesta_codice_catalogo are not checked, so answers with any
                            // values there still match.
                            var primoValoreUAInr =  ((JArray)parameters["lk_array_valori_aggiuntivi"])
                                .OfType<JObject>()
                                .FirstOrDefault(item =>
                                    (string)item["tipo_richiesta"] == targetTipoRichiestaInr &&
                                    (string)item["richiesta_id_lunga"] == targetRichiestaIdLungaInr &&
                                    (string)item["richiesta_accertamento_giorni"] == targetGiorniInr &&
                                    (string)item["dettaglio_tipo_richiesta"] == targetDettaglioTipoRichiestaInr &&
                                    (string)item["richiesta_accertamento_solo_con_risultato"] == targetAccertamentoRisultatoInr);
                            
                            if (primoValoreUAInr != null)
                            {
                                if (bool.TryParse((string)primoValoreUAInr["valore_aggiuntivo_ua_valido"], out bool valoreAggiuntivoUAInr) && valoreAggiuntivoUAInr)
                                {
                                    break;
                                }
                                else
                                {
                                    valori.sMsg += "~r~nIl paziente non ha eseguito né INR né Tempo Protrombina nelle ultime 6 settimane!";
                                    valori.livello_gravita_messaggio = valori.def_messaggio_attenzione;
                                    break;
                                }
                            }

                            results.valore_esecuzione = 0;
                            valori.singole_richieste.Add(new Dictionary<string, string>
                            {
                                { "tipo_richiesta", "UA" },
                                { "richiesta_id_lunga", "inr|pt|inr con stick" },
                                { "richiesta_accertamento_giorni", "43" },
                                { "richiesta_codice_nomenclatore", "" },
                                { "richiesta_codice_catalogo", "" },
                                { "dettaglio_tipo_richiesta", "valido" },
                                { "richiesta_accertamento_solo_con_risultato", "false" }
                            });
                        }

                        break;


                    // As in the favism check, a true answer for problem code 345 is the finding
                    // and triggers the severe epilepsy warning.
                    case "contraccettivi_ormonali":

                        if(val_soft == null || ((val_soft is string str7) && string.IsNullOrEmpty(str7)))
                        {
                            results.valore_esecuzione = 0;
                            valori.singole_richieste.Add(new Dictionary<string, string>
                            {
                                { "tipo_richiesta", "PC" },
                                { "richiesta_problema_conclamato_codice", "345" }
                            });
                        }

                        else 
                        {
                            string targetTipoRichiestaCo = "PC";
                            string targetRichiestaProblemaConclamatoCodiceCo = "345";

                             var primoValoreUACo =  ((JArray)parameters["lk_array_valori_aggiuntivi"])
                                .OfType<JObject>()
                                .FirstOrDefault(item =>
                                    (string)item["tipo_richiesta"] == targetTipoRichiestaCo &&
                                    (string)item["richiesta_problema_conclamato_codice"] == targetRichiestaProblemaConclamatoCodiceCo);

                            if (primoValoreUACo != null)
                            {
                                if (bool.TryParse((string)primoValoreUACo["valore_aggiuntivo_pc"], out bool valoreAggiuntivoPCCo) && valoreAggiuntivoPCCo)
                                {
                                    valori.sMsg += "~r~nLa paziente è affetta da epilessia!";
                                    valori.livello_gravita_messaggio = valori.def_messaggio_grave;
                                    break;
                                }
                                else
                                {
                                    break;
                                }
                            }

                            results.valore_esecuzione = 0;
                            valori.singole_richieste.Add(new Dictionary<string, string>
                            {
                                { "tipo_richiesta", "PC" },
                                { "richiesta_problema_conclamato_codice", "345" }
                            });
                        }

                        break;


                    // NSAIDs and salicylates share one check on the code string
                    // 531|532|533|530.1|530.2|530.5|530.8, which answers must repeat exactly.
                    case "fans":
                    case "acido_salicilico_e_derivati":

                        if(val_soft == null || ((val_soft is string str8) && string.IsNullOrEmpty(str8)))
                        {
                            results.valore_esecuzione = 0;
                            valori.singole_richieste.Add(new Dictionary<string, string>
                            {
                                { "tipo_richiesta", "PC" },
                                { "richiesta_problema_conclamato_codice", "531|532|533|530.1|530.2|530.5|530.8" }
                            });
                        }

                        else
                        {
                            string targetTipoRichiestaFans = "PC";
                            string targetRichiestaProblemaConclamatoCodiceFans = "531|532|533|530.1|530.2|530.5|530.8";


                              var primoValoreUAFans =  ((JArray)parameters["lk_array_valori_aggiuntivi"])
                                .OfType<JObject>()
                                .FirstOrDefault(item =>
                                    (string)item["tipo_richiesta"] == targetTipoRichiestaFans &&
                                    (string)item["richiesta_problema_conclamato_codice"] == targetRichiestaProblemaConclamatoCodiceFans);
                            
                            if (primoValoreUAFans != null)
                            {
                                // A true answer adds the ulcer message at warning level; any other
                                // value passes silently.
                                if (bool.TryParse((string)primoValoreUAFans["valore_aggiuntivo_pc"], out bool valoreAggiuntivoPCFans) && valoreAggiuntivoPCFans)
                                {
                                    valori.sMsg += "~r~nIl paziente presenta ulcera e/o reflusso !";
                                    valori.livello_gravita_messaggio = valori.def_messaggio_attenzione;
                                    break;
                                }
                                else
                                {   
                                    break;
                                }
                            }

                            results.valore_esecuzione = 0;
                            valori.singole_richieste.Add(new Dictionary<string, string>
                            {
                                { "tipo_richiesta", "PC" },
                                { "richiesta_problema_conclamato_codice", "531|532|533|530.1|530.2|530.5|530.8" }
                            });
                            
                        }

                        break;


                    // Same request shape as the other UA checks, with a 91-day window on the
                    // creatinina|gfr_secondo_ckd_epi|gfr_secondo_mdrd tests.
                    case "nuovi_anticoagulanti_orali":

                        if(val_soft == null || ((val_soft is string str9) && string.IsNullOrEmpty(str9)))
                        {
                            results.valore_esecuzione = 0;
                            valori.singole_richieste.Add(new Dictionary<string, string>
                            {
                                { "tipo_richiesta", "UA" },
                                { "richiesta_id_lunga", "creatinina|gfr_secondo_ckd_epi|gfr_secondo_mdrd" },
                                { "richiesta_accertamento_giorni", "91" },
                                { "richiesta_codice_nomenclatore", "" },
                                { "richiesta_codice_catalogo", "" },
                                { "dettaglio_tipo_richiesta", "valido" },
                                { "richiesta_accertamento_solo_con_risultato", "false" }
                            }); 
                        }

                        else
                        {
                            string targetTipoRichiestaFans = "UA";
                            string targetRichiestaIdLunga = "creatinina|gfr_secondo_ckd_epi|gfr_secondo_mdrd";
                            string targetGiorni = "91";
                            string targetDettaglioTipoRichiesta = "valido";
                            string targetAccertamentoRisultato = "false";

                             var primoValoreUANuoviAnticoagulanti =  ((JArray)parameters["lk_array_valori_aggiuntivi"])
                                .OfType<JObject>()
                                .FirstOrDefault(item =>
                                    (string)item["tipo_richiesta"] == targetTipoRichiestaFans &&
                                    (string)item["richiesta_id_lunga"] == targetRichiestaIdLunga &&
                                    (string)item["richiesta_accertamento_giorni"] == targetGiorni &&
                                    (string)item["dettaglio_tipo_richiesta"] == targetDettaglioTipoRichiesta &&
                                    (string)item["richiesta_accertamento_solo_con_risultato"] == targetAccertamentoRisultato);
                            
                            // Written as if/else instead of early breaks, with the same outcome: a
                            // found answer that is not true adds the renal warning, and a missing
                            // answer queues the request.
                            if (primoValoreUANuoviAnticoagulanti != null)
                            {
                                if (!(bool.TryParse((string)primoValoreUANuoviAnticoagulanti["valore_aggiuntivo_ua_valido"], out bool valoreAggiuntivoUANuoviAnticoagulanti) && valoreAggiuntivoUANuoviAnticoagulanti))
                                {   
                                    valori.sMsg += "~r~nTrattamento con Nuovi Anticoagulanti Orali.~r~nVerificare la funzionalità renale.~r~n";
                                    valori.livello_gravita_messaggio = valori.def_messaggio_attenzione;
                                }
                            }
                            else
                            {

                            results.valore_esecuzione = 0;

                            valori.singole_richieste.Add(new Dictionary<string, string>
                            {
                                { "tipo_richiesta", "UA" },
                                { "richiesta_id_lunga", "creatinina|gfr_secondo_ckd_epi|gfr_secondo_mdrd" },
                                { "richiesta_accertamento_giorni", "91" },
                                { "richiesta_codice_nomenclatore", "" },
                                { "richiesta_codice_catalogo", "" },
                                { "dettaglio_tipo_richiesta", "valido" },
                                { "richiesta_accertamento_solo_con_risultato", "false" }
                            }); 
                            }
                        }

                        break;
                      
                }

                // Runs after every class element, empty ones included. While the flag equals 1,
                // the accumulated message and current severity are copied; once any class has
                // lowered it to 0, the request list is published instead, and the message is not
                // copied on later iterations.
                if (results.valore_esecuzione == 1)
                {
                    results.messaggio_ritorno = valori.sMsg;
                    results.livello_gravita_messaggio = valori.livello_gravita_messaggio;
                }
                else
                {
                    // Created only on first use, so later iterations reuse the same dictionary.
                    if (results.lk_array_richieste == null)    
                    {
                        results.lk_array_richieste = new Dictionary<string, object>();
                    }

                    // Stores the list object itself, so requests added by later classes appear
                    // without assigning it again.
                    results.lk_array_richieste["lk_array_richieste"] = valori.singole_richieste;
                }
            }
        }



        #region appropriatezza_gravidanza

        /// <summary>
        /// cerca un determinato elemento nell' array contenente le regole
        /// </summary>
        private static string FindEffetto(List<string> a, string codice)
        {
            // Collects the note of every matching rule in list order, separated by ~r~n.
            StringBuilder listaEffetti = new StringBuilder();

            foreach (string s in a)
            {
                // A rule without an arrow is skipped.
                int separatorIndex = s.IndexOf("->");
                if (separatorIndex >= 0)
                {
                    foreach (string atc in s.Substring(0, separatorIndex).Trim().Split(','))
                    {
                        string canonizedAtc = atc.Trim();
                        // % becomes the regex .*, so J01GB% matches any code starting with J01GB;
                        // the match is anchored at both ends and case-sensitive, so a lower-case
                        // ATC code matches no rule.
                        canonizedAtc = canonizedAtc.Replace("%", ".*");
                        if (System.Text.RegularExpressions.Regex.IsMatch(codice, "^" + canonizedAtc + "$"))
                        {
                            // Skips the two arrow characters and the space after them; Trim
                            // removes any further spacing.
                            string effetto = s.Substring(separatorIndex + 3).Trim();
                            if (listaEffetti.Length > 0)
                            {
                                listaEffetti.Append("~r~n");
                            }
                            listaEffetti.Append(effetto);
                        }
                    }
                }
            }

            // Returns an empty string when no rule matches, which the caller turns into the
            // placeholder text.
            return listaEffetti.ToString();
        }
        #endregion

        #region antiagreganti

        /// <summary>
        /// Returns the name of each class the drug belongs to, each followed by a pipe. Example:
        /// M01AE01 matches only the M01% entry, giving "fans|".
        /// </summary>
        private static string ListaClassFromFarmaco(string sATC, string sPA)
        {
            // Classes recognised by active-ingredient code, compared for exact equality instead of
            // ATC prefixes.
            Dictionary<string, string> listaPA = new Dictionary<string, string>()
            {
                { "aminaftone", "024800"}
            };

            // lista delle classi
            Dictionary<string, string> lista = new Dictionary<string, string>();
            // Each value is a comma-separated ATC list where a trailing % marks a prefix;
            // ATCAppartieneALista removes the spaces before matching.
            lista.Add("amiodarone", "C01BD01");
            lista.Add("clozapina", "N05AH02");
            lista.Add("diuretici_per_scompenso", "C03CA01, C03CA04, C03CB01, C03D%");
            lista.Add("digitale", "C01A%");
            lista.Add("controindicati_favismo_bif_vii_2", "P01BA01, P01BC01, J01EE01, A07EC01, G04AB01, J01BA01, V03AB09, C01BA01, J01M%, J04AC%, J04AA%, A07EC%, N02BA%, B02BA%, G04AG%");

            lista.Add("terapia_ipoglicemizzante", "A10%");

            lista.Add("anti_coagulanti", "B01AA%");
            lista.Add("contraccettivi_ormonali", "G03A%");

            lista.Add("fans", "M01%");
            lista.Add("acido_salicilico_e_derivati", "N02BA%");

            lista.Add("nuovi_anticoagulanti_orali", "B01AE07, B01AF01, B01AF02");



            // Every class is tested on its own, so one drug can collect several names.
            StringBuilder listaLista = new StringBuilder();
            foreach (KeyValuePair<string, string> x in lista)
            {
                if (ATCAppartieneALista(sATC, x.Value))
                {
                    listaLista.Append(x.Key + "|");
                }
            }

            foreach (KeyValuePair<string, string> y in listaPA)
            {
                // A missing parameter arrives as "false" rather than empty, so it fails the
                // equality test below.
                if (!string.IsNullOrEmpty(sPA))
                {
                    if (sPA == y.Value)
                    {
                        listaLista.Append(y.Key + "|");
                    }
                }
            }
            return listaLista.ToString();
        }

        /// <summary>
        /// Tells whether one ATC code is in a comma-separated list of codes and prefixes. The code
        /// is cut or padded to 7 characters and lower-cased, then the list is searched for its 3-,
        /// 4- and 5-character prefixes followed by %, and for the whole code, each wrapped in
        /// commas; only entries of those shapes can match.
        /// </summary>
        private static bool ATCAppartieneALista(string sCodeATC, string sListaATC)
        {
            bool bRet = false;
            if (!string.IsNullOrEmpty(sCodeATC))
            {
                sListaATC = sListaATC.ToLower();
                // Padding keeps Substring from failing on short codes: A10 becomes "a10" followed
                // by four spaces, which still matches the A10% entry through its 3-character
                // prefix.
                sCodeATC = sCodeATC.PadRight(7).Substring(0, 7).ToLower();

                // Example: for C03DA01 the prefixes are ,c03%, ,c03d%, and ,c03da%,; against the
                // diuretic list the second one is found.
                string sCodeATCniv1 = "," + sCodeATC.Substring(0, 3) + "%,";
                string sCodeATCniv2 = "," + sCodeATC.Substring(0, 4) + "%,";
                string sCodeATCniv3 = "," + sCodeATC.Substring(0, 5) + "%,";


                sCodeATC = "," + sCodeATC + ",";
                // Wrapping both sides in commas and removing spaces means a match must cover a
                // whole list entry, never part of a longer one.
                sListaATC = "," + sListaATC.Replace(" ", "") + ",";

                bRet = sListaATC.Contains(sCodeATCniv1) || sListaATC.Contains(sCodeATCniv2) || sListaATC.Contains(sCodeATCniv3) || sListaATC.Contains(sCodeATC);


            }
            return bRet;
        }
        #endregion

        #region common
        /// <summary>
        /// Reads a parameter as text: a missing key, a null value or a value whose text is empty
        /// all give "false". Other values go through ToString, so a boolean true becomes "True",
        /// which is why the pregnancy test ignores case.
        /// </summary>
        private static string GetParametroAsString(Dictionary<string, object> parameters, string key)
        {

            if (parameters.TryGetValue(key, out var value))
            {
                if (string.IsNullOrEmpty(value?.ToString()))
                {
                    return "false";
                }
                else
                {
                    return value.ToString();
                }
            }
            else
            {
                return "false";
            }
        }
        #endregion
    }
}
