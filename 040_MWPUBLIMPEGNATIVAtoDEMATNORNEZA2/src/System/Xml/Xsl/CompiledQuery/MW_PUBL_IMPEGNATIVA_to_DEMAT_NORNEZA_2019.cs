/*
 * Builds part of an XML output document from a prescription source through the XSLT runtime's
 * output writer, choosing the section by the prescription type value. For type "02", aq writes a
 * specialist-services list with one entry per prescription element. For each entry it computes the
 * service code, description, session count and quantity, hands the entry to au, and hands the
 * whole list to at for further content. For type "03", ar writes a single hospital-admission
 * entry. FindSissValue supplies the per-prescription numbers by walking up two levels from a
 * prescription and matching rows whose identifier attribute equals the prescription's own; all
 * iterator state is local to each call.
 */
#pragma warning disable 1591

    using System;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.XPath;
    using System.Xml.Xsl;
    using System.Xml.Xsl.Runtime;
    
    public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019 {
        
        // Methods
        private static void aq(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator codiceEsenzione, XPathNavigator codiceEsenzioneConICD9, XPathNavigator flagEsenzionePatologia, XPathNavigator isEsenzionePerPatologia, XPathNavigator oscurata, XPathNavigator codice_motivo_per_non_sostituibile, XPathNavigator scheda_ammissione, XPathNavigator nota_prescizione, XPathNavigator quesito_diagnostico, XPathNavigator quesito, XPathNavigator codice_asl_assistito, XPathNavigator codice_regione_asl_assistito, XPathNavigator data_nascita_assistito, String codice_identificativo_istituzione, String numero_tessera, XPathNavigator urgenza_codice, XPathNavigator tipo_visita, XPathNavigator medico_firmatario_cf, XPathNavigator medico_titolare_cf, XPathNavigator tipo_medico_firmatario_impegnativa, XPathNavigator generaPromemoria, XPathNavigator flagRicElettronica, XPathNavigator tipo_modulo, XPathNavigator tipologia_della_ricetta_siss, XPathNavigator concessa, XPathNavigator tipologia_della_ricetta_mw, XPathNavigator tipo_di_prescrizione, XPathNavigator id_prescrizione, XPathNavigator versione_prodotto, XPathNavigator nome_prodotto) {
            // Writes the specialist-services section when the prescription type is "02", then
            // calls ar in every case, so a "03" input gets only ar's section and any other type
            // writes nothing here. The iterators declared here are reused: each Create call
            // restarts one at the children of a new parent, so the nesting order of the loops
            // matters.
            ElementContentIterator instances = new ElementContentIterator();
            ElementContentIterator prescriptions = new ElementContentIterator();
            ElementContentIterator articles = new ElementContentIterator();
            ElementContentIterator diseaseCodes = new ElementContentIterator();
            ElementContentIterator serviceCodes = new ElementContentIterator();
            ElementContentIterator descriptions = new ElementContentIterator();
            ElementContentIterator payableFlags = new ElementContentIterator();
            // Reused attribute navigator; SyncToNavigator repositions it on each prescription
            // instead of allocating a new navigator per pass.
            XPathNavigator attribute = null;
            XmlQueryOutput output = runtime.Output;
            // The comparison is exact and case-sensitive, so "2" or " 02" does not select this
            // section.
            if (string.Equals(tipo_di_prescrizione.Value, "02")) {
                output.WriteStartElementLocalName("prestazioniSpecialistiche");
                output.WriteNamespaceDeclaration("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescrittoreDC/");
                output.WriteNamespaceDeclaration("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
                output.WriteNamespaceDeclaration("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
                output.WriteNamespaceDeclaration("xsd", "http://www.w3.org/1999/XMLSchema");
                output.WriteNamespaceDeclaration("xsi", "http://www.w3.org/1999/XMLSchema-instance");
                output.WriteNamespaceDeclaration("msxsl", "urn:schemas-microsoft-com:xslt");
                output.WriteNamespaceDeclaration("tool", "http://www.sylenor.it/xslt-tools");
                output.WriteNamespaceDeclaration("my", "my:my");
                // The outer loop runs over the context's child elements of one name and the inner
                // loop over their child elements of another; each inner element becomes one
                // prestazioneSpecialistica.
                instances.Create(context, runtime.GetAtomizedName(63), runtime.GetAtomizedName(1));
                while (instances.MoveNext()) {
                    prescriptions.Create(instances.Current, runtime.GetAtomizedName(64), runtime.GetAtomizedName(1));
                    while (prescriptions.MoveNext()) {
                        output.WriteStartElementLocalName("prestazioneSpecialistica");
                        output.StartElementContentUnchecked();
                        output.WriteStartElementUnchecked("codicePrestazione");
                        output.StartElementContentUnchecked();
                        // The empty default survives when no article qualifies, and the code
                        // element is then written empty.
                        string codicePrestazione = "";
                        bool found = false;
                        articles.Create(prescriptions.Current, runtime.GetAtomizedName(110), runtime.GetAtomizedName(1));
                        // Scans articles in document order and stops at the first one that has a
                        // child code equal to "REF_030000" and also a service-code child. An
                        // article with the matching code but no service code leaves found false,
                        // so the scan moves on to the next article.
                        while (!found && articles.MoveNext()) {
                            diseaseCodes.Create(articles.Current, runtime.GetAtomizedName(111), runtime.GetAtomizedName(1));
                            while (diseaseCodes.MoveNext()) {
                                if (!string.Equals(diseaseCodes.Current.Value, "REF_030000")) {
                                    continue;
                                }
                                serviceCodes.Create(articles.Current, runtime.GetAtomizedName(112), runtime.GetAtomizedName(1));
                                if (serviceCodes.MoveNext()) {
                                    codicePrestazione = serviceCodes.Current.Value;
                                    found = true;
                                }
                                // Only the first matching code child of an article is considered;
                                // any further children of that article are not examined.
                                break;
                            }
                        }
                        // XPath substring from position 3 drops the first two characters: "AB1234"
                        // becomes "1234", and a value of two characters or fewer becomes empty.
                        output.WriteStringUnchecked(XsltFunctions.Substring(codicePrestazione, 3.0));
                        output.WriteEndElementUnchecked("codicePrestazione");
                        output.WriteStartElementUnchecked("descrizionePrestazione");
                        output.StartElementContentUnchecked();
                        descriptions.Create(prescriptions.Current, runtime.GetAtomizedName(45), runtime.GetAtomizedName(1));
                        // Only the first description child is used; with none the element is
                        // written empty.
                        output.WriteStringUnchecked(descriptions.MoveNext() ? descriptions.Current.Value : "");
                        output.WriteEndElementUnchecked("descrizionePrestazione");
                        // The prescription node is captured once, so the identifier, every lookup
                        // and au all refer to the same node while the other iterators move.
                        XPathNavigator prescription = prescriptions.Current;
                        attribute = XmlQueryRuntime.SyncToNavigator(attribute, prescription);
                        // The prescription's identifier attribute, or an empty string when it is
                        // absent, is wrapped as a text node so it can be passed as a navigator to
                        // FindSissValue and au.
                        XPathNavigator idPrescrizioneAccertamento = runtime.TextRtfConstruction(attribute.MoveToAttribute(runtime.GetAtomizedName(28), runtime.GetAtomizedName(1)) ? attribute.Value : "", "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019.xsl");
                        // Session count: the first value found in the rows keyed by this
                        // identifier, with zero and non-numeric values accepted; a null result
                        // becomes an empty string on the next line.
                        string sedute = FindSissValue(runtime, prescription, idPrescrizioneAccertamento, 50, 51, 113, false);
                        XPathNavigator numeroSedute = runtime.TextRtfConstruction(sedute ?? "", "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019.xsl");
                        bool payable = false;
                        // A child flag exactly equal to "true" makes the prescription payable;
                        // other spellings such as "True" or "1" do not.
                        payableFlags.Create(prescription, runtime.GetAtomizedName(114), runtime.GetAtomizedName(1));
                        while (payableFlags.MoveNext()) {
                            if (string.Equals(payableFlags.Current.Value, "true")) {
                                payable = true;
                                break;
                            }
                        }
                        string quantita;
                        // Quantity source: payable prescriptions read from a different table and
                        // row set. Otherwise the session value field is used when some keyed row
                        // holds a positive number there, and a different field of the session rows
                        // is used when none does.
                        if (payable) {
                            quantita = FindSissValue(runtime, prescription, idPrescrizioneAccertamento, 115, 116, 53, false);
                        }
                        else if (FindSissValue(runtime, prescription, idPrescrizioneAccertamento, 50, 51, 113, true) != null) {
                            quantita = FindSissValue(runtime, prescription, idPrescrizioneAccertamento, 50, 51, 113, false);
                        }
                        else {
                            quantita = FindSissValue(runtime, prescription, idPrescrizioneAccertamento, 50, 51, 53, false);
                        }
                        // au receives the prescription as its context, so any content it writes
                        // lands inside the open prestazioneSpecialistica element, after the code
                        // and description.
                        au(runtime, prescription, numeroSedute, runtime.TextRtfConstruction(quantita ?? "", "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019.xsl"), idPrescrizioneAccertamento, nome_prodotto, versione_prodotto, id_prescrizione, tipo_di_prescrizione, tipologia_della_ricetta_mw, concessa, tipologia_della_ricetta_siss, tipo_modulo, flagRicElettronica, generaPromemoria, tipo_medico_firmatario_impegnativa, medico_titolare_cf, medico_firmatario_cf, tipo_visita, urgenza_codice, numero_tessera, codice_identificativo_istituzione, data_nascita_assistito, codice_regione_asl_assistito, codice_asl_assistito, quesito, quesito_diagnostico, nota_prescizione, scheda_ammissione, codice_motivo_per_non_sostituibile, oscurata, isEsenzionePerPatologia, flagEsenzionePatologia, codiceEsenzioneConICD9, codiceEsenzione);
                        // Closes prestazioneSpecialistica; this must follow au so that au's output
                        // stays inside the entry.
                        output.WriteEndElement();
                    }
                }
                // at runs once per list, after all entries and before the list element is closed,
                // with the original context rather than a prescription.
                at(runtime, context, nome_prodotto, versione_prodotto, id_prescrizione, tipo_di_prescrizione, tipologia_della_ricetta_mw, concessa, tipologia_della_ricetta_siss, tipo_modulo, flagRicElettronica, generaPromemoria, tipo_medico_firmatario_impegnativa, medico_titolare_cf, medico_firmatario_cf, tipo_visita, urgenza_codice, numero_tessera, codice_identificativo_istituzione, data_nascita_assistito, codice_regione_asl_assistito, codice_asl_assistito, quesito, quesito_diagnostico, nota_prescizione, scheda_ammissione, codice_motivo_per_non_sostituibile, oscurata, isEsenzionePerPatologia, flagEsenzionePatologia, codiceEsenzioneConICD9, codiceEsenzione);
                output.WriteEndElement();
            }
            // Called outside the "02" branch; ar checks for type "03" itself.
            ar(runtime, context, nome_prodotto, versione_prodotto, id_prescrizione, tipo_di_prescrizione, tipologia_della_ricetta_mw, concessa, tipologia_della_ricetta_siss, tipo_modulo, flagRicElettronica, generaPromemoria, tipo_medico_firmatario_impegnativa, medico_titolare_cf, medico_firmatario_cf, tipo_visita, urgenza_codice, numero_tessera, codice_identificativo_istituzione, data_nascita_assistito, codice_regione_asl_assistito, codice_asl_assistito, quesito, quesito_diagnostico, nota_prescizione, scheda_ammissione, codice_motivo_per_non_sostituibile, oscurata, isEsenzionePerPatologia, flagEsenzionePatologia, codiceEsenzioneConICD9, codiceEsenzione);
        }
        
        /// <summary>
        /// Looks up one value for a prescription. It starts at the prescription's grandparent,
        /// walks two fixed levels of child elements, then the tables and rows named by tableName
        /// and rowName, and keeps only rows whose identifier attribute equals key's text. It
        /// returns the first valueName child in document order, or with positiveOnly the first one
        /// greater than zero. It returns null when nothing matches or when the prescription has no
        /// grandparent. The name arguments are indexes into the runtime's atomized name table.
        /// </summary>
        private static string FindSissValue(XmlQueryRuntime runtime, XPathNavigator prescription, XPathNavigator key, int tableName, int rowName, int valueName, bool positiveOnly) {
            ElementContentIterator messages = new ElementContentIterator();
            ElementContentIterator data = new ElementContentIterator();
            ElementContentIterator tables = new ElementContentIterator();
            ElementContentIterator rows = new ElementContentIterator();
            ElementContentIterator values = new ElementContentIterator();
            XPathNavigator attribute = null;
            // Cloning keeps the caller's prescription navigator in place while this copy moves up.
            XPathNavigator ancestor = prescription.Clone();
            // If the first move fails the second is not tried; either failure means there is no
            // grandparent, and the result is null.
            if (!ancestor.MoveToParent() || !ancestor.MoveToParent()) {
                return null;
            }
            messages.Create(ancestor, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
            while (messages.MoveNext()) {
                data.Create(messages.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
                while (data.MoveNext()) {
                    tables.Create(data.Current, runtime.GetAtomizedName(tableName), runtime.GetAtomizedName(1));
                    while (tables.MoveNext()) {
                        rows.Create(tables.Current, runtime.GetAtomizedName(rowName), runtime.GetAtomizedName(1));
                        while (rows.MoveNext()) {
                            attribute = XmlQueryRuntime.SyncToNavigator(attribute, rows.Current);
                            // Rows without the attribute are skipped. When the prescription lacks
                            // its identifier, key is empty, and only rows whose attribute is
                            // present but empty match.
                            if (!attribute.MoveToAttribute(runtime.GetAtomizedName(28), runtime.GetAtomizedName(1)) || !string.Equals(attribute.Value, key.Value)) {
                                continue;
                            }
                            values.Create(rows.Current, runtime.GetAtomizedName(valueName), runtime.GetAtomizedName(1));
                            while (values.MoveNext()) {
                                if (!positiveOnly || XsltConvert.ToDouble(values.Current.Value) > 0.0) {
                                    // The first hit ends every loop, so later messages, tables and
                                    // rows are not searched.
                                    return values.Current.Value;
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }
        
        /// <summary>
        /// Reads descriptions from all prescriptions under context and takes the diagnostic
        /// question, admission form, note and product name from the passed values; the other
        /// parameters are not read here.
        /// </summary>
        private static void ar(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator nome_prodotto, XPathNavigator versione_prodotto, XPathNavigator id_prescrizione, XPathNavigator tipo_di_prescrizione, XPathNavigator tipologia_della_ricetta_mw, XPathNavigator concessa, XPathNavigator tipologia_della_ricetta_siss, XPathNavigator tipo_modulo, XPathNavigator flagRicElettronica, XPathNavigator generaPromemoria, XPathNavigator tipo_medico_firmatario_impegnativa, XPathNavigator medico_titolare_cf, XPathNavigator medico_firmatario_cf, XPathNavigator tipo_visita, XPathNavigator urgenza_codice, String numero_tessera, String codice_identificativo_istituzione, XPathNavigator data_nascita_assistito, XPathNavigator codice_regione_asl_assistito, XPathNavigator codice_asl_assistito, XPathNavigator quesito, XPathNavigator quesito_diagnostico, XPathNavigator nota_prescizione, XPathNavigator scheda_ammissione, XPathNavigator codice_motivo_per_non_sostituibile, XPathNavigator oscurata, XPathNavigator isEsenzionePerPatologia, XPathNavigator flagEsenzionePatologia, XPathNavigator codiceEsenzioneConICD9, XPathNavigator codiceEsenzione) {
            ElementContentIterator iterator = new ElementContentIterator();
            ElementContentIterator iterator2 = new ElementContentIterator();
            ElementContentIterator iterator3 = new ElementContentIterator();
            XmlQueryOutput output = runtime.Output;
            // Writes the hospital-admission section only for type exactly "03"; it holds a single
            // prestazioneRicovero however many prescriptions exist.
            if (string.Equals(tipo_di_prescrizione.Value, "03")) {
                output.WriteStartElementLocalName("prestazioniRicovero");
                output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescrittoreDC/");
                output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
                output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
                output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
                output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
                output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
                output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
                output.WriteNamespaceDeclarationUnchecked("my", "my:my");
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("prestazioneRicovero");
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("motivoRicovero");
                output.StartElementContentUnchecked();
                // descrizione stays empty when no prescription has a description child.
                string descrizione = "";
                bool found = false;
                iterator.Create(context, runtime.GetAtomizedName(63), runtime.GetAtomizedName(1));
                // found ends the outer loop, while the break below leaves only the inner one. The
                // result is the first description of the first prescription, in document order,
                // that has one.
                while (!found && iterator.MoveNext()) {
                    iterator2.Create(iterator.Current, runtime.GetAtomizedName(64), runtime.GetAtomizedName(1));
                    while (iterator2.MoveNext()) {
                        iterator3.Create(iterator2.Current, runtime.GetAtomizedName(45), runtime.GetAtomizedName(1));
                        if (iterator3.MoveNext()) {
                            descrizione = iterator3.Current.Value;
                            found = true;
                            break;
                        }
                    }
                }
                // The parts are joined with " - ": "Visita" and "Dolore" give "Visita - Dolore";
                // with no description the text starts with " - ".
                output.WriteStringUnchecked(string.Concat(descrizione, " - ", quesito_diagnostico.Value));
                output.WriteEndElementUnchecked("motivoRicovero");
                output.WriteStartElementUnchecked("schedaAmmissione");
                output.StartElementContentUnchecked();
                // A non-empty admission form is written as given. Otherwise the prescription note
                // is used, except when the product name, with spaces normalized, is exactly
                // "Zalvelia", in which case the element is left empty.
                output.WriteStringUnchecked(scheda_ammissione.Value.Length > 0 ? scheda_ammissione.Value : (string.Equals(XsltFunctions.NormalizeSpace(nome_prodotto.Value), "Zalvelia") ? "" : nota_prescizione.Value));
                output.WriteEndElementUnchecked("schedaAmmissione");
                output.WriteEndElementUnchecked("prestazioneRicovero");
                output.WriteEndElement();
            }
        }
        
        /// <summary>
        /// Forwards every argument unchanged to av, only reversing their order after runtime and
        /// context; the context is the one aq passed in.
        /// </summary>
        private static void at(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator nome_prodotto, XPathNavigator versione_prodotto, XPathNavigator id_prescrizione, XPathNavigator tipo_di_prescrizione, XPathNavigator tipologia_della_ricetta_mw, XPathNavigator concessa, XPathNavigator tipologia_della_ricetta_siss, XPathNavigator tipo_modulo, XPathNavigator flagRicElettronica, XPathNavigator generaPromemoria, XPathNavigator tipo_medico_firmatario_impegnativa, XPathNavigator medico_titolare_cf, XPathNavigator medico_firmatario_cf, XPathNavigator tipo_visita, XPathNavigator urgenza_codice, String numero_tessera, String codice_identificativo_istituzione, XPathNavigator data_nascita_assistito, XPathNavigator codice_regione_asl_assistito, XPathNavigator codice_asl_assistito, XPathNavigator quesito, XPathNavigator quesito_diagnostico, XPathNavigator nota_prescizione, XPathNavigator scheda_ammissione, XPathNavigator codice_motivo_per_non_sostituibile, XPathNavigator oscurata, XPathNavigator isEsenzionePerPatologia, XPathNavigator flagEsenzionePatologia, XPathNavigator codiceEsenzioneConICD9, XPathNavigator codiceEsenzione) {
            XmlQueryOutput output = runtime.Output;
            av(runtime, context, codiceEsenzione, codiceEsenzioneConICD9, flagEsenzionePatologia, isEsenzionePerPatologia, oscurata, codice_motivo_per_non_sostituibile, scheda_ammissione, nota_prescizione, quesito_diagnostico, quesito, codice_asl_assistito, codice_regione_asl_assistito, data_nascita_assistito, codice_identificativo_istituzione, numero_tessera, urgenza_codice, tipo_visita, medico_firmatario_cf, medico_titolare_cf, tipo_medico_firmatario_impegnativa, generaPromemoria, flagRicElettronica, tipo_modulo, tipologia_della_ricetta_siss, concessa, tipologia_della_ricetta_mw, tipo_di_prescrizione, id_prescrizione, versione_prodotto, nome_prodotto);
        }
        
        /// <summary>
        /// Forwards to aw with the same context and the three per-prescription navigators in their
        /// given order, followed by the remaining arguments in reversed order.
        /// </summary>
        private static void au(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator numero_sedute, XPathNavigator prescrizioni_quantita, XPathNavigator io_id_prescrizione_accertamento, XPathNavigator nome_prodotto, XPathNavigator versione_prodotto, XPathNavigator id_prescrizione, XPathNavigator tipo_di_prescrizione, XPathNavigator tipologia_della_ricetta_mw, XPathNavigator concessa, XPathNavigator tipologia_della_ricetta_siss, XPathNavigator tipo_modulo, XPathNavigator flagRicElettronica, XPathNavigator generaPromemoria, XPathNavigator tipo_medico_firmatario_impegnativa, XPathNavigator medico_titolare_cf, XPathNavigator medico_firmatario_cf, XPathNavigator tipo_visita, XPathNavigator urgenza_codice, String numero_tessera, String codice_identificativo_istituzione, XPathNavigator data_nascita_assistito, XPathNavigator codice_regione_asl_assistito, XPathNavigator codice_asl_assistito, XPathNavigator quesito, XPathNavigator quesito_diagnostico, XPathNavigator nota_prescizione, XPathNavigator scheda_ammissione, XPathNavigator codice_motivo_per_non_sostituibile, XPathNavigator oscurata, XPathNavigator isEsenzionePerPatologia, XPathNavigator flagEsenzionePatologia, XPathNavigator codiceEsenzioneConICD9, XPathNavigator codiceEsenzione) {
            XmlQueryOutput output = runtime.Output;
            aw(runtime, context, numero_sedute, prescrizioni_quantita, io_id_prescrizione_accertamento, codiceEsenzione, codiceEsenzioneConICD9, flagEsenzionePatologia, isEsenzionePerPatologia, oscurata, codice_motivo_per_non_sostituibile, scheda_ammissione, nota_prescizione, quesito_diagnostico, quesito, codice_asl_assistito, codice_regione_asl_assistito, data_nascita_assistito, codice_identificativo_istituzione, numero_tessera, urgenza_codice, tipo_visita, medico_firmatario_cf, medico_titolare_cf, tipo_medico_firmatario_impegnativa, generaPromemoria, flagRicElettronica, tipo_modulo, tipologia_della_ricetta_siss, concessa, tipologia_della_ricetta_mw, tipo_di_prescrizione, id_prescrizione, versione_prodotto, nome_prodotto);
        }
    }
