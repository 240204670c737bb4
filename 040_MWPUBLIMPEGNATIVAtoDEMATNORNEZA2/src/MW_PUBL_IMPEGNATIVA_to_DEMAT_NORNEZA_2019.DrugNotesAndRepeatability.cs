/*
 * Writes a run of sibling prescription-detail elements for one drug entry to the query output. The
 * text comes from child elements of the context node, from caller-supplied navigator values, and
 * from a search under the context's grandparent. WriteNoteAndDrugDetails writes the note,
 * substitutability, motivation, tdl, dosage, duration, usage, preparation and validity elements.
 * It then hands off to WriteRepeatabilityAndPrescriptions, which writes the repeatability count
 * and two empty prescription elements. The element order is therefore fixed by this call chain.
 * Each element repeats the same eight namespace declarations, written between its start tag and
 * the start of its content.
 */
using System;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;
using System.Xml.Schema;
public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019 {
    /// <summary>
    /// Emits the elements from notaPrestazione through validitaFarm at the writer's current
    /// position, then delegates the rest. Only context, nota_prescizione, descrizione_farmaco_full,
    /// codice_motivo_per_non_sostituibile and io_id_prescrizione_farmaco are read here; all the
    /// navigator parameters are forwarded unchanged. Values that are missing in the input become
    /// empty strings or "N" rather than causing a failure.
    /// </summary>
    private static void WriteNoteAndDrugDetails(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator context, System.Xml.XPath.XPathNavigator confezioni_quantita, System.Xml.XPath.XPathNavigator io_id_prescrizione_farmaco, System.Xml.XPath.XPathNavigator nome_equivalenza, System.Xml.XPath.XPathNavigator codice_equivalenza, System.Xml.XPath.XPathNavigator modo_farmaco_stampato, System.Xml.XPath.XPathNavigator descrizione_farmaco, System.Xml.XPath.XPathNavigator descrizione_farmaco_temp, System.Xml.XPath.XPathNavigator descrizione_farmaco_full, System.Xml.XPath.XPathNavigator codice_aic_farmaco, System.Xml.XPath.XPathNavigator id_prescrizione, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_mw, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_siss, System.Xml.XPath.XPathNavigator quesito, System.Xml.XPath.XPathNavigator quesito_diagnostico, System.Xml.XPath.XPathNavigator codice_motivo_per_non_sostituibile, System.Xml.XPath.XPathNavigator nota_prescizione) {
        // These iterators are structs left at their default value; each one is initialised by its
        // own Create call before MoveNext is used, so no iterator carries state from an earlier
        // search.
        System.Xml.Xsl.Runtime.ElementContentIterator noteIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), noteTextIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), posologyNoteIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator parentNavigator = default(System.Xml.XPath.XPathNavigator), grandparentNavigator = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator groupIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), itemIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), flagIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), posologyIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), durationIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), usageIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), preparationIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator validityParentNavigator = default(System.Xml.XPath.XPathNavigator), validityGrandparentNavigator = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator validityGroupIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), validityItemIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), drugListIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), drugIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator drugAttributeNavigator = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator validityIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // All writes share this single XmlQueryOutput, so the order of the calls below is the
        // order of the elements in the result.
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // Namespace declarations must follow the start tag and come before
        // StartElementContentUnchecked, because the writer accepts no more declarations once
        // content has started.
        output.WriteStartElementLocalName(@"notaPrestazione");
        output.WriteNamespaceDeclarationUnchecked(@"m", @"http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked(@"soap-env", @"http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked(@"SOAP-ENC", @"http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked(@"xsd", @"http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked(@"xsi", @"http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked(@"msxsl", @"urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked(@"tool", @"http://www.vendor-tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked(@"my", @"my:my");
        output.StartElementContentUnchecked();
        // This looks up the first child element of context that matches the name pair (54, 1),
        // which is the preferred source for the note text.
        noteIterator.Create(context, runtime.GetAtomizedName(54), runtime.GetAtomizedName(1));
        string noteText;
        // The note is chosen by priority. First comes the context's child (54), then
        // nota_prescizione, then the child (55). A branch is taken only if its source is
        // non-empty, and a missing child reads as "".
        if ((!noteIterator.MoveNext() ? "" : noteIterator.Current.Value).Length > 0) {
            // A fresh iterator re-reads the same child, because the first one was consumed by the
            // length test.
            noteTextIterator.Create(context, runtime.GetAtomizedName(54), runtime.GetAtomizedName(1));
            // XPath substring is 1-based, so it keeps at most the first 256 characters. For
            // example, a 300-character note is cut to characters 1 through 256, while a
            // 40-character note passes through whole.
            noteText = System.Xml.Xsl.Runtime.XsltFunctions.Substring(!noteTextIterator.MoveNext() ? "" : noteTextIterator.Current.Value, 1.0, 256.0);
        } else if (nota_prescizione.Value.Length > 0) {
            // This fallback applies only when the context's child (54) is missing or empty. It
            // assumes nota_prescizione is a positioned navigator, and its text is cut to 256
            // characters in the same way.
            noteText = System.Xml.Xsl.Runtime.XsltFunctions.Substring(nota_prescizione.Value, 1.0, 256.0);
        } else {
            // The last fallback reads the same child (55) that later fills posologia, so the note
            // and the dosage text can be identical. If that child is also absent, notaPrestazione
            // is written empty.
            posologyNoteIterator.Create(context, runtime.GetAtomizedName(55), runtime.GetAtomizedName(1));
            noteText = System.Xml.Xsl.Runtime.XsltFunctions.Substring(!posologyNoteIterator.MoveNext() ? "" : posologyNoteIterator.Current.Value, 1.0, 256.0);
        }
        output.WriteStringUnchecked(noteText);
        output.WriteEndElement();
        output.WriteStartElementLocalName(@"flagNonSostituibile");
        output.WriteNamespaceDeclarationUnchecked(@"m", @"http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked(@"soap-env", @"http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked(@"SOAP-ENC", @"http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked(@"xsd", @"http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked(@"xsi", @"http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked(@"msxsl", @"urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked(@"tool", @"http://www.vendor-tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked(@"my", @"my:my");
        output.StartElementContentUnchecked();
        // This writes "S" when the full drug description contains the ® character and "N"
        // otherwise. For example, "Brand® 10 mg" gives "S" and "generic 10 mg" gives "N". The test
        // is an ordinal substring match.
        output.WriteStringUnchecked(!System.Xml.Xsl.Runtime.XsltFunctions.Contains(descrizione_farmaco_full.Value, "®") ? "N" : "S");
        output.WriteEndElement();
        output.WriteStartElementLocalName(@"codMotivazione");
        output.WriteNamespaceDeclarationUnchecked(@"m", @"http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked(@"soap-env", @"http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked(@"SOAP-ENC", @"http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked(@"xsd", @"http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked(@"xsi", @"http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked(@"msxsl", @"urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked(@"tool", @"http://www.vendor-tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked(@"my", @"my:my");
        // The same ® test as flagNonSostituibile decides this element. Content is written only
        // when the test is true, so codMotivazione carries the reason code only alongside an "S"
        // flag. Otherwise the element is closed with no content.
        if (System.Xml.Xsl.Runtime.XsltFunctions.Contains(descrizione_farmaco_full.Value, "®")) {
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(codice_motivo_per_non_sostituibile.Value);
        }
        output.WriteEndElement();
        output.WriteStartElementLocalName(@"tdl");
        output.WriteNamespaceDeclarationUnchecked(@"m", @"http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked(@"soap-env", @"http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked(@"SOAP-ENC", @"http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked(@"xsd", @"http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked(@"xsi", @"http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked(@"msxsl", @"urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked(@"tool", @"http://www.vendor-tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked(@"my", @"my:my");
        output.StartElementContentUnchecked();
        // The default is "N", which stays in place when the context has no grandparent or when no
        // matching flag is found.
        string tdlFlag = "N";
        // SyncToNavigator returns a separate navigator positioned on context, so the MoveToParent
        // calls below climb without moving the caller's context navigator.
        parentNavigator = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(parentNavigator, context);
        if (parentNavigator.MoveToParent()) {
            // The search root is the context's grandparent, so the scan covers the whole ancestor
            // subtree and not just the current entry.
            grandparentNavigator = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(grandparentNavigator, parentNavigator);
            if (grandparentNavigator.MoveToParent()) {
                // The search descends three levels: children (11) of the grandparent, their
                // children (12), then their children (56). It tests every such leaf and not just
                // the first one.
                groupIterator.Create(grandparentNavigator, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
                bool flagFound = false;
                // Each loop level checks flagFound, so the whole nested walk stops at the first
                // hit instead of visiting the remaining nodes.
                while (!flagFound && groupIterator.MoveNext()) {
                    itemIterator.Create(groupIterator.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
                    while (!flagFound && itemIterator.MoveNext()) {
                        flagIterator.Create(itemIterator.Current, runtime.GetAtomizedName(56), runtime.GetAtomizedName(1));
                        while (!flagFound && flagIterator.MoveNext()) {
                            // The comparison is exact and case-sensitive. Only the text "true"
                            // counts, so "TRUE", " true" or "1" leave tdl as "N".
                            if (string.Equals(flagIterator.Current.Value, "true")) {
                                flagFound = true;
                            }
                        }
                    }
                }
                if (flagFound) {
                    tdlFlag = "S";
                }
            }
        }
        output.WriteStringUnchecked(tdlFlag);
        output.WriteEndElement();
        output.WriteStartElementLocalName(@"posologia");
        output.WriteNamespaceDeclarationUnchecked(@"m", @"http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked(@"soap-env", @"http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked(@"SOAP-ENC", @"http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked(@"xsd", @"http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked(@"xsi", @"http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked(@"msxsl", @"urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked(@"tool", @"http://www.vendor-tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked(@"my", @"my:my");
        output.StartElementContentUnchecked();
        // This is the first child (55) of context, written unchanged and without truncation. An
        // absent child yields an empty posologia element.
        posologyIterator.Create(context, runtime.GetAtomizedName(55), runtime.GetAtomizedName(1));
        output.WriteStringUnchecked(!posologyIterator.MoveNext() ? "" : posologyIterator.Current.Value);
        output.WriteEndElement();
        output.WriteStartElementLocalName(@"durataTrattamento");
        output.WriteNamespaceDeclarationUnchecked(@"m", @"http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked(@"soap-env", @"http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked(@"SOAP-ENC", @"http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked(@"xsd", @"http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked(@"xsi", @"http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked(@"msxsl", @"urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked(@"tool", @"http://www.vendor-tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked(@"my", @"my:my");
        output.StartElementContentUnchecked();
        // This is the first child (57) of context, written unchanged. Only the first matching
        // child is read, so any later duplicates are ignored.
        durationIterator.Create(context, runtime.GetAtomizedName(57), runtime.GetAtomizedName(1));
        output.WriteStringUnchecked(!durationIterator.MoveNext() ? "" : durationIterator.Current.Value);
        output.WriteEndElement();
        output.WriteStartElementLocalName(@"modalitaImpiego");
        output.WriteNamespaceDeclarationUnchecked(@"m", @"http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked(@"soap-env", @"http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked(@"SOAP-ENC", @"http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked(@"xsd", @"http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked(@"xsi", @"http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked(@"msxsl", @"urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked(@"tool", @"http://www.vendor-tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked(@"my", @"my:my");
        output.StartElementContentUnchecked();
        // This is the first child (58) of context, with the same first-match and empty-on-absence
        // rules as the elements above.
        usageIterator.Create(context, runtime.GetAtomizedName(58), runtime.GetAtomizedName(1));
        output.WriteStringUnchecked(!usageIterator.MoveNext() ? "" : usageIterator.Current.Value);
        output.WriteEndElement();
        output.WriteStartElementLocalName(@"preparazFarmaceutica");
        output.WriteNamespaceDeclarationUnchecked(@"m", @"http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked(@"soap-env", @"http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked(@"SOAP-ENC", @"http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked(@"xsd", @"http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked(@"xsi", @"http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked(@"msxsl", @"urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked(@"tool", @"http://www.vendor-tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked(@"my", @"my:my");
        output.StartElementContentUnchecked();
        // This is the first child (59) of context, read in the same first-match, empty-on-absence
        // way.
        preparationIterator.Create(context, runtime.GetAtomizedName(59), runtime.GetAtomizedName(1));
        output.WriteStringUnchecked(!preparationIterator.MoveNext() ? "" : preparationIterator.Current.Value);
        output.WriteEndElement();
        output.WriteStartElementLocalName(@"validitaFarm");
        output.WriteNamespaceDeclarationUnchecked(@"m", @"http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked(@"soap-env", @"http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked(@"SOAP-ENC", @"http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked(@"xsd", @"http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked(@"xsi", @"http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked(@"msxsl", @"urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked(@"tool", @"http://www.vendor-tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked(@"my", @"my:my");
        output.StartElementContentUnchecked();
        // This stays empty when there is no grandparent, no drug entry matches the id, or the
        // matching entry lacks the validity child.
        string validity = "";
        // A separate synced navigator keeps this climb independent of the tdl search above and of
        // the caller's context.
        validityParentNavigator = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(validityParentNavigator, context);
        if (validityParentNavigator.MoveToParent()) {
            validityGrandparentNavigator = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(validityGrandparentNavigator, validityParentNavigator);
            if (validityGrandparentNavigator.MoveToParent()) {
                // The walk goes grandparent → (11) → (12) → (50) → (51), and each (51) element is
                // a candidate drug entry compared against io_id_prescrizione_farmaco.
                validityGroupIterator.Create(validityGrandparentNavigator, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
                bool validityFound = false;
                // validityFound is set only when a matching entry also has a (60) child. An entry
                // that matches the id but lacks that child does not stop the search, and later
                // matching entries are still examined.
                while (!validityFound && validityGroupIterator.MoveNext()) {
                    validityItemIterator.Create(validityGroupIterator.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
                    while (!validityFound && validityItemIterator.MoveNext()) {
                        drugListIterator.Create(validityItemIterator.Current, runtime.GetAtomizedName(50), runtime.GetAtomizedName(1));
                        while (!validityFound && drugListIterator.MoveNext()) {
                            drugIterator.Create(drugListIterator.Current, runtime.GetAtomizedName(51), runtime.GetAtomizedName(1));
                            while (!validityFound && drugIterator.MoveNext()) {
                                // The navigator is re-synced to the current entry for each
                                // candidate, because a successful MoveToAttribute leaves it on the
                                // attribute node and not on the element.
                                drugAttributeNavigator = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(drugAttributeNavigator, drugIterator.Current);
                                // Entries without the (28) attribute are skipped, so they can
                                // never supply a validity value.
                                if (drugAttributeNavigator.MoveToAttribute(runtime.GetAtomizedName(28), runtime.GetAtomizedName(1))) {
                                    // This is an ordinal, case-sensitive comparison with the
                                    // caller's prescription id. For example, "A12" does not match
                                    // "a12" or "A12 ".
                                    if (string.Equals(drugAttributeNavigator.Value, io_id_prescrizione_farmaco.Value)) {
                                        validityIterator.Create(drugIterator.Current, runtime.GetAtomizedName(60), runtime.GetAtomizedName(1));
                                        // Only the first (60) child of the first qualifying entry
                                        // is used, and its text is copied unchanged.
                                        if (validityIterator.MoveNext()) {
                                            validity = validityIterator.Current.Value;
                                            validityFound = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        output.WriteStringUnchecked(validity);
        output.WriteEndElement();
        // The remaining elements are written by a separate method. Calling it last keeps them
        // after validitaFarm in the output. Every navigator is forwarded, in a different parameter
        // order from this method's own signature.
        WriteRepeatabilityAndPrescriptions(runtime, context, nota_prescizione, codice_motivo_per_non_sostituibile, quesito_diagnostico, quesito, tipologia_della_ricetta_siss, tipologia_della_ricetta_mw, id_prescrizione, codice_aic_farmaco, descrizione_farmaco_full, descrizione_farmaco_temp, descrizione_farmaco, modo_farmaco_stampato, codice_equivalenza, nome_equivalenza, io_id_prescrizione_farmaco, confezioni_quantita);
    }

    /// <summary>
    /// This continues the run started by WriteNoteAndDrugDetails and relies on the same open output
    /// position. It writes numRipetibilita from a search keyed on io_id_prescrizione_farmaco,
    /// followed by prescrizione1 and prescrizione2. Only runtime, context and
    /// io_id_prescrizione_farmaco are read; the other parameters are accepted but not touched.
    /// </summary>
    private static void WriteRepeatabilityAndPrescriptions(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator context, System.Xml.XPath.XPathNavigator nota_prescizione, System.Xml.XPath.XPathNavigator codice_motivo_per_non_sostituibile, System.Xml.XPath.XPathNavigator quesito_diagnostico, System.Xml.XPath.XPathNavigator quesito, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_siss, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_mw, System.Xml.XPath.XPathNavigator id_prescrizione, System.Xml.XPath.XPathNavigator codice_aic_farmaco, System.Xml.XPath.XPathNavigator descrizione_farmaco_full, System.Xml.XPath.XPathNavigator descrizione_farmaco_temp, System.Xml.XPath.XPathNavigator descrizione_farmaco, System.Xml.XPath.XPathNavigator modo_farmaco_stampato, System.Xml.XPath.XPathNavigator codice_equivalenza, System.Xml.XPath.XPathNavigator nome_equivalenza, System.Xml.XPath.XPathNavigator io_id_prescrizione_farmaco, System.Xml.XPath.XPathNavigator confezioni_quantita) {
        System.Xml.XPath.XPathNavigator parentNavigator = default(System.Xml.XPath.XPathNavigator), grandparentNavigator = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator groupIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), itemIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), drugListIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), drugIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator drugAttributeNavigator = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator repeatabilityIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        output.WriteStartElementLocalName(@"numRipetibilita");
        output.WriteNamespaceDeclarationUnchecked(@"m", @"http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked(@"soap-env", @"http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked(@"SOAP-ENC", @"http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked(@"xsd", @"http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked(@"xsi", @"http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked(@"msxsl", @"urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked(@"tool", @"http://www.vendor-tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked(@"my", @"my:my");
        output.StartElementContentUnchecked();
        // This stays empty unless a drug entry under the grandparent matches the id and has a (61)
        // child.
        string repeatability = "";
        // The search uses a private synced navigator for the same reason as the validity search:
        // climbing must not move the caller's context.
        parentNavigator = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(parentNavigator, context);
        if (parentNavigator.MoveToParent()) {
            grandparentNavigator = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(grandparentNavigator, parentNavigator);
            if (grandparentNavigator.MoveToParent()) {
                // This repeats the validitaFarm path (11) → (12) → (50) → (51) with the same (28)
                // attribute match. Only the child that is read differs: (61) instead of (60).
                groupIterator.Create(grandparentNavigator, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
                // As in the validity search, a matching entry without a (61) child does not end
                // the walk. The search continues to later entries.
                bool repeatabilityFound = false;
                while (!repeatabilityFound && groupIterator.MoveNext()) {
                    itemIterator.Create(groupIterator.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
                    while (!repeatabilityFound && itemIterator.MoveNext()) {
                        drugListIterator.Create(itemIterator.Current, runtime.GetAtomizedName(50), runtime.GetAtomizedName(1));
                        while (!repeatabilityFound && drugListIterator.MoveNext()) {
                            drugIterator.Create(drugListIterator.Current, runtime.GetAtomizedName(51), runtime.GetAtomizedName(1));
                            while (!repeatabilityFound && drugIterator.MoveNext()) {
                                // The navigator is re-synced for each candidate, because a
                                // previous MoveToAttribute may have left it on an attribute node.
                                drugAttributeNavigator = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(drugAttributeNavigator, drugIterator.Current);
                                if (drugAttributeNavigator.MoveToAttribute(runtime.GetAtomizedName(28), runtime.GetAtomizedName(1))) {
                                    if (string.Equals(drugAttributeNavigator.Value, io_id_prescrizione_farmaco.Value)) {
                                        // The first (61) child of the first entry whose attribute
                                        // equals the prescription id supplies the count, copied as
                                        // text without any numeric check.
                                        repeatabilityIterator.Create(drugIterator.Current, runtime.GetAtomizedName(61), runtime.GetAtomizedName(1));
                                        if (repeatabilityIterator.MoveNext()) {
                                            repeatability = repeatabilityIterator.Current.Value;
                                            repeatabilityFound = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // The value is written as found. For example, an entry with id "7" and a (61) child "3"
        // gives numRipetibilita "3" when io_id_prescrizione_farmaco is "7".
        output.WriteStringUnchecked(repeatability);
        output.WriteEndElement();
        // prescrizione1 is closed straight after its namespace declarations, with no
        // StartElementContentUnchecked call, so it is always written as an element with no
        // content.
        output.WriteStartElementLocalName(@"prescrizione1");
        output.WriteNamespaceDeclarationUnchecked(@"m", @"http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked(@"soap-env", @"http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked(@"SOAP-ENC", @"http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked(@"xsd", @"http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked(@"xsi", @"http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked(@"msxsl", @"urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked(@"tool", @"http://www.vendor-tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked(@"my", @"my:my");
        output.WriteEndElement();
        // prescrizione2 follows the same pattern as prescrizione1 and is always empty. It is the
        // last element of the sequence begun in WriteNoteAndDrugDetails.
        output.WriteStartElementLocalName(@"prescrizione2");
        output.WriteNamespaceDeclarationUnchecked(@"m", @"http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked(@"soap-env", @"http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked(@"SOAP-ENC", @"http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked(@"xsd", @"http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked(@"xsi", @"http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked(@"msxsl", @"urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked(@"tool", @"http://www.vendor-tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked(@"my", @"my:my");
        output.WriteEndElement();
    }
}
