using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using xsl = System.Xml.Xsl;


[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml.Xsl.XslCompiledTransform", "4.0.0.0")]
public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_OBDALIN {
    private static void bx(XmlQueryRuntime runtime, XPathNavigator contextNode, XPathNavigator codice_nomenclatore_tariffario, XPathNavigator io_id_prescrizione, XPathNavigator marca_urg_u, XPathNavigator marca_urg_p, XPathNavigator marca_urg_d, XPathNavigator marca_urg_b, XPathNavigator marca_sra, XPathNavigator marca_sra_r, XPathNavigator marca_sra_s, XPathNavigator urgenza, XPathNavigator diagnosi, XPathNavigator marca_r, XPathNavigator marca_non_esente, XPathNavigator tipo_impegnativa, XPathNavigator tipo_indirizzo, XPathNavigator piano_AIFA, XPathNavigator testata_2, XPathNavigator codice_pacc, XPathNavigator motivo, XPathNavigator io_id_paziente, XPathNavigator codRegione, XPathNavigator referring_doctor_contratto, XPathNavigator codEsenzione, XPathNavigator opzione_icd9, XPathNavigator farmaci_lista_56, XPathNavigator farmaci_lista_antibiotici, XPathNavigator farmaci_stampa_icd9, XPathNavigator diagnosiConRao, XPathNavigator marca_urg, XPathNavigator nota_cuf_1, XPathNavigator nota_cuf_2) {
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElementLocalName("NonSost");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
        output.WriteEndElement();
        output.WriteStartElementLocalName("MotivazNote");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
        output.WriteEndElement();
        output.WriteStartElementLocalName("CodMotivazione");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
        output.WriteEndElement();
        output.WriteStartElementLocalName("NotaProd");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
        output.WriteEndElement();
        output.WriteStartElementLocalName("Prescrizione1");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
        output.WriteEndElement();
        output.WriteStartElementLocalName("Prescrizione2");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
        output.WriteEndElement();
        output.WriteStartElementLocalName("CodCatalogoPrescr");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
        output.StartElementContentUnchecked();
        XmlQueryOutput catalogOutput = output;
        XPathNavigator catalogRoot = default(XPathNavigator), catalogIdNavigator = default(XPathNavigator);
        ElementContentIterator catalogDocumentIterator = default(ElementContentIterator), catalogGroupIterator = default(ElementContentIterator);
        ElementContentIterator catalogPrescriptionIterator = default(ElementContentIterator), catalogItemIterator = default(ElementContentIterator);
        ElementContentIterator catalogValueIterator = default(ElementContentIterator);
        catalogRoot = XmlQueryRuntime.SyncToNavigator(catalogRoot, contextNode);
        catalogRoot.MoveToRoot();
        catalogDocumentIterator.Create(catalogRoot, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
        bool catalogFound = false;
        while (!catalogFound && catalogDocumentIterator.MoveNext()) {
            catalogGroupIterator.Create(catalogDocumentIterator.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
            while (!catalogFound && catalogGroupIterator.MoveNext()) {
                catalogPrescriptionIterator.Create(catalogGroupIterator.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
                while (!catalogFound && catalogPrescriptionIterator.MoveNext()) {
                    catalogIdNavigator = XmlQueryRuntime.SyncToNavigator(catalogIdNavigator, catalogPrescriptionIterator.Current);
                    if (catalogIdNavigator.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(catalogIdNavigator.Value, io_id_prescrizione.Value)) {
                        catalogItemIterator.Create(catalogPrescriptionIterator.Current, runtime.GetAtomizedName(120), runtime.GetAtomizedName(1));
                        while (!catalogFound && catalogItemIterator.MoveNext()) {
                            catalogValueIterator.Create(catalogItemIterator.Current, runtime.GetAtomizedName(121), runtime.GetAtomizedName(1));
                            catalogFound = catalogValueIterator.MoveNext();
                        }
                    }
                }
            }
        }
        string catalogCode = catalogFound ? catalogValueIterator.Current.Value : "";
        catalogOutput.WriteStringUnchecked(catalogCode);
        output.WriteEndElement();

        XPathNavigator accessRoot = default(XPathNavigator), accessIdNavigator = default(XPathNavigator);
        ElementContentIterator accessDocumentIterator = default(ElementContentIterator), accessGroupIterator = default(ElementContentIterator);
        ElementContentIterator accessPrescriptionIterator = default(ElementContentIterator), accessValueIterator = default(ElementContentIterator);
        accessRoot = XmlQueryRuntime.SyncToNavigator(accessRoot, contextNode);
        accessRoot.MoveToRoot();
        accessDocumentIterator.Create(accessRoot, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
        bool accessFound = false;
        while (!accessFound && accessDocumentIterator.MoveNext()) {
            accessGroupIterator.Create(accessDocumentIterator.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
            while (!accessFound && accessGroupIterator.MoveNext()) {
                accessPrescriptionIterator.Create(accessGroupIterator.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
                while (!accessFound && accessPrescriptionIterator.MoveNext()) {
                    accessIdNavigator = XmlQueryRuntime.SyncToNavigator(accessIdNavigator, accessPrescriptionIterator.Current);
                    if (accessIdNavigator.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(accessIdNavigator.Value, io_id_prescrizione.Value)) {
                        accessValueIterator.Create(accessPrescriptionIterator.Current, runtime.GetAtomizedName(124), runtime.GetAtomizedName(1));
                        accessFound = accessValueIterator.MoveNext();
                    }
                }
            }
        }
        string accessText = accessFound ? accessValueIterator.Current.Value : "";

        XPathNavigator accessTypePngla = runtime.TextRtfConstruction(accessText, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl");
        runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out output);
        if (!string.Equals(accessTypePngla.Value, "")) {
            output.WriteStringUnchecked(accessTypePngla.Value);
        }
        else {
            XPathNavigator firstRoot = default(XPathNavigator);
            ElementContentIterator firstDocumentIterator = default(ElementContentIterator), firstSectionIterator = default(ElementContentIterator);
            ElementContentIterator firstEntryIterator = default(ElementContentIterator), firstTypeIterator = default(ElementContentIterator);
            firstRoot = XmlQueryRuntime.SyncToNavigator(firstRoot, contextNode);
            firstRoot.MoveToRoot();
            firstDocumentIterator.Create(firstRoot, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
            bool typeTwoFound = false;
            while (!typeTwoFound && firstDocumentIterator.MoveNext()) {
                firstSectionIterator.Create(firstDocumentIterator.Current, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                while (!typeTwoFound && firstSectionIterator.MoveNext()) {
                    firstEntryIterator.Create(firstSectionIterator.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                    while (!typeTwoFound && firstEntryIterator.MoveNext()) {
                        firstTypeIterator.Create(firstEntryIterator.Current, runtime.GetAtomizedName(105), runtime.GetAtomizedName(1));
                        while (!typeTwoFound && firstTypeIterator.MoveNext()) {
                            typeTwoFound = string.Equals(firstTypeIterator.Current.Value, "2");
                        }
                    }
                }
            }

            if (typeTwoFound) {
                output.WriteStringUnchecked("0");
            }
            else {
                XPathNavigator secondRoot = default(XPathNavigator);
                ElementContentIterator secondDocumentIterator = default(ElementContentIterator), secondSectionIterator = default(ElementContentIterator);
                ElementContentIterator secondEntryIterator = default(ElementContentIterator), secondTypeIterator = default(ElementContentIterator);
                secondRoot = XmlQueryRuntime.SyncToNavigator(secondRoot, contextNode);
                secondRoot.MoveToRoot();
                secondDocumentIterator.Create(secondRoot, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
                bool typeThreeFound = false;
                while (!typeThreeFound && secondDocumentIterator.MoveNext()) {
                    secondSectionIterator.Create(secondDocumentIterator.Current, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                    while (!typeThreeFound && secondSectionIterator.MoveNext()) {
                        secondEntryIterator.Create(secondSectionIterator.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                        while (!typeThreeFound && secondEntryIterator.MoveNext()) {
                            secondTypeIterator.Create(secondEntryIterator.Current, runtime.GetAtomizedName(105), runtime.GetAtomizedName(1));
                            while (!typeThreeFound && secondTypeIterator.MoveNext()) {
                                typeThreeFound = string.Equals(secondTypeIterator.Current.Value, "3");
                            }
                        }
                    }
                }

                if (typeThreeFound) {
                    output.WriteStringUnchecked("1");
                }
                else if (string.Equals(codRegione.Value, "010") && !string.Equals(tipo_impegnativa.Value, "F")) {
                    output.WriteStringUnchecked(!string.Equals(marca_urg.Value, "B") && !string.Equals(marca_urg.Value, "D") && !string.Equals(marca_urg.Value, "U") ? "0" : "1");
                }
            }
        }

        XPathNavigator accessType = runtime.EndRtfConstruction(out output);
        output.WriteStartElementLocalName("TipoAccesso");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(accessType.Value);
        output.WriteEndElement();
        WriteNoteAndConditions(runtime, contextNode, accessType, accessTypePngla, nota_cuf_2, nota_cuf_1, marca_urg, diagnosiConRao, farmaci_stampa_icd9, farmaci_lista_antibiotici, farmaci_lista_56, opzione_icd9, codEsenzione, referring_doctor_contratto, codRegione, io_id_paziente, motivo, codice_pacc, testata_2, piano_AIFA, tipo_indirizzo, tipo_impegnativa, marca_non_esente, marca_r, diagnosi, urgenza, marca_sra_s, marca_sra_r, marca_sra, marca_urg_b, marca_urg_d, marca_urg_p, marca_urg_u, io_id_prescrizione, codice_nomenclatore_tariffario);
    }
    
    private static void WriteNoteAndConditions(XmlQueryRuntime runtime, XPathNavigator contextNode, XPathNavigator tipo_accesso, XPathNavigator tipo_accesso_pngla, XPathNavigator nota_cuf_2, XPathNavigator nota_cuf_1, XPathNavigator marca_urg, XPathNavigator diagnosiConRao, XPathNavigator farmaci_stampa_icd9, XPathNavigator farmaci_lista_antibiotici, XPathNavigator farmaci_lista_56, XPathNavigator opzione_icd9, XPathNavigator codEsenzione, XPathNavigator referring_doctor_contratto, XPathNavigator codRegione, XPathNavigator io_id_paziente, XPathNavigator motivo, XPathNavigator codice_pacc, XPathNavigator testata_2, XPathNavigator piano_AIFA, XPathNavigator tipo_indirizzo, XPathNavigator tipo_impegnativa, XPathNavigator marca_non_esente, XPathNavigator marca_r, XPathNavigator diagnosi, XPathNavigator urgenza, XPathNavigator marca_sra_s, XPathNavigator marca_sra_r, XPathNavigator marca_sra, XPathNavigator marca_urg_b, XPathNavigator marca_urg_d, XPathNavigator marca_urg_p, XPathNavigator marca_urg_u, XPathNavigator io_id_prescrizione, XPathNavigator codice_nomenclatore_tariffario) {
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElementLocalName("NumeroNota");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
        
        if (string.Equals(tipo_impegnativa.Value, "A")) {
            output.StartElementContentUnchecked();
            XmlQueryOutput noteOutput = output;
            XPathNavigator rootNavigator = default(XPathNavigator), idNavigator = default(XPathNavigator);
            ElementContentIterator documentIterator = default(ElementContentIterator), groupIterator = default(ElementContentIterator);
            ElementContentIterator prescriptionIterator = default(ElementContentIterator), valueIterator = default(ElementContentIterator);
            rootNavigator = XmlQueryRuntime.SyncToNavigator(rootNavigator, contextNode);
            rootNavigator.MoveToRoot();
            documentIterator.Create(rootNavigator, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
            bool found = false;
            while (!found && documentIterator.MoveNext()) {
                groupIterator.Create(documentIterator.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                while (!found && groupIterator.MoveNext()) {
                    prescriptionIterator.Create(groupIterator.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
                    while (!found && prescriptionIterator.MoveNext()) {
                        idNavigator = XmlQueryRuntime.SyncToNavigator(idNavigator, prescriptionIterator.Current);
                        if (idNavigator.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(idNavigator.Value, io_id_prescrizione.Value)) {
                            valueIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(125), runtime.GetAtomizedName(1));
                            found = valueIterator.MoveNext();
                        }
                    }
                }
            }
            string noteNumber = found ? valueIterator.Current.Value : "";
            noteOutput.WriteStringUnchecked(noteNumber);
        }
        else if (string.Equals(tipo_impegnativa.Value, "V")) {
            output.StartElementContentUnchecked();
            XmlQueryOutput noteOutput = output;
            XPathNavigator rootNavigator = default(XPathNavigator), idNavigator = default(XPathNavigator);
            ElementContentIterator documentIterator = default(ElementContentIterator), groupIterator = default(ElementContentIterator);
            ElementContentIterator prescriptionIterator = default(ElementContentIterator), valueIterator = default(ElementContentIterator);
            rootNavigator = XmlQueryRuntime.SyncToNavigator(rootNavigator, contextNode);
            rootNavigator.MoveToRoot();
            documentIterator.Create(rootNavigator, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
            bool found = false;
            while (!found && documentIterator.MoveNext()) {
                groupIterator.Create(documentIterator.Current, runtime.GetAtomizedName(116), runtime.GetAtomizedName(1));
                while (!found && groupIterator.MoveNext()) {
                    prescriptionIterator.Create(groupIterator.Current, runtime.GetAtomizedName(117), runtime.GetAtomizedName(1));
                    while (!found && prescriptionIterator.MoveNext()) {
                        idNavigator = XmlQueryRuntime.SyncToNavigator(idNavigator, prescriptionIterator.Current);
                        if (idNavigator.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(idNavigator.Value, io_id_prescrizione.Value)) {
                            valueIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(125), runtime.GetAtomizedName(1));
                            found = valueIterator.MoveNext();
                        }
                    }
                }
            }
            string noteNumber = found ? valueIterator.Current.Value : "";
            noteOutput.WriteStringUnchecked(noteNumber);
        }
        output.WriteEndElement();
        output.WriteStartElementLocalName("CondErogabilita");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
        
        if (string.Equals(tipo_impegnativa.Value, "A")) {
            output.StartElementContentUnchecked();
            XmlQueryOutput conditionOutput = output;
            XPathNavigator rootNavigator = default(XPathNavigator), idNavigator = default(XPathNavigator);
            ElementContentIterator documentIterator = default(ElementContentIterator), groupIterator = default(ElementContentIterator);
            ElementContentIterator prescriptionIterator = default(ElementContentIterator), valueIterator = default(ElementContentIterator);
            rootNavigator = XmlQueryRuntime.SyncToNavigator(rootNavigator, contextNode);
            rootNavigator.MoveToRoot();
            documentIterator.Create(rootNavigator, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
            bool found = false;
            while (!found && documentIterator.MoveNext()) {
                groupIterator.Create(documentIterator.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                while (!found && groupIterator.MoveNext()) {
                    prescriptionIterator.Create(groupIterator.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
                    while (!found && prescriptionIterator.MoveNext()) {
                        idNavigator = XmlQueryRuntime.SyncToNavigator(idNavigator, prescriptionIterator.Current);
                        if (idNavigator.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(idNavigator.Value, io_id_prescrizione.Value)) {
                            valueIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(126), runtime.GetAtomizedName(1));
                            found = valueIterator.MoveNext();
                        }
                    }
                }
            }
            string condition = found ? valueIterator.Current.Value : "";
            conditionOutput.WriteStringUnchecked(condition);
        }
        else if (string.Equals(tipo_impegnativa.Value, "V")) {
            output.StartElementContentUnchecked();
            XmlQueryOutput conditionOutput = output;
            XPathNavigator rootNavigator = default(XPathNavigator), idNavigator = default(XPathNavigator);
            ElementContentIterator documentIterator = default(ElementContentIterator), groupIterator = default(ElementContentIterator);
            ElementContentIterator prescriptionIterator = default(ElementContentIterator), valueIterator = default(ElementContentIterator);
            rootNavigator = XmlQueryRuntime.SyncToNavigator(rootNavigator, contextNode);
            rootNavigator.MoveToRoot();
            documentIterator.Create(rootNavigator, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
            bool found = false;
            while (!found && documentIterator.MoveNext()) {
                groupIterator.Create(documentIterator.Current, runtime.GetAtomizedName(116), runtime.GetAtomizedName(1));
                while (!found && groupIterator.MoveNext()) {
                    prescriptionIterator.Create(groupIterator.Current, runtime.GetAtomizedName(117), runtime.GetAtomizedName(1));
                    while (!found && prescriptionIterator.MoveNext()) {
                        idNavigator = XmlQueryRuntime.SyncToNavigator(idNavigator, prescriptionIterator.Current);
                        if (idNavigator.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(idNavigator.Value, io_id_prescrizione.Value)) {
                            valueIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(126), runtime.GetAtomizedName(1));
                            found = valueIterator.MoveNext();
                        }
                    }
                }
            }
            string condition = found ? valueIterator.Current.Value : "";
            conditionOutput.WriteStringUnchecked(condition);
        }
        output.WriteEndElement();
        output.WriteStartElementLocalName("ApproprPrescrittiva");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
        
        if (string.Equals(tipo_impegnativa.Value, "A")) {
            output.StartElementContentUnchecked();
            XmlQueryOutput appropriatenessOutput = output;
            XPathNavigator rootNavigator = default(XPathNavigator), idNavigator = default(XPathNavigator);
            ElementContentIterator documentIterator = default(ElementContentIterator), groupIterator = default(ElementContentIterator);
            ElementContentIterator prescriptionIterator = default(ElementContentIterator), valueIterator = default(ElementContentIterator);
            rootNavigator = XmlQueryRuntime.SyncToNavigator(rootNavigator, contextNode);
            rootNavigator.MoveToRoot();
            documentIterator.Create(rootNavigator, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
            bool found = false;
            while (!found && documentIterator.MoveNext()) {
                groupIterator.Create(documentIterator.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                while (!found && groupIterator.MoveNext()) {
                    prescriptionIterator.Create(groupIterator.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
                    while (!found && prescriptionIterator.MoveNext()) {
                        idNavigator = XmlQueryRuntime.SyncToNavigator(idNavigator, prescriptionIterator.Current);
                        if (idNavigator.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(idNavigator.Value, io_id_prescrizione.Value)) {
                            valueIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(127), runtime.GetAtomizedName(1));
                            found = valueIterator.MoveNext();
                        }
                    }
                }
            }
            string appropriateness = found ? valueIterator.Current.Value : "";
            appropriatenessOutput.WriteStringUnchecked(appropriateness);
        }
        else if (string.Equals(tipo_impegnativa.Value, "V")) {
            output.StartElementContentUnchecked();
            XmlQueryOutput appropriatenessOutput = output;
            XPathNavigator rootNavigator = default(XPathNavigator), idNavigator = default(XPathNavigator);
            ElementContentIterator documentIterator = default(ElementContentIterator), groupIterator = default(ElementContentIterator);
            ElementContentIterator prescriptionIterator = default(ElementContentIterator), valueIterator = default(ElementContentIterator);
            rootNavigator = XmlQueryRuntime.SyncToNavigator(rootNavigator, contextNode);
            rootNavigator.MoveToRoot();
            documentIterator.Create(rootNavigator, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
            bool found = false;
            while (!found && documentIterator.MoveNext()) {
                groupIterator.Create(documentIterator.Current, runtime.GetAtomizedName(116), runtime.GetAtomizedName(1));
                while (!found && groupIterator.MoveNext()) {
                    prescriptionIterator.Create(groupIterator.Current, runtime.GetAtomizedName(117), runtime.GetAtomizedName(1));
                    while (!found && prescriptionIterator.MoveNext()) {
                        idNavigator = XmlQueryRuntime.SyncToNavigator(idNavigator, prescriptionIterator.Current);
                        if (idNavigator.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(idNavigator.Value, io_id_prescrizione.Value)) {
                            valueIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(127), runtime.GetAtomizedName(1));
                            found = valueIterator.MoveNext();
                        }
                    }
                }
            }
            string appropriateness = found ? valueIterator.Current.Value : "";
            appropriatenessOutput.WriteStringUnchecked(appropriateness);
        }
        output.WriteEndElement();
        
        WritePathologyAndSessions(runtime, contextNode, codice_nomenclatore_tariffario, io_id_prescrizione, marca_urg_u, marca_urg_p, marca_urg_d, marca_urg_b, marca_sra, marca_sra_r, marca_sra_s, urgenza, diagnosi, marca_r, marca_non_esente, tipo_impegnativa, tipo_indirizzo, piano_AIFA, testata_2, codice_pacc, motivo, io_id_paziente, codRegione, referring_doctor_contratto, codEsenzione, opzione_icd9, farmaci_lista_56, farmaci_lista_antibiotici, farmaci_stampa_icd9, diagnosiConRao, marca_urg, nota_cuf_1, nota_cuf_2, tipo_accesso_pngla, tipo_accesso);
    }
    
    private static void WritePathologyAndSessions(XmlQueryRuntime runtime, XPathNavigator contextNode, XPathNavigator codice_nomenclatore_tariffario, XPathNavigator io_id_prescrizione, XPathNavigator marca_urg_u, XPathNavigator marca_urg_p, XPathNavigator marca_urg_d, XPathNavigator marca_urg_b, XPathNavigator marca_sra, XPathNavigator marca_sra_r, XPathNavigator marca_sra_s, XPathNavigator urgenza, XPathNavigator diagnosi, XPathNavigator marca_r, XPathNavigator marca_non_esente, XPathNavigator tipo_impegnativa, XPathNavigator tipo_indirizzo, XPathNavigator piano_AIFA, XPathNavigator testata_2, XPathNavigator codice_pacc, XPathNavigator motivo, XPathNavigator io_id_paziente, XPathNavigator codRegione, XPathNavigator referring_doctor_contratto, XPathNavigator codEsenzione, XPathNavigator opzione_icd9, XPathNavigator farmaci_lista_56, XPathNavigator farmaci_lista_antibiotici, XPathNavigator farmaci_stampa_icd9, XPathNavigator diagnosiConRao, XPathNavigator marca_urg, XPathNavigator nota_cuf_1, XPathNavigator nota_cuf_2, XPathNavigator tipo_accesso_pngla, XPathNavigator tipo_accesso) {
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElementLocalName("Patologia");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
        
        if (string.Equals(tipo_impegnativa.Value, "A")) {
            output.StartElementContentUnchecked();
            XmlQueryOutput pathologyOutput = output;
            XPathNavigator rootNavigator = default(XPathNavigator), idNavigator = default(XPathNavigator);
            ElementContentIterator documentIterator = default(ElementContentIterator), groupIterator = default(ElementContentIterator);
            ElementContentIterator prescriptionIterator = default(ElementContentIterator), valueIterator = default(ElementContentIterator);
            rootNavigator = XmlQueryRuntime.SyncToNavigator(rootNavigator, contextNode);
            rootNavigator.MoveToRoot();
            documentIterator.Create(rootNavigator, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
            bool found = false;
            while (!found && documentIterator.MoveNext()) {
                groupIterator.Create(documentIterator.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                while (!found && groupIterator.MoveNext()) {
                    prescriptionIterator.Create(groupIterator.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
                    while (!found && prescriptionIterator.MoveNext()) {
                        idNavigator = XmlQueryRuntime.SyncToNavigator(idNavigator, prescriptionIterator.Current);
                        if (idNavigator.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(idNavigator.Value, io_id_prescrizione.Value)) {
                            valueIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(128), runtime.GetAtomizedName(1));
                            found = valueIterator.MoveNext();
                        }
                    }
                }
            }
            string pathology = found ? valueIterator.Current.Value : "";
            pathologyOutput.WriteStringUnchecked(pathology);
        }
        else if (string.Equals(tipo_impegnativa.Value, "V")) {
            output.StartElementContentUnchecked();
            XmlQueryOutput pathologyOutput = output;
            XPathNavigator rootNavigator = default(XPathNavigator), idNavigator = default(XPathNavigator);
            ElementContentIterator documentIterator = default(ElementContentIterator), groupIterator = default(ElementContentIterator);
            ElementContentIterator prescriptionIterator = default(ElementContentIterator), valueIterator = default(ElementContentIterator);
            rootNavigator = XmlQueryRuntime.SyncToNavigator(rootNavigator, contextNode);
            rootNavigator.MoveToRoot();
            documentIterator.Create(rootNavigator, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
            bool found = false;
            while (!found && documentIterator.MoveNext()) {
                groupIterator.Create(documentIterator.Current, runtime.GetAtomizedName(116), runtime.GetAtomizedName(1));
                while (!found && groupIterator.MoveNext()) {
                    prescriptionIterator.Create(groupIterator.Current, runtime.GetAtomizedName(117), runtime.GetAtomizedName(1));
                    while (!found && prescriptionIterator.MoveNext()) {
                        idNavigator = XmlQueryRuntime.SyncToNavigator(idNavigator, prescriptionIterator.Current);
                        if (idNavigator.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(idNavigator.Value, io_id_prescrizione.Value)) {
                            valueIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(128), runtime.GetAtomizedName(1));
                            found = valueIterator.MoveNext();
                        }
                    }
                }
            }
            string pathology = found ? valueIterator.Current.Value : "";
            pathologyOutput.WriteStringUnchecked(pathology);
        }
        output.WriteEndElement();
        output.WriteStartElementLocalName("numsedute");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
        output.WriteEndElement();
        output.WriteStartElementLocalName("modo_farmaco_stampato");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
        output.WriteEndElement();
    }
}
