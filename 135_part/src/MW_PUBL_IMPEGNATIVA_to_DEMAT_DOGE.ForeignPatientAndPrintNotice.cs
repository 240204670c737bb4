using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;

[GeneratedCodeAttribute(@"System.Xml.Xsl.XslCompiledTransform", @"4.0.0.0")]
public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE {
        private static void v(XmlQueryRuntime ap, XPathNavigator aq, XPathNavigator marca_urg, XPathNavigator marca_urg_u, XPathNavigator marca_urg_p, XPathNavigator marca_urg_d, XPathNavigator marca_urg_b, XPathNavigator marca_sra, XPathNavigator marca_sra_r, XPathNavigator marca_sra_s, XPathNavigator descrizione_icd9_cm_problema_mw, XPathNavigator marca_non_esente, XPathNavigator tipo_impegnativa, XPathNavigator tipo_indirizzo, XPathNavigator piano_AIFA, XPathNavigator io_id_paziente, XPathNavigator codRegione, XPathNavigator contratto_medico_intestatario, XPathNavigator marca_r, XPathNavigator diagnosi, XPathNavigator codice_icd9_cm_problema_mw) {
            XmlQueryOutput ar = ap.Output;
            if (HasReliableContract(ap, aq, @"EE") || HasReliableContract(ap, aq, @"UE") || HasReliableContract(ap, aq, @"NE") || HasReliableContract(ap, aq, @"NX")) {
                ar.WriteStartElementLocalName(@"StatoEstero");
                ar.StartElementContentUnchecked();
                ar.WriteStringUnchecked(FirstPatientDataValue(ap, aq, io_id_paziente, 68, 69));
                ar.WriteEndElement();
                ar.WriteStartElementLocalName(@"IstituzCompetente");
                ar.StartElementContentUnchecked();
                ar.WriteStringUnchecked(FirstPatientDataValue(ap, aq, io_id_paziente, 68, 42));
                ar.WriteEndElement();
                ar.WriteStartElementLocalName(@"NumIdentPers");
                ar.StartElementContentUnchecked();
                ar.WriteStringUnchecked(FirstPatientDataValue(ap, aq, io_id_paziente, 68, 70));
                ar.WriteEndElement();
                ar.WriteStartElementLocalName(@"NumIdentTess");
                ar.StartElementContentUnchecked();
                ar.WriteStringUnchecked(FirstPatientDataValue(ap, aq, io_id_paziente, 68, 41));
                ar.WriteEndElement();
                ar.WriteStartElementLocalName(@"DataNascitaEstero");
                ar.StartElementContentUnchecked();
                ar.WriteStringUnchecked(FirstPatientDataValue(ap, aq, io_id_paziente, 71, 72));
                ar.WriteEndElement();
                ar.WriteStartElementLocalName(@"DataScadTessera");
                ar.StartElementContentUnchecked();
                XmlQueryOutput expiryOutput = ar;
                ap.StartRtfConstruction(@"file:///c:/Users/developer/source/repos/GarneNo/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE.xsl", out ar);
                XmlQueryNodeSequence expiryDates = XmlQueryNodeSequence.CreateOrReuse(null);
                AddPatientDataNodes(ap, aq, io_id_paziente, 68, 73, expiryDates, false);
                e(ap, expiryDates, @"/", @"-");
                expiryOutput.WriteStringUnchecked(ap.EndRtfConstruction(out ar).Value);
                ar.WriteEndElement();
            }
            else {
                ar.WriteStartElementLocalName(@"StatoEstero");
                ar.WriteEndElement();
                ar.WriteStartElementLocalName(@"IstituzCompetente");
                ar.WriteEndElement();
                ar.WriteStartElementLocalName(@"NumIdentPers");
                ar.WriteEndElement();
                ar.WriteStartElementLocalName(@"NumIdentTess");
                ar.WriteEndElement();
                ar.WriteStartElementLocalName(@"DataNascitaEstero");
                ar.WriteEndElement();
                ar.WriteStartElementLocalName(@"DataScadTessera");
                ar.WriteEndElement();
            }
            w(ap, aq, codice_icd9_cm_problema_mw, diagnosi, marca_r, contratto_medico_intestatario, codRegione, io_id_paziente, piano_AIFA, tipo_indirizzo, tipo_impegnativa, marca_non_esente, descrizione_icd9_cm_problema_mw, marca_sra_s, marca_sra_r, marca_sra, marca_urg_b, marca_urg_d, marca_urg_p, marca_urg_u, marca_urg);
        }

        private static void w(XmlQueryRuntime ap, XPathNavigator aq, XPathNavigator codice_icd9_cm_problema_mw, XPathNavigator diagnosi, XPathNavigator marca_r, XPathNavigator contratto_medico_intestatario, XPathNavigator codRegione, XPathNavigator io_id_paziente, XPathNavigator piano_AIFA, XPathNavigator tipo_indirizzo, XPathNavigator tipo_impegnativa, XPathNavigator marca_non_esente, XPathNavigator descrizione_icd9_cm_problema_mw, XPathNavigator marca_sra_s, XPathNavigator marca_sra_r, XPathNavigator marca_sra, XPathNavigator marca_urg_b, XPathNavigator marca_urg_d, XPathNavigator marca_urg_p, XPathNavigator marca_urg_u, XPathNavigator marca_urg) {
            XmlQueryOutput ar = ap.Output;
            ar.WriteStartElementLocalName(@"stampainformativa");
            ar.StartElementContentUnchecked();
            ElementContentIterator printFlag = default(ElementContentIterator);
            printFlag.Create(aq, ap.GetAtomizedName(74), ap.GetAtomizedName(1));
            ar.WriteStringUnchecked(!printFlag.MoveNext() ? "" : printFlag.Current.Value);
            ar.WriteEndElement();

            ap.StartRtfConstruction(@"file:///c:/Users/developer/source/repos/GarneNo/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE.xsl", out ar);
            XmlQueryNodeSequence firstNodes = XmlQueryNodeSequence.CreateOrReuse(null);
            ElementContentIterator firstIterator = default(ElementContentIterator);
            firstIterator.Create(aq, ap.GetAtomizedName(75), ap.GetAtomizedName(1));
            while (firstIterator.MoveNext()) {
                firstNodes.AddClone(firstIterator.Current);
            }
            e(ap, firstNodes, @"/", @"");
            XPathNavigator firstFragment = ap.EndRtfConstruction(out ar);

            ap.StartRtfConstruction(@"file:///c:/Users/developer/source/repos/GarneNo/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE.xsl", out ar);
            XmlQueryNodeSequence secondNodes = XmlQueryNodeSequence.CreateOrReuse(null);
            ElementContentIterator secondIterator = default(ElementContentIterator);
            secondIterator.Create(aq, ap.GetAtomizedName(76), ap.GetAtomizedName(1));
            while (secondIterator.MoveNext()) {
                secondNodes.AddClone(secondIterator.Current);
            }
            e(ap, secondNodes, @"/", @"");
            x(ap, aq, firstFragment, ap.EndRtfConstruction(out ar), marca_urg, marca_urg_u, marca_urg_p, marca_urg_d, marca_urg_b, marca_sra, marca_sra_r, marca_sra_s, descrizione_icd9_cm_problema_mw, marca_non_esente, tipo_impegnativa, tipo_indirizzo, piano_AIFA, io_id_paziente, codRegione, contratto_medico_intestatario, marca_r, diagnosi, codice_icd9_cm_problema_mw);
        }

        private static bool HasReliableContract(XmlQueryRuntime ap, XPathNavigator aq, string contractCode) {
            ElementContentIterator contracts = default(ElementContentIterator);
            contracts.Create(aq, ap.GetAtomizedName(28), ap.GetAtomizedName(1));
            while (contracts.MoveNext()) {
                if (string.Equals(contracts.Current.Value, contractCode)) {
                    return true;
                }
            }
            return false;
        }

        private static string FirstPatientDataValue(XmlQueryRuntime ap, XPathNavigator aq, XPathNavigator io_id_paziente, int sectionAtom, int fieldAtom) {
            XmlQueryNodeSequence nodes = XmlQueryNodeSequence.CreateOrReuse(null);
            AddPatientDataNodes(ap, aq, io_id_paziente, sectionAtom, fieldAtom, nodes, true);
            return nodes.Count == 0 ? "" : nodes[0].Value;
        }

        private static void AddPatientDataNodes(XmlQueryRuntime ap, XPathNavigator aq, XPathNavigator io_id_paziente, int sectionAtom, int fieldAtom, XmlQueryNodeSequence nodes, bool firstOnly) {
            XPathNavigator root = null;
            XPathNavigator idAttribute = null;
            root = SyncToNavigator(root, aq);
            root.MoveToRoot();
            ElementContentIterator patients = default(ElementContentIterator);
            patients.Create(root, ap.GetAtomizedName(4), ap.GetAtomizedName(1));
            while (patients.MoveNext()) {
                ElementContentIterator ios = default(ElementContentIterator);
                ios.Create(patients.Current, ap.GetAtomizedName(5), ap.GetAtomizedName(1));
                while (ios.MoveNext()) {
                    ElementContentIterator attributes = default(ElementContentIterator);
                    attributes.Create(ios.Current, ap.GetAtomizedName(6), ap.GetAtomizedName(1));
                    while (attributes.MoveNext()) {
                        idAttribute = SyncToNavigator(idAttribute, attributes.Current);
                        if (!idAttribute.MoveToAttribute(ap.GetAtomizedName(3), ap.GetAtomizedName(1)) || !string.Equals(idAttribute.Value, io_id_paziente.Value)) {
                            continue;
                        }
                        ElementContentIterator data = default(ElementContentIterator);
                        data.Create(attributes.Current, ap.GetAtomizedName(7), ap.GetAtomizedName(1));
                        while (data.MoveNext()) {
                            ElementContentIterator sections = default(ElementContentIterator);
                            sections.Create(data.Current, ap.GetAtomizedName(sectionAtom), ap.GetAtomizedName(1));
                            while (sections.MoveNext()) {
                                ElementContentIterator fields = default(ElementContentIterator);
                                fields.Create(sections.Current, ap.GetAtomizedName(fieldAtom), ap.GetAtomizedName(1));
                                while (fields.MoveNext()) {
                                    nodes.AddClone(fields.Current);
                                    if (firstOnly) {
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
