/*
 * Writes one participant element with typeCode DST into the transform's output and then passes the
 * rest of its content to ao. The realmCode and code children take their values from leaf elements
 * found under the prescrizione node along a fixed four-step child path. Each value is read by a
 * depth-first search that keeps the first match. All writing goes through the runtime's single
 * XmlQueryOutput. Elements are opened here, partly filled by ao, and closed here again, so ao must
 * return with its own elements balanced. Only prescrizione is read here; every other navigator is
 * passed through to ao.
 */
using System.Xml.Schema;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA {
  /// <summary>
  /// Parameter order matters. ao receives prescrizione first and then every other navigator in
  /// exactly the reverse of the order declared here, so adding or moving a parameter means changing
  /// this signature, ao's signature and the call together.
  /// </summary>
  private static void an(XmlQueryRuntime runtime, XPathNavigator prescrizione, XPathNavigator codesystem_esenzione, XPathNavigator codice_esenzione, XPathNavigator codice_nazionale_esenzione, XPathNavigator codice_regionale_esenzione, XPathNavigator otto_per_regione, XPathNavigator descrizione_mw_esenzione, XPathNavigator codice_mw_esenzione, XPathNavigator riquadro_numero_esenzione, XPathNavigator barcode, XPathNavigator assistito_regione, XPathNavigator piano_AIFA, XPathNavigator is_trasporto, XPathNavigator tipo_di_prescrizione, XPathNavigator CodDiagnosi, XPathNavigator DescrizioneDiagnosi, XPathNavigator oscurata, XPathNavigator motivo, XPathNavigator motivo_senza_posologia, XPathNavigator posologia_concatenata, XPathNavigator sintesi, XPathNavigator tipo_impegnativa, XPathNavigator titolare_codice_fiscale, XPathNavigator code_specializzazione_displayname, XPathNavigator code_specializzazione, XPathNavigator referring_doctor_contratto, XPathNavigator medico_codice_fiscale, XPathNavigator medico_codice_regionale_mmg, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator ora_compilazione, XPathNavigator data_compilazione, XPathNavigator confidentiality_code, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator tipologia_della_ricetta_amb_dom, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipologia_della_prescrizione_descrizione, XPathNavigator tipologia_della_prescrizione_codice, XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, XPathNavigator OID_HL7_IT_codice_regionale_mmg, XPathNavigator OID_HL7_IT_codice_fiscale, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator catalogo_accertamenti_versione, XPathNavigator catalogo_accertamenti_nome, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator id_univoco_delle_revisioni, XPathNavigator id_univoco_del_documento, XPathNavigator nome_regione, XPathNavigator codice_asl_di_convenzione, XPathNavigator codice_regione_di_convenzione, XPathNavigator assistito_provincia, XPathNavigator assistito_asl, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni, XPathNavigator classCode, XPathNavigator n_prescrizione_2, XPathNavigator id_item_prescrizione_2, XPathNavigator codice_locale_prestazione, XPathNavigator io_id_problema, XPathNavigator codice_icd9_cm_problema_mw, XPathNavigator codice_icd9_cm, XPathNavigator AndataRitornoMW, XPathNavigator AndataRitornoCodice, XPathNavigator AndataRitornoDescrizione) {
    // ElementContentIterator is a struct, so each one is declared once and reset by Create before
    // use. The 25 iterators form five groups of five, one group per lookup and one iterator per
    // path level, so no lookup disturbs another's position.
    ElementContentIterator iter = default(ElementContentIterator), iter2 = default(ElementContentIterator), iter3 = default(ElementContentIterator), iter4 = default(ElementContentIterator), iter5 = default(ElementContentIterator);
    ElementContentIterator iter6 = default(ElementContentIterator), iter7 = default(ElementContentIterator), iter8 = default(ElementContentIterator), iter9 = default(ElementContentIterator), iter10 = default(ElementContentIterator);
    ElementContentIterator iter11 = default(ElementContentIterator), iter12 = default(ElementContentIterator), iter13 = default(ElementContentIterator), iter14 = default(ElementContentIterator), iter15 = default(ElementContentIterator);
    ElementContentIterator iter16 = default(ElementContentIterator), iter17 = default(ElementContentIterator), iter18 = default(ElementContentIterator), iter19 = default(ElementContentIterator), iter20 = default(ElementContentIterator);
    ElementContentIterator iter21 = default(ElementContentIterator), iter22 = default(ElementContentIterator), iter23 = default(ElementContentIterator), iter24 = default(ElementContentIterator), iter25 = default(ElementContentIterator);
    // The runtime's shared writer receives everything for this element, including what ao writes
    // later.
    XmlQueryOutput output = runtime.Output;
    // Opens participant with prefix p bound to urn:hl7-org:v3epre. The next two calls declare the
    // default HL7 v3 namespace and the xsi prefix on this same start tag, so they must come before
    // any attribute or child.
    output.WriteStartElement(
    "p", 
    "participant", 
    "urn:hl7-org:v3epre"
    );
    output.WriteNamespaceDeclarationUnchecked(
    "", 
    "urn:hl7-org:v3"
    );
    output.WriteNamespaceDeclarationUnchecked(
    "xsi", 
    "http://www.w3.org/2001/XMLSchema-instance"
    );
    // typeCode is a fixed value. It must be written here, while the participant start tag is still
    // open, because attributes cannot follow child content.
    output.WriteStartAttributeUnchecked("typeCode");
    output.WriteStringUnchecked("DST");
    output.WriteEndAttributeUnchecked();
    // participantRole stays open for the rest of the method, including the call to ao, and is
    // closed by the next-to-last end call.
    output.WriteStartElement(
    "p", 
    "participantRole", 
    "urn:hl7-org:v3epre"
    );

    // This lookup walks the child elements of prescrizione named by atomized name 88, then their
    // children named 89, then 90, then 103, and finally asks for a leaf child named 99. The found
    // flag stops every loop at the first hit, so the first match in document order wins. If
    // nothing matches, text_8 stays "".
    string text_8 = "";
    bool found = false;
    iter.Create(prescrizione, runtime.GetAtomizedName(88), runtime.GetAtomizedName(1));
    while (!found && iter.MoveNext()) {
      iter2.Create(iter.Current, runtime.GetAtomizedName(89), runtime.GetAtomizedName(1));
      while (!found && iter2.MoveNext()) {
        iter3.Create(iter2.Current, runtime.GetAtomizedName(90), runtime.GetAtomizedName(1));
        while (!found && iter3.MoveNext()) {
          iter4.Create(iter3.Current, runtime.GetAtomizedName(103), runtime.GetAtomizedName(1));
          while (!found && iter4.MoveNext()) {
            iter5.Create(iter4.Current, runtime.GetAtomizedName(99), runtime.GetAtomizedName(1));
            // An if is used here, not a loop, so only the first leaf child of each level-103
            // candidate is checked. If a candidate has no such child, the search moves on to the
            // next candidate. For example, if the first level-103 element lacks the leaf and the
            // second has it, the second's value is used.
            if (iter5.MoveNext()) {
              // Value is the XPath string value of the leaf, meaning its text including any
              // descendant text.
              text_8 = iter5.Current.Value;
              found = true;
            }
          }
        }
      }
    }
    // realmCode is written only when the leaf value is non-empty. A leaf that exists but has empty
    // text is treated the same as a missing one, and the whole element is left out.
    if (text_8.Length > 0) {
      // Ends the attribute part of participantRole so that a child can follow. The Unchecked
      // writers below rely on being in this state.
      output.StartElementContentUnchecked();
      output.WriteStartElementUnchecked(
      "p", 
      "realmCode", 
      "urn:hl7-org:v3epre"
      );
      output.WriteStartAttributeUnchecked("code");
      // This repeats the guard's search with the same path and the same leaf 99. text_13 therefore
      // equals text_8 and is never empty at this point.
      string text_13 = "";
      found = false;
      iter6.Create(prescrizione, runtime.GetAtomizedName(88), runtime.GetAtomizedName(1));
      while (!found && iter6.MoveNext()) {
        iter7.Create(iter6.Current, runtime.GetAtomizedName(89), runtime.GetAtomizedName(1));
        while (!found && iter7.MoveNext()) {
          iter8.Create(iter7.Current, runtime.GetAtomizedName(90), runtime.GetAtomizedName(1));
          while (!found && iter8.MoveNext()) {
            iter9.Create(iter8.Current, runtime.GetAtomizedName(103), runtime.GetAtomizedName(1));
            while (!found && iter9.MoveNext()) {
              iter10.Create(iter9.Current, runtime.GetAtomizedName(99), runtime.GetAtomizedName(1));
              if (iter10.MoveNext()) {
                text_13 = iter10.Current.Value;
                found = true;
              }
            }
          }
        }
      }
      output.WriteStringUnchecked(text_13);
      output.WriteEndAttributeUnchecked();
      output.WriteStartAttributeUnchecked("codeSystem");
      // The codeSystem value is a constant and is never taken from the input.
      output.WriteStringUnchecked("2.16.840.1.113883.2.9.2.90.4.99.11");
      output.WriteEndAttributeUnchecked();
      output.WriteStartAttributeUnchecked("displayName");
      // Same path, but leaf name 100. displayName is written even when that leaf is missing, as an
      // empty attribute rather than being omitted.
      string text_16 = "";
      found = false;
      iter11.Create(prescrizione, runtime.GetAtomizedName(88), runtime.GetAtomizedName(1));
      while (!found && iter11.MoveNext()) {
        iter12.Create(iter11.Current, runtime.GetAtomizedName(89), runtime.GetAtomizedName(1));
        while (!found && iter12.MoveNext()) {
          iter13.Create(iter12.Current, runtime.GetAtomizedName(90), runtime.GetAtomizedName(1));
          while (!found && iter13.MoveNext()) {
            iter14.Create(iter13.Current, runtime.GetAtomizedName(103), runtime.GetAtomizedName(1));
            while (!found && iter14.MoveNext()) {
              iter15.Create(iter14.Current, runtime.GetAtomizedName(100), runtime.GetAtomizedName(1));
              if (iter15.MoveNext()) {
                text_16 = iter15.Current.Value;
                found = true;
              }
            }
          }
        }
      }
      output.WriteStringUnchecked(text_16);
      output.WriteEndAttributeUnchecked();
      // Switches realmCode from its attribute section to content, so the end call closes it as an
      // element that has attributes and no children.
      output.StartElementContentUnchecked();
      output.WriteEndElementUnchecked(
      "p", 
      "realmCode", 
      "urn:hl7-org:v3epre"
      );
    }
    // code is always written, whether or not realmCode was. When no leaf is found, its code and
    // displayName attributes are empty strings rather than absent.
    output.WriteStartElement(
    "p", 
    "code", 
    "urn:hl7-org:v3epre"
    );
    output.WriteStartAttributeUnchecked("code");
    // Same first-match, depth-first search as the earlier lookups, with leaf name 101 supplying
    // the code attribute.
    string text_20 = "";
    found = false;
    iter16.Create(prescrizione, runtime.GetAtomizedName(88), runtime.GetAtomizedName(1));
    while (!found && iter16.MoveNext()) {
      iter17.Create(iter16.Current, runtime.GetAtomizedName(89), runtime.GetAtomizedName(1));
      while (!found && iter17.MoveNext()) {
        iter18.Create(iter17.Current, runtime.GetAtomizedName(90), runtime.GetAtomizedName(1));
        while (!found && iter18.MoveNext()) {
          iter19.Create(iter18.Current, runtime.GetAtomizedName(103), runtime.GetAtomizedName(1));
          while (!found && iter19.MoveNext()) {
            iter20.Create(iter19.Current, runtime.GetAtomizedName(101), runtime.GetAtomizedName(1));
            if (iter20.MoveNext()) {
              text_20 = iter20.Current.Value;
              found = true;
            }
          }
        }
      }
    }
    output.WriteStringUnchecked(text_20);
    output.WriteEndAttributeUnchecked();
    output.WriteStartAttributeUnchecked("codeSystem");
    output.WriteStringUnchecked("2.16.840.1.113883.2.9.2.90.4.99.09");
    output.WriteEndAttributeUnchecked();
    output.WriteStartAttributeUnchecked("displayName");
    // Leaf name 102 supplies displayName. This search also starts again from prescrizione, so it
    // can take its value from a different level-103 element than the code attribute did. For
    // example, if the first candidate has a 101 child but no 102 child and the second has both,
    // code comes from the first candidate and displayName from the second.
    string text_23 = "";
    found = false;
    iter21.Create(prescrizione, runtime.GetAtomizedName(88), runtime.GetAtomizedName(1));
    while (!found && iter21.MoveNext()) {
      iter22.Create(iter21.Current, runtime.GetAtomizedName(89), runtime.GetAtomizedName(1));
      while (!found && iter22.MoveNext()) {
        iter23.Create(iter22.Current, runtime.GetAtomizedName(90), runtime.GetAtomizedName(1));
        while (!found && iter23.MoveNext()) {
          iter24.Create(iter23.Current, runtime.GetAtomizedName(103), runtime.GetAtomizedName(1));
          while (!found && iter24.MoveNext()) {
            iter25.Create(iter24.Current, runtime.GetAtomizedName(102), runtime.GetAtomizedName(1));
            if (iter25.MoveNext()) {
              text_23 = iter25.Current.Value;
              found = true;
            }
          }
        }
      }
    }
    output.WriteStringUnchecked(text_23);
    output.WriteEndAttributeUnchecked();
    // Closes code before ao runs, so everything ao writes becomes later children of
    // participantRole after realmCode and code.
    output.WriteEndElement();
    // ao continues writing inside the still-open participantRole. After prescrizione, the
    // arguments are this method's parameters in reverse order; for example,
    // AndataRitornoDescrizione, declared last, is passed first, and codesystem_esenzione, declared
    // first, is passed last.
    ao(runtime,
    prescrizione,
    AndataRitornoDescrizione,
    AndataRitornoCodice,
    AndataRitornoMW,
    codice_icd9_cm,
    codice_icd9_cm_problema_mw,
    io_id_problema,
    codice_locale_prestazione,
    id_item_prescrizione_2,
    n_prescrizione_2,
    classCode,
    codeSystemVersion_catalogo_locale_prestazioni,
    OID_HL7_IT_codeSystem_catalogo_locale_prestazioni,
    assistito_asl,
    assistito_provincia,
    codice_regione_di_convenzione,
    codice_asl_di_convenzione,
    nome_regione,
    id_univoco_del_documento,
    id_univoco_delle_revisioni,
    descrizione_generatore_identificativo_impegnativa,
    catalogo_accertamenti_nome,
    catalogo_accertamenti_versione,
    codice_LOINC_relativo_alla_prescrizione_farmaceutica,
    descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica,
    codice_LOINC_relativo_alla_prescrizione_specialistica,
    descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica,
    codice_LOINC_relativo_alla_prescrizione_di_ricovero,
    descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero,
    codice_LOINC_relativo_alla_prescrizione_riabilitativa,
    descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa,
    codice_LOINC_relativo_a_presidi_e_ausili,
    descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili,
    codice_LOINC_relativo_a_richiesta_trasporto,
    descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto,
    codice_LOINC_relativo_a_section_Esenzioni,
    descrizione_del_codice_LOINC_relativo_a_section_Esenzioni,
    codice_LOINC_relativo_a_section_Prescrizioni,
    descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni,
    OID_HL7_IT_codice_fiscale,
    OID_HL7_IT_codice_regionale_mmg,
    OID_HL7_IT_codeSystem_esenzioni_regionali,
    OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche,
    codeSystemVersion_catalogo_prestazioni_specialistiche,
    OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche,
    OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative,
    codeSystemVersion_catalogo_locale_prestazioni_riabilitative,
    OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero,
    codeSystemVersion_catalogo_locale_prestazioni_di_ricovero,
    OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto,
    codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto,
    OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili,
    codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili,
    OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale,
    identificativo_organizzazione_incaricata_della_custodia_del_documento_originale,
    OID_HL7_IT_codeSystem_note_AIFA,
    tipologia_della_prescrizione_codice,
    tipologia_della_prescrizione_descrizione,
    tipologia_della_ricetta_codice,
    tipologia_della_ricetta_descrizione,
    tipologia_della_ricetta_amb_dom,
    urgenza_della_prestazione_codice,
    urgenza_della_prestazione_descrizione,
    urgenza_della_prestazione_translation_codice,
    urgenza_della_prestazione_translation_descrizione,
    confidentiality_code,
    data_compilazione,
    ora_compilazione,
    offset_rispetto_ora_di_greenwich,
    medico_codice_regionale_mmg,
    medico_codice_fiscale,
    referring_doctor_contratto,
    code_specializzazione,
    code_specializzazione_displayname,
    titolare_codice_fiscale,
    tipo_impegnativa,
    sintesi,
    posologia_concatenata,
    motivo_senza_posologia,
    motivo,
    oscurata,
    DescrizioneDiagnosi,
    CodDiagnosi,
    tipo_di_prescrizione,
    is_trasporto,
    piano_AIFA,
    assistito_regione,
    barcode,
    riquadro_numero_esenzione,
    codice_mw_esenzione,
    descrizione_mw_esenzione,
    otto_per_regione,
    codice_regionale_esenzione,
    codice_nazionale_esenzione,
    codice_esenzione,
    codesystem_esenzione);
    // The two end calls close participantRole and then participant. They assume ao closed every
    // element it opened, because otherwise these calls would close the wrong elements.
    output.WriteEndElement();
    output.WriteEndElement();
  }
}
