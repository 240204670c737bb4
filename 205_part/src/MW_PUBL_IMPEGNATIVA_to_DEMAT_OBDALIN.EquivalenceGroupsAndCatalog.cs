using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.Schema;
using System.Collections.Generic;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_OBDALIN {

    private static void cf(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator marca_urg_u, XPathNavigator marca_urg_p, XPathNavigator marca_urg_d, XPathNavigator marca_urg_b, XPathNavigator marca_sra, XPathNavigator marca_sra_r, XPathNavigator marca_sra_s, XPathNavigator urgenza, XPathNavigator diagnosi, XPathNavigator marca_r, XPathNavigator marca_non_esente, XPathNavigator tipo_impegnativa, XPathNavigator tipo_indirizzo, XPathNavigator piano_AIFA, XPathNavigator testata_2, XPathNavigator codice_pacc, XPathNavigator motivo, XPathNavigator io_id_paziente, XPathNavigator codRegione, XPathNavigator referring_doctor_contratto, XPathNavigator codEsenzione, XPathNavigator opzione_icd9, XPathNavigator farmaci_lista_56, XPathNavigator farmaci_lista_antibiotici, XPathNavigator farmaci_stampa_icd9, XPathNavigator diagnosiConRao, XPathNavigator marca_urg, XPathNavigator nota_cuf_1, XPathNavigator nota_cuf_2, double num_riga, XPathNavigator nota_cuf, XPathNavigator io_id_prescrizione, XPathNavigator codice_nomenclatore_tariffario, IList<XPathNavigator> nome_prescrizione, XPathNavigator non_sostituibile, XPathNavigator motivo_per_non_sostituibile, XPathNavigator solo_principio_attivo) {
        ElementContentIterator codeDocIter = default(ElementContentIterator);
        XPathNavigator codeRoot = default(XPathNavigator);
        ElementContentIterator codeListIter = default(ElementContentIterator);
        ElementContentIterator codeItemIter = default(ElementContentIterator);
        XPathNavigator codeItemNav = default(XPathNavigator);
        ElementContentIterator codeIter = default(ElementContentIterator);
        ElementContentIterator descrDocIter = default(ElementContentIterator);
        XPathNavigator descrRoot = default(XPathNavigator);
        ElementContentIterator descrListIter = default(ElementContentIterator);
        ElementContentIterator descrItemIter = default(ElementContentIterator);
        XPathNavigator descrItemNav = default(XPathNavigator);
        ElementContentIterator descrIter = default(ElementContentIterator);
        XmlQueryNodeSequence descrSequence = default(XmlQueryNodeSequence);
        ElementContentIterator longDescrDocIter = default(ElementContentIterator);
        XPathNavigator longDescrRoot = default(XPathNavigator);
        ElementContentIterator longDescrListIter = default(ElementContentIterator);
        ElementContentIterator longDescrItemIter = default(ElementContentIterator);
        XPathNavigator longDescrItemNav = default(XPathNavigator);
        ElementContentIterator longDescrIter = default(ElementContentIterator);
        XmlQueryOutput output = runtime.Output;
        if (string.Equals(tipo_impegnativa.Value, "F")) {
            if (string.Equals(motivo_per_non_sostituibile.Value, "4")) {
                output.WriteStartElementLocalName("CodGruppoEquival");
                output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
                output.WriteEndElement();
            }
            else {
                output.WriteStartElementLocalName("CodGruppoEquival");
                output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
                output.StartElementContentUnchecked();
                {
                    XmlQueryOutput codeOutput = output;
                    codeRoot = SyncToNavigator(codeRoot, current);
                    codeRoot.MoveToRoot();
                    codeDocIter.Create(codeRoot, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
                    bool codeFound = false;
                    while (!codeFound && codeDocIter.MoveNext()) {
                        codeListIter.Create(codeDocIter.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
                        while (!codeFound && codeListIter.MoveNext()) {
                            codeItemIter.Create(codeListIter.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
                            while (codeItemIter.MoveNext()) {
                                codeItemNav = SyncToNavigator(codeItemNav, codeItemIter.Current);
                                if (codeItemNav.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1))) {
                                    if (string.Equals(codeItemNav.Value, io_id_prescrizione.Value)) {
                                        codeIter.Create(codeItemIter.Current, runtime.GetAtomizedName(66), runtime.GetAtomizedName(1));
                                        if (codeIter.MoveNext()) {
                                            codeFound = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    string code = codeFound ? codeIter.Current.Value : "";
                    codeOutput.WriteStringUnchecked(code);
                    output.WriteEndElement();
                }
            }
        }
        else {
            output.WriteStartElementLocalName("CodGruppoEquival");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
            output.WriteEndElement();
        }
        if (string.Equals(tipo_impegnativa.Value, "F")) {
            if (string.Equals(motivo_per_non_sostituibile.Value, "4")) {
                output.WriteStartElementLocalName("DescrGruppoEquival");
                output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
                output.WriteEndElement();
            }
            else {
                XmlQueryRuntime descrRuntime = runtime;
                descrRoot = SyncToNavigator(descrRoot, current);
                descrRoot.MoveToRoot();
                descrDocIter.Create(descrRoot, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
                bool descrFound = false;
                while (!descrFound && descrDocIter.MoveNext()) {
                    descrListIter.Create(descrDocIter.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
                    while (!descrFound && descrListIter.MoveNext()) {
                        descrItemIter.Create(descrListIter.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
                        while (descrItemIter.MoveNext()) {
                            descrItemNav = SyncToNavigator(descrItemNav, descrItemIter.Current);
                            if (descrItemNav.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1))) {
                                if (string.Equals(descrItemNav.Value, io_id_prescrizione.Value)) {
                                    descrIter.Create(descrItemIter.Current, runtime.GetAtomizedName(67), runtime.GetAtomizedName(1));
                                    if (descrIter.MoveNext()) {
                                        descrFound = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                string descrText = descrFound ? descrIter.Current.Value : "";
                XPathNavigator descr = descrRuntime.TextRtfConstruction(descrText, "file:///c:/Projects/Commons/Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl");
                output.WriteStartElementLocalName("DescrGruppoEquival");
                output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
                output.StartElementContentUnchecked();
                {
                    XmlQueryOutput descrOutput = output;
                    runtime.StartRtfConstruction("file:///c:/Projects/Commons/Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out output);
                    XmlQueryRuntime callRuntime = runtime;
                    XmlQueryNodeSequence previousSequence = descrSequence;
                    XmlQueryRuntime textRuntime = runtime;
                    string descrValue;
                    if ((descr.Value.Length > 200)) {
                        longDescrRoot = SyncToNavigator(longDescrRoot, current);
                        longDescrRoot.MoveToRoot();
                        longDescrDocIter.Create(longDescrRoot, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
                        bool longDescrFound = false;
                        while (!longDescrFound && longDescrDocIter.MoveNext()) {
                            longDescrListIter.Create(longDescrDocIter.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
                            while (!longDescrFound && longDescrListIter.MoveNext()) {
                                longDescrItemIter.Create(longDescrListIter.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
                                while (longDescrItemIter.MoveNext()) {
                                    longDescrItemNav = SyncToNavigator(longDescrItemNav, longDescrItemIter.Current);
                                    if (longDescrItemNav.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1))) {
                                        if (string.Equals(longDescrItemNav.Value, io_id_prescrizione.Value)) {
                                            longDescrIter.Create(longDescrItemIter.Current, runtime.GetAtomizedName(68), runtime.GetAtomizedName(1));
                                            if (longDescrIter.MoveNext()) {
                                                longDescrFound = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        descrValue = longDescrFound ? longDescrIter.Current.Value : "";
                    }
                    else {
                        descrValue = descr.Value;
                    }
                    descrSequence = XmlQueryNodeSequence.CreateOrReuse(previousSequence, textRuntime.TextRtfConstruction(descrValue, "file:///c:/Projects/Commons/Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl"));
                    l(callRuntime, descrSequence);
                    descrOutput.WriteStringUnchecked(runtime.EndRtfConstruction(out output).Value);
                    output.WriteEndElement();
                }
            }
        }
        else {
            output.WriteStartElementLocalName("DescrGruppoEquival");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
            output.WriteEndElement();
        }
        cg(runtime, current, solo_principio_attivo, motivo_per_non_sostituibile, non_sostituibile, nome_prescrizione, codice_nomenclatore_tariffario, io_id_prescrizione, nota_cuf, num_riga, nota_cuf_2, nota_cuf_1, marca_urg, diagnosiConRao, farmaci_stampa_icd9, farmaci_lista_antibiotici, farmaci_lista_56, opzione_icd9, codEsenzione, referring_doctor_contratto, codRegione, io_id_paziente, motivo, codice_pacc, testata_2, piano_AIFA, tipo_indirizzo, tipo_impegnativa, marca_non_esente, marca_r, diagnosi, urgenza, marca_sra_s, marca_sra_r, marca_sra, marca_urg_b, marca_urg_d, marca_urg_p, marca_urg_u);
    }

    private static void cg(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator solo_principio_attivo, XPathNavigator motivo_per_non_sostituibile, XPathNavigator non_sostituibile, IList<XPathNavigator> nome_prescrizione, XPathNavigator codice_nomenclatore_tariffario, XPathNavigator io_id_prescrizione, XPathNavigator nota_cuf, double num_riga, XPathNavigator nota_cuf_2, XPathNavigator nota_cuf_1, XPathNavigator marca_urg, XPathNavigator diagnosiConRao, XPathNavigator farmaci_stampa_icd9, XPathNavigator farmaci_lista_antibiotici, XPathNavigator farmaci_lista_56, XPathNavigator opzione_icd9, XPathNavigator codEsenzione, XPathNavigator referring_doctor_contratto, XPathNavigator codRegione, XPathNavigator io_id_paziente, XPathNavigator motivo, XPathNavigator codice_pacc, XPathNavigator testata_2, XPathNavigator piano_AIFA, XPathNavigator tipo_indirizzo, XPathNavigator tipo_impegnativa, XPathNavigator marca_non_esente, XPathNavigator marca_r, XPathNavigator diagnosi, XPathNavigator urgenza, XPathNavigator marca_sra_s, XPathNavigator marca_sra_r, XPathNavigator marca_sra, XPathNavigator marca_urg_b, XPathNavigator marca_urg_d, XPathNavigator marca_urg_p, XPathNavigator marca_urg_u) {
        ElementContentIterator refDocIterA = default(ElementContentIterator);
        XPathNavigator refRootA = default(XPathNavigator);
        ElementContentIterator refListIterA = default(ElementContentIterator);
        ElementContentIterator refItemIterA = default(ElementContentIterator);
        XPathNavigator refItemNavA = default(XPathNavigator);
        ElementContentIterator refRowIterA = default(ElementContentIterator);
        ElementContentIterator refCatalogIterA = default(ElementContentIterator);
        ElementContentIterator catalogDocIterA = default(ElementContentIterator);
        XPathNavigator catalogRootA = default(XPathNavigator);
        ElementContentIterator catalogListIterA = default(ElementContentIterator);
        ElementContentIterator catalogItemIterA = default(ElementContentIterator);
        XPathNavigator catalogItemNavA = default(XPathNavigator);
        ElementContentIterator catalogRowIterA = default(ElementContentIterator);
        ElementContentIterator catalogCodeIterA = default(ElementContentIterator);
        ElementContentIterator refDocIterV = default(ElementContentIterator);
        XPathNavigator refRootV = default(XPathNavigator);
        ElementContentIterator refListIterV = default(ElementContentIterator);
        ElementContentIterator refItemIterV = default(ElementContentIterator);
        XPathNavigator refItemNavV = default(XPathNavigator);
        ElementContentIterator refRowIterV = default(ElementContentIterator);
        ElementContentIterator refCatalogIterV = default(ElementContentIterator);
        ElementContentIterator catalogDocIterV = default(ElementContentIterator);
        XPathNavigator catalogRootV = default(XPathNavigator);
        ElementContentIterator catalogListIterV = default(ElementContentIterator);
        ElementContentIterator catalogItemIterV = default(ElementContentIterator);
        XPathNavigator catalogItemNavV = default(XPathNavigator);
        ElementContentIterator catalogRowIterV = default(ElementContentIterator);
        ElementContentIterator catalogCodeIterV = default(ElementContentIterator);
        ElementContentIterator sessionsIter = default(ElementContentIterator);
        ElementContentIterator sessionsValueIter = default(ElementContentIterator);
        ElementContentIterator rowDocIterA = default(ElementContentIterator);
        XPathNavigator rowRootA = default(XPathNavigator);
        ElementContentIterator rowListIterA = default(ElementContentIterator);
        ElementContentIterator rowItemIterA = default(ElementContentIterator);
        XPathNavigator rowItemNavA = default(XPathNavigator);
        ElementContentIterator rowValueIterA = default(ElementContentIterator);
        ElementContentIterator rowDocIterV = default(ElementContentIterator);
        XPathNavigator rowRootV = default(XPathNavigator);
        ElementContentIterator rowListIterV = default(ElementContentIterator);
        ElementContentIterator rowItemIterV = default(ElementContentIterator);
        XPathNavigator rowItemNavV = default(XPathNavigator);
        ElementContentIterator rowValueIterV = default(ElementContentIterator);
        XmlQueryOutput output = runtime.Output;
        runtime.StartRtfConstruction("file:///c:/Projects/Commons/Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out output);
        if (string.Equals(codRegione.Value, "020")) {
            if (string.Equals(tipo_impegnativa.Value, "A")) {
                refRootA = SyncToNavigator(refRootA, current);
                refRootA.MoveToRoot();
                refDocIterA.Create(refRootA, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
                bool hasRegionRefA = false;
                while (!hasRegionRefA && refDocIterA.MoveNext()) {
                    refListIterA.Create(refDocIterA.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                    while (!hasRegionRefA && refListIterA.MoveNext()) {
                        refItemIterA.Create(refListIterA.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
                        while (!hasRegionRefA && refItemIterA.MoveNext()) {
                            refItemNavA = SyncToNavigator(refItemNavA, refItemIterA.Current);
                            if (refItemNavA.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(refItemNavA.Value, io_id_prescrizione.Value)) {
                                refRowIterA.Create(refItemIterA.Current, runtime.GetAtomizedName(120), runtime.GetAtomizedName(1));
                                while (!hasRegionRefA && refRowIterA.MoveNext()) {
                                    refCatalogIterA.Create(refRowIterA.Current, runtime.GetAtomizedName(129), runtime.GetAtomizedName(1));
                                    while (refCatalogIterA.MoveNext()) {
                                        if (string.Equals(refCatalogIterA.Current.Value, "REF_020000")) {
                                            hasRegionRefA = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (hasRegionRefA) {
                    XmlQueryOutput catalogOutputA = output;
                    catalogRootA = SyncToNavigator(catalogRootA, current);
                    catalogRootA.MoveToRoot();
                    catalogDocIterA.Create(catalogRootA, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
                    bool catalogFoundA = false;
                    while (!catalogFoundA && catalogDocIterA.MoveNext()) {
                        catalogListIterA.Create(catalogDocIterA.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                        while (!catalogFoundA && catalogListIterA.MoveNext()) {
                            catalogItemIterA.Create(catalogListIterA.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
                            while (!catalogFoundA && catalogItemIterA.MoveNext()) {
                                catalogItemNavA = SyncToNavigator(catalogItemNavA, catalogItemIterA.Current);
                                if (catalogItemNavA.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(catalogItemNavA.Value, io_id_prescrizione.Value)) {
                                    catalogRowIterA.Create(catalogItemIterA.Current, runtime.GetAtomizedName(120), runtime.GetAtomizedName(1));
                                    while (catalogRowIterA.MoveNext()) {
                                        catalogCodeIterA.Create(catalogRowIterA.Current, runtime.GetAtomizedName(121), runtime.GetAtomizedName(1));
                                        if (catalogCodeIterA.MoveNext()) {
                                            catalogFoundA = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    string catalogValueA = catalogFoundA ? catalogCodeIterA.Current.Value : "";
                    catalogOutputA.WriteStringUnchecked(catalogValueA);
                }
            }
            else {
                if (string.Equals(tipo_impegnativa.Value, "V")) {
                    refRootV = SyncToNavigator(refRootV, current);
                    refRootV.MoveToRoot();
                    refDocIterV.Create(refRootV, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
                    bool hasRegionRefV = false;
                    while (!hasRegionRefV && refDocIterV.MoveNext()) {
                        refListIterV.Create(refDocIterV.Current, runtime.GetAtomizedName(116), runtime.GetAtomizedName(1));
                        while (!hasRegionRefV && refListIterV.MoveNext()) {
                            refItemIterV.Create(refListIterV.Current, runtime.GetAtomizedName(117), runtime.GetAtomizedName(1));
                            while (!hasRegionRefV && refItemIterV.MoveNext()) {
                                refItemNavV = SyncToNavigator(refItemNavV, refItemIterV.Current);
                                if (refItemNavV.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(refItemNavV.Value, io_id_prescrizione.Value)) {
                                    refRowIterV.Create(refItemIterV.Current, runtime.GetAtomizedName(120), runtime.GetAtomizedName(1));
                                    while (!hasRegionRefV && refRowIterV.MoveNext()) {
                                        refCatalogIterV.Create(refRowIterV.Current, runtime.GetAtomizedName(129), runtime.GetAtomizedName(1));
                                        while (refCatalogIterV.MoveNext()) {
                                            if (string.Equals(refCatalogIterV.Current.Value, "REF_020000")) {
                                                hasRegionRefV = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (hasRegionRefV) {
                        XmlQueryOutput catalogOutputV = output;
                        catalogRootV = SyncToNavigator(catalogRootV, current);
                        catalogRootV.MoveToRoot();
                        catalogDocIterV.Create(catalogRootV, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
                        bool catalogFoundV = false;
                        while (!catalogFoundV && catalogDocIterV.MoveNext()) {
                            catalogListIterV.Create(catalogDocIterV.Current, runtime.GetAtomizedName(116), runtime.GetAtomizedName(1));
                            while (!catalogFoundV && catalogListIterV.MoveNext()) {
                                catalogItemIterV.Create(catalogListIterV.Current, runtime.GetAtomizedName(117), runtime.GetAtomizedName(1));
                                while (!catalogFoundV && catalogItemIterV.MoveNext()) {
                                    catalogItemNavV = SyncToNavigator(catalogItemNavV, catalogItemIterV.Current);
                                    if (catalogItemNavV.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(catalogItemNavV.Value, io_id_prescrizione.Value)) {
                                        catalogRowIterV.Create(catalogItemIterV.Current, runtime.GetAtomizedName(120), runtime.GetAtomizedName(1));
                                        while (catalogRowIterV.MoveNext()) {
                                            catalogCodeIterV.Create(catalogRowIterV.Current, runtime.GetAtomizedName(121), runtime.GetAtomizedName(1));
                                            if (catalogCodeIterV.MoveNext()) {
                                                catalogFoundV = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        string catalogValueV = catalogFoundV ? catalogCodeIterV.Current.Value : "";
                        catalogOutputV.WriteStringUnchecked(catalogValueV);
                    }
                }
            }
        }
        XPathNavigator catalog = runtime.EndRtfConstruction(out output);
        output.WriteStartElementLocalName("Catalog");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(catalog.Value);
        output.WriteEndElement();
        XmlQueryRuntime savedRuntime = runtime;
        XPathNavigator savedCurrent = current;
        runtime.StartRtfConstruction("file:///c:/Projects/Commons/Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out output);
        if ((string.Equals(codRegione.Value, "010") || (string.Equals(codRegione.Value, "041") || (string.Equals(codRegione.Value, "060") || (string.Equals(codRegione.Value, "070") || string.Equals(codRegione.Value, "160")))))) {
            sessionsIter.Create(current, runtime.GetAtomizedName(130), runtime.GetAtomizedName(1));
            bool hasSessions = false;
            while (sessionsIter.MoveNext()) {
                if ((XsltConvert.ToDouble(sessionsIter.Current.Value) > 0)) {
                    hasSessions = true;
                    break;
                }
            }
            if (hasSessions) {
                XmlQueryOutput sessionsOutput = output;
                string sessionsLabel = "N.SEDUTE: ";
                sessionsValueIter.Create(current, runtime.GetAtomizedName(130), runtime.GetAtomizedName(1));
                sessionsOutput.WriteStringUnchecked(string.Concat(sessionsLabel, (sessionsValueIter.MoveNext() ? sessionsValueIter.Current.Value : ""), " "));
            }
        }
        XPathNavigator sessions = runtime.EndRtfConstruction(out output);
        runtime.StartRtfConstruction("file:///c:/Projects/Commons/Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out output);
        if (string.Equals(tipo_impegnativa.Value, "A")) {
            {
                XmlQueryOutput rowOutputA = output;
                rowRootA = SyncToNavigator(rowRootA, current);
                rowRootA.MoveToRoot();
                rowDocIterA.Create(rowRootA, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
                bool rowFoundA = false;
                while (!rowFoundA && rowDocIterA.MoveNext()) {
                    rowListIterA.Create(rowDocIterA.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                    while (!rowFoundA && rowListIterA.MoveNext()) {
                        rowItemIterA.Create(rowListIterA.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
                        while (rowItemIterA.MoveNext()) {
                            rowItemNavA = SyncToNavigator(rowItemNavA, rowItemIterA.Current);
                            if (rowItemNavA.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1))) {
                                if (string.Equals(rowItemNavA.Value, io_id_prescrizione.Value)) {
                                    rowValueIterA.Create(rowItemIterA.Current, runtime.GetAtomizedName(125), runtime.GetAtomizedName(1));
                                    if (rowValueIterA.MoveNext()) {
                                        rowFoundA = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                string rowValueA = rowFoundA ? rowValueIterA.Current.Value : "";
                rowOutputA.WriteStringUnchecked(rowValueA);
            }
        }
        else {
            if (string.Equals(tipo_impegnativa.Value, "V")) {
                XmlQueryOutput rowOutputV = output;
                rowRootV = SyncToNavigator(rowRootV, current);
                rowRootV.MoveToRoot();
                rowDocIterV.Create(rowRootV, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
                bool rowFoundV = false;
                while (!rowFoundV && rowDocIterV.MoveNext()) {
                    rowListIterV.Create(rowDocIterV.Current, runtime.GetAtomizedName(116), runtime.GetAtomizedName(1));
                    while (!rowFoundV && rowListIterV.MoveNext()) {
                        rowItemIterV.Create(rowListIterV.Current, runtime.GetAtomizedName(117), runtime.GetAtomizedName(1));
                        while (rowItemIterV.MoveNext()) {
                            rowItemNavV = SyncToNavigator(rowItemNavV, rowItemIterV.Current);
                            if (rowItemNavV.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1))) {
                                if (string.Equals(rowItemNavV.Value, io_id_prescrizione.Value)) {
                                    rowValueIterV.Create(rowItemIterV.Current, runtime.GetAtomizedName(125), runtime.GetAtomizedName(1));
                                    if (rowValueIterV.MoveNext()) {
                                        rowFoundV = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                string rowValueV = rowFoundV ? rowValueIterV.Current.Value : "";
                rowOutputV.WriteStringUnchecked(rowValueV);
            }
        }
        ch(savedRuntime, savedCurrent, sessions, runtime.EndRtfConstruction(out output), catalog, marca_urg_u, marca_urg_p, marca_urg_d, marca_urg_b, marca_sra, marca_sra_r, marca_sra_s, urgenza, diagnosi, marca_r, marca_non_esente, tipo_impegnativa, tipo_indirizzo, piano_AIFA, testata_2, codice_pacc, motivo, io_id_paziente, codRegione, referring_doctor_contratto, codEsenzione, opzione_icd9, farmaci_lista_56, farmaci_lista_antibiotici, farmaci_stampa_icd9, diagnosiConRao, marca_urg, nota_cuf_1, nota_cuf_2, num_riga, nota_cuf, io_id_prescrizione, codice_nomenclatore_tariffario, nome_prescrizione, non_sostituibile, motivo_per_non_sostituibile, solo_principio_attivo);
    }
}
