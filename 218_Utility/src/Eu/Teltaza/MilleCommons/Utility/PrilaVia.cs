#pragma warning disable 1591

    using System;
    using System.Xml.XPath;
    using System.Xml.Xsl;
    using System.Xml.Xsl.Runtime;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml.Xsl.XslCompiledTransform", "4.0.0.0")]
    public static partial class PrilaVia
    {
        
        private static System.Type[] ebTypes;
        private static XPathNavigator SyncToNavigator(XPathNavigator ab, XPathNavigator ac)
        {
            if (((ab != null) 
                        && ab.MoveTo(ac)))
            {
                return ab;
            }
            else
            {
                return ac.Clone();
            }
        }
        private static void Execute(XmlQueryRuntime ab)
        {
            Root(ab);
        }
        private static void Root(XmlQueryRuntime ab)
        {
            XmlQueryOutput ac = ab.Output;
            ac.WriteStartRoot();
            aa(ab, ab.ExternalContext.DefaultDataSource);
            ac.WriteEndRoot();
        }
        private static void b(XmlQueryRuntime runtime, XPathNavigator context)
        {
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence sceltaNodes = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            System.Xml.Xsl.Runtime.ElementContentIterator sceltaParentIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), 
                sceltaIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), 
                revocaCheckParentIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), 
                revocaCheckIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence revocaNodes = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            System.Xml.Xsl.Runtime.ElementContentIterator revocaParentIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), 
                revocaIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), 
                ssnParentIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), 
                ssnIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), 
                codiceCheckParentIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), 
                codiceCheckIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), 
                codiceParentIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), 
                codiceIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), 
                codiceEmptyParentIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), 
                codiceEmptyIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), 
                noteParentIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), 
                noteIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
            XmlQueryOutput output = runtime.Output;
            output.WriteStartElementLocalName("Cartella_Completa");
            output.StartElementContentUnchecked();
            // Intestazione 
            output.WriteStartElementUnchecked("Intestazione");
            output.StartElementContentUnchecked();
            // versione_xml 
            output.WriteStartElementUnchecked("versione_xml");
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("versione_xml");
            // tipo_xml 
            output.WriteStartElementUnchecked("tipo_xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("Cartella_Completa");
            output.WriteEndElementUnchecked("tipo_xml");
            // oggetto_trasmissione 
            output.WriteStartElementUnchecked("oggetto_trasmissione");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("Aggiornamento");
            output.WriteEndElementUnchecked("oggetto_trasmissione");
            // data_trasmissione 
            output.WriteStartElementUnchecked("data_trasmissione");
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("data_trasmissione");
            // MEDICO_DESTINATARIO 
            output.WriteStartElementUnchecked("MEDICO_DESTINATARIO");
            output.StartElementContentUnchecked();
            // MMG 
            output.WriteStartElementUnchecked("MMG");
            output.StartElementContentUnchecked();
            // codice_regionale_mmg 
            output.WriteStartElementUnchecked("codice_regionale_mmg");
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("codice_regionale_mmg");
            // PERSONA 
            output.WriteStartElementUnchecked("PERSONA");
            output.StartElementContentUnchecked();
            // cognome 
            output.WriteStartElementUnchecked("cognome");
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("cognome");
            // nome_persona 
            output.WriteStartElementUnchecked("nome_persona");
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("nome_persona");
            // codice_fiscale 
            output.WriteStartElementUnchecked("codice_fiscale");
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("codice_fiscale");
            // e-mail 
            output.WriteStartElementUnchecked("e-mail");
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("e-mail");
            output.WriteEndElementUnchecked("PERSONA");
            output.WriteEndElementUnchecked("MMG");
            output.WriteEndElementUnchecked("MEDICO_DESTINATARIO");
            // AZIENDA_INVIANTE 
            output.WriteStartElementUnchecked("AZIENDA_INVIANTE");
            output.StartElementContentUnchecked();
            // AZIENDA 
            output.WriteStartElementUnchecked("AZIENDA");
            output.StartElementContentUnchecked();
            // codice_azienda 
            output.WriteStartElementUnchecked("codice_azienda");
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("codice_azienda");
            // tipo_codice_azienda 
            output.WriteStartElementUnchecked("tipo_codice_azienda");
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("tipo_codice_azienda");
            // ASL 
            output.WriteStartElementUnchecked("ASL");
            output.StartElementContentUnchecked();
            // codice_asl 
            output.WriteStartElementUnchecked("codice_asl");
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("codice_asl");
            // codice_regione 
            output.WriteStartElementUnchecked("codice_regione");
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("codice_regione");
            // sigla_provincia 
            output.WriteStartElementUnchecked("sigla_provincia");
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("sigla_provincia");
            output.WriteEndElementUnchecked("ASL");
            output.WriteEndElementUnchecked("AZIENDA");
            output.WriteEndElementUnchecked("AZIENDA_INVIANTE");
            // SOFTWARE_INVIANTE 
            output.WriteStartElementUnchecked("SOFTWARE_INVIANTE");
            output.StartElementContentUnchecked();
            // nome_prodotto 
            output.WriteStartElementUnchecked("nome_prodotto");
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("nome_prodotto");
            // versione_prodotto 
            output.WriteStartElementUnchecked("versione_prodotto");
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("versione_prodotto");
            output.WriteEndElementUnchecked("SOFTWARE_INVIANTE");
            // modo_acquisizione 
            output.WriteStartElementUnchecked("modo_acquisizione");
            output.WriteStartAttributeUnchecked("conserva_rowid_esterni");
            output.WriteStringUnchecked("yes");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("modo_acquisizione");
            output.WriteEndElementUnchecked("Intestazione");
            // Elenco_pazienti 
            output.WriteStartElementUnchecked("Elenco_pazienti");
            // PAZIENTE 
            // attribute io_id_paziente 
            output.WriteStartElementLocalName("PAZIENTE");
            output.WriteStartAttributeUnchecked("io_id_paziente");
            output.WriteStringUnchecked("1");
            output.WriteEndAttributeUnchecked();
            runtime.StartRtfConstruction("file:///c:/Users/devuser/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/PrilaVia.xsl", out output);
            XmlQueryRuntime sceltaRuntime = runtime;
            // select 
            sceltaNodes = XmlQueryNodeSequence.CreateOrReuse(sceltaNodes);
            sceltaParentIterator.Create(context, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            while (true)
            {
                if (sceltaParentIterator.MoveNext())
                {
                    sceltaIterator.Create(sceltaParentIterator.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                    while (true)
                    {
                        if (sceltaIterator.MoveNext())
                        {
                            sceltaNodes.AddClone(sceltaIterator.Current);
                            continue;
                        }
                        else
                        {
                            break;
                        }
                    }
                    continue;
                }
                else
                {
                    break;
                }
            }
            // sort 
            i(sceltaRuntime, sceltaNodes);
            XPathNavigator dataScelta = runtime.EndRtfConstruction(out output);
            runtime.StartRtfConstruction("file:///c:/Users/devuser/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/PrilaVia.xsl", out output);
            // if 
            // != 
            bool hasRevoca = false;
            revocaCheckParentIterator.Create(context, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            while (!hasRevoca && revocaCheckParentIterator.MoveNext())
            {
                revocaCheckIterator.Create(revocaCheckParentIterator.Current, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
                while (revocaCheckIterator.MoveNext())
                {
                    if (!string.Equals(revocaCheckIterator.Current.Value, ""))
                    {
                        hasRevoca = true;
                        break;
                    }
                }
            }
            if (hasRevoca)
            {
                XmlQueryRuntime revocaRuntime = runtime;
                // select 
                revocaNodes = XmlQueryNodeSequence.CreateOrReuse(revocaNodes);
                revocaParentIterator.Create(context, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                while (true)
                {
                    if (revocaParentIterator.MoveNext())
                    {
                        revocaIterator.Create(revocaParentIterator.Current, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
                        while (true)
                        {
                            if (revocaIterator.MoveNext())
                            {
                                revocaNodes.AddClone(revocaIterator.Current);
                                continue;
                            }
                            else
                            {
                                break;
                            }
                        }
                        continue;
                    }
                    else
                    {
                        break;
                    }
                }
                // sort 
                i(revocaRuntime, revocaNodes);
            }
            XPathNavigator dataRevoca = runtime.EndRtfConstruction(out output);
            // data_notifica 
            output.WriteStartElementLocalName("data_notifica");
            output.WriteEndElement();
            // assistito_ssn 
            // value-of 
            // select 
            output.WriteStartElementUnchecked("assistito_ssn");
            output.StartElementContentUnchecked();
            XmlQueryOutput ssnOutput = output;
            string ssn = "";
            ssnParentIterator.Create(context, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            while (ssnParentIterator.MoveNext())
            {
                ssnIterator.Create(ssnParentIterator.Current, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
                if (ssnIterator.MoveNext())
                {
                    ssn = ssnIterator.Current.Value;
                    break;
                }
            }
            ssnOutput.WriteStringUnchecked(ssn);
            output.WriteEndElementUnchecked("assistito_ssn");
            // codice_sanitario 
            // if 
            output.WriteStartElementLocalName("codice_sanitario");
            bool hasCodice = false;
            codiceCheckParentIterator.Create(context, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            while (!hasCodice && codiceCheckParentIterator.MoveNext())
            {
                codiceCheckIterator.Create(codiceCheckParentIterator.Current, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
                while (codiceCheckIterator.MoveNext())
                {
                    if (!string.Equals(codiceCheckIterator.Current.Value, ""))
                    {
                        hasCodice = true;
                        break;
                    }
                }
            }
            if (hasCodice)
            {
                // value-of 
                // select 
                output.StartElementContentUnchecked();
                XmlQueryOutput codiceOutput = output;
                string codice = "";
                codiceParentIterator.Create(context, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                while (codiceParentIterator.MoveNext())
                {
                    codiceIterator.Create(codiceParentIterator.Current, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
                    if (codiceIterator.MoveNext())
                    {
                        codice = codiceIterator.Current.Value;
                        break;
                    }
                }
                codiceOutput.WriteStringUnchecked(codice);
            }
            // if 
            bool hasEmptyCodice = false;
            codiceEmptyParentIterator.Create(context, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            while (!hasEmptyCodice && codiceEmptyParentIterator.MoveNext())
            {
                codiceEmptyIterator.Create(codiceEmptyParentIterator.Current, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
                while (codiceEmptyIterator.MoveNext())
                {
                    if (string.Equals(codiceEmptyIterator.Current.Value, ""))
                    {
                        hasEmptyCodice = true;
                        break;
                    }
                }
            }
            if (hasEmptyCodice)
            {
                output.WriteString("");
            }
            output.WriteEndElement();
            // privacy_data_consenso 
            output.WriteStartElementUnchecked("privacy_data_consenso");
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("privacy_data_consenso");
            // privacy_data_revoca 
            output.WriteStartElementUnchecked("privacy_data_revoca");
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("privacy_data_revoca");
            // mmg_data_scelta 
            // value-of 
            output.WriteStartElementUnchecked("mmg_data_scelta");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(dataScelta.Value);
            output.WriteEndElementUnchecked("mmg_data_scelta");
            // mmg_data_revoca 
            // value-of 
            output.WriteStartElementUnchecked("mmg_data_revoca");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(dataRevoca.Value);
            output.WriteEndElementUnchecked("mmg_data_revoca");
            // mmg_motivo_revoca 
            output.WriteStartElementUnchecked("mmg_motivo_revoca");
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("mmg_motivo_revoca");
            // note_di_storia_clinica 
            // value-of 
            // select 
            output.WriteStartElementUnchecked("note_di_storia_clinica");
            output.StartElementContentUnchecked();
            XmlQueryOutput noteOutput = output;
            string note = "";
            noteParentIterator.Create(context, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            while (noteParentIterator.MoveNext())
            {
                noteIterator.Create(noteParentIterator.Current, runtime.GetAtomizedName(6), runtime.GetAtomizedName(1));
                if (noteIterator.MoveNext())
                {
                    note = noteIterator.Current.Value;
                    break;
                }
            }
            noteOutput.WriteStringUnchecked(note);
            output.WriteEndElementUnchecked("note_di_storia_clinica");
            v(runtime, context, dataRevoca, dataScelta);
            output.WriteEndElement();
            output.WriteEndElementUnchecked("Elenco_pazienti");
            // apply-templates 
            j(runtime, context);
            output.WriteEndElement();
        }
        private static void c(XmlQueryRuntime runtime, XPathNavigator context, System.Collections.Generic.IList<XPathItem> codice_icd9_da_cercare)
        {
            System.Xml.Xsl.Runtime.ElementContentIterator documentIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), 
                groupIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), 
                recordIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
            XPathNavigator rootNavigator = default(XPathNavigator);
            System.Xml.Xsl.Runtime.ElementContentIterator icd9Iterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
            System.Xml.Xsl.Runtime.XmlQueryItemSequence icd9Value = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence dateNodes = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            System.Xml.Xsl.Runtime.ElementContentIterator dateIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), 
                prefixCheckIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), 
                prefixIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), 
                descriptionIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
            XmlQueryOutput output = runtime.Output;
            // for-each 
            // select 
            rootNavigator = SyncToNavigator(rootNavigator, context);
            rootNavigator.MoveToRoot();
            documentIterator.Create(rootNavigator, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
            while (true)
            {
                if (documentIterator.MoveNext())
                {
                    groupIterator.Create(documentIterator.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                    while (true)
                    {
                        if (groupIterator.MoveNext())
                        {
                            recordIterator.Create(groupIterator.Current, runtime.GetAtomizedName(9), runtime.GetAtomizedName(1));
                            while (true)
                            {
                                if (recordIterator.MoveNext())
                                {
                                    XsltLibrary xsltLibrary = runtime.XsltFunctions;
                                    double equalityOperator = 0.0;
                                    XmlQueryItemSequence reusedIcd9Value = icd9Value;
                                    icd9Iterator.Create(recordIterator.Current, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
                                    icd9Value = XmlQueryItemSequence.CreateOrReuse(reusedIcd9Value, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue(XsltFunctions.NormalizeSpace((icd9Iterator.MoveNext() ? icd9Iterator.Current.Value : "")), 0, runtime));
                                    if (xsltLibrary.EqualityOperator(equalityOperator, icd9Value, codice_icd9_da_cercare))
                                    {
                                        // if 
                                        // ANNOTAZIONE_PROBLEMA 
                                        // data_registrazione 
                                        // apply-templates 
                                        output.WriteStartElementLocalName("ANNOTAZIONE_PROBLEMA");
                                        output.WriteStartElementLocalName("data_registrazione");
                                        XmlQueryRuntime dateRuntime = runtime;
                                        // select 
                                        dateNodes = XmlQueryNodeSequence.CreateOrReuse(dateNodes);
                                        XmlQueryNodeSequence dateTarget = dateNodes;
                                        dateIterator.Create(recordIterator.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
                                        while (true)
                                        {
                                            if (dateIterator.MoveNext())
                                            {
                                                dateTarget.AddClone(dateIterator.Current);
                                                dateTarget = dateNodes;
                                                continue;
                                            }
                                            else
                                            {
                                                break;
                                            }
                                        }
                                        // sort 
                                        i(dateRuntime, dateNodes);
                                        output.WriteEndElement();
                                        // testo_annotazione 
                                        // if 
                                        // != 
                                        output.WriteStartElementUnchecked("testo_annotazione");
                                        bool hasPrefix = false;
                                        prefixCheckIterator.Create(recordIterator.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
                                        while (prefixCheckIterator.MoveNext())
                                        {
                                            if ((!prefixCheckIterator.Current.Value.Equals("")))
                                            {
                                                hasPrefix = true;
                                                break;
                                            }
                                        }
                                        if (hasPrefix)
                                        {
                                            // value-of 
                                            output.StartElementContentUnchecked();
                                            XmlQueryOutput prefixOutput = output;
                                            prefixIterator.Create(recordIterator.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
                                            prefixOutput.WriteStringUnchecked((prefixIterator.MoveNext() ? prefixIterator.Current.Value : ""));
                                            output.WriteStringUnchecked(": ");
                                        }
                                        // value-of 
                                        XmlQueryOutput descriptionOutput = output;
                                        descriptionIterator.Create(recordIterator.Current, runtime.GetAtomizedName(13), runtime.GetAtomizedName(1));
                                        descriptionOutput.WriteString((descriptionIterator.MoveNext() ? descriptionIterator.Current.Value : ""));
                                        output.WriteEndElementUnchecked("testo_annotazione");
                                        // end of if 
                                        output.WriteEndElement();
                                    }
                                    continue;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            continue;
                        }
                        else
                        {
                            break;
                        }
                    }
                    continue;
                }
                else
                {
                    break;
                }
            }
        }
        private static void d(XmlQueryRuntime runtime, XPathNavigator context)
        {
            // PROBLEMA 
            // attribute io_id_paziente 
            // attribute io_id_problema 
            // attribute id_problema_mw 
            XmlQueryOutput output = runtime.Output;
            output.WriteStartElementLocalName("PROBLEMA");
            output.WriteStartAttributeUnchecked("io_id_paziente");
            output.WriteStringUnchecked("1");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("io_id_problema");
            output.WriteStringUnchecked("0");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("id_problema_mw");
            output.WriteStringUnchecked("01");
            output.WriteEndAttributeUnchecked();
            // nome_problema 
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("nome_problema");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("Diario");
            output.WriteEndElementUnchecked("nome_problema");
            XmlQueryRuntime callRuntime = runtime;
            XPathNavigator callContext = context;
            XmlQueryItemSequence searchedCodes = default(XmlQueryItemSequence);
            searchedCodes = XmlQueryItemSequence.CreateOrReuse(searchedCodes, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 0, runtime));
            c(callRuntime, callContext, searchedCodes);
            output.WriteEndElement();
        }
        private static void e(XmlQueryRuntime runtime, XPathNavigator context, double problemNumber, string nome_problema, double num_problema)
        {
            System.Xml.Xsl.Runtime.ElementContentIterator nameIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), 
                icd9Iterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence startDateNodes = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            System.Xml.Xsl.Runtime.ElementContentIterator startDateIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), 
                activeIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), 
                certaintyIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), 
                icd9CheckIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence icd9Nodes = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
            System.Xml.Xsl.Runtime.ElementContentIterator icd9NodeIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
            XmlQueryOutput output = runtime.Output;
            // PROBLEMA 
            // attribute io_id_paziente 
            output.WriteStartElementLocalName("PROBLEMA");
            output.WriteStartAttributeUnchecked("io_id_paziente");
            output.WriteStringUnchecked("1");
            output.WriteEndAttributeUnchecked();
            // attribute io_id_problema 
            output.WriteStartAttributeUnchecked("io_id_problema");
            XmlQueryOutput idProblemaOutput = output;
            // value-of 
            runtime.StartRtfConstruction("file:///c:/Users/devuser/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/PrilaVia.xsl", out output);
            if (string.Equals(nome_problema, "sospetto"))
            {
                output.WriteStringUnchecked("PB_");
                output.WriteStringUnchecked(XsltConvert.ToString(problemNumber));
            }
            else if (string.Equals(nome_problema, "finale"))
            {
                output.WriteStringUnchecked("PB_");
                output.WriteStringUnchecked(XsltConvert.ToString(problemNumber));
            }
            else if (string.Equals(nome_problema, "diario"))
            {
                output.WriteStringUnchecked("01_");
                output.WriteStringUnchecked(XsltConvert.ToString(problemNumber));
            }
            else if (string.Equals(nome_problema, "clinico"))
            {
                output.WriteStringUnchecked("PC_");
                output.WriteStringUnchecked(XsltConvert.ToString(problemNumber));
            }
            idProblemaOutput.WriteStringUnchecked(runtime.EndRtfConstruction(out output).Value);
            output.WriteEndAttributeUnchecked();
            // attribute id_problema_mw 
            output.WriteStartAttributeUnchecked("id_problema_mw");
            XmlQueryOutput idProblemaMwOutput = output;
            // value-of 
            runtime.StartRtfConstruction("file:///c:/Users/devuser/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/PrilaVia.xsl", out output);
            if (string.Equals(nome_problema, "diario"))
            {
                output.WriteStringUnchecked("01");
                output.WriteStringUnchecked(XsltConvert.ToString(problemNumber));
            }
            idProblemaMwOutput.WriteStringUnchecked(runtime.EndRtfConstruction(out output).Value);
            output.WriteEndAttributeUnchecked();
            // nome_problema 
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("nome_problema");
            output.StartElementContentUnchecked();
            // value-of 
            // select 
            XmlQueryOutput nameOutput = output;
            nameIterator.Create(context, runtime.GetAtomizedName(13), runtime.GetAtomizedName(1));
            nameOutput.WriteStringUnchecked((nameIterator.MoveNext() ? nameIterator.Current.Value : ""));
            output.WriteEndElementUnchecked("nome_problema");
            // codice_icd9_cm 
            // value-of 
            // select 
            output.WriteStartElementUnchecked("codice_icd9_cm");
            output.StartElementContentUnchecked();
            XmlQueryOutput icd9Output = output;
            icd9Iterator.Create(context, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
            icd9Output.WriteStringUnchecked((icd9Iterator.MoveNext() ? icd9Iterator.Current.Value : ""));
            output.WriteEndElementUnchecked("codice_icd9_cm");
            // data_inizio 
            // apply-templates 
            output.WriteStartElementLocalName("data_inizio");
            XmlQueryRuntime startDateRuntime = runtime;
            // select 
            startDateNodes = XmlQueryNodeSequence.CreateOrReuse(startDateNodes);
            XmlQueryNodeSequence startDateTarget = startDateNodes;
            startDateIterator.Create(context, runtime.GetAtomizedName(14), runtime.GetAtomizedName(1));
            while (true)
            {
                if (startDateIterator.MoveNext())
                {
                    startDateTarget.AddClone(startDateIterator.Current);
                    startDateTarget = startDateNodes;
                    continue;
                }
                else
                {
                    break;
                }
            }
            // sort 
            i(startDateRuntime, startDateNodes);
            output.WriteEndElement();
            // a_lungo_termine 
            output.WriteStartElementUnchecked("a_lungo_termine");
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("a_lungo_termine");
            // attivo 
            // value-of 
            output.WriteStartElementUnchecked("attivo");
            output.StartElementContentUnchecked();
            XmlQueryOutput activeOutput = output;
            string attivo = "true";
            activeIterator.Create(context, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1));
            while (activeIterator.MoveNext())
            {
                if (!string.Equals(activeIterator.Current.Value, ""))
                {
                    attivo = "false";
                    break;
                }
            }
            activeOutput.WriteStringUnchecked(attivo);
            output.WriteEndElementUnchecked("attivo");
            // certezza 
            bool isCertain = false;
            certaintyIterator.Create(context, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
            while (certaintyIterator.MoveNext())
            {
                if (string.Equals(certaintyIterator.Current.Value, "1"))
                {
                    isCertain = true;
                    break;
                }
            }
            if (isCertain)
            {
                output.WriteStartElementUnchecked("certezza");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked("S");
                output.WriteEndElementUnchecked("certezza");
            }
            // if 
            // != 
            // select 
            // apply-templates 
            bool hasIcd9 = false;
            icd9CheckIterator.Create(context, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
            while (icd9CheckIterator.MoveNext())
            {
                if (!string.Equals(icd9CheckIterator.Current.Value, ""))
                {
                    hasIcd9 = true;
                    break;
                }
            }
            if (hasIcd9)
            {
                icd9Nodes = XmlQueryNodeSequence.CreateOrReuse(icd9Nodes);
                XmlQueryNodeSequence icd9Target = icd9Nodes;
                icd9NodeIterator.Create(context, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
                while (true)
                {
                    if (icd9NodeIterator.MoveNext())
                    {
                        icd9Target.AddClone(icd9NodeIterator.Current);
                        icd9Target = icd9Nodes;
                        continue;
                    }
                    else
                    {
                        break;
                    }
                }
                c(runtime, context, icd9Nodes);
            }
            // end of if 
            output.WriteEndElement();
        }
    }

#pragma warning restore 1591
