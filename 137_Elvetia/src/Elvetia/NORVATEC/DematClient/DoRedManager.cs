using Beans;
using Beans.Beans;
using Beans.Commons;
using Beans.Interface;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Contract;
using Eu.Teltaza.MilleCommons.SOLE;
using Eu.Teltaza.MilleCommons.Utility;
using Eu.Teltaza.MilleDemat;
using Eu.Teltaza.MilleDemat.Utility;
using Elvetia.Millewin.Contract;
using Elvetia.NORVATEC.Contract;
using DRASARIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Utility;

namespace Elvetia.NORVATEC.DematClient
{
    //=============================================================================
    internal class DoRedManager
    {
        //---------------------------------------------------------------------
        internal static QueueRow DoRed(QueueRow prescriptionRow, GateParameters glb_params)
        {
            // Only the "SATPE" and "SAASPE" service values are handled; any other value, or a
            // missing parameter, returns the row unchanged with no status, note or database
            // update.
            string servizio = Beans.Commons.QueueParameterExtensionMethods.DecodeParameters(prescriptionRow.DataExt).GetParameter("Servizio");
            if (servizio == "SATPE")
                DoRedPrescription(prescriptionRow, glb_params);
            else if (servizio == "SAASPE")
                DoRedCancellation(prescriptionRow, glb_params);
            return prescriptionRow;
        }
        //---------------------------------------------------------------------
        private static void DoRedPrescription (QueueRow prescriptionRow, GateParameters glb_params)
        {

            // The current user is read before the try block, so a failure here is not turned into
            // an AbortDoDemat by the catch at the end of this method.
            User utenteCorrente = DEMAT_client_safe.safe_GetUtenteCorrente(glb_params);
            Dictionary<string, QueueParameter> parametri = QueueParameterExtensionMethods.DecodeParameters(prescriptionRow.DataExt);

            // "Progetto" is upper-cased here, so every later comparison against uppercase project
            // names depends on this; a missing parameter that comes back null would throw before
            // the try block.
            string progetto = QueueParameterExtensionMethods.GetParameter(parametri, "Progetto").ToUpper();
            // concessoSsn is true when the parameter text is "false", so it holds the inverse of
            // the parameter's wording; it is passed on to IsNrxRequiredForRed exactly as computed.
            bool concessoSsn = QueueParameterExtensionMethods.GetParameter(parametri, "ConcessoSsn").Trim().ToLower() == "false";

            // From here on, any exception is caught, logged and turned into AbortDoDemat on the
            // row, so the database update at the end is skipped for that row.
            try
            {
                // sistemo il project nel caso specifico della rossa CSS
                prescriptionRow.ProjectName = progetto;

                //inizio con il settare come non stampata la prescrizione 
                prescriptionRow.Status = PrescriptionStatus.not_printed;
                // The row starts as not printed; only the two outcome branches below, through
                // WarningDoDemat or AbortDoDemat, change how it is reported.
                prescriptionRow.Printed = false;

                // NB: in un caso rossa estratta da dematerializzata da reinviare SISS il dataSetVersion arriva uguale a 0.0 anziche 1.0, perchè dematerializzata scartata dal server
                // quindi forzo il valore a 1.0 oppure 1.1
                if (prescriptionRow.DataSetVersion != "0.0")
                {
                    // For CYVINIA and MELSARIX the minor digit is raised: "1.0" becomes "1.1". Replace
                    // acts on every ".0", so a version such as "10.0" would become "11.1".
                    if (progetto.Equals("CYVINIA") || progetto.Equals("MELSARIX"))
                    {
                        // Versions that do not contain ".0" pass through unchanged here.
                        prescriptionRow.DataSetVersion = prescriptionRow.DataSetVersion.Replace(".0", ".1");
                    }
                    else
                    {
                        // Every other project is forced to "1.0", whatever version the row arrived
                        // with.
                        prescriptionRow.DataSetVersion = "1.0";
                    }
                }

                // per i progetti che stampano e trasmettono successivamente
                if (prescriptionRow.DataSetVersion.StartsWith("1."))
                {
                    // controllo se questa rossa deve solo essere stampata e poi non inviata
                    if (IsThisRedPrescriptionToBePrintButNotToBeSend(prescriptionRow, glb_params))
                    {
                        // A leading "1." becomes "0.", for example "1.1" becomes "0.1". The "0."
                        // prefix is what sends the row into the print-only branch below. Replace
                        // also affects any later "1." in the string, so "1.1" stays "0.1" while a
                        // value like "1.1.1" would become "0.0.1".
                        prescriptionRow.DataSetVersion = prescriptionRow.DataSetVersion.Replace("1.", "0.");
                    }
                }

                // aggiungo PublImpegnativa tra i parametri se non già presente, se lo era prendo quello presente
                string publImpegnativaString = QueueParameterExtensionMethods.GetParameter(parametri, "PublImpegnativa");

                //add publImpegnativa to parameters in app_queue row if not already in it
                try
                {
                    // The prescription XML is fetched only when the queue row does not already
                    // carry it. When it is present it is stored as Base64 of UTF-8 text and is
                    // decoded in the else branch.
                    if (string.IsNullOrWhiteSpace(publImpegnativaString))
                    {
                        // If this returns null or empty, nothing is stored and
                        // publImpegnativaString stays empty for the rest of the method.
                        publImpegnativaString = DEMAT_client.GetXmlMwPrescriptionPre(prescriptionRow, glb_params);
                        if (!string.IsNullOrEmpty(publImpegnativaString))
                        {
                            // The XML is stored as UTF-8 bytes in Base64 so it fits as a single
                            // queue parameter value. The else branch below reverses this.
                            byte[] publImpegnativaBytes = System.Text.Encoding.UTF8.GetBytes(publImpegnativaString);
                            string publImpegnativaBase64 = Convert.ToBase64String(publImpegnativaBytes, 0, publImpegnativaBytes.Length);
                            // AddParameter changes only the dictionary. DataExt must be re-encoded
                            // on the next line, or the change is not kept on the row.
                            QueueParameterExtensionMethods.AddParameter(parametri, "PublImpegnativa", publImpegnativaBase64);
                            // Encoding the parameters back into DataExt keeps the row's parameters
                            // consistent with the dictionary reused later in this method.
                            prescriptionRow.DataExt = QueueParameterExtensionMethods.EncodeParameters(parametri);
                        }
                    }
                    else
                    {
                        // restore clean xmlMwPrescriptionPre to use it with artesalute (if needed)
                        publImpegnativaString = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(publImpegnativaString));
                    }
                }
                catch (Exception GetXmlMwPrescriptionPreException)
                {
                    // Failing to fetch or decode the prescription XML is only logged. Processing
                    // continues with whatever value publImpegnativaString holds, which may still
                    // be the raw Base64 text if the decode threw.
                    DEMAT_client.LogError("error adding publImpegnativa to parameters in app_queue row: " + GetXmlMwPrescriptionPreException.Message);
                }

                // gestisco che la prescrizione non venga trasmessa, ma solo stampata

                if (prescriptionRow.DataSetVersion.StartsWith("0."))
                {
                    // The status text depends on who prints: a pharmacist gets a text saying the
                    // prescription was sent to the doctor, and anyone else gets "STAMPATA E
                    // INVIATA".
                    string stampataEdInviataAlMedico = string.Empty;
                    // utenteCorrente is dereferenced here without a null check, so a null current
                    // user throws and the catch at the end aborts the row.
                    if (utenteCorrente.Tipo == TipoUtente.farmacista)
                    {
                        // With direct printing off, or for SISS, a pharmacist's red prescription
                        // is reported as sent to the doctor only, without printing. This compares
                        // the raw, not upper-cased, project value.
                        if (!GlobalsNorvatec.StampaDiretta || QueueParameterExtensionMethods.GetParameter(parametri, "Progetto") == "SISS")
                        {
                            stampataEdInviataAlMedico = "INVIATA AL MEDICO";
                        }
                        else
                        {
                            // PrintBuffer must be well-formed XML here, or Parse throws and the
                            // row is aborted. The null-conditional operators cover only missing
                            // elements, not a null or invalid buffer.
                            XDocument xdocStampa = XDocument.Parse(prescriptionRow.PrintBuffer);
                            // The "bianca" print type drops the word "ROSSA", giving "STAMPATA ED
                            // INVIATA AL MEDICO". Any other type, or a missing type element, gives
                            // "STAMPATA ROSSA ED INVIATA AL MEDICO".
                            string tipoOutput = xdocStampa?.Element("printStream")?.Element("type")?.Value == "bianca" ? "" : "ROSSA ";
                            stampataEdInviataAlMedico = $"STAMPATA {tipoOutput}ED INVIATA AL MEDICO";
                        }
                    }
                    else
                    {
                        stampataEdInviataAlMedico = "STAMPATA E INVIATA";
                    }
                    string note = string.Empty;
                    // The current method's name is passed through reflection as the source of the
                    // warning. prescriptionRow.Info is appended after ": " only when it is not
                    // empty.
                    DEMAT_client.WarningDoDemat(prescriptionRow, System.Reflection.MethodBase.GetCurrentMethod().Name, note, stampataEdInviataAlMedico + (!string.IsNullOrEmpty(prescriptionRow.Info) ? ": " + prescriptionRow.Info : string.Empty));
                }
                // la prescrizione deve essere trasmessa
                else
                {
                    // elimino LANVEDOR tra i progetti secondari, nel caso in cui ci sia già, al fine di non avere progetti duplicati da passare a Eu.Teltaza.MilleDemat.DEMAT_BASE.GetDematXmlForAsyncRedPrescription
                    if (progetto.Equals("LANVEDOR"))
                    {
                        // LANVEDOR is removed from the secondary projects when it is also the main
                        // project, so it is not passed twice to
                        // GetDematXmlForAsyncRedPrescription.
                        if (prescriptionRow.SecondaryProjects.Contains("LANVEDOR"))
                        {
                            // A NullReferenceException here would occur if SecondaryProjects is
                            // null; it would be caught by the outer handler and abort the row.
                            prescriptionRow.SecondaryProjects.Remove("LANVEDOR");
                        }
                    }

                    //determino il campo nre per la ricetta rossa
                    string nre = string.Empty;
                    // Whether a prescription number must be obtained depends only on the project
                    // and the concessoSsn flag. When it is not required, nre stays empty, and no
                    // "Nre" parameter or NRE database entry is written.
                    if (PrescriptionDematExtensionMethods.IsNrxRequiredForRed(progetto, concessoSsn))
                    {
                        // recupero nre
                        string notifyMessage = string.Empty;
                        // Both messages are filled by the project-specific lookup and are used
                        // only if no number is obtained.
                        string internalMessage = string.Empty;

                        // The lookup dispatches on the project read again from DataExt, not on the
                        // local progetto. The two agree only while DataExt holds the same
                        // "Progetto".
                        nre = GetNRxForRedPrescription(prescriptionRow, glb_params, out notifyMessage, out internalMessage);

                        // An empty or null number aborts the row further down. On success, the
                        // number is written to three places: the queue parameter, Iup, and the
                        // print buffer.
                        if (!string.IsNullOrEmpty(nre))
                        {
                            //imposto il parametro nre di queue
                            QueueParameterExtensionMethods.AddParameter(parametri, "Nre", nre);
                            // This must happen before UpdateDbMwForRedPrescription, which reads
                            // "Nre" back from DataExt.
                            prescriptionRow.DataExt = QueueParameterExtensionMethods.EncodeParameters(parametri);

                            //imposto il campo iup di queueRow
                            prescriptionRow.Iup = nre;

                            // The number is injected into the print buffer first. The buffer is
                            // then replaced by the text of printStream/value, so it is no longer
                            // the printStream XML and should not be parsed as such again.
                            prescriptionRow.PrintBuffer = MilleUtils.SetIupPrintBuffer(nre, prescriptionRow.PrintBuffer);
                            // If the printStream or value element is missing, PrintBuffer becomes
                            // null.
                            prescriptionRow.PrintBuffer = XDocument.Parse(prescriptionRow.PrintBuffer)?.Element("printStream")?.Element("value")?.Value;
                        }
                        else
                        {
                            // If the lookup gave no reason, a generic one is used so that the
                            // abort always carries a message.
                            internalMessage = !string.IsNullOrEmpty(internalMessage) ? internalMessage : "iup per ricetta rossa non recuperato";
                            DEMAT_client.LogWarn(internalMessage);
                            DEMAT_client.AbortDoDemat(prescriptionRow, System.Reflection.MethodBase.GetCurrentMethod().Name, notifyMessage, internalMessage);
                            // This return skips both the "TRASFORMATA IN ROSSA" warning and the
                            // database update for this row.
                            return;
                        }
                    }

                    // recupero privoprio nel caso di artesalute per poterlo stampare con la ricetta rossa
                    // NB: il privoprio già c'è quando ho estratto la dematerializzata in DoCreateAsyncRedPrescription
                    if (progetto.Equals("QUAVETIA") || progetto.Equals("VENETO"))
                    {
                        // For QUAVETIA and VENETO the XML is fetched again, so any value decoded or
                        // fetched earlier in this method is overwritten.
                        publImpegnativaString = DEMAT_client.GetXmlMwPrescriptionPre(prescriptionRow, glb_params);
                        // The result is kept as the row's Note only when it is not empty. A null
                        // result would also differ from string.Empty and be stored.
                        string privOprio = Eu.Teltaza.MilleDemat.DEMAT_BASE.GetDematXmlForAsyncRedPrescription(
                            pdsc: progetto,
                            xmlMwPrescriptionPre: publImpegnativaString,
                            nre: nre,
                            parametri: Eu.Teltaza.MilleCommons.Beans.Beans.GenericExtensionMethods.DecodeFromParamsXml(prescriptionRow.DataExt),
                            utenteDemat: Beans.UserExtensionMethods.GetUserDemat(utenteCorrente),
                            titolareDemat: Beans.UserExtensionMethods.GetUserDemat(DEMAT_client.GetTitolareAssistitoFromGlbParams(glb_params, parametri)),
                            firmatarioRicettaDemat: Beans.UserExtensionMethods.GetUserDemat(DEMAT_client.GetFirmatarioRicettaFromGlbParams(glb_params, parametri)),
                            intestatarioRicettaDemat: Beans.UserExtensionMethods.GetUserDemat(DEMAT_client.GetIntestatarioRicettaFromGlbParams(glb_params, parametri)),
                            pazienteIdentificationNumber: (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("OPZIONI", "mcchn_idntfctr"),
                            logFunction: DEMAT_client.GetLogFunction,
                            logFileFunction: DEMAT_client.GetLogFileFunction(progetto));

                        // Only a non-empty result marks the row as coming from an electronic
                        // prescription through "ExDemat".
                        if (privOprio != string.Empty)
                        {
                            prescriptionRow.Note = privOprio;
                            // As above, DataExt is re-encoded so that "ExDemat" reaches the
                            // database update and later readers of the row.
                            QueueParameterExtensionMethods.AddParameter(parametri, "ExDemat", "True");
                            prescriptionRow.DataExt = QueueParameterExtensionMethods.EncodeParameters(parametri);
                        }
                    }

                    string notifyMessageTransformation = string.Empty;
                    // The row is reported as converted to a red prescription, with Info appended
                    // when it is present.
                    DEMAT_client.WarningDoDemat(prescriptionRow, System.Reflection.MethodBase.GetCurrentMethod().Name, notifyMessageTransformation, "TRASFORMATA IN ROSSA" + (!string.IsNullOrEmpty(prescriptionRow.Info) ? ": " + prescriptionRow.Info : string.Empty));
                }

                // aggiorno informazioni su DB Millewin per la dematerializzata trasformata in rossa
                UpdateDbMwForRedPrescription(prescriptionRow.DataExt, progetto, prescriptionRow.DataSetVersion, glb_params);
            }
            catch (Exception ex) //DoRedPrescription
            {
                // Any exception above, including XML parse errors, ends as an aborted row with the
                // exception message in the internal text.
                DEMAT_client.LogError("problemi nella gestione ricetta rossa", ex);
                DEMAT_client.AbortDoDemat(prescriptionRow, System.Reflection.MethodBase.GetCurrentMethod().Name, "problemi nella gestione ricetta rossa", "problemi nella gestione ricetta rossa: " + ex.Message);
            }
        }
        //---------------------------------------------------------------------
        protected static void DoRedCancellation(QueueRow prescriptionRow, GateParameters glb_params)
        {
            // sistemo una prescrizione rossa semplice oppure indesiderata e ne finisco il lavoro

            //imposto la note
            prescriptionRow.Status = PrescriptionStatus.printed;
            // A cancellation request is simply closed as printed, with a fixed note. No service or
            // database call is made for it.
            prescriptionRow.Printed = true;
            // The note is set to "CANCELLATA CON SUCCESSO" with no external check.
            prescriptionRow.Note = "CANCELLATA CON SUCCESSO";
        }
        //---------------------------------------------------------------------
        private static bool IsThisRedPrescriptionToBePrintButNotToBeSend (QueueRow prescriptionRow, GateParameters glb_params)
        {
            bool result = false;

            // The project is upper-cased so that the comparisons below do not depend on case.
            // Projects not listed fall to the BASE rules.
            string progetto = prescriptionRow.DataExt.DecodeParameters().GetParameter("Progetto").ToUpper();

            //controllo personalizzato se la ricetta è di ricovero per il MELSARIX
            if (progetto.Equals("MELSARIX"))
            {
                // The MELSARIX, VENETO, SOLE and LANVEDOR checks each run the BASE rules first and then
                // add their own content checks.
                result = IsThisRedPrescriptionToBePrintButNotToBeSend_MELSARIX(prescriptionRow, glb_params);
            }
            //controllo personalizzato se la ricetta riguarda una prestazione con codice non presente in tariffario per VENETO (Artesalute)
            else if (progetto.Equals("VENETO"))
            {
                result = IsThisRedPrescriptionToBePrintButNotToBeSend_VENETO(prescriptionRow, glb_params);
            }
            //controllo personalizzato se la ricetta è a catalogo per il SOLE
            else if (progetto.Equals("SOLE"))
            {
                result = IsThisRedPrescriptionToBePrintButNotToBeSend_SOLE(prescriptionRow, glb_params);
            }
            //controllo personalizzato se la ricetta riguarda una prestazione fuori catalogo oppure se è un farmaco SSR/OSP per la Telbelia oppure se è cartaceo
            else if (progetto.Equals("TELBELIA"))
            {
                // The TELBELIA check can fetch a prescription number and store it in Iup as a side
                // effect.
                result = IsThisRedPrescriptionToBePrintButNotToBeSend_TELBELIA(prescriptionRow, glb_params);
            }
            //controllo personalizzato se la ricetta riguarda una prestazione con codice non presente in tariffario per LANVEDOR
            else if (progetto.Equals("LANVEDOR"))
            {
                result = IsThisRedPrescriptionToBePrintButNotToBeSend_LANVEDOR(prescriptionRow, glb_params);
            }
            //controlli personalizzati per SISS
            else if (progetto.Equals("SISS"))
            {
                // The SISS check treats data set version "0.0" as always print-only before it
                // applies the BASE rules.
                result = IsThisRedPrescriptionToBePrintButNotToBeSend_SISS(prescriptionRow, glb_params);
            }
            else
            {
                // Any project not listed above, including empty, uses the BASE rules.
                result = IsThisRedPrescriptionToBePrintButNotToBeSend_BASE(prescriptionRow, glb_params);
            }
            return result;
        }
        //---------------------------------------------------------------------
        private static bool IsThisRedPrescriptionToBePrintButNotToBeSend_BASE(QueueRow prescriptionRow, GateParameters glb_params)
        {
            // This returns true when the prescription must only be printed. The first matching
            // rule wins, and the substitute or pharmacist check runs only when none of the earlier
            // rules matched.
            bool result = false;

            // recupero informazioni
            IMillewin mwin = glb_params.GetParameter("datamanager") as IMillewin;
            User utenteCorrente = DEMAT_client_safe.safe_GetUtenteCorrente(glb_params);
            Dictionary<string, QueueParameter> parametri = QueueParameterExtensionMethods.DecodeParameters(prescriptionRow.DataExt);
            string progetto = parametri.GetParameter("Progetto").ToUpper();

            GenesisType genesisType = GetGenesisTypeFromParams(parametri);
            // genesisMessage is computed here but not read in this method.
            string genesisMessage = GetGenesisMessageFromParams(genesisType, parametri);

            //controllo personalizzato se la ricetta è stata estratta perchè scartata dal server viene stampata ma non trasmessa
            if ((genesisType == GenesisType.server_reject) && IsRejectedDematPrescriptionToBePrintButNotToBeSend(progetto))
            {
                // A prescription rejected by the server is print-only only for projects that
                // IsRejectedDematPrescriptionToBePrintButNotToBeSend accepts; currently that is
                // only TELBELIA.
                result = true;
            }
            //controllo personalizzato se la ricetta è stata estratta perchè trasformata in rossa da Millewin viene stampata ma non trasmessa
            else if (genesisType == GenesisType.medico_stampa)
            {
                // A prescription that the doctor turned into a red one while printing is always
                // print-only.
                result = true;
            }
            //controllo personalizzato se la ricetta è non concessaSSN
            else if (prescriptionRow.ConcessoSSN.ToLower() == "no")
            {
                // A "no" in ConcessoSSN is matched case-insensitively and makes the prescription
                // print-only.
                result = true;
            }

            //controllo su medico sostituto non attivo e medico sostituto non convenzionato
            if (!result)
            {
                // check to verify if the entered user is a substitute doctor
                if (utenteCorrente.Tipo == TipoUtente.sostituto || utenteCorrente.Tipo == TipoUtente.farmacista)
                {
                    // For substitutes and pharmacists, both flags come either from the cache in
                    // glb_params or from the practice options.
                    bool convenzionato;
                    bool ho_mie_credenziali_demat;
                    // The cached pair is read only when "Convenzionato" is present, and both keys
                    // are then assumed to exist. They are cached only for substitutes, so a
                    // pharmacist recomputes them each time.
                    if (!glb_params.Parameter.ContainsKey("Convenzionato"))
                    {
                        // A substitute without a fiscal code is treated as neither registered nor
                        // holding their own credentials.
                        if (utenteCorrente.Tipo == TipoUtente.sostituto && string.IsNullOrEmpty(utenteCorrente.CodiceFiscale))
                        {
                            convenzionato = false;
                            ho_mie_credenziali_demat = false;
                        }
                        else
                        {
                            User sostitutoConvenzionato = null;
                            if (utenteCorrente.Tipo == TipoUtente.sostituto)
                            {
                                sostitutoConvenzionato = utenteCorrente;
                            }
                            else
                            {
                                // For a pharmacist, the doctor who signs the prescription is used.
                                // A null result would throw on the CodiceFiscale access below.
                                sostitutoConvenzionato = DEMAT_client_safe.safe_GetProfessionistaByIdMw(glb_params, IdMwUser.GetIdMw(parametri.GetParameter("IdFirmatarioPrescrizioneMw")));
                            }

                            // se hai impostato "nessuna credenziale" oppure se sei istituzionale
                            if (mwin.GetOpzionePerAssociante(sostitutoConvenzionato.CodiceFiscale, "no_credenziali") == "1")
                            {
                                convenzionato = false;
                                ho_mie_credenziali_demat = false;
                            }
                            else
                            {
                                convenzionato = sostitutoConvenzionato.IsSostitutoCensitoAsl;
                                // Only the exact value "NO" counts as missing credentials. Any
                                // other value, including empty, counts as having them.
                                if (mwin.GetOpzionePerAssociante(sostitutoConvenzionato.CodiceFiscale, "ho_mie_credenziali_demat") == "NO")
                                {
                                    ho_mie_credenziali_demat = false;
                                }
                                else
                                {
                                    ho_mie_credenziali_demat = true;
                                }
                            }
                        }

                        if (utenteCorrente.Tipo == TipoUtente.sostituto)
                        {
                            // Add would throw if the key were already present, but this branch is
                            // reached only when "Convenzionato" is absent. "HoMieCredenzialiDemat"
                            // is assumed to be absent with it.
                            glb_params.Parameter.Add("Convenzionato", convenzionato);
                            glb_params.Parameter.Add("HoMieCredenzialiDemat", ho_mie_credenziali_demat);
                        }
                    }
                    else
                    {
                        // These casts rely on both values having been stored as bool by the branch
                        // above.
                        convenzionato = (bool)glb_params.Parameter["Convenzionato"];
                        ho_mie_credenziali_demat = (bool)glb_params.Parameter["HoMieCredenzialiDemat"];
                    }

                    // se non convenzionato
                    string sostitutoNonConvV10 = QueueParameterExtensionMethods.GetParameter(parametri, "SostitutoNonConvenzionatoInvia");
                    // controllo se il sostituto è convenzionato o meno e se ha le credenziali Demat (solo per i medici sostituti)
                    if (!convenzionato || !ho_mie_credenziali_demat)
                    {
                        // A substitute who is not registered, or who lacks credentials, is
                        // print-only only when the setting is one of these three "do not send"
                        // values. Any other value lets the prescription be transmitted.
                        if (sostitutoNonConvV10 == "false" || sostitutoNonConvV10 == "NON_INVIARE_NIENTE" || sostitutoNonConvV10 == "TIPO_INVIO_NULLO")
                        {
                            result = true;
                        }
                    }
                }
            }

            return result;
        }
        //---------------------------------------------------------------------
        private static bool IsThisRedPrescriptionToBePrintButNotToBeSend_MELSARIX(QueueRow prescriptionRow, GateParameters glb_params)
        {
            bool result = false;

            // recupero informazioni
            IMillewin mwin = glb_params.GetParameter("datamanager") as IMillewin;
            User utenteCorrente = DEMAT_client_safe.safe_GetUtenteCorrente(glb_params);

            // controlli da basic
            if (IsThisRedPrescriptionToBePrintButNotToBeSend_BASE(prescriptionRow, glb_params))
            {
                result = true;

            }
            else
            {
                if (utenteCorrente.Tipo == TipoUtente.sostituto)
                {
                    // check to verify if the substitute doctor is registered in the VALDERA and if he's licensed to send demat prescription
                    if (!(bool)glb_params.Parameter["Convenzionato"] || utenteCorrente.Contratto == TipoContratto.specialisti_ambulatoriali)
                    {
                        // il sostituto non convenzionato può trasmettere solo se ha un ricettario proprio
                        if (mwin.GetOpzionePerAssociante(utenteCorrente.CodiceFiscale, "con_ricettario") == "1")
                        {
                            return false;
                        }
                        DEMAT_client.LogError("Prescrizione DPCM non inviata per medici sostituti non convenzionati [ACNDUE-289]. Senza ricettario proprio [ACNDUE-461]");
                        return true;
                    }
                }

                // NON si tratta di una ricovero ma di altre prestazioni
                // controllo se la ricetta è di ricovero
                string publImpegnativaString = DEMAT_client.GetXmlMwPrescriptionPre(prescriptionRow, glb_params);
                // If the XML cannot be retrieved, the check fails open: the prescription is
                // reported as transmittable.
                if (publImpegnativaString == string.Empty) // caso impossibile
                {
                    DEMAT_client.LogError("Non riesco a verificare se la prescrizione è di ricovero o no (xmlMwPrescriptionPre non recuperabile): provo a inviare la ricetta rossa a MEDIR comunque.");
                    result = false;
                }
                else
                {
                    XmlDocument publImpegnativa = new XmlDocument();
                    // Malformed XML throws here and ends in the caller's catch, which aborts the
                    // row.
                    publImpegnativa.LoadXml(publImpegnativaString);
                    string startNode = publImpegnativa.DocumentElement.Name;

                    //In questa sezione viene analizzata la struttura dell' impegnativa alla ricerca della presenza di almeno una ricetta o prestazione
                    //Se non viene trovata neanche un ricetta o prestazione la ricetta non può essere trasmessa
                    if ((publImpegnativa.SelectNodes("//Publ_Impegnativa/Elenco_prescrizioni_farmaci").Count == 0) &&
                        (publImpegnativa.SelectNodes("//Publ_Impegnativa/Elenco_prescrizioni_accertamenti").Count == 0) &&
                        (publImpegnativa.SelectNodes("//Publ_Impegnativa/Elenco_prescrizioni_varie").Count == 0))
                    {
                        result = true;
                    }
                    else if (MilleUtils.GetValue(publImpegnativa, startNode + "/Elenco_impegnative/IMPEGNATIVA/tipo_impegnativa").Equals("A"))
                    {
                        string codiceMwTipoPrescrizione = string.Empty;
                        int occ = MilleUtils.GetOccurrences(publImpegnativa, startNode + "/Elenco_prescrizioni_accertamenti/PRESCRIZIONE_ACCERTAMENTO");
                        // XPath positions start at 1, so the loop runs from 1 to occ inclusive.
                        for (int i = 1; i <= occ; i++)
                        {
                            codiceMwTipoPrescrizione = MilleUtils.GetValue(publImpegnativa, startNode + "/Elenco_prescrizioni_accertamenti/PRESCRIZIONE_ACCERTAMENTO[" + i.ToString() + "]/codice_mw_tipo_prescrizione");
                            string codiceTariffario = MilleUtils.GetValue(publImpegnativa, startNode + "/Elenco_prescrizioni_accertamenti/PRESCRIZIONE_ACCERTAMENTO[" + i.ToString() + "]/codice_nomenclatore_tariffario");
                            string descrizionePrescrizione = MilleUtils.GetValue(publImpegnativa, startNode + "/Elenco_prescrizioni_accertamenti/PRESCRIZIONE_ACCERTAMENTO[" + i.ToString() + "]/nome_prescrizione");
                            // controllo su ricoveri
                            if (!string.IsNullOrEmpty(codiceMwTipoPrescrizione) && codiceMwTipoPrescrizione.Equals("RIC"))
                            {
                                DEMAT_client.LogInfo("Trovata una prescrizione di tipo ricovero: l'impegnativa DPCM in questione deve essere stampata ma non inviata al MELSARIX");
                                result = true;
                                break;
                            }
                            // controllo su codice tariffario
                            if (string.IsNullOrEmpty(codiceTariffario) || codiceTariffario.StartsWith("MW"))
                            {
                                DEMAT_client.LogInfo("Trovata una prescrizione fuori catalogo (" + descrizionePrescrizione + "): l'impegnativa DPCM in questione deve essere stampata ma non inviata al MELSARIX.");
                                result = true;
                                break;
                            }
                        }
                    }
                    //se non è un ricovero controllo sulla base del codice_mw_tipo_prestazione (Medicinali | Ricovero | Altre)
                    else if (MilleUtils.GetValue(publImpegnativa, startNode + "/Elenco_impegnative/IMPEGNATIVA/tipo_impegnativa").Equals("V"))
                    {
                        string codiceNomenclatoreTariffario = string.Empty;
                        string descrizionePrescrizione = string.Empty;
                        int occ = MilleUtils.GetOccurrences(publImpegnativa, startNode + "/Elenco_prescrizioni_varie/PRESCRIZIONE_VARIA");
                        for (int i = 1; i <= occ; i++)
                        {
                            codiceNomenclatoreTariffario = MilleUtils.GetValue(publImpegnativa, startNode + "/Elenco_prescrizioni_varie/PRESCRIZIONE_VARIA[" + i.ToString() + "]/codice_nomenclatore_tariffario");
                            descrizionePrescrizione = MilleUtils.GetValue(publImpegnativa, startNode + "/Elenco_prescrizioni_varie/PRESCRIZIONE_VARIA[" + i.ToString() + "]/nome_prescrizione");
                            // controllo su codice tariffario
                            if (string.IsNullOrEmpty(codiceNomenclatoreTariffario) || codiceNomenclatoreTariffario.StartsWith("MW"))
                            {
                                DEMAT_client.LogInfo("Trovata una prescrizione fuori catalogo (" + descrizionePrescrizione + "): l'impegnativa DPCM in questione deve essere stampata ma non inviata al MELSARIX.");
                                result = true;
                                break;
                            }
                        }
                    }

                }
            }

            return result;
        }
        //---------------------------------------------------------------------
        private static bool IsThisRedPrescriptionToBePrintButNotToBeSend_VENETO(QueueRow prescriptionRow, GateParameters glb_params)
        {
            bool result = false;

            // controlli da basic
            if (IsThisRedPrescriptionToBePrintButNotToBeSend_BASE(prescriptionRow, glb_params))
            {
                result = true;
            }

            // NON si tratta di una ricovero ma di altre prestazioni
            else
            {
                // controllo che la ricetta contenga prestazioni fuori dal tariffario regionale
                string publImpegnativaString = DEMAT_client.GetXmlMwPrescriptionPre(prescriptionRow, glb_params);
                // As in the MELSARIX check, a missing XML lets the prescription be transmitted.
                if (publImpegnativaString == string.Empty) // caso impossibile
                {
                    DEMAT_client.LogError("Non riesco a fare verifiche sulla prescrizione (xmlMwPrescriptionPre non recuperabile): provo a inviare la ricetta rossa comunque.");
                    result = false;
                }
                else
                {
                    XmlDocument publImpegnativa = new XmlDocument();
                    publImpegnativa.LoadXml(publImpegnativaString);
                    string startNode = publImpegnativa.DocumentElement.Name;

                    //In questa sezione viene analizzata la struttura dell'impegnativa alla ricerca della presenza di almeno una ricetta o prestazione
                    //Se non viene trovata neanche un ricetta o prestazione la ricetta non può essere trasmessa
                    if ((publImpegnativa.SelectNodes("//Publ_Impegnativa/Elenco_prescrizioni_farmaci").Count == 0) &&
                        (publImpegnativa.SelectNodes("//Publ_Impegnativa/Elenco_prescrizioni_accertamenti").Count == 0) &&
                        (publImpegnativa.SelectNodes("//Publ_Impegnativa/Elenco_prescrizioni_varie").Count == 0))
                    {
                        result = true;
                    }

                    else if (MilleUtils.GetValue(publImpegnativa, startNode + "/Elenco_impegnative/IMPEGNATIVA/tipo_impegnativa").Equals("A"))
                    {
                        string codiceMwTipoPrescrizione = string.Empty;
                        int occ = MilleUtils.GetOccurrences(publImpegnativa, startNode + "/Elenco_prescrizioni_accertamenti/PRESCRIZIONE_ACCERTAMENTO");
                        for (int i = 1; i <= occ; i++)
                        {
                            codiceMwTipoPrescrizione = MilleUtils.GetValue(publImpegnativa, startNode + "/Elenco_prescrizioni_accertamenti/PRESCRIZIONE_ACCERTAMENTO[" + i.ToString() + "]/codice_mw_tipo_prescrizione");
                            string codiceTariffario = MilleUtils.GetValue(publImpegnativa, startNode + "/Elenco_prescrizioni_accertamenti/PRESCRIZIONE_ACCERTAMENTO[" + i.ToString() + "]/codice_nomenclatore_tariffario");
                            string descrizionePrescrizione = MilleUtils.GetValue(publImpegnativa, startNode + "/Elenco_prescrizioni_accertamenti/PRESCRIZIONE_ACCERTAMENTO[" + i.ToString() + "]/nome_prescrizione");
                            // controllo su codice tariffario
                            if (string.IsNullOrEmpty(codiceTariffario) || codiceTariffario.StartsWith("MW"))
                            {
                                DEMAT_client.LogInfo("Trovata una prescrizione fuori catalogo (" + descrizionePrescrizione + "): l'impegnativa DPCM in questione deve essere stampata ma non inviata.");
                                result = true;
                                break;
                            }
                        }
                    }

                    //se non è un ricovero e se non è un'assenza di impegnativa, controllo sulla base del codice_mw_tipo_prestazione (Medicinali | Ricovero | Altre)
                    else if (MilleUtils.GetValue(publImpegnativa, startNode + "/Elenco_impegnative/IMPEGNATIVA/tipo_impegnativa").Equals("V"))
                    {
                        string codiceNomenclatoreTariffario = string.Empty;
                        string descrizionePrescrizione = string.Empty;
                        int occ = MilleUtils.GetOccurrences(publImpegnativa, startNode + "/Elenco_prescrizioni_varie/PRESCRIZIONE_VARIA");
                        for (int i = 1; i <= occ; i++)
                        {
                            codiceNomenclatoreTariffario = MilleUtils.GetValue(publImpegnativa, startNode + "/Elenco_prescrizioni_varie/PRESCRIZIONE_VARIA[" + i.ToString() + "]/codice_nomenclatore_tariffario");
                            descrizionePrescrizione = MilleUtils.GetValue(publImpegnativa, startNode + "/Elenco_prescrizioni_varie/PRESCRIZIONE_VARIA[" + i.ToString() + "]/nome_prescrizione");
                            // controllo su codice tariffario
                            if (string.IsNullOrEmpty(codiceNomenclatoreTariffario) || codiceNomenclatoreTariffario.StartsWith("MW"))
                            {
                                DEMAT_client.LogInfo("Trovata una prescrizione fuori catalogo (" + descrizionePrescrizione + "): l'impegnativa DPCM in questione deve essere stampata ma non inviata.");
                                result = true;
                                break;
                            }
                        }
                    }
                }
            }
            return result;
        }
        //---------------------------------------------------------------------
        private static bool IsThisRedPrescriptionToBePrintButNotToBeSend_SOLE(QueueRow prescriptionRow, GateParameters glb_params)
        {
            bool result = false;

            // controlli da basic
            if (IsThisRedPrescriptionToBePrintButNotToBeSend_BASE(prescriptionRow, glb_params))
            {
                result = true;
            }
            // NON si tratta di una ricovero ma di altre prestazioni
            else
            {
                // controllo che la ricetta contenga l'assenza di impegnativa o prestazioni fuori dal tariffario regionale
                string publImpegnativaString = DEMAT_client.GetXmlMwPrescriptionPre(prescriptionRow, glb_params);
                if (publImpegnativaString == string.Empty) // caso impossibile
                {
                    DEMAT_client.LogError("Non riesco a verificare se la prescrizione è a catalogo o no (xmlMwPrescriptionPre non recuperabile): provo a inviare la ricetta rossa a SOLE comunque.");
                    result = false;
                }
                else
                {
                    XmlDocument publImpegnativa = new XmlDocument();
                    publImpegnativa.LoadXml(publImpegnativaString);
                    // Unlike the other projects, SOLE does not treat a prescription with no lists
                    // as print-only.
                    string startNode = publImpegnativa.DocumentElement.Name;

                    // Se l'impegnativa è una prenotazione di prestazioni , cioè non è una ricetta contenente prescrizioni ma è una ricetta tipo A (ovvero "prenotazione di prestazioni") 
                    if (MilleUtils.GetValue(publImpegnativa, startNode + "/Elenco_impegnative/IMPEGNATIVA/tipo_impegnativa").Equals("A"))
                    {
                        string codiceTariffario = string.Empty;
                        string descrizionePrescrizione = string.Empty;
                        int occ = MilleUtils.GetOccurrences(publImpegnativa, startNode + "/Elenco_prescrizioni_accertamenti/PRESCRIZIONE_ACCERTAMENTO");
                        for (int i = 1; i <= occ; i++)
                        {
                            codiceTariffario = MilleUtils.GetValue(publImpegnativa, startNode + "/Elenco_prescrizioni_accertamenti/PRESCRIZIONE_ACCERTAMENTO[" + i.ToString() + "]/CODICE_PRESCRIZIONE/codice");
                            descrizionePrescrizione = MilleUtils.GetValue(publImpegnativa, startNode + "/Elenco_prescrizioni_accertamenti/PRESCRIZIONE_ACCERTAMENTO[" + i.ToString() + "]/nome_prescrizione");
                            // controllo su codice tariffario
                            if (string.IsNullOrEmpty(codiceTariffario))
                            {
                                DEMAT_client.LogInfo("Trovata una prescrizione fuori catalogo (" + descrizionePrescrizione + "): l'impegnativa DPCM in questione deve essere stampata ma non inviata a SOLE.");
                                result = true;
                                break;
                            }
                        }
                    }
                }
            }
            return result;
        }
        //---------------------------------------------------------------------
        private static bool IsThisRedPrescriptionToBePrintButNotToBeSend_TELBELIA(QueueRow prescriptionRow, GateParameters glb_params)
        {
            GenesisType genesisType = GetGenesisTypeFromParams(prescriptionRow.DataExt.DecodeParameters());
            User user = DEMAT_client_safe.safe_GetUtenteCorrente(glb_params);

            // iup già presente: la ricetta può essere trasmessa
            if (!string.IsNullOrEmpty(prescriptionRow.Iup))
            {
                return false;
            }

            // caso medico non dematerializzato, ovvero il vero medico in grado di dematerializzare ma che ha trasformato la ricetta in rossa (v. pipi)
            if (user.Tipo != TipoUtente.farmacista && genesisType == GenesisType.not_genesis)
            {
                return true;
            }

            // ricetta trasformata in rossa dal medico quindi è come rossa
            if (IsThisRedPrescriptionToBePrintButNotToBeSend_BASE(prescriptionRow, glb_params))
            {
                return true;
            }

            // Reaching this point means a number is needed. If one is generated, it is stored on
            // the row, and an empty result makes the prescription print-only.
            string newIup = TELBELIA_GetNre(prescriptionRow, glb_params);
            if (!string.IsNullOrEmpty(newIup))
            {
                prescriptionRow.Iup = newIup;
            }

            // Only string.Empty counts as failure here. A null number would be treated as
            // transmittable.
            return newIup == string.Empty;
        }
        //---------------------------------------------------------------------
        private static bool IsThisRedPrescriptionToBePrintButNotToBeSend_LANVEDOR(QueueRow prescriptionRow, GateParameters glb_params)
        {
            bool result = false;

            // controlli da basic
            if (IsThisRedPrescriptionToBePrintButNotToBeSend_BASE(prescriptionRow, glb_params))
            {
                result = true;
            }
            else
            {
                // controllo che la ricetta contenga solo prestazioni fuori dal tariffario regionale ed eventualmente l'assenza di impegnativa, in questi casi va solo stampata e non inviata
                string publImpegnativaString = DEMAT_client.GetXmlMwPrescriptionPre(prescriptionRow, glb_params);
                if (publImpegnativaString == string.Empty) // caso impossibile
                {
                    DEMAT_client.LogError("Non riesco a verificare se la prescrizione è a catalogo o no (xmlMwPrescriptionPre non recuperabile): provo a inviare la ricetta rossa a MEDIR comunque.");
                    result = false;
                }
                else
                {
                    XmlDocument publImpegnativa = new XmlDocument();
                    publImpegnativa.LoadXml(publImpegnativaString);
                    string startNode = publImpegnativa.DocumentElement.Name;

                    //In questa sezione viene analizzata la struttura dell'impegnativa alla ricerca della presenza di almeno una ricetta o prestazione
                    //Se non viene trovata neanche un ricetta o prestazione la ricetta non può essere trasmessa
                    int occurencesFarmaci = publImpegnativa.SelectNodes("//Publ_Impegnativa/Elenco_prescrizioni_farmaci").Count;
                    int occurencesAccertamenti = publImpegnativa.SelectNodes("//Publ_Impegnativa/Elenco_prescrizioni_accertamenti").Count;
                    int occurencesVarie = publImpegnativa.SelectNodes("//Publ_Impegnativa/Elenco_prescrizioni_varie").Count;

                    if ((occurencesFarmaci == 0) && (occurencesAccertamenti == 0) && (occurencesVarie == 0))
                    {
                        result = true;
                    }
                    //se ci sono farmaci
                    else if (occurencesFarmaci >= 1)
                    {
                        string codiceMinsan = string.Empty;
                        string descrizioneFarmaco = string.Empty;
                        // This XPath is absolute, unlike the others, which start from the document
                        // root name.
                        int occ = MilleUtils.GetOccurrences(publImpegnativa, "//Publ_Impegnativa/Elenco_prescrizioni_farmaci/PRESCRIZIONE_FARMACO");
                        for (int i = 1; i <= occ; i++)
                        {
                            codiceMinsan = MilleUtils.GetValue(publImpegnativa, "//Publ_Impegnativa/Elenco_prescrizioni_farmaci/PRESCRIZIONE_FARMACO[" + i.ToString() + "]/codice_minsan");
                            // controllo su codice ministeriale
                            if (string.IsNullOrEmpty(codiceMinsan))
                            {
                                result = true;
                                break;
                            }
                        }
                    }
                    //se non ci sono farmaci
                    else if (MilleUtils.GetValue(publImpegnativa, startNode + "/Elenco_impegnative/IMPEGNATIVA/tipo_impegnativa").Equals("A"))
                    {
                        string codiceNomenclatoreTariffario = string.Empty;
                        string descrizionePrescrizione = string.Empty;
                        int occ = MilleUtils.GetOccurrences(publImpegnativa, startNode + "/Elenco_prescrizioni_accertamenti/PRESCRIZIONE_ACCERTAMENTO");
                        for (int i = 1; i <= occ; i++)
                        {
                            codiceNomenclatoreTariffario = MilleUtils.GetValue(publImpegnativa, startNode + "/Elenco_prescrizioni_accertamenti/PRESCRIZIONE_ACCERTAMENTO[" + i.ToString() + "]/codice_nomenclatore_tariffario");
                            descrizionePrescrizione = MilleUtils.GetValue(publImpegnativa, startNode + "/Elenco_prescrizioni_accertamenti/PRESCRIZIONE_ACCERTAMENTO[" + i.ToString() + "]/nome_prescrizione");
                            // controllo su codice tariffario
                            if (string.IsNullOrEmpty(codiceNomenclatoreTariffario) || codiceNomenclatoreTariffario.StartsWith("MW")) // codice mw nn a catalogo
                            {
                                DEMAT_client.LogInfo("Trovata una prescrizione fuori catalogo (" + descrizionePrescrizione + "): l'impegnativa DPCM in questione deve essere stampata ma non inviata a MEDIR.");
                                result = true;
                                break;
                            }
                        }
                    }
                    //se non ci sono farmaci
                    else if (MilleUtils.GetValue(publImpegnativa, startNode + "/Elenco_impegnative/IMPEGNATIVA/tipo_impegnativa").Equals("V"))
                    {
                        string codiceNomenclatoreTariffario = string.Empty;
                        string descrizionePrescrizione = string.Empty;
                        int occ = MilleUtils.GetOccurrences(publImpegnativa, startNode + "/Elenco_prescrizioni_varie/PRESCRIZIONE_VARIA");
                        for (int i = 1; i <= occ; i++)
                        {
                            codiceNomenclatoreTariffario = MilleUtils.GetValue(publImpegnativa, startNode + "/Elenco_prescrizioni_varie/PRESCRIZIONE_VARIA[" + i.ToString() + "]/codice_nomenclatore_tariffario");
                            descrizionePrescrizione = MilleUtils.GetValue(publImpegnativa, startNode + "/Elenco_prescrizioni_varie/PRESCRIZIONE_VARIA[" + i.ToString() + "]/nome_prescrizione");
                            // controllo su codice tariffario
                            if (string.IsNullOrEmpty(codiceNomenclatoreTariffario) || codiceNomenclatoreTariffario.StartsWith("MW"))
                            {
                                DEMAT_client.LogInfo("Trovata una prescrizione fuori catalogo (" + descrizionePrescrizione + "): l'impegnativa DPCM in questione deve essere stampata ma non inviata a MEDIR.");
                                result = true;
                                break;
                            }
                        }
                    }
                }
            }
            return result;
        }
        //---------------------------------------------------------------------
        private static bool IsThisRedPrescriptionToBePrintButNotToBeSend_SISS(QueueRow prescriptionRow, GateParameters glb_params)
        {
            // controlli personalizzati SISS
            if (prescriptionRow.DataSetVersion == "0.0") // se rossa V.1, va sempre stampata ma non inviata
            {
                return true;
            }

            // controlli da basic
            return IsThisRedPrescriptionToBePrintButNotToBeSend_BASE(prescriptionRow, glb_params);
        }
        //---------------------------------------------------------------------
        private static string GetNRxForRedPrescription(QueueRow prescriptionRow, GateParameters glb_params, out string notifyMessage, out string internalMessage)
        {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;
            string nre = string.Empty;

            // The project is read again from DataExt and upper-cased; an unlisted project uses the
            // BASE lookup.
            string progetto = prescriptionRow.DataExt.DecodeParameters().GetParameter("Progetto").ToUpper();


            // gestione per CYVINIA (ricetta rossa Genesi)
            if (progetto.Equals("CYVINIA"))
            {
                nre = GetIupForRedPrescription_CYVINIA(prescriptionRow, glb_params, out notifyMessage, out internalMessage);
            }
            //gestione per TOSCANA (Sole e Sist)
            else if (progetto.Equals("TOSCANA"))
            {
                nre = GetIupForRedPrescription_TOSCANA(prescriptionRow, glb_params, out notifyMessage, out internalMessage);
            }
            //recupero da SISS l'iup per una prescrizione solo da stampare
            else if (progetto.Equals("SISS"))
            {
                nre = GetIupForRedPrescription_SISS(prescriptionRow, glb_params, out notifyMessage, out internalMessage);
            }
            // gestione per SOLE
            else if (progetto.Equals("SOLE"))
            {
                nre = GetIupForRedPrescription_SOLE(prescriptionRow, glb_params, out notifyMessage, out internalMessage);
            }
            // gestione per la Lanvedor
            else if (progetto.Equals("LANVEDOR"))
            {
                nre = GetIupForRedPrescription_LANVEDOR(prescriptionRow, glb_params, out notifyMessage, out internalMessage);
            }
            // gestione per la Telbelia
            else if (progetto.Equals("TELBELIA"))
            {
                nre = GetIupForRedPrescription_TELBELIA(prescriptionRow, glb_params, out notifyMessage, out internalMessage);
            }
            // codice base per tutti gli altri progetti (jalvebex, norneza, umbria, salerno, obdalin, friuli, calabria, notpds, cyvinia/?, toscana/?)
            else
            {
                nre = GetNRxForRedPrescription_BASE(prescriptionRow, glb_params, out notifyMessage, out internalMessage);
            }
            return nre;
        }
        //---------------------------------------------------------------------
        private static string GetNRxForRedPrescription_BASE(QueueRow prescriptionRow, GateParameters glb_params, out string notifyMessage, out string internalMessage)
        {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;
            // The BASE lookup leaves both messages empty, so the caller's abort falls back to its
            // generic message.
            string nre = DEMAT_client_safe.safe_GetNRx(glb_params, prescriptionRow);
            return nre;
        }
        //---------------------------------------------------------------------
        private static string GetIupForRedPrescription_CYVINIA(QueueRow prescriptionRow, GateParameters glb_params, out string notifyMessage, out string internalMessage)
        {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            // recupero da base giochi l'Nre o IUP
            string nre = DEMAT_client_safe.safe_GetNRx(glb_params, prescriptionRow);

            // se il recupero di questa informazione è andato a buon fine, modifico i primi cinque caratteri come da specifiche "Messaggio di richiesta dell'IUP di un Quesito"
            if (!string.IsNullOrEmpty(nre))
            {
                // The sixth character, at index 5, is replaced with "4". For example, "ABCDE0XYZ"
                // becomes "ABCDE4XYZ". A number shorter than 6 characters would throw and abort
                // the row.
                nre = nre.Substring(0, 5) + "4" + nre.Substring(6);
            }

            return nre;
        }
        //---------------------------------------------------------------------
        private static string GetIupForRedPrescription_TOSCANA(QueueRow prescriptionRow, GateParameters glb_params, out string notifyMessage, out string internalMessage)
        {
            string nre = string.Empty; ;
            string iupPreassegnato = prescriptionRow.DataExt.DecodeParameters().GetParameter("IupPreassegnato");
            // A preassigned Iup made of fifteen zeros is treated as absent, and a new number is
            // requested instead.
            string iupDummyOffline = "000000000000000";

            if (!string.IsNullOrEmpty(iupPreassegnato) && !iupPreassegnato.Equals(iupDummyOffline))
            {
                notifyMessage = string.Empty;
                internalMessage = string.Empty;
                nre = iupPreassegnato;
            }
            else
            {
                nre = GetNRxForRedPrescription_BASE(prescriptionRow, glb_params, out notifyMessage, out internalMessage);
            }
            return nre;
        }
        //---------------------------------------------------------------------
        private static string GetIupForRedPrescription_SISS(QueueRow prescriptionRow, GateParameters glb_params, out string notifyMessage, out string internalMessage)
        {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            string nre = string.Empty;

            try
            {
                //se ho un iup dalla risposta di P0.A, dalla prenotazione o dalla richiesta di ricette, inserisco quello provvisorio sulla rossa
                if (!string.IsNullOrEmpty(prescriptionRow.Iup))
                {
                    // SISS never fetches a new number; it returns the Iup already on the row, or
                    // empty, which aborts the row in the caller.
                    return prescriptionRow.Iup;
                }
            }
            catch (Exception)
            {
            }

            return nre;
        }
        //---------------------------------------------------------------------
        private static string GetIupForRedPrescription_SOLE(QueueRow prescriptionRow, GateParameters glb_params, out string notifyMessage, out string internalMessage)
        {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;
            string iup = string.Empty;
            string progetto = prescriptionRow.DataExt.DecodeParameters().GetParameter("Progetto").ToUpper();

            // Messages are only ever set by SOLE_GetIupForRedPrescription, which is called here.
            return SOLE_GetIupForRedPrescription(prescriptionRow, glb_params, out notifyMessage, out internalMessage, DEMAT_client.GetLogFunction);
        }
        //---------------------------------------------------------------------
        private static string GetIupForRedPrescription_LANVEDOR(QueueRow prescriptionRow, GateParameters glb_params, out string notifyMessage, out string internalMessage)
        {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            IMillewin mwin = glb_params.GetParameter("datamanager") as IMillewin;
            // Creating the instance logs in and may throw; the exception reaches the caller's
            // abort.
            iNorvatecLanvedor lanvedorInstance = LANVEDOR_GetInstance(glb_params);
            Dictionary<string, QueueParameter> parametri = QueueParameterExtensionMethods.DecodeParameters(prescriptionRow.DataExt);
            User user = DEMAT_client.GetIntestatarioRicettaFromGlbParams(glb_params, parametri);
            // The "LANVEDOR_CUR" option is read for the doctor named on the prescription, not for
            // the current user.
            string titolareCUR = mwin.GetOpzionePerAssociante(user.CodiceFiscale, "LANVEDOR_CUR");
            return DematUtils.LANVEDOR_GetIupForRedPrescription(lanvedorInstance, titolareCUR, ref notifyMessage, ref internalMessage, DEMAT_client.GetLogFunction);
        }
        //---------------------------------------------------------------------
        private static string GetIupForRedPrescription_TELBELIA(QueueRow prescriptionRow, GateParameters glb_params, out string notifyMessage, out string internalMessage)
        {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;
            string nre = string.Empty;

            GenesisType genesisType = GetGenesisTypeFromParams(prescriptionRow.DataExt.DecodeParameters());

            try
            {
                // recupero dalla PDP (ogni iup da 16 cifre è stato stampato o cmq recuperato dalla PDP: la privacy viene salvata come privoprio su db)
                if (!string.IsNullOrEmpty(prescriptionRow.Iup))
                {
                    // An existing Iup is reused as it is.
                    return prescriptionRow.Iup;
                }
                // caso medico non dematerializzato, ovvero il vero medico in grado di dematerializzare ma che ha trasformato la ricetta in rossa (v. pipi)
                if (genesisType == GenesisType.not_genesis)
                {
                    nre = TELBELIA_GetNre(prescriptionRow, glb_params);
                }
                // ricetta non inviata per problemi di connettività
                else if (genesisType.Equals(GenesisType.connectivity_problem))
                {
                    return TELBELIA_GetNre(prescriptionRow, glb_params);  // prescrizioni cartacee generate offline (con senza il consenso sui dati personali da parte del cittadino e con o senza privoprio)
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.LogError(ex.Message, ex);
            }

            return nre;
        }
        //---------------------------------------------------------------------
        private static GenesisType GetGenesisTypeFromParams(Dictionary<string, QueueParameter> parametri)
        {
            GenesisType genesisType = GenesisType.not_genesis;

            // A missing value means "not_genesis". An unknown name makes Enum.Parse throw, and
            // case must match exactly.
            string genesisTypeFromParams = QueueParameterExtensionMethods.GetParameter(parametri, "SuspensionGenesisType");
            if (!string.IsNullOrEmpty(genesisTypeFromParams))
            {
                genesisType = (GenesisType)Enum.Parse(typeof(GenesisType), genesisTypeFromParams);
            }

            return genesisType;
        }
        //---------------------------------------------------------------------
        private static string GetGenesisMessageFromParams(GenesisType genesisType, Dictionary<string, QueueParameter> parametri)
        {
            string genesisMessage = string.Empty;
            if (genesisType.Equals(GenesisType.not_genesis)) // caso ricetta rossa semplice generata da Millewin
            {
                genesisMessage = "stampa su ricetta rossa richiesta da Millewin.";
            }
            else
            {
                genesisMessage = QueueParameterExtensionMethods.GetParameter(parametri, "SuspensionGenesisMessage"); ;
                if (genesisType == GenesisType.connectivity_problem) //prestazione non inviata perchè in offline
                {
                    // The server's message is wrapped in brackets when present, for example
                    // "problemi di connettività (timeout) -> dematerializzata trasformata in rossa
                    // dal medico".
                    genesisMessage = !string.IsNullOrEmpty(genesisMessage) ? "(" + genesisMessage + ") " : string.Empty;
                    genesisMessage = "problemi di connettività " + genesisMessage + "-> dematerializzata trasformata in rossa dal medico";
                }
                else if (genesisType == GenesisType.server_reject) // prestazione non inviata  perchè scartata dal server centrale
                {
                    genesisMessage = !string.IsNullOrEmpty(genesisMessage) ? "(" + genesisMessage + ") " : string.Empty;
                    genesisMessage = "dematerializzata scartata dal server " + genesisMessage + "e trasformata in rossa dal medico";
                }
            }
            return genesisMessage;
        }
        //---------------------------------------------------------------------
        private static bool IsRejectedDematPrescriptionToBePrintButNotToBeSend (string projectId)
        {
            // Only TELBELIA prints rejected prescriptions without sending them; the comparison
            // ignores case.
            if(projectId.ToUpper().Equals("TELBELIA")) { return true; }
            return false;
        }
        //---------------------------------------------------------------------
        public static void UpdateDbMwForRedPrescription(string dataExt, string projectId, string dataSetVersion, GateParameters glb_params)
        {
            Dictionary<string, QueueParameter> parametri = QueueParameterExtensionMethods.DecodeParameters(dataExt);

            string idPaziente = QueueParameterExtensionMethods.GetParameter(parametri, "IdAssistitoMw");
            string idImpegnativa = QueueParameterExtensionMethods.GetParameter(parametri, "IdImpegnativaMw");
            string nre = QueueParameterExtensionMethods.GetParameter(parametri, "Nre");

            User intestatario = DEMAT_client.GetIntestatarioRicettaFromGlbParams(glb_params, parametri);

            //exception thrown when project not codified in the table
            string shortProjectId = MilleUtils.GetShortProjectIdByProjectId(projectId);
            // An unknown project is only logged; the record is still written, with an empty or
            // null PROGETTO.
            if (string.IsNullOrEmpty(shortProjectId))
            {
                DEMAT_client.LogError("impossibile salvare il progetto corrente: projectId (" + projectId + ") non codificato");
            }

            // When a number exists, it is saved with the fiscal code of the doctor named on the
            // prescription appended after "-", for example "NRE-CF". The intestatario is
            // dereferenced only in this case.
            string tmpSuffix = !string.IsNullOrEmpty(nre)
                               ? "-" + intestatario.CodiceFiscale
                               : string.Empty;

            List<KeyValuePair<string, string>> pdfRicettaList = new List<KeyValuePair<string, string>>();
            // TIPO is the version with the dots removed: "0.1" becomes "01" and "1.0" becomes
            // "10".
            pdfRicettaList.Add(new KeyValuePair<string, string>("TIPO", dataSetVersion.Replace(".", string.Empty)));
            if (!string.IsNullOrEmpty(nre))
            {
                pdfRicettaList.Add(new KeyValuePair<string, string>("NRE", nre + tmpSuffix));
            }
            pdfRicettaList.Add(new KeyValuePair<string, string>("PROGETTO", shortProjectId));

            IMillewin mwin = glb_params.GetParameter("datamanager") as IMillewin;
            // mwin comes from an "as" cast and is not checked for null.
            mwin.SetExtendedImpegnativa(new IdMwPatient(idPaziente), idImpegnativa, pdfRicettaList);
        }
        //---------------------------------------------------------------------
        private static string SOLE_GetIupForRedPrescription(QueueRow prescriptionRow, GateParameters glb_params, out string notifyMessage, out string internalMessage, LogExFunction log)
        {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;
            string iup = string.Empty;

            User utenteCorrente = DEMAT_client_safe.safe_GetUtenteCorrente(glb_params);

            try
            {
                Dictionary<string, QueueParameter> parametri = prescriptionRow.DataExt.DecodeParameters();
                string progetto = QueueParameterExtensionMethods.GetParameter(parametri, "Progetto");
                string idAssistitoMw = QueueParameterExtensionMethods.GetParameter(parametri, "IdAssistitoMw");
                // recupero informazioni  titolare
                User titolare = DEMAT_client.GetTitolareAssistitoFromGlbParams(glb_params, parametri);
                // recupero informazioni sul medico firmatario della ricetta, che può essere differente dal prescrittore
                User firmatario = DEMAT_client.GetFirmatarioRicettaFromGlbParams(glb_params, parametri);

                // The fallback number is computed first, and it always advances the stored
                // counter, even when the service later supplies the number.
                string oldWayIup = SOLE_GetOldWayIup(progetto, idAssistitoMw, titolare, firmatario, glb_params);

                DRASARIO.DRASARIO drasario;
                // The SOLE connection is created once and cached in glb_params, but only after a
                // successful start, so a failed start is retried on the next row.
                if (!glb_params.Parameter.ContainsKey("drasario"))
                {
                    drasario = new DRASARIO.DRASARIO();
                    drasario.PD_Init(progetto);
                    if (drasario.PD_Start())
                    {
                        glb_params.Parameter.Add("drasario", drasario);
                    }
                    else
                    {
                        throw new Exception("Avvio porta delegata SOLE fallito.");
                    }
                }
                else
                {
                    drasario = (DRASARIO.DRASARIO)glb_params.Parameter["drasario"];
                    // The cached instance is reused with the project of the current row.
                    drasario.ProjectId = progetto;
                }
                iup = drasario.PD_GetCodiceSOLE(utenteCorrente.CodiceAsl);
                if (string.IsNullOrEmpty(iup))
                {
                    // If the service returns nothing, the locally generated number is used.
                    iup = oldWayIup;
                    if (string.IsNullOrEmpty(iup))
                    {
                        internalMessage = "Fallito recupero IUP per rossa da PD (" + internalMessage + ")";
                        log("Fallito recupero IUP per ricetta rossa da PD", LogLevel.error, string.Empty, null);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged, so the caller sees an empty number and aborts the
                // row.
                log("eccezione: " + ex.Message, LogLevel.error, string.Empty, ex);
            }

            return iup;
        }
        //---------------------------------------------------------------------
        private static string SOLE_GetOldWayIup(string projectId, string idAssistitoMw, User titolare, User firmatario, GateParameters glb_params)
        {
            IMillewin mw = glb_params.GetParameter("datamanager") as IMillewin;

            string nre = string.Empty;
            int cpu_max_lenght = 5;

            try
            {
                //year string
                string thisYear = DateTime.Today.Year.ToString();

                //thisMinute integer variable set to the actual number of minutes elapsed in the current
                //year. The range is between 0 and 525600
                int minutesConsumed = (int)(DateTime.Now - new DateTime(DateTime.Today.Year, 1, 1)).TotalMinutes;

                //check if the new generated progressive from current minute is greater than the last 
                //progressive generated in current year
                int lastSavedProgressiveNumber = 0;
                // The last number used this year is kept per project and year. A missing or
                // invalid option parses to 0.
                int.TryParse(mw.GetOpzione(TipoOpzione.licenza, projectId + "_cpu_progressivo_" + thisYear), out lastSavedProgressiveNumber);
                // This keeps the number strictly increasing within the year, even when called
                // twice in the same minute.
                if (minutesConsumed <= lastSavedProgressiveNumber)
                {
                    minutesConsumed = lastSavedProgressiveNumber + 1;
                }

                //update year progressive defined option
                mw.SetOpzione(TipoOpzione.licenza, projectId + "_cpu_progressivo_" + thisYear, minutesConsumed.ToString());

                //set progressive string
                string progressiveString = minutesConsumed.ToString().PadLeft(6, '0');

                //get ASL code
                string codiceASL = titolare.CodiceAsl;

                //set istituzionale
                string istituzionali;
                string medico_regionale;
                if (firmatario.Tipo != TipoUtente.sostituto)
                {
                    // "5" marks a signing doctor and "7" a substitute; a substitute uses the
                    // titolare's regional code.
                    istituzionali = "5";
                    medico_regionale = firmatario.CodiceRegionale.Trim();
                }
                else
                {
                    istituzionali = "7";
                    medico_regionale = titolare.CodiceRegionale.Trim();
                }

                //check on codice_regionale
                if (medico_regionale.Length > cpu_max_lenght) //check on codice_regionale
                {
                    DEMAT_client.LogError("Il codice regionale del medico firmatario impostato in Millewin\r\n" +
                                    "( menu Medico -> Dati personali ) deve essere un numero a " + cpu_max_lenght.ToString() +
                                        " cifre." + "\r\n\r\n" +
                                        "ATTENZIONE: correggere questo dato per un corretto utilizzo del programma.");
                }
                else
                {
                    //autofill medico_regionale
                    medico_regionale = medico_regionale.PadLeft(cpu_max_lenght, '0');

                    // Eight characters: the marker, the first progressive digit, and the code
                    // padded to five. For example "5" + "0" + "01234" gives "5001234".
                    string prescrizioneCode_8cifre = istituzionali + progressiveString.Substring(0, 1) + medico_regionale;
                    // This assumes a four-digit year; for 2025 it gives "5".
                    string yearLastDigit = thisYear.Substring(3, 1);
                    progressiveString = progressiveString.Substring(1, 5);

                    //set generated nre
                    nre = codiceASL + prescrizioneCode_8cifre + yearLastDigit + progressiveString;

                    if (!string.IsNullOrEmpty(nre))
                    {
                        // controllo se SOLE_IsPrivacyConcessa, altrimenti  setto nre con trattino davanti (a prototo: usato per la Toscana SOLE)
                        if (!SOLE_IsPrivacyConcessa(projectId, idAssistitoMw, mw))
                        {
                            // Without consent from the patient, the number starts with "-".
                            nre = "-" + nre;
                        }
                    }
                }

                return nre;
            }
            catch (Exception ex)
            {
                DEMAT_client.LogError("eccezione: " + ex.Message);
                return string.Empty;
            }
        }
        //---------------------------------------------------------------------
        private static bool SOLE_IsPrivacyConcessa(string projectId, string idAssistitoMw, IMillewin millewin)
        {
            //recupero se si ha la privacy del paziente attiva
            bool privacyConcessa = millewin.LeggiAttributo("privacy_autorizzazione") == "3" ? true : false;

            //per le tabelle autorizzazione_privacy e materiale_fattibilità assumiamo che ci sia un solo record per codice+key2 
            millewin.SelectSingle(idAssistitoMw);
            // Before pre-population, only the practice-wide attribute decides: "3" means granted.
            if (millewin.GetOpzione(TipoOpzione.dati_personali_paziente, "SOLE_prepopolamento_eseguito") != "true")
            {
                return privacyConcessa;
            }
            // Exactly one record is expected per patient and project key; none, or more than one,
            // counts as no consent.
            DataTable rec = millewin.LeggiDataTable("autorizzazione_privacy", "codice=" + idAssistitoMw + "|key2=" + projectId + "_mmg_1",
                                                      new[] { "attivata", "attiva_oggi" });

            //se non ho record di privacy torno falso
            if (rec.Rows.Count == 0)
            {
                return false;
            }
            //se ho più privacy per lo stesso assistito loggo l'errore e torno falso
            else if (rec.Rows.Count > 1)
            {
                DEMAT_client.LogError("trovate più privacy di tipo " + projectId + "_mmg_1 per lo stesso assistito");
                return false;
            }

            //campo che mostra lo stato della privacy del paziente:
            //il valore 0 sta per privacy scaduta o cancellata
            //il valore 1 sta per privacy in attesa di approvazione da parte del paziente
            //il valore 2 sta per privacy rifiutata da parte del paziente
            //il valore 3 sta per privacy in attesa di caricamento da parte del medico
            //i valori 4, 5, 6 sta per privacy accettata dal paziente ma le cui relative durate del consenso sono:
            //breve (4)  media (5)  lunga (6)
            string privacy_attivata = rec.Rows[0]["attivata"].ToString();
            string privacy_attivata_oggi = rec.Rows[0]["attiva_oggi"].ToString();

            // Consent counts only with states 4 to 6 and an active-today flag of "1".
            if (privacy_attivata == "4" || privacy_attivata == "5" || privacy_attivata == "6")
            {
                // privacy accettata e attiva oggi
                if (privacy_attivata_oggi == "1")
                {
                    return true;
                }
            }

            return false;
        }
        //---------------------------------------------------------------------
        private static Elvetia.NORVATEC.Contract.iNorvatecLanvedor LANVEDOR_GetInstance(GateParameters glb_params)
        {
            Elvetia.NORVATEC.Contract.iNorvatecLanvedor result = null;

            IMillewin mwin = glb_params.GetParameter("datamanager") as IMillewin;
            User utenteCorrente = DEMAT_client_safe.safe_GetUtenteCorrente(glb_params);

            try
            {
                // Salvo in memoria l'istanza della DLL
                result = LANVEDOR_CreateInstance();

                // Imposto le credenziali di accesso all'applicazione
                string mwOptionProprieCredenziali = mwin.GetOpzionePerAssociante(utenteCorrente.CodiceFiscale, "ho_mie_credenziali_demat");
                // Only a doctor, or a substitute with the option set to exactly "SI", logs in;
                // anyone else gets an instance that is not logged in.
                if ((utenteCorrente.Tipo == TipoUtente.medico) || (utenteCorrente.Tipo == TipoUtente.sostituto && mwOptionProprieCredenziali == "SI"))
                {
                    string card_data = (string)glb_params.GetParameter("card_data");
                    LANVEDOR_InitializeInstance(result, utenteCorrente.CodiceFiscale, utenteCorrente.CodiceAsl, card_data);
                }
            }
            catch (Exception ex)
            {
                // se la mancanza del CNS dipende del fatto che il dottore non possiede il ns lettore di smart card
                if (ex.Message == "SmartCard_Not_Found" || ex.Message == "SmartCardReader_Not_Found")
                {
                    // caso in cui il produttore non vuole la ricetta session based
                    bool session_base = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "DEMAT_FASE_MEDIR", utenteCorrente.CodiceRegione) == "1";
                    // caso in cui la Lanvedor richiede comunque il CNS
                    bool cns_mode = glb_params.GetParameter("LANVEDOR_cns_mode")?.Equals(true) ?? false;

                    if (session_base && cns_mode)
                    {
                        // "throw ex" resets the stack trace of the original exception.
                        throw ex;
                    }
                    else
                    {
                        return result;
                    }
                }
                else
                {
                    DEMAT_client.LogError("eccezione: " + ex.Message);
                    throw ex;
                }
            }

            return result;
        }
        //---------------------------------------------------------------------
        private static Elvetia.NORVATEC.Contract.iNorvatecLanvedor LANVEDOR_CreateInstance()
        {
            Elvetia.NORVATEC.Contract.iNorvatecLanvedor LanvedorInstance = null;
            try
            {
                // The library is loaded by file path from the application folder, and a new
                // instance is created on every call.
                if (!System.IO.File.Exists(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Lanvedor.Services.dll")))
                {
                    throw new Exception("Missing Lanvedor.Services.dll file in working directory");
                }

                // A type that does not implement the interface makes the cast throw. A missing
                // type makes CreateInstance throw, which is wrapped below.
                LanvedorInstance = (Elvetia.NORVATEC.Contract.iNorvatecLanvedor)
                                        Activator.CreateInstance(System.Reflection.Assembly.LoadFile(
                                        System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Lanvedor.Services.dll"))
                                        .GetType("Elvetia.Lanvedor.Services.LanvedorNORVATEC"));

                if (LanvedorInstance == null)
                {
                    throw new Exception("Broken Lanvedor interface");
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.LogError(ex.Message, ex, "Lanvedor_CreateIstance");
                throw new Exception("Errore nell'attivazione dell'interfaccia Lanvedor.Services.Main", ex);
            }

            return LanvedorInstance;
        }
        //---------------------------------------------------------------------
        private static void LANVEDOR_InitializeInstance(Elvetia.NORVATEC.Contract.iNorvatecLanvedor LanvedorInstance, string codiceFiscaleMedico, string codiceAsl, string cardData)
        {
            // Both stay null unless card data supplies them. Null pin and serial number select the
            // other login path.
            string pin = null;
            string serialNumber = null;

            //Verifico che sia passata una credenziale valida
            if (LanvedorInstance == null)
            {
                // The instance returned here is discarded, so a null argument still fails at Login
                // below.
                LANVEDOR_CreateInstance();
            }

            //Se è una autenticazione basata su CNS allora recupero il PIN e il Numero di Serie e li passo a loro
            if (!string.IsNullOrEmpty(cardData))
            {
                XmlDocument xmlCardData = new XmlDocument();
                xmlCardData.LoadXml(cardData);
                if (xmlCardData.SelectSingleNode("CardData/SerialNumber") != null)
                {
                    serialNumber = xmlCardData.SelectSingleNode("CardData/SerialNumber").InnerText;
                }
                if (xmlCardData.SelectSingleNode("CardData/Pin") != null)
                {
                    pin = xmlCardData.SelectSingleNode("CardData/Pin").InnerText;
                }
            }
            //Effettuo il login alla loro applicazione passandogli i dati di autenticazione previsti. 
            //pin=null e numero di serie=null per Login AD
            LanvedorInstance.Login(codiceFiscaleMedico, codiceAsl, pin, serialNumber);
        }
        //---------------------------------------------------------------------
        private static string TELBELIA_GetNre(QueueRow prescriptionRow, GateParameters glb_params)
        {
            string nre = string.Empty;

            IMillewin mwin = glb_params.GetParameter("datamanager") as IMillewin;
            User utenteCorrente = DEMAT_client_safe.safe_GetUtenteCorrente(glb_params);

            if (!string.IsNullOrEmpty(prescriptionRow.Iup))
            {
                return prescriptionRow.Iup;
            }

            INorvatecSist puglieseInstance = TELBELIA_CreateIstance(glb_params);

            //richiamo metodo per recupero nre, nel caso che il prescrittore sia un sostituto uso il codice regionale del medico firmatario
            DEMAT_client.LogInfo("Genero IUP Offline.");
            string medico_regionale = string.Empty;
            // A substitute uses the signing doctor's regional code. If a saved preview XML exists,
            // the number returned by CheckAndSetPrescription replaces the generated one.
            if (utenteCorrente.Tipo == TipoUtente.sostituto)
            {
                medico_regionale = DEMAT_client.GetFirmatarioRicettaFromGlbParams(glb_params, prescriptionRow.DataExt.DecodeParameters()).CodiceRegionale;
                nre = puglieseInstance.GeneraIupOffline(medico_regionale);

                // recupero l'xmlMwPrescriptionPre salvato precedentemente come campo calcolato (NB: è già stato recuperato se si doveva inviare, quindi recupero quell'iup)
                string publImpegnativaString = QueueParameterExtensionMethods.GetParameter(prescriptionRow.DataExt.DecodeParameters(), "PublImpegnativaPerAnteprimaPromemoria");
                // This parameter is Base64 of UTF-8 text, like PublImpegnativa.
                if (publImpegnativaString != string.Empty)
                {
                    publImpegnativaString = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(publImpegnativaString));
                    bool isConsentDocument = false;
                    string errorCode = string.Empty;
                    string nreDaUsare = string.Empty;
                    string PRES_ADR = string.Empty;
                    string xmlImpegnativa = string.Empty;
                    string pinImpegnativa = string.Empty;
                    string oggiNre = string.Empty;
                    string oggiQt = string.Empty;
                    puglieseInstance.CheckAndSetPrescription(out isConsentDocument, out nreDaUsare, out errorCode, out PRES_ADR, out xmlImpegnativa, out pinImpegnativa, out oggiNre, out oggiQt, publImpegnativaString, string.Empty, string.Empty, medico_regionale, string.Empty, false, true, string.Empty);
                    nre = nreDaUsare;
                }
            }
            else
            {
                medico_regionale = utenteCorrente.CodiceRegionale;
                nre = puglieseInstance.GeneraIupOffline(medico_regionale);
            }

            return nre;
        }
        //---------------------------------------------------------------------
        private static INorvatecSist TELBELIA_CreateIstance(GateParameters glb_params)
        {
            INorvatecSist telbeliaInstance;
            try
            {
                // Salvo in memoria l'istanza della DLL
                if (glb_params.Parameter.ContainsKey("SIST_INSTANCE"))
                {
                    telbeliaInstance = glb_params.Parameter["SIST_INSTANCE"] as INorvatecSist;
                }
                else
                {
                    if (!System.IO.File.Exists(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "PridaLix.dll")))
                    {
                        throw new Exception("Missing PridaLix.dll file in working directory");
                    }
                    telbeliaInstance = Activator.CreateInstance(System.Reflection.Assembly.LoadFile(
                                           System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "PridaLix.dll"))
                                          .GetType("PridaLix.SistNorvatec")) as INorvatecSist;
                    // The instance is cached before the null check, so a null entry stays cached
                    // and later calls return null.
                    glb_params.Parameter.Add("SIST_INSTANCE", telbeliaInstance);
                    if (telbeliaInstance == null)
                    {
                        throw new Exception("Broken Sist interface");
                    }
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.LogError(ex.Message, ex, "Sist_CreateIstance");
                throw new Exception("Errore nell'attivazione dell'interfaccia PridaLix.Main", ex);
            }

            return telbeliaInstance;
        }
        //---------------------------------------------------------------------
    }
    //=============================================================================
}
