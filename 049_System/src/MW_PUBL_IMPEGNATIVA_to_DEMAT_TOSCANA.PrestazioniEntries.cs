/*
 * Turns each item element of the input into one entry element holding an observation, written to
 * the runtime output. The method walks two levels of child elements and numbers the items with one
 * running counter. For each item it reads its own children and attributes, and it looks up
 * matching detail records under the item's grandparent. It then derives a repeat count through a
 * chain of type flags. It writes the entry, observation, code, optional priorityCode and
 * repeatNumber elements, then passes the derived values and its parameters to ax before closing
 * observation and entry. Element and attribute names are fetched from runtime.GetAtomizedName by
 * index.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA {
  /// <summary>
  /// Only six parameters are read directly: the specialist catalogue OID and its version, and the
  /// urgency code, description, translation code and translation description. The others are only
  /// passed on to ax, after the derived per-item values, in reverse of their declared order. input
  /// must sit on the element whose children of name 26 contain the items of name 27. If there are
  /// no such children, nothing is written.
  /// </summary>
  private static void WritePrestazioniEntries(XmlQueryRuntime runtime, XPathNavigator input, XPathNavigator assistito_asl, XPathNavigator assistito_provincia, XPathNavigator codice_regione_di_convenzione, XPathNavigator codice_asl_di_convenzione, XPathNavigator nome_regione, XPathNavigator id_univoco_del_documento, XPathNavigator id_univoco_delle_revisioni, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator catalogo_accertamenti_nome, XPathNavigator catalogo_accertamenti_versione, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator OID_HL7_IT_codice_fiscale, XPathNavigator OID_HL7_IT_codice_regionale_mmg, XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, XPathNavigator tipologia_della_prescrizione_codice, XPathNavigator tipologia_della_prescrizione_descrizione, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator tipologia_della_ricetta_amb_dom, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator confidentiality_code, XPathNavigator data_compilazione, XPathNavigator ora_compilazione, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator medico_codice_regionale_mmg, XPathNavigator medico_codice_fiscale, XPathNavigator referring_doctor_contratto, XPathNavigator code_specializzazione, XPathNavigator code_specializzazione_displayname, XPathNavigator titolare_codice_fiscale, XPathNavigator tipo_impegnativa, XPathNavigator sintesi, XPathNavigator posologia_concatenata, XPathNavigator motivo_senza_posologia, XPathNavigator motivo, XPathNavigator oscurata, XPathNavigator DescrizioneDiagnosi, XPathNavigator CodDiagnosi, XPathNavigator tipo_di_prescrizione, XPathNavigator is_trasporto, XPathNavigator piano_AIFA, XPathNavigator assistito_regione, XPathNavigator barcode, XPathNavigator riquadro_numero_esenzione, XPathNavigator codice_mw_esenzione, XPathNavigator descrizione_mw_esenzione, XPathNavigator otto_per_regione, XPathNavigator codice_regionale_esenzione, XPathNavigator codice_nazionale_esenzione, XPathNavigator codice_esenzione, XPathNavigator codesystem_esenzione) {
    XmlQueryOutput output = runtime.Output;
    // Running 1-based position across all items of all groups. It is never reset per group, so two
    // groups of 2 and 3 items number their items 1 to 5.
    int counter = 0;
    ElementContentIterator groupIterator = default(ElementContentIterator);
    // Outer loop over the children of input with atomized name 26 (namespace index 1). Each one is
    // a group of items.
    groupIterator.Create(input, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));
    while (groupIterator.MoveNext()) {
      ElementContentIterator itemIterator = default(ElementContentIterator);
      // Inner loop over each group's children of name 27. Every iteration produces exactly one
      // entry element.
      itemIterator.Create(groupIterator.Current, runtime.GetAtomizedName(27), runtime.GetAtomizedName(1));
      while (itemIterator.MoveNext()) {
        counter++;
        XPathNavigator item = itemIterator.Current;
        // The counter goes through XPath number-to-string conversion, so 3 becomes "3" with no
        // decimal part. reference is then "prest_3", which is written as the value of
        // originalText/reference.
        XPathNavigator index = runtime.TextRtfConstruction(XsltConvert.ToString(XsltConvert.ToDouble(counter)), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
        XPathNavigator reference = runtime.TextRtfConstruction(string.Concat("prest_", index.Value), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");

        ElementContentIterator localCodeIterator = default(ElementContentIterator);
        localCodeIterator.Create(item, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
        // Only the first child of name 25 is read. localCodeText stays a plain string because it
        // is tested again later to decide whether field122 is read.
        string localCodeText = localCodeIterator.MoveNext() ? localCodeIterator.Current.Value : "";
        // When the local code is missing or empty, the translation code falls back to the literal
        // "NC".
        XPathNavigator translationCode = runtime.TextRtfConstruction(localCodeText.Length > 0 ? localCodeText : "NC", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");

        // Scans the item's children of name 94 in order and keeps the text of the first one that
        // has a child of name 95. The break skips any later groups. With no match, the code
        // attribute is written empty.
        string catalogCodeText = "";
        ElementContentIterator catalogGroupIterator = default(ElementContentIterator);
        catalogGroupIterator.Create(item, runtime.GetAtomizedName(94), runtime.GetAtomizedName(1));
        while (catalogGroupIterator.MoveNext()) {
          ElementContentIterator catalogCodeIterator = default(ElementContentIterator);
          catalogCodeIterator.Create(catalogGroupIterator.Current, runtime.GetAtomizedName(95), runtime.GetAtomizedName(1));
          if (catalogCodeIterator.MoveNext()) {
            catalogCodeText = catalogCodeIterator.Current.Value;
            break;
          }
        }
        XPathNavigator catalogCode = runtime.TextRtfConstruction(catalogCodeText, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");

        ElementContentIterator displayNameIterator = default(ElementContentIterator);
        displayNameIterator.Create(item, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
        // First child of name 81, or empty. It becomes the displayName attribute of the code
        // element.
        XPathNavigator displayName = runtime.TextRtfConstruction(displayNameIterator.MoveNext() ? displayNameIterator.Current.Value : "", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");

        // The navigator is cloned so that moving to the attribute leaves item on its element. An
        // item without attribute 85 gets an empty key, which later matches only detail records
        // whose own attribute 85 is also empty.
        XPathNavigator keyAttribute = item.Clone();
        XPathNavigator prestazioneKey = runtime.TextRtfConstruction(keyAttribute.MoveToAttribute(runtime.GetAtomizedName(85), runtime.GetAtomizedName(1)) ? keyAttribute.Value : "", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");

        // Climbs two levels from the item to its grandparent, then searches through names 7, 8, 83
        // and 84. It stops at the first detail whose attribute 85 equals the item key and that has
        // a child of name 86. A detail with a matching key but no such child does not stop the
        // search. The found flag ends every nested loop at once. With no grandparent or no match,
        // the text stays empty.
        string matchedValueText = "";
        XPathNavigator valueAncestor = item.Clone();
        if (valueAncestor.MoveToParent() && valueAncestor.MoveToParent()) {
          bool found = false;
          ElementContentIterator sectionIterator = default(ElementContentIterator);
          sectionIterator.Create(valueAncestor, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
          while (!found && sectionIterator.MoveNext()) {
            ElementContentIterator entryIterator = default(ElementContentIterator);
            entryIterator.Create(sectionIterator.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
            while (!found && entryIterator.MoveNext()) {
              ElementContentIterator listIterator = default(ElementContentIterator);
              listIterator.Create(entryIterator.Current, runtime.GetAtomizedName(83), runtime.GetAtomizedName(1));
              while (!found && listIterator.MoveNext()) {
                ElementContentIterator detailIterator = default(ElementContentIterator);
                detailIterator.Create(listIterator.Current, runtime.GetAtomizedName(84), runtime.GetAtomizedName(1));
                while (!found && detailIterator.MoveNext()) {
                  XPathNavigator detailKey = detailIterator.Current.Clone();
                  if (detailKey.MoveToAttribute(runtime.GetAtomizedName(85), runtime.GetAtomizedName(1)) && string.Equals(detailKey.Value, prestazioneKey.Value)) {
                    ElementContentIterator valueIterator = default(ElementContentIterator);
                    valueIterator.Create(detailIterator.Current, runtime.GetAtomizedName(86), runtime.GetAtomizedName(1));
                    if (valueIterator.MoveNext()) {
                      matchedValueText = valueIterator.Current.Value;
                      found = true;
                    }
                  }
                }
              }
            }
          }
        }
        XPathNavigator matchedValue = runtime.TextRtfConstruction(matchedValueText, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");

        // Same search path and key as the value lookup above, but it reads child 110 of the
        // matched detail. The two lookups run independently. If the first detail with a matching
        // key has only one of the two children, the value and the count can come from different
        // detail records.
        string matchedCountText = "";
        XPathNavigator countAncestor = item.Clone();
        if (countAncestor.MoveToParent() && countAncestor.MoveToParent()) {
          bool found = false;
          ElementContentIterator sectionIterator = default(ElementContentIterator);
          sectionIterator.Create(countAncestor, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
          while (!found && sectionIterator.MoveNext()) {
            ElementContentIterator entryIterator = default(ElementContentIterator);
            entryIterator.Create(sectionIterator.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
            while (!found && entryIterator.MoveNext()) {
              ElementContentIterator listIterator = default(ElementContentIterator);
              listIterator.Create(entryIterator.Current, runtime.GetAtomizedName(83), runtime.GetAtomizedName(1));
              while (!found && listIterator.MoveNext()) {
                ElementContentIterator detailIterator = default(ElementContentIterator);
                detailIterator.Create(listIterator.Current, runtime.GetAtomizedName(84), runtime.GetAtomizedName(1));
                while (!found && detailIterator.MoveNext()) {
                  XPathNavigator detailKey = detailIterator.Current.Clone();
                  if (detailKey.MoveToAttribute(runtime.GetAtomizedName(85), runtime.GetAtomizedName(1)) && string.Equals(detailKey.Value, prestazioneKey.Value)) {
                    ElementContentIterator valueIterator = default(ElementContentIterator);
                    valueIterator.Create(detailIterator.Current, runtime.GetAtomizedName(110), runtime.GetAtomizedName(1));
                    if (valueIterator.MoveNext()) {
                      matchedCountText = valueIterator.Current.Value;
                      found = true;
                    }
                  }
                }
              }
            }
          }
        }
        XPathNavigator matchedCount = runtime.TextRtfConstruction(matchedCountText, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");

        // Each flag records whether any child of name 111 has exactly the text N, G or C. Several
        // flags can be true at once. The branch order below then decides: N wins over G, G over C,
        // and C over transport.
        bool tipoN = false;
        bool tipoG = false;
        bool tipoC = false;
        ElementContentIterator tipoIterator = default(ElementContentIterator);
        tipoIterator.Create(item, runtime.GetAtomizedName(111), runtime.GetAtomizedName(1));
        while (tipoIterator.MoveNext()) {
          string tipoText = tipoIterator.Current.Value;
          if (string.Equals(tipoText, "N")) {
            tipoN = true;
          }
          if (string.Equals(tipoText, "G")) {
            tipoG = true;
          }
          if (string.Equals(tipoText, "C")) {
            tipoC = true;
          }
        }
        // Becomes true as soon as one child of name 112 converts to a number above zero. Empty or
        // non-numeric text converts to NaN, which compares false, so the scan continues.
        bool hasPositiveQuantity = false;
        ElementContentIterator positiveQuantityIterator = default(ElementContentIterator);
        positiveQuantityIterator.Create(item, runtime.GetAtomizedName(112), runtime.GetAtomizedName(1));
        while (!hasPositiveQuantity && positiveQuantityIterator.MoveNext()) {
          hasPositiveQuantity = XsltConvert.ToDouble(positiveQuantityIterator.Current.Value) > 0d;
        }
        // Set when any child of name 114 has exactly the text "true". Other spellings such as
        // "True" or "1" leave it false.
        bool trasporto = false;
        ElementContentIterator trasportoIterator = default(ElementContentIterator);
        trasportoIterator.Create(item, runtime.GetAtomizedName(114), runtime.GetAtomizedName(1));
        while (!trasporto && trasportoIterator.MoveNext()) {
          trasporto = string.Equals(trasportoIterator.Current.Value, "true");
        }
        // Only the first child of name 113 and the first child of name 112 are read here. The
        // quantity used in the divisions below can therefore differ from the positive quantity
        // found by the scan above.
        ElementContentIterator totalIterator = default(ElementContentIterator);
        totalIterator.Create(item, runtime.GetAtomizedName(113), runtime.GetAtomizedName(1));
        string totalText = totalIterator.MoveNext() ? totalIterator.Current.Value : "";
        ElementContentIterator quantityIterator = default(ElementContentIterator);
        quantityIterator.Create(item, runtime.GetAtomizedName(112), runtime.GetAtomizedName(1));
        string quantityText = quantityIterator.MoveNext() ? quantityIterator.Current.Value : "";

        // Picks the repeat count. N copies the total. G or C with a positive quantity reuse the
        // looked-up value when the looked-up count is above zero, and otherwise compute from total
        // and quantity. Transport items use a separate lookup, and any other item takes the
        // looked-up value. An empty count converts to NaN, so it never counts as above zero.
        string repeatText;
        if (tipoN) {
          repeatText = totalText;
        }
        else if (tipoG && hasPositiveQuantity) {
          if (XsltConvert.ToDouble(matchedCount.Value) > 0d) {
            repeatText = matchedValue.Value;
          }
          else {
            // Rounds the division up. Total 10 and quantity 3 give ceiling(3.33) = 4, and total 9
            // with quantity 3 gives 3. A non-numeric total or quantity gives NaN, which XPath
            // conversion writes as the text NaN.
            repeatText = XsltConvert.ToString(Math.Ceiling(XsltConvert.ToDouble(totalText) / XsltConvert.ToDouble(quantityText)));
          }
        }
        else if (tipoC && hasPositiveQuantity) {
          if (XsltConvert.ToDouble(matchedCount.Value) > 0d) {
            repeatText = matchedValue.Value;
          }
          else {
            double total = XsltConvert.ToDouble(totalText);
            double quantity = XsltConvert.ToDouble(quantityText);
            // Whole quotient plus remainder. Total 10 and quantity 3 give floor(3.33) + 1 = 4.
            // Total 9 and quantity 3 give 3 + 0 = 3. Total 7 and quantity 5 give 1 + 2 = 3. The C#
            // % operator on doubles keeps the sign of total.
            repeatText = XsltConvert.ToString(Math.Floor(total / quantity) + total % quantity);
          }
        }
        else if (trasporto) {
          // Same grandparent search shape as the value lookup, but it goes through names 115 and
          // 116 instead of 83 and 84. It still matches attribute 85 against the item key and reads
          // child 86. With no match, the repeat count is written empty.
          repeatText = "";
          XPathNavigator transportAncestor = item.Clone();
          if (transportAncestor.MoveToParent() && transportAncestor.MoveToParent()) {
            bool found = false;
            ElementContentIterator sectionIterator = default(ElementContentIterator);
            sectionIterator.Create(transportAncestor, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
            while (!found && sectionIterator.MoveNext()) {
              ElementContentIterator entryIterator = default(ElementContentIterator);
              entryIterator.Create(sectionIterator.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
              while (!found && entryIterator.MoveNext()) {
                ElementContentIterator listIterator = default(ElementContentIterator);
                listIterator.Create(entryIterator.Current, runtime.GetAtomizedName(115), runtime.GetAtomizedName(1));
                while (!found && listIterator.MoveNext()) {
                  ElementContentIterator detailIterator = default(ElementContentIterator);
                  detailIterator.Create(listIterator.Current, runtime.GetAtomizedName(116), runtime.GetAtomizedName(1));
                  while (!found && detailIterator.MoveNext()) {
                    XPathNavigator detailKey = detailIterator.Current.Clone();
                    if (detailKey.MoveToAttribute(runtime.GetAtomizedName(85), runtime.GetAtomizedName(1)) && string.Equals(detailKey.Value, prestazioneKey.Value)) {
                      ElementContentIterator valueIterator = default(ElementContentIterator);
                      valueIterator.Create(detailIterator.Current, runtime.GetAtomizedName(86), runtime.GetAtomizedName(1));
                      if (valueIterator.MoveNext()) {
                        repeatText = valueIterator.Current.Value;
                        found = true;
                      }
                    }
                  }
                }
              }
            }
          }
        }
        else {
          // Fallback for items with none of the flags, or with G or C but no positive quantity.
          // The result is empty when the earlier lookup found nothing.
          repeatText = matchedValue.Value;
        }
        XPathNavigator repeatNumber = runtime.TextRtfConstruction(repeatText, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");

        // Second key, taken from attribute 87 of the item. An item without that attribute gets an
        // empty key.
        XPathNavigator secondaryAttribute = item.Clone();
        XPathNavigator secondaryKey = runtime.TextRtfConstruction(secondaryAttribute.MoveToAttribute(runtime.GetAtomizedName(87), runtime.GetAtomizedName(1)) ? secondaryAttribute.Value : "", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");

        // Unlike the lookups above, this one goes only two levels below the grandparent, through
        // names 31 and 32. It takes the first detail whose attribute 87 matches the second key and
        // that has a child of name 33. With no match, the value stays empty.
        string secondaryValueText = "";
        XPathNavigator secondaryAncestor = item.Clone();
        if (secondaryAncestor.MoveToParent() && secondaryAncestor.MoveToParent()) {
          bool found = false;
          ElementContentIterator listIterator = default(ElementContentIterator);
          listIterator.Create(secondaryAncestor, runtime.GetAtomizedName(31), runtime.GetAtomizedName(1));
          while (!found && listIterator.MoveNext()) {
            ElementContentIterator detailIterator = default(ElementContentIterator);
            detailIterator.Create(listIterator.Current, runtime.GetAtomizedName(32), runtime.GetAtomizedName(1));
            while (!found && detailIterator.MoveNext()) {
              XPathNavigator detailKey = detailIterator.Current.Clone();
              if (detailKey.MoveToAttribute(runtime.GetAtomizedName(87), runtime.GetAtomizedName(1)) && string.Equals(detailKey.Value, secondaryKey.Value)) {
                ElementContentIterator valueIterator = default(ElementContentIterator);
                valueIterator.Create(detailIterator.Current, runtime.GetAtomizedName(33), runtime.GetAtomizedName(1));
                if (valueIterator.MoveNext()) {
                  secondaryValueText = valueIterator.Current.Value;
                  found = true;
                }
              }
            }
          }
        }
        XPathNavigator secondaryValue = runtime.TextRtfConstruction(secondaryValueText, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");

        // First child of name 109, or empty. Its exact text selects the access description further
        // down.
        ElementContentIterator accessTypeIterator = default(ElementContentIterator);
        accessTypeIterator.Create(item, runtime.GetAtomizedName(109), runtime.GetAtomizedName(1));
        XPathNavigator accessType = runtime.TextRtfConstruction(accessTypeIterator.MoveNext() ? accessTypeIterator.Current.Value : "", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");

        // Opens entry and observation in the namespace with prefix p, and declares the default and
        // xsi namespaces on entry. Both stay open through the rest of the item's output and are
        // closed by the two WriteEndElement calls after ax.
        output.WriteStartElement("p", "entry", "urn:hl7-org:v3epre");
        output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
        output.WriteStartElement("p", "observation", "urn:hl7-org:v3epre");
        {
          output.WriteStartAttributeUnchecked("classCode");
          output.WriteStringUnchecked("OBS");
          output.WriteEndAttributeUnchecked();
        }
        {
          output.WriteStartAttributeUnchecked("moodCode");
          output.WriteStringUnchecked("RQO");
          output.WriteEndAttributeUnchecked();
        }
        // StartElementContentUnchecked ends an element's attribute list, so every attribute of
        // that element must be written before it. The same pattern repeats for each element below.
        output.StartElementContentUnchecked();
        // The code element takes the catalogue code found above, the specialist catalogue OID and
        // version passed in as parameters, and the item's display name.
        output.WriteStartElementUnchecked("p", "code", "urn:hl7-org:v3epre");
        {
          output.WriteStartAttributeUnchecked("code");
          output.WriteStringUnchecked(catalogCode.Value);
          output.WriteEndAttributeUnchecked();
        }
        {
          output.WriteStartAttributeUnchecked("codeSystem");
          output.WriteStringUnchecked(OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche.Value);
          output.WriteEndAttributeUnchecked();
        }
        {
          output.WriteStartAttributeUnchecked("codeSystemName");
          output.WriteStringUnchecked("Catalogo Regione Toscana");
          output.WriteEndAttributeUnchecked();
        }
        {
          output.WriteStartAttributeUnchecked("codeSystemVersion");
          output.WriteStringUnchecked(codeSystemVersion_catalogo_prestazioni_specialistiche.Value);
          output.WriteEndAttributeUnchecked();
        }
        {
          output.WriteStartAttributeUnchecked("displayName");
          output.WriteStringUnchecked(displayName.Value);
          output.WriteEndAttributeUnchecked();
        }
        output.StartElementContentUnchecked();
        // originalText holds only a reference element, whose value is the "prest_" string built
        // from the counter.
        output.WriteStartElementUnchecked("p", "originalText", "urn:hl7-org:v3epre");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("p", "reference", "urn:hl7-org:v3epre");
        {
          output.WriteStartAttributeUnchecked("value");
          output.WriteStringUnchecked(reference.Value);
          output.WriteEndAttributeUnchecked();
        }
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("p", "reference", "urn:hl7-org:v3epre");
        output.WriteEndElementUnchecked("p", "originalText", "urn:hl7-org:v3epre");
        // translation carries the local code, or "NC", under a fixed code system literal and a
        // version of "-".
        output.WriteStartElementUnchecked("p", "translation", "urn:hl7-org:v3epre");
        {
          output.WriteStartAttributeUnchecked("code");
          output.WriteStringUnchecked(translationCode.Value);
          output.WriteEndAttributeUnchecked();
        }
        {
          output.WriteStartAttributeUnchecked("codeSystem");
          output.WriteStringUnchecked("2.16.840.1.113883.2.9.2.90.6.12");
          output.WriteEndAttributeUnchecked();
        }
        {
          output.WriteStartAttributeUnchecked("codeSystemName");
          output.WriteStringUnchecked("Nomenclatore Regione Toscana");
          output.WriteEndAttributeUnchecked();
        }
        {
          output.WriteStartAttributeUnchecked("codeSystemVersion");
          output.WriteStringUnchecked("-");
          output.WriteEndAttributeUnchecked();
        }
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("p", "translation", "urn:hl7-org:v3epre");
        output.WriteEndElementUnchecked("p", "code", "urn:hl7-org:v3epre");
        // priorityCode and its nested translation are written only when the urgency code passed in
        // is non-empty. Because the urgency values are parameters, every item of one call gets the
        // same priorityCode, or none.
        if (urgenza_della_prestazione_codice.Value.Length > 0) {
          output.WriteStartElementUnchecked("p", "priorityCode", "urn:hl7-org:v3epre");
          {
            output.WriteStartAttributeUnchecked("code");
            output.WriteStringUnchecked(urgenza_della_prestazione_codice.Value);
            output.WriteEndAttributeUnchecked();
          }
          {
            output.WriteStartAttributeUnchecked("codeSystem");
            output.WriteStringUnchecked("2.16.840.1.113883.5.7");
            output.WriteEndAttributeUnchecked();
          }
          {
            output.WriteStartAttributeUnchecked("codeSystemName");
            output.WriteStringUnchecked("Act Priority");
            output.WriteEndAttributeUnchecked();
          }
          {
            output.WriteStartAttributeUnchecked("displayName");
            output.WriteStringUnchecked(urgenza_della_prestazione_descrizione.Value);
            output.WriteEndAttributeUnchecked();
          }
          output.StartElementContentUnchecked();
          output.WriteStartElementUnchecked("p", "translation", "urn:hl7-org:v3epre");
          {
            output.WriteStartAttributeUnchecked("codeSystemName");
            output.WriteStringUnchecked("Priorita'' Ricetta");
            output.WriteEndAttributeUnchecked();
          }
          {
            output.WriteStartAttributeUnchecked("code");
            output.WriteStringUnchecked(urgenza_della_prestazione_translation_codice.Value);
            output.WriteEndAttributeUnchecked();
          }
          {
            output.WriteStartAttributeUnchecked("codeSystem");
            output.WriteStringUnchecked("2.16.840.1.113883.2.9.5.2.3");
            output.WriteEndAttributeUnchecked();
          }
          {
            output.WriteStartAttributeUnchecked("displayName");
            output.WriteStringUnchecked(urgenza_della_prestazione_translation_descrizione.Value);
            output.WriteEndAttributeUnchecked();
          }
          output.StartElementContentUnchecked();
          output.WriteEndElementUnchecked("p", "translation", "urn:hl7-org:v3epre");
          output.WriteEndElementUnchecked("p", "priorityCode", "urn:hl7-org:v3epre");
        }
        // repeatNumber is always written, even when the derived text is empty, in which case the
        // value attribute is empty.
        output.WriteStartElementUnchecked("p", "repeatNumber", "urn:hl7-org:v3epre");
        {
          output.WriteStartAttributeUnchecked("value");
          output.WriteStringUnchecked(repeatNumber.Value);
          output.WriteEndAttributeUnchecked();
        }
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("p", "repeatNumber", "urn:hl7-org:v3epre");

        // Maps access type "1" to "Primo Accesso" and "0" to "Altra tipologia di Accesso". Any
        // other text, including empty, gives an empty description.
        XPathNavigator accessTypeDescription = runtime.TextRtfConstruction(string.Equals(accessType.Value, "1") ? "Primo Accesso" : (string.Equals(accessType.Value, "0") ? "Altra tipologia di Accesso" : ""), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
        XPathNavigator fixedCode = runtime.TextRtfConstruction(secondaryValue.Value.Length > 0 ? "799.9" : "799.9", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");

        ElementContentIterator field117Iterator = default(ElementContentIterator);
        field117Iterator.Create(item, runtime.GetAtomizedName(117), runtime.GetAtomizedName(1));
        // First child of name 117, or empty.
        string field117Text = field117Iterator.MoveNext() ? field117Iterator.Current.Value : "";
        XPathNavigator field117 = runtime.TextRtfConstruction(field117Text.Length > 0 ? field117Text : "", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");

        ElementContentIterator esenzioneIterator = default(ElementContentIterator);
        esenzioneIterator.Create(item, runtime.GetAtomizedName(118), runtime.GetAtomizedName(1));
        // esenzione97 becomes true only when two conditions hold. The first child of name 118 must
        // start with "97" and be longer than two characters. At least one child of name 119 must
        // have text other than "97".
        string esenzioneText = esenzioneIterator.MoveNext() ? esenzioneIterator.Current.Value : "";
        bool esenzione97 = false;
        if (XsltFunctions.StartsWith(esenzioneText, "97") && esenzioneText.Length > 2) {
          ElementContentIterator esenzioneTypeIterator = default(ElementContentIterator);
          esenzioneTypeIterator.Create(item, runtime.GetAtomizedName(119), runtime.GetAtomizedName(1));
          while (!esenzione97 && esenzioneTypeIterator.MoveNext()) {
            esenzione97 = !string.Equals(esenzioneTypeIterator.Current.Value, "97");
          }
        }
        ElementContentIterator esenzioneCodeIterator = default(ElementContentIterator);
        esenzioneCodeIterator.Create(item, runtime.GetAtomizedName(120), runtime.GetAtomizedName(1));
        string esenzioneCodeText = esenzioneCodeIterator.MoveNext() ? esenzioneCodeIterator.Current.Value : "";
        // XPath substring is 1-based, so position 3 drops the first two characters: "97ABC"
        // becomes "ABC". Otherwise the first child of name 120 is used, or empty.
        XPathNavigator esenzioneCode = runtime.TextRtfConstruction(esenzione97 ? XsltFunctions.Substring(esenzioneText, 3d) : esenzioneCodeText, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");

        ElementContentIterator field121Iterator = default(ElementContentIterator);
        field121Iterator.Create(item, runtime.GetAtomizedName(121), runtime.GetAtomizedName(1));
        // First child of name 121, or empty.
        string field121Text = field121Iterator.MoveNext() ? field121Iterator.Current.Value : "";
        XPathNavigator field121 = runtime.TextRtfConstruction(field121Text.Length > 0 ? field121Text : "", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");

        ElementContentIterator esenzioneTypeValueIterator = default(ElementContentIterator);
        esenzioneTypeValueIterator.Create(item, runtime.GetAtomizedName(119), runtime.GetAtomizedName(1));
        string esenzioneTypeText = esenzioneTypeValueIterator.MoveNext() ? esenzioneTypeValueIterator.Current.Value : "";
        // When esenzione97 is set, the type is forced to "97". Otherwise the first child of name
        // 119 is copied, or empty.
        XPathNavigator esenzioneType = runtime.TextRtfConstruction(esenzione97 ? "97" : esenzioneTypeText, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");

        string field122Text = "";
        // field122 is read only when the local code is non-empty and starts with neither "MW" nor
        // "DRG". Both prefix tests are case-sensitive. In every other case it stays empty.
        if (localCodeText.Length > 0 && !XsltFunctions.StartsWith(localCodeText, "MW") && !XsltFunctions.StartsWith(localCodeText, "DRG")) {
          ElementContentIterator field122Iterator = default(ElementContentIterator);
          field122Iterator.Create(item, runtime.GetAtomizedName(122), runtime.GetAtomizedName(1));
          field122Text = field122Iterator.MoveNext() ? field122Iterator.Current.Value : "";
        }
        XPathNavigator field122 = runtime.TextRtfConstruction(field122Text, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");

        // Called while observation is still open. The derived per-item values come first, followed
        // by the method's parameters.
        ax(runtime, accessTypeDescription, accessType, fixedCode, secondaryValue, secondaryKey, repeatNumber, matchedCount, matchedValue, prestazioneKey, field117, esenzioneCode, field121, esenzioneType, field122, displayName, catalogCode, translationCode, reference, index, codesystem_esenzione, codice_esenzione, codice_nazionale_esenzione, codice_regionale_esenzione, otto_per_regione, descrizione_mw_esenzione, codice_mw_esenzione, riquadro_numero_esenzione, barcode, assistito_regione, piano_AIFA, is_trasporto, tipo_di_prescrizione, CodDiagnosi, DescrizioneDiagnosi, oscurata, motivo, motivo_senza_posologia, posologia_concatenata, sintesi, tipo_impegnativa, titolare_codice_fiscale, code_specializzazione_displayname, code_specializzazione, referring_doctor_contratto, medico_codice_fiscale, medico_codice_regionale_mmg, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione, confidentiality_code, urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice, tipologia_della_ricetta_amb_dom, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipologia_della_prescrizione_descrizione, tipologia_della_prescrizione_codice, OID_HL7_IT_codeSystem_note_AIFA, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codice_fiscale, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica, catalogo_accertamenti_versione, catalogo_accertamenti_nome, descrizione_generatore_identificativo_impegnativa, id_univoco_delle_revisioni, id_univoco_del_documento, nome_regione, codice_asl_di_convenzione, codice_regione_di_convenzione, assistito_provincia, assistito_asl);
        // Closes observation and then entry, in the reverse of the order in which they were
        // opened.
        output.WriteEndElement();
        output.WriteEndElement();
      }
    }
  }
}
