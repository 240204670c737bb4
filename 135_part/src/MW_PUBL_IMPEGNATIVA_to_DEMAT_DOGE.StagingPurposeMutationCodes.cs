using System;
using System.Collections;
using System.Collections.Generic;
using System.Resources;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;
using System.CodeDom.Compiler;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE {

    private static void aj(XmlQueryRuntime runtime, XPathNavigator contextNode, XPathNavigator MutazioneSystemName, XPathNavigator FinalitaSystemName, XPathNavigator StadiazioneSystemName, XPathNavigator descTempistiche, XPathNavigator tempistiche, XPathNavigator TempisticaTipo, XPathNavigator TempisticaMax, XPathNavigator TempisticaMin, XPathNavigator descrTestoLiberoNote, XPathNavigator codice_icd9_cm_problema_mw, XPathNavigator diagnosi, XPathNavigator marca_r, XPathNavigator contratto_medico_intestatario, XPathNavigator codRegione, XPathNavigator io_id_paziente, XPathNavigator piano_AIFA, XPathNavigator tipo_indirizzo, XPathNavigator tipo_impegnativa, XPathNavigator marca_non_esente, XPathNavigator descrizione_icd9_cm_problema_mw, XPathNavigator marca_sra_s, XPathNavigator marca_sra_r, XPathNavigator marca_sra, XPathNavigator marca_urg_b, XPathNavigator marca_urg_d, XPathNavigator marca_urg_p, XPathNavigator marca_urg_u, XPathNavigator marca_urg, XPathNavigator nota_cuf_1, XPathNavigator nota_cuf_2, double num_riga, XPathNavigator nota_cuf, XPathNavigator io_id_prescrizione, XPathNavigator codice_nomenclatore_tariffario, IList<XPathNavigator> nome_prescrizione, XPathNavigator non_sostituibile, XPathNavigator motivo_per_non_sostituibile, XPathNavigator solo_principio_attivo) {
        XmlQueryOutput output = runtime.Output;
        XmlQueryRuntime runtime1 = runtime;
        ElementContentIterator rootIter1 = default(ElementContentIterator);
        ElementContentIterator valueIter1 = default(ElementContentIterator);
        XPathNavigator rootNav1 = null;
        XPathNavigator itemNav1 = null;
        bool found1 = false;
        rootNav1 = SyncToNavigator(rootNav1, contextNode);
        rootNav1.MoveToRoot();
        rootIter1.Create(rootNav1, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
        string value1 = "";
        while (!found1 && rootIter1.MoveNext()) {
            ElementContentIterator groupIter1 = default(ElementContentIterator);
            groupIter1.Create(rootIter1.Current, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
            while (!found1 && groupIter1.MoveNext()) {
                ElementContentIterator itemIter1 = default(ElementContentIterator);
                itemIter1.Create(groupIter1.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                while (!found1 && itemIter1.MoveNext()) {
                    itemNav1 = SyncToNavigator(itemNav1, itemIter1.Current);
                    if (itemNav1.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(1))) {
                        if (string.Equals(itemNav1.Value, io_id_prescrizione.Value)) {
                            valueIter1.Create(itemIter1.Current, runtime.GetAtomizedName(113), runtime.GetAtomizedName(1));
                            if (valueIter1.MoveNext()) {
                                found1 = true;
                            }
                        }
                    }
                }
            }
        }
        if (found1) {
            value1 = valueIter1.Current.Value;
        }
        XPathNavigator stadiazioneCode;
        stadiazioneCode = runtime1.TextRtfConstruction(value1, "file:///c:/Users/dev.user/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE.xsl");
        XmlQueryRuntime runtime2 = runtime;
        ElementContentIterator rootIter2 = default(ElementContentIterator);
        ElementContentIterator valueIter2 = default(ElementContentIterator);
        XPathNavigator rootNav2 = null;
        XPathNavigator itemNav2 = null;
        bool found2 = false;
        rootNav2 = SyncToNavigator(rootNav2, contextNode);
        rootNav2.MoveToRoot();
        rootIter2.Create(rootNav2, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
        string value2 = "";
        while (!found2 && rootIter2.MoveNext()) {
            ElementContentIterator groupIter2 = default(ElementContentIterator);
            groupIter2.Create(rootIter2.Current, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
            while (!found2 && groupIter2.MoveNext()) {
                ElementContentIterator itemIter2 = default(ElementContentIterator);
                itemIter2.Create(groupIter2.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                while (!found2 && itemIter2.MoveNext()) {
                    itemNav2 = SyncToNavigator(itemNav2, itemIter2.Current);
                    if (itemNav2.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(1))) {
                        if (string.Equals(itemNav2.Value, io_id_prescrizione.Value)) {
                            valueIter2.Create(itemIter2.Current, runtime.GetAtomizedName(114), runtime.GetAtomizedName(1));
                            if (valueIter2.MoveNext()) {
                                found2 = true;
                            }
                        }
                    }
                }
            }
        }
        if (found2) {
            value2 = valueIter2.Current.Value;
        }
        XPathNavigator stadiazioneDisplay;
        stadiazioneDisplay = runtime2.TextRtfConstruction(value2, "file:///c:/Users/dev.user/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE.xsl");
        XmlQueryRuntime runtime3 = runtime;
        ElementContentIterator rootIter3 = default(ElementContentIterator);
        ElementContentIterator valueIter3 = default(ElementContentIterator);
        XPathNavigator rootNav3 = null;
        XPathNavigator itemNav3 = null;
        bool found3 = false;
        rootNav3 = SyncToNavigator(rootNav3, contextNode);
        rootNav3.MoveToRoot();
        rootIter3.Create(rootNav3, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
        string value3 = "";
        while (!found3 && rootIter3.MoveNext()) {
            ElementContentIterator groupIter3 = default(ElementContentIterator);
            groupIter3.Create(rootIter3.Current, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
            while (!found3 && groupIter3.MoveNext()) {
                ElementContentIterator itemIter3 = default(ElementContentIterator);
                itemIter3.Create(groupIter3.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                while (!found3 && itemIter3.MoveNext()) {
                    itemNav3 = SyncToNavigator(itemNav3, itemIter3.Current);
                    if (itemNav3.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(1))) {
                        if (string.Equals(itemNav3.Value, io_id_prescrizione.Value)) {
                            valueIter3.Create(itemIter3.Current, runtime.GetAtomizedName(115), runtime.GetAtomizedName(1));
                            if (valueIter3.MoveNext()) {
                                found3 = true;
                            }
                        }
                    }
                }
            }
        }
        if (found3) {
            value3 = valueIter3.Current.Value;
        }
        XPathNavigator finalitaCode;
        finalitaCode = runtime3.TextRtfConstruction(value3, "file:///c:/Users/dev.user/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE.xsl");
        XmlQueryRuntime runtime4 = runtime;
        ElementContentIterator rootIter4 = default(ElementContentIterator);
        ElementContentIterator valueIter4 = default(ElementContentIterator);
        XPathNavigator rootNav4 = null;
        XPathNavigator itemNav4 = null;
        bool found4 = false;
        rootNav4 = SyncToNavigator(rootNav4, contextNode);
        rootNav4.MoveToRoot();
        rootIter4.Create(rootNav4, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
        string value4 = "";
        while (!found4 && rootIter4.MoveNext()) {
            ElementContentIterator groupIter4 = default(ElementContentIterator);
            groupIter4.Create(rootIter4.Current, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
            while (!found4 && groupIter4.MoveNext()) {
                ElementContentIterator itemIter4 = default(ElementContentIterator);
                itemIter4.Create(groupIter4.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                while (!found4 && itemIter4.MoveNext()) {
                    itemNav4 = SyncToNavigator(itemNav4, itemIter4.Current);
                    if (itemNav4.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(1))) {
                        if (string.Equals(itemNav4.Value, io_id_prescrizione.Value)) {
                            valueIter4.Create(itemIter4.Current, runtime.GetAtomizedName(116), runtime.GetAtomizedName(1));
                            if (valueIter4.MoveNext()) {
                                found4 = true;
                            }
                        }
                    }
                }
            }
        }
        if (found4) {
            value4 = valueIter4.Current.Value;
        }
        XPathNavigator finalitaDisplay;
        finalitaDisplay = runtime4.TextRtfConstruction(value4, "file:///c:/Users/dev.user/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE.xsl");
        XmlQueryRuntime runtime5 = runtime;
        ElementContentIterator rootIter5 = default(ElementContentIterator);
        ElementContentIterator valueIter5 = default(ElementContentIterator);
        XPathNavigator rootNav5 = null;
        XPathNavigator itemNav5 = null;
        bool found5 = false;
        rootNav5 = SyncToNavigator(rootNav5, contextNode);
        rootNav5.MoveToRoot();
        rootIter5.Create(rootNav5, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
        string value5 = "";
        while (!found5 && rootIter5.MoveNext()) {
            ElementContentIterator groupIter5 = default(ElementContentIterator);
            groupIter5.Create(rootIter5.Current, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
            while (!found5 && groupIter5.MoveNext()) {
                ElementContentIterator itemIter5 = default(ElementContentIterator);
                itemIter5.Create(groupIter5.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                while (!found5 && itemIter5.MoveNext()) {
                    itemNav5 = SyncToNavigator(itemNav5, itemIter5.Current);
                    if (itemNav5.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(1))) {
                        if (string.Equals(itemNav5.Value, io_id_prescrizione.Value)) {
                            valueIter5.Create(itemIter5.Current, runtime.GetAtomizedName(117), runtime.GetAtomizedName(1));
                            if (valueIter5.MoveNext()) {
                                found5 = true;
                            }
                        }
                    }
                }
            }
        }
        if (found5) {
            value5 = valueIter5.Current.Value;
        }
        XPathNavigator mutazioneCode;
        mutazioneCode = runtime5.TextRtfConstruction(value5, "file:///c:/Users/dev.user/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE.xsl");
        XmlQueryRuntime runtime6 = runtime;
        ElementContentIterator rootIter6 = default(ElementContentIterator);
        ElementContentIterator valueIter6 = default(ElementContentIterator);
        XPathNavigator rootNav6 = null;
        XPathNavigator itemNav6 = null;
        bool found6 = false;
        rootNav6 = SyncToNavigator(rootNav6, contextNode);
        rootNav6.MoveToRoot();
        rootIter6.Create(rootNav6, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
        string value6 = "";
        while (!found6 && rootIter6.MoveNext()) {
            ElementContentIterator groupIter6 = default(ElementContentIterator);
            groupIter6.Create(rootIter6.Current, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
            while (!found6 && groupIter6.MoveNext()) {
                ElementContentIterator itemIter6 = default(ElementContentIterator);
                itemIter6.Create(groupIter6.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                while (!found6 && itemIter6.MoveNext()) {
                    itemNav6 = SyncToNavigator(itemNav6, itemIter6.Current);
                    if (itemNav6.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(1))) {
                        if (string.Equals(itemNav6.Value, io_id_prescrizione.Value)) {
                            valueIter6.Create(itemIter6.Current, runtime.GetAtomizedName(118), runtime.GetAtomizedName(1));
                            if (valueIter6.MoveNext()) {
                                found6 = true;
                            }
                        }
                    }
                }
            }
        }
        if (found6) {
            value6 = valueIter6.Current.Value;
        }
        XPathNavigator mutazioneDisplay;
        mutazioneDisplay = runtime6.TextRtfConstruction(value6, "file:///c:/Users/dev.user/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE.xsl");
        XPathNavigator hasAllCodes;
        hasAllCodes = runtime.TextRtfConstruction(stadiazioneCode.Value.Length <= 0 || stadiazioneDisplay.Value.Length <= 0 || finalitaCode.Value.Length <= 0 || finalitaDisplay.Value.Length <= 0 || mutazioneDisplay.Value.Length <= 0 || mutazioneCode.Value.Length <= 0 ? "false" : "true", "file:///c:/Users/dev.user/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE.xsl");
        {
            if (string.Equals(hasAllCodes.Value, "true")) {
                output.WriteStartElementLocalName("codes");
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("cd");
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("code");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked(stadiazioneCode.Value);
                output.WriteEndElementUnchecked("code");
                output.WriteStartElementUnchecked("displayName");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked(stadiazioneDisplay.Value);
                output.WriteEndElementUnchecked("displayName");
                output.WriteStartElementUnchecked("codeSystemName");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked(StadiazioneSystemName.Value);
                output.WriteEndElementUnchecked("codeSystemName");
                output.WriteStartElementUnchecked("codeSystem");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked("2.16.840.1.113883.2.9.2.50.6.37.1");
                output.WriteEndElementUnchecked("codeSystem");
                output.WriteEndElementUnchecked("cd");
                output.WriteStartElementUnchecked("cd");
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("code");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked(finalitaCode.Value);
                output.WriteEndElementUnchecked("code");
                output.WriteStartElementUnchecked("displayName");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked(finalitaDisplay.Value);
                output.WriteEndElementUnchecked("displayName");
                output.WriteStartElementUnchecked("codeSystemName");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked(FinalitaSystemName.Value);
                output.WriteEndElementUnchecked("codeSystemName");
                output.WriteStartElementUnchecked("codeSystem");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked("2.16.840.1.113883.2.9.2.50.6.37.2");
                output.WriteEndElementUnchecked("codeSystem");
                output.WriteEndElementUnchecked("cd");
                output.WriteStartElementUnchecked("cd");
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("code");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked(mutazioneCode.Value);
                output.WriteEndElementUnchecked("code");
                output.WriteStartElementUnchecked("displayName");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked(mutazioneDisplay.Value);
                output.WriteEndElementUnchecked("displayName");
                output.WriteStartElementUnchecked("codeSystemName");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked(MutazioneSystemName.Value);
                output.WriteEndElementUnchecked("codeSystemName");
                output.WriteStartElementUnchecked("codeSystem");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked("2.16.840.1.113883.2.9.2.50.6.37.3");
                output.WriteEndElementUnchecked("codeSystem");
                output.WriteEndElementUnchecked("cd");
                output.WriteEndElement();
            }
        }
        ak(runtime, contextNode, hasAllCodes, mutazioneDisplay, mutazioneCode, finalitaDisplay, finalitaCode, stadiazioneDisplay, stadiazioneCode, solo_principio_attivo, motivo_per_non_sostituibile, non_sostituibile, nome_prescrizione, codice_nomenclatore_tariffario, io_id_prescrizione, nota_cuf, num_riga, nota_cuf_2, nota_cuf_1, marca_urg, marca_urg_u, marca_urg_p, marca_urg_d, marca_urg_b, marca_sra, marca_sra_r, marca_sra_s, descrizione_icd9_cm_problema_mw, marca_non_esente, tipo_impegnativa, tipo_indirizzo, piano_AIFA, io_id_paziente, codRegione, contratto_medico_intestatario, marca_r, diagnosi, codice_icd9_cm_problema_mw, descrTestoLiberoNote, TempisticaMin, TempisticaMax, TempisticaTipo, tempistiche, descTempistiche, StadiazioneSystemName, FinalitaSystemName, MutazioneSystemName);
    }
}
