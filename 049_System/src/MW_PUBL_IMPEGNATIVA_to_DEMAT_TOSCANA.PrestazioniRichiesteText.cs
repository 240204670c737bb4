public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA
{
  /// <summary>
  /// Writes the list of requested items for one prescription, then calls a follow-up method chosen
  /// by the same branch. The value of tipo_di_prescrizione is compared, exactly and
  /// case-sensitively, against seven literals. Any other value, including an empty one, writes
  /// nothing and calls nothing. Every branch except the transport one walks child elements of
  /// contextNode two levels deep and writes one numbered list item per inner element. Every
  /// follow-up call receives this method's parameters in reverse order of its own parameter list,
  /// from codesystem_esenzione down to assistito_asl.
  /// </summary>
  private static void y(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator contextNode, System.Xml.XPath.XPathNavigator assistito_asl, System.Xml.XPath.XPathNavigator assistito_provincia, System.Xml.XPath.XPathNavigator codice_regione_di_convenzione, System.Xml.XPath.XPathNavigator codice_asl_di_convenzione, System.Xml.XPath.XPathNavigator nome_regione, System.Xml.XPath.XPathNavigator id_univoco_del_documento, System.Xml.XPath.XPathNavigator id_univoco_delle_revisioni, System.Xml.XPath.XPathNavigator descrizione_generatore_identificativo_impegnativa, System.Xml.XPath.XPathNavigator catalogo_accertamenti_nome, System.Xml.XPath.XPathNavigator catalogo_accertamenti_versione, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, System.Xml.XPath.XPathNavigator OID_HL7_IT_codice_fiscale, System.Xml.XPath.XPathNavigator OID_HL7_IT_codice_regionale_mmg, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, System.Xml.XPath.XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, System.Xml.XPath.XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_codice, System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_descrizione, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_codice, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_descrizione, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_amb_dom, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_codice, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_descrizione, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_translation_codice, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_translation_descrizione, System.Xml.XPath.XPathNavigator confidentiality_code, System.Xml.XPath.XPathNavigator data_compilazione, System.Xml.XPath.XPathNavigator ora_compilazione, System.Xml.XPath.XPathNavigator offset_rispetto_ora_di_greenwich, System.Xml.XPath.XPathNavigator medico_codice_regionale_mmg, System.Xml.XPath.XPathNavigator medico_codice_fiscale, System.Xml.XPath.XPathNavigator referring_doctor_contratto, System.Xml.XPath.XPathNavigator code_specializzazione, System.Xml.XPath.XPathNavigator code_specializzazione_displayname, System.Xml.XPath.XPathNavigator titolare_codice_fiscale, System.Xml.XPath.XPathNavigator tipo_impegnativa, System.Xml.XPath.XPathNavigator sintesi, System.Xml.XPath.XPathNavigator posologia_concatenata, System.Xml.XPath.XPathNavigator motivo_senza_posologia, System.Xml.XPath.XPathNavigator motivo, System.Xml.XPath.XPathNavigator oscurata, System.Xml.XPath.XPathNavigator DescrizioneDiagnosi, System.Xml.XPath.XPathNavigator CodDiagnosi, System.Xml.XPath.XPathNavigator tipo_di_prescrizione, System.Xml.XPath.XPathNavigator is_trasporto, System.Xml.XPath.XPathNavigator piano_AIFA, System.Xml.XPath.XPathNavigator assistito_regione, System.Xml.XPath.XPathNavigator barcode, System.Xml.XPath.XPathNavigator riquadro_numero_esenzione, System.Xml.XPath.XPathNavigator codice_mw_esenzione, System.Xml.XPath.XPathNavigator descrizione_mw_esenzione, System.Xml.XPath.XPathNavigator otto_per_regione, System.Xml.XPath.XPathNavigator codice_regionale_esenzione, System.Xml.XPath.XPathNavigator codice_nazionale_esenzione, System.Xml.XPath.XPathNavigator codice_esenzione, System.Xml.XPath.XPathNavigator codesystem_esenzione)
  {
    // The iterators and node sequences are declared once here and set up again with Create or
    // CreateOrReuse each time they are used. An iterator reused inside a loop therefore starts
    // from its new parent node instead of continuing the previous walk.
    System.Xml.Xsl.Runtime.ElementContentIterator pharmaGroupIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), pharmaItemIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), codeIterator1 = default(System.Xml.Xsl.Runtime.ElementContentIterator), codeIterator2 = default(System.Xml.Xsl.Runtime.ElementContentIterator), codeIterator3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
    System.Xml.Xsl.Runtime.XmlQueryNodeSequence descriptionNodes = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
    System.Xml.Xsl.Runtime.ElementContentIterator descriptionIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), noteIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), noteValueIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
    System.Xml.Xsl.Runtime.XmlQueryNodeSequence exemptionNodes = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
    System.Xml.Xsl.Runtime.ElementContentIterator exemptionGroupIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), exemptionIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), exemptionCodeIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
    System.Xml.Xsl.Runtime.XmlQueryItemSequence rootPath = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
    System.Xml.Xsl.Runtime.ElementContentIterator specialistGroupIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), specialistItemIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
    System.Xml.Xsl.Runtime.XmlQueryNodeSequence specialistNodes = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
    System.Xml.Xsl.Runtime.ElementContentIterator specialistDescriptionIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), specialistAGroupIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), specialistAItemIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
    System.Xml.Xsl.Runtime.XmlQueryNodeSequence specialistANodes = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
    System.Xml.Xsl.Runtime.ElementContentIterator specialistADescriptionIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), rehabGroupIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), rehabItemIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
    System.Xml.Xsl.Runtime.XmlQueryNodeSequence rehabNodes = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
    System.Xml.Xsl.Runtime.ElementContentIterator rehabDescriptionIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), admissionGroupIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), admissionItemIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
    System.Xml.Xsl.Runtime.XmlQueryNodeSequence admissionNodes = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
    System.Xml.Xsl.Runtime.ElementContentIterator admissionDescriptionIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), aidsGroupIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), aidsItemIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
    System.Xml.Xsl.Runtime.XmlQueryNodeSequence aidsNodes = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
    System.Xml.Xsl.Runtime.ElementContentIterator aidsDescriptionIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
    // output is the writer that every element goes to. Each StartRtfConstruction replaces it with
    // a temporary fragment writer, and the matching EndRtfConstruction hands the previous writer
    // back. Every start must be paired with an end before the enclosing element is closed;
    // otherwise later writes land in the fragment instead of the document.
    System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
    // In the pharmaceutical branch, item descriptions come from fixed codes where possible, each
    // item may get a note, and a fragment built from nested child elements is passed to the
    // follow-up call.
    if (string.Equals(tipo_di_prescrizione.Value, "prescrizione_farmaceutica"))
    {
      // The outer element is opened with the checked WriteStartElement, while every inner write
      // uses the Unchecked variants, which skip the writer's state checks. The parameterless
      // WriteEndElement at the end of the branch closes this element. Both namespace declarations,
      // the default one and the xsi prefix, are written before content starts.
      output.WriteStartElement("p", "text", "urn:hl7-org:v3epre");
      output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
      output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
      // StartElementContentUnchecked ends the start tag of the text element. After this call no
      // further namespace declaration or attribute can be attached to it.
      output.StartElementContentUnchecked();
      // The list always carries the fixed ID RQO. The attribute is written before
      // StartElementContentUnchecked, because once content has started no attribute can be added
      // to the list element.
      output.WriteStartElementUnchecked("p", "list", "urn:hl7-org:v3epre");
      output.WriteStartAttributeUnchecked("ID");
      output.WriteStringUnchecked("RQO");
      output.WriteEndAttributeUnchecked();
      output.StartElementContentUnchecked();
      // The caption is always the first child of the list and holds the same fixed text in all
      // seven branches. It is written before any item, so an empty list still has its caption.
      output.WriteStartElementUnchecked("p", "caption", "urn:hl7-org:v3epre");
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked("Prestazioni richieste");
      output.WriteEndElementUnchecked("p", "caption", "urn:hl7-org:v3epre");
      // The counter numbers items across all groups and is never reset inside the outer loop. Two
      // groups holding two and three items therefore produce prest_1 through prest_5, not two runs
      // starting at 1.
      int pharmaCount = 0;
      // The outer loop walks the children of the context node that match the name and namespace
      // stored at atomized-name indexes 16 and 1. The inner loop walks, under each of them, the
      // children matching index 17. With no such children the list holds only its caption, and the
      // closing tags and the follow-up call still run.
      pharmaGroupIterator.Create(contextNode, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
      while (pharmaGroupIterator.MoveNext())
      {
        // The item iterator is created again for each group, so it walks only the current group's
        // children.
        pharmaItemIterator.Create(pharmaGroupIterator.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
        while (pharmaItemIterator.MoveNext())
        {
          pharmaCount++;
          // The number is turned into text by XPath conversion: the int becomes a double, and
          // XsltConvert.ToString writes whole numbers without a fractional part, so 3 becomes "3".
          // The text is wrapped as a text fragment so that its Value can be read for both the item
          // ID and the note ID.
          System.Xml.XPath.XPathNavigator pharmaNumber = runtime.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltConvert.ToString(System.Xml.Xsl.Runtime.XsltConvert.ToDouble(pharmaCount)), "file:///c:/Users/jdoe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
          output.WriteStartElementUnchecked("p", "item", "urn:hl7-org:v3epre");
          output.StartElementContentUnchecked();
          output.WriteStartElementUnchecked("p", "content", "urn:hl7-org:v3epre");
          output.WriteStartAttributeUnchecked("ID");
          // The item content ID is "prest_" followed by the number, such as prest_1 for the first
          // item. The same number is used for the note ID below, so a note and its item share the
          // same suffix.
          output.WriteStringUnchecked(runtime.TextRtfConstruction("prest_" + pharmaNumber.Value, "file:///c:/Users/jdoe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl").Value);
          output.WriteEndAttributeUnchecked();
          output.StartElementContentUnchecked();
          // Keeps a reference to the writer that is producing the item content. If the fallback
          // below diverts output into a fragment, the finished description is still written
          // through this saved reference into the item content.
          System.Xml.Xsl.Runtime.XmlQueryOutput pharmaOutput = output;
          System.Xml.Xsl.Runtime.XmlQueryRuntime pharmaRuntime = runtime;
          // description stays null until one of the lookups below sets it. Each later step runs
          // only while it is still null, so the first step that sets it skips all the others.
          string description = null;
          // This is the first of three scans over the item's children named by index 80. Each scan
          // checks every such child for one code, and the scans run in fixed order, so the first
          // code takes priority wherever it appears. For example, an item whose children hold the
          // second code first and the first code later still gets the first code's description.
          codeIterator1.Create(pharmaItemIterator.Current, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
          while (codeIterator1.MoveNext())
          {
            // The comparison is ordinal and exact on the child's whole string value. Leading or
            // trailing whitespace, or different letter case, means no match.
            if (string.Equals(codeIterator1.Current.Value, "983790294"))
            {
              description = "ESECUZIONE TAMPONE RAPIDO RICONOSCIUTO UE PER COVID-19 A STUDENTI DI SCUOLE SECONDARIE DI I E II GRADO SU PRESCRIZIONE PLS O MMG (A CARICO SSN)";
              // break stops at the first matching child; this scan looks at no further children.
              break;
            }
          }
          // The second scan runs only when the first found nothing. It uses a fresh iterator, so
          // it restarts from the first of the same item's children.
          if (description == null)
          {
            // The iterator is created from the same item node with the same name as the first
            // scan; only the compared literal differs.
            codeIterator2.Create(pharmaItemIterator.Current, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
            while (codeIterator2.MoveNext())
            {
              if (string.Equals(codeIterator2.Current.Value, "984144384"))
              {
                description = "TAMPONE RAPIDO UE*COVID19 STUDENTI PRIMARIE E SECOND I II SU PRESCRIZIONE PLS O MMG (A CARICO SSN)";
                break;
              }
            }
          }
          // This is the third and last fixed code. If it also fails, description stays null and
          // the fallback below builds the text from other children of the item.
          if (description == null)
          {
            // The same index-80 children are walked a third time from the beginning.
            codeIterator3.Create(pharmaItemIterator.Current, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
            while (codeIterator3.MoveNext())
            {
              if (string.Equals(codeIterator3.Current.Value, "983800602"))
              {
                description = "ESECUZIONE TAMPONE RAPIDO RICONOSCIUTO UE PER COVID-19 A STUDENTI DI SCUOLE PRIMARIE SU PRESCRIZIONE PLS O MMG (A CARICO SSN)";
                break;
              }
            }
          }
          // This fallback runs when no fixed code matched. Output is diverted into a temporary
          // text fragment, and the item's children named by index 81 are collected and passed with
          // the runtime to j. Whatever text ends up in the fragment becomes the description. If
          // there are no such children, j receives an empty sequence.
          if (description == null)
          {
            // From here until the fragment is ended, everything j writes lands in the fragment,
            // not in the item content. The content writer is still held in pharmaOutput.
            runtime.StartRtfConstruction("file:///c:/Users/jdoe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl", out output);
            System.Xml.Xsl.Runtime.XmlQueryRuntime descriptionRuntime = runtime;
            // CreateOrReuse clears and returns the sequence kept from the previous item, or
            // creates one on first use. Nodes collected for earlier items are therefore not
            // carried into this one.
            descriptionNodes = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(descriptionNodes);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence descriptionSequence = descriptionNodes;
            // Index 81 is the child name used by every description lookup in this method, so all
            // six list-building branches draw their descriptions from the same element name.
            descriptionIterator.Create(pharmaItemIterator.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
            while (true)
            {
              if (!descriptionIterator.MoveNext()) break;
              // AddClone stores a copy of the navigator. A copy is needed because the iterator
              // moves its own Current on the next MoveNext, which would otherwise change the
              // stored node.
              descriptionSequence.AddClone(descriptionIterator.Current);
              descriptionSequence = descriptionNodes;
            }

            // j receives only the runtime and the collected nodes; the item node itself is not
            // passed.
            j(descriptionRuntime, descriptionNodes);
            // Ending the fragment returns its root navigator, whose Value is the text j wrote, and
            // restores output to the item content writer. If j wrote nothing, description becomes
            // an empty string rather than null, and an empty content element follows.
            description = runtime.EndRtfConstruction(out output).Value;
          }
          // Wrapping the description in a text fragment and reading its Value gives back the same
          // string. It is written as a text node, so any angle brackets in it are not treated as
          // markup.
          pharmaOutput.WriteStringUnchecked(pharmaRuntime.TextRtfConstruction(description, "file:///c:/Users/jdoe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl").Value);
          output.WriteEndElementUnchecked("p", "content", "urn:hl7-org:v3epre");
          // Note handling reads only the first child named by index 18; later children with that
          // name are ignored.
          noteIterator.Create(pharmaItemIterator.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
          // A note is written only when both conditions hold. First, the first index-18 child has
          // a non-empty value; a missing child counts as empty. Second, barcode has exactly 12
          // characters after normalize-space, which trims both ends and collapses inner whitespace
          // runs to one space. For example, " 1234 5678 901 " normalizes to "1234 5678 901", which
          // has 13 characters, so no note is written.
          if ((!noteIterator.MoveNext() ? "" : noteIterator.Current.Value).Length > 0 && System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(barcode.Value).Length == 12)
          {
            // The note is a second content element inside the same item, with ID nota_ plus the
            // item number, such as nota_2 alongside prest_2.
            output.WriteStartElementUnchecked("p", "content", "urn:hl7-org:v3epre");
            output.WriteStartAttributeUnchecked("ID");
            output.WriteStringUnchecked(runtime.TextRtfConstruction("nota_" + pharmaNumber.Value, "file:///c:/Users/jdoe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl").Value);
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            System.Xml.Xsl.Runtime.XmlQueryOutput noteOutput = output;
            // A fresh iterator reads the same first child again from the start, because the test
            // above has already advanced the earlier iterator.
            noteValueIterator.Create(pharmaItemIterator.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
            // The text written is the same value that passed the non-empty test; an empty string
            // would only be written if the child vanished between the two reads.
            noteOutput.WriteStringUnchecked(!noteValueIterator.MoveNext() ? "" : noteValueIterator.Current.Value);
            output.WriteEndElementUnchecked("p", "content", "urn:hl7-org:v3epre");
          }
          // The item is closed whether or not a note was written. Every item therefore holds
          // exactly one description content element and at most one note content element.
          output.WriteEndElementUnchecked("p", "item", "urn:hl7-org:v3epre");
        }
      }
      // The list is closed after both loops end, including when no item was written.
      output.WriteEndElementUnchecked("p", "list", "urn:hl7-org:v3epre");
      // Closes the outer text element opened with WriteStartElement. It must come after the list
      // is closed so the elements stay properly nested.
      output.WriteEndElement();
      // The runtime and context node are captured before output is diverted into a fragment; they
      // become the first two arguments of the af call below.
      System.Xml.Xsl.Runtime.XmlQueryRuntime pharmaSectionRuntime = runtime;
      System.Xml.XPath.XPathNavigator pharmaSectionNode = contextNode;
      // Everything c writes goes into this fragment, which becomes af's third argument.
      runtime.StartRtfConstruction("file:///c:/Users/jdoe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl", out output);
      System.Xml.Xsl.Runtime.XmlQueryRuntime exemptionRuntime = runtime;
      exemptionNodes = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(exemptionNodes);
      System.Xml.Xsl.Runtime.XmlQueryNodeSequence exemptionSequence = exemptionNodes;
      // Three nested loops collect into one flat sequence, in document order, every element named
      // by index 82 under an index-8 element under an index-7 child of the context node. Group and
      // member boundaries are lost: two members with one and two codes give a sequence of three
      // nodes.
      exemptionGroupIterator.Create(contextNode, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
      while (exemptionGroupIterator.MoveNext())
      {
        exemptionIterator.Create(exemptionGroupIterator.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
        while (exemptionIterator.MoveNext())
        {
          // This iterator is created again for each member, so it reads only that member's
          // index-82 children.
          exemptionCodeIterator.Create(exemptionIterator.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
          while (exemptionCodeIterator.MoveNext())
          {
            exemptionSequence.AddClone(exemptionCodeIterator.Current);
            exemptionSequence = exemptionNodes;
          }
        }
      }
      System.Xml.Xsl.Runtime.XmlQueryNodeSequence exemptionList = exemptionNodes;
      // rootPath holds a single atomic value made from the string "/" with the type at index 0.
      // CreateOrReuse resets it like the node sequences, so it never holds more than that one
      // value.
      rootPath = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(rootPath, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("/", 0, runtime));
      // c receives the runtime, the collected nodes, the one-item rootPath and an empty string,
      // all while output points at the fragment.
      c(exemptionRuntime, exemptionList, rootPath, "");
      // EndRtfConstruction is evaluated as an argument, so the fragment is closed and output
      // restored before af is entered. After the context node and the fragment, the remaining
      // arguments run from codesystem_esenzione to assistito_asl, the reverse of this method's
      // parameter order.
      af(pharmaSectionRuntime, pharmaSectionNode, runtime.EndRtfConstruction(out output), codesystem_esenzione, codice_esenzione, codice_nazionale_esenzione, codice_regionale_esenzione, otto_per_regione, descrizione_mw_esenzione, codice_mw_esenzione, riquadro_numero_esenzione, barcode, assistito_regione, piano_AIFA, is_trasporto, tipo_di_prescrizione, CodDiagnosi, DescrizioneDiagnosi, oscurata, motivo, motivo_senza_posologia, posologia_concatenata, sintesi, tipo_impegnativa, titolare_codice_fiscale, code_specializzazione_displayname, code_specializzazione, referring_doctor_contratto, medico_codice_fiscale, medico_codice_regionale_mmg, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione, confidentiality_code, urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice, tipologia_della_ricetta_amb_dom, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipologia_della_prescrizione_descrizione, tipologia_della_prescrizione_codice, OID_HL7_IT_codeSystem_note_AIFA, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codice_fiscale, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica, catalogo_accertamenti_versione, catalogo_accertamenti_nome, descrizione_generatore_identificativo_impegnativa, id_univoco_delle_revisioni, id_univoco_del_documento, nome_regione, codice_asl_di_convenzione, codice_regione_di_convenzione, assistito_provincia, assistito_asl);
    }

    
    else if (string.Equals(tipo_di_prescrizione.Value, "prescrizione_specialistica"))
    {
      // The specialist branch uses the same list layout as the pharmaceutical one. Each
      // description comes only from j, with no fixed-code lookup, and no notes are written.
      output.WriteStartElement("p", "text", "urn:hl7-org:v3epre");
      output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
      output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
      output.StartElementContentUnchecked();
      output.WriteStartElementUnchecked("p", "list", "urn:hl7-org:v3epre");
      output.WriteStartAttributeUnchecked("ID");
      output.WriteStringUnchecked("RQO");
      output.WriteEndAttributeUnchecked();
      output.StartElementContentUnchecked();
      output.WriteStartElementUnchecked("p", "caption", "urn:hl7-org:v3epre");
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked("Prestazioni richieste");
      output.WriteEndElementUnchecked("p", "caption", "urn:hl7-org:v3epre");
      int specialistCount = 0;
      // It walks children of the context node matching index 21, then their children matching
      // index 22. The rehabilitative and aids branches walk the same two names.
      specialistGroupIterator.Create(contextNode, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
      while (specialistGroupIterator.MoveNext())
      {
        specialistItemIterator.Create(specialistGroupIterator.Current, runtime.GetAtomizedName(22), runtime.GetAtomizedName(1));
        while (specialistItemIterator.MoveNext())
        {
          // The count runs across all groups and is not reset per group, as in the pharmaceutical
          // branch.
          specialistCount++;
          output.WriteStartElementUnchecked("p", "item", "urn:hl7-org:v3epre");
          output.StartElementContentUnchecked();
          output.WriteStartElementUnchecked("p", "content", "urn:hl7-org:v3epre");
          output.WriteStartAttributeUnchecked("ID");
          // The number and the prefixed ID are each passed through a text fragment and read back;
          // the third item gets the ID prest_3.
          output.WriteStringUnchecked(runtime.TextRtfConstruction("prest_" + runtime.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltConvert.ToString(System.Xml.Xsl.Runtime.XsltConvert.ToDouble(specialistCount)), "file:///c:/Users/jdoe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl").Value, "file:///c:/Users/jdoe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl").Value);
          output.WriteEndAttributeUnchecked();
          output.StartElementContentUnchecked();
          // Saves the writer for the item content before output is diverted on the next line. The
          // text j writes is copied back through this reference.
          System.Xml.Xsl.Runtime.XmlQueryOutput specialistOutput = output;
          runtime.StartRtfConstruction("file:///c:/Users/jdoe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl", out output);
          System.Xml.Xsl.Runtime.XmlQueryRuntime specialistRuntime = runtime;
          // The sequence is cleared and reused for each item, so each call to j sees only the
          // current item's index-81 children.
          specialistNodes = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(specialistNodes);
          System.Xml.Xsl.Runtime.XmlQueryNodeSequence specialistSequence = specialistNodes;
          specialistDescriptionIterator.Create(specialistItemIterator.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
          while (true)
          {
            if (!specialistDescriptionIterator.MoveNext()) break;
            specialistSequence.AddClone(specialistDescriptionIterator.Current);
            specialistSequence = specialistNodes;
          }

          j(specialistRuntime, specialistNodes);
          // Ending the fragment returns the text j wrote and restores output. The closing content
          // and item tags below therefore go to the list rather than into the discarded fragment.
          specialistOutput.WriteStringUnchecked(runtime.EndRtfConstruction(out output).Value);
          output.WriteEndElementUnchecked("p", "content", "urn:hl7-org:v3epre");
          output.WriteEndElementUnchecked("p", "item", "urn:hl7-org:v3epre");
        }
      }
      // Closes the list and then the outer text element, in the same order as the pharmaceutical
      // branch.
      output.WriteEndElementUnchecked("p", "list", "urn:hl7-org:v3epre");
      output.WriteEndElement();
      // ae receives the runtime and the context node, then every parameter in reverse of this
      // method's order. This branch builds no extra fragment arguments.
      ae(runtime, contextNode, codesystem_esenzione, codice_esenzione, codice_nazionale_esenzione, codice_regionale_esenzione, otto_per_regione, descrizione_mw_esenzione, codice_mw_esenzione, riquadro_numero_esenzione, barcode, assistito_regione, piano_AIFA, is_trasporto, tipo_di_prescrizione, CodDiagnosi, DescrizioneDiagnosi, oscurata, motivo, motivo_senza_posologia, posologia_concatenata, sintesi, tipo_impegnativa, titolare_codice_fiscale, code_specializzazione_displayname, code_specializzazione, referring_doctor_contratto, medico_codice_fiscale, medico_codice_regionale_mmg, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione, confidentiality_code, urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice, tipologia_della_ricetta_amb_dom, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipologia_della_prescrizione_descrizione, tipologia_della_prescrizione_codice, OID_HL7_IT_codeSystem_note_AIFA, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codice_fiscale, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica, catalogo_accertamenti_versione, catalogo_accertamenti_nome, descrizione_generatore_identificativo_impegnativa, id_univoco_delle_revisioni, id_univoco_del_documento, nome_regione, codice_asl_di_convenzione, codice_regione_di_convenzione, assistito_provincia, assistito_asl);
    }

    
    else if (string.Equals(tipo_di_prescrizione.Value, "prescrizione_specialistica_A"))
    {
      // The prescrizione_specialistica_A branch has the same structure as the specialist branch.
      // It walks different children, indexes 26 and 27 (the same names as the admission branch),
      // and calls ad.
      output.WriteStartElement("p", "text", "urn:hl7-org:v3epre");
      output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
      output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
      output.StartElementContentUnchecked();
      output.WriteStartElementUnchecked("p", "list", "urn:hl7-org:v3epre");
      output.WriteStartAttributeUnchecked("ID");
      output.WriteStringUnchecked("RQO");
      output.WriteEndAttributeUnchecked();
      output.StartElementContentUnchecked();
      output.WriteStartElementUnchecked("p", "caption", "urn:hl7-org:v3epre");
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked("Prestazioni richieste");
      output.WriteEndElementUnchecked("p", "caption", "urn:hl7-org:v3epre");
      // The counter is local to this branch, so numbering starts again at 1 on every call of this
      // method.
      int specialistACount = 0;
      specialistAGroupIterator.Create(contextNode, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));
      while (specialistAGroupIterator.MoveNext())
      {
        specialistAItemIterator.Create(specialistAGroupIterator.Current, runtime.GetAtomizedName(27), runtime.GetAtomizedName(1));
        while (specialistAItemIterator.MoveNext())
        {
          specialistACount++;
          output.WriteStartElementUnchecked("p", "item", "urn:hl7-org:v3epre");
          output.StartElementContentUnchecked();
          output.WriteStartElementUnchecked("p", "content", "urn:hl7-org:v3epre");
          output.WriteStartAttributeUnchecked("ID");
          output.WriteStringUnchecked(runtime.TextRtfConstruction("prest_" + runtime.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltConvert.ToString(System.Xml.Xsl.Runtime.XsltConvert.ToDouble(specialistACount)), "file:///c:/Users/jdoe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl").Value, "file:///c:/Users/jdoe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl").Value);
          output.WriteEndAttributeUnchecked();
          output.StartElementContentUnchecked();
          System.Xml.Xsl.Runtime.XmlQueryOutput specialistAOutput = output;
          // The item content writer was saved on the previous line; from here until
          // EndRtfConstruction, j's text collects in a fragment.
          runtime.StartRtfConstruction("file:///c:/Users/jdoe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl", out output);
          System.Xml.Xsl.Runtime.XmlQueryRuntime specialistARuntime = runtime;
          specialistANodes = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(specialistANodes);
          System.Xml.Xsl.Runtime.XmlQueryNodeSequence specialistASequence = specialistANodes;
          specialistADescriptionIterator.Create(specialistAItemIterator.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
          while (true)
          {
            if (!specialistADescriptionIterator.MoveNext()) break;
            specialistASequence.AddClone(specialistADescriptionIterator.Current);
            specialistASequence = specialistANodes;
          }

          j(specialistARuntime, specialistANodes);
          // The fragment's text is written into the item content through the saved writer, and
          // output is restored for the closing tags.
          specialistAOutput.WriteStringUnchecked(runtime.EndRtfConstruction(out output).Value);
          output.WriteEndElementUnchecked("p", "content", "urn:hl7-org:v3epre");
          output.WriteEndElementUnchecked("p", "item", "urn:hl7-org:v3epre");
        }
      }
      output.WriteEndElementUnchecked("p", "list", "urn:hl7-org:v3epre");
      output.WriteEndElement();
      // ad receives the same argument list as ae, in the same order, without extra fragments.
      ad(runtime, contextNode, codesystem_esenzione, codice_esenzione, codice_nazionale_esenzione, codice_regionale_esenzione, otto_per_regione, descrizione_mw_esenzione, codice_mw_esenzione, riquadro_numero_esenzione, barcode, assistito_regione, piano_AIFA, is_trasporto, tipo_di_prescrizione, CodDiagnosi, DescrizioneDiagnosi, oscurata, motivo, motivo_senza_posologia, posologia_concatenata, sintesi, tipo_impegnativa, titolare_codice_fiscale, code_specializzazione_displayname, code_specializzazione, referring_doctor_contratto, medico_codice_fiscale, medico_codice_regionale_mmg, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione, confidentiality_code, urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice, tipologia_della_ricetta_amb_dom, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipologia_della_prescrizione_descrizione, tipologia_della_prescrizione_codice, OID_HL7_IT_codeSystem_note_AIFA, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codice_fiscale, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica, catalogo_accertamenti_versione, catalogo_accertamenti_nome, descrizione_generatore_identificativo_impegnativa, id_univoco_delle_revisioni, id_univoco_del_documento, nome_regione, codice_asl_di_convenzione, codice_regione_di_convenzione, assistito_provincia, assistito_asl);
    }

    
    else if (string.Equals(tipo_di_prescrizione.Value, "prescrizione_riabilitativa"))
    {
      // The rehabilitative branch writes its list exactly like the specialist branch, including
      // the index 21 and 22 children; only the follow-up call differs.
      output.WriteStartElement("p", "text", "urn:hl7-org:v3epre");
      output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
      output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
      output.StartElementContentUnchecked();
      output.WriteStartElementUnchecked("p", "list", "urn:hl7-org:v3epre");
      output.WriteStartAttributeUnchecked("ID");
      output.WriteStringUnchecked("RQO");
      output.WriteEndAttributeUnchecked();
      output.StartElementContentUnchecked();
      output.WriteStartElementUnchecked("p", "caption", "urn:hl7-org:v3epre");
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked("Prestazioni richieste");
      output.WriteEndElementUnchecked("p", "caption", "urn:hl7-org:v3epre");
      int rehabCount = 0;
      // A group with no index-22 children adds no item and leaves the counter unchanged.
      rehabGroupIterator.Create(contextNode, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
      while (rehabGroupIterator.MoveNext())
      {
        rehabItemIterator.Create(rehabGroupIterator.Current, runtime.GetAtomizedName(22), runtime.GetAtomizedName(1));
        while (rehabItemIterator.MoveNext())
        {
          rehabCount++;
          output.WriteStartElementUnchecked("p", "item", "urn:hl7-org:v3epre");
          output.StartElementContentUnchecked();
          output.WriteStartElementUnchecked("p", "content", "urn:hl7-org:v3epre");
          output.WriteStartAttributeUnchecked("ID");
          output.WriteStringUnchecked(runtime.TextRtfConstruction("prest_" + runtime.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltConvert.ToString(System.Xml.Xsl.Runtime.XsltConvert.ToDouble(rehabCount)), "file:///c:/Users/jdoe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl").Value, "file:///c:/Users/jdoe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl").Value);
          output.WriteEndAttributeUnchecked();
          output.StartElementContentUnchecked();
          System.Xml.Xsl.Runtime.XmlQueryOutput rehabOutput = output;
          runtime.StartRtfConstruction("file:///c:/Users/jdoe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl", out output);
          System.Xml.Xsl.Runtime.XmlQueryRuntime rehabRuntime = runtime;
          // The sequence is cleared for each item before collection, so an item without index-81
          // children passes an empty sequence to j.
          rehabNodes = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(rehabNodes);
          System.Xml.Xsl.Runtime.XmlQueryNodeSequence rehabSequence = rehabNodes;
          rehabDescriptionIterator.Create(rehabItemIterator.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
          while (true)
          {
            if (!rehabDescriptionIterator.MoveNext()) break;
            rehabSequence.AddClone(rehabDescriptionIterator.Current);
            rehabSequence = rehabNodes;
          }

          j(rehabRuntime, rehabNodes);
          rehabOutput.WriteStringUnchecked(runtime.EndRtfConstruction(out output).Value);
          output.WriteEndElementUnchecked("p", "content", "urn:hl7-org:v3epre");
          output.WriteEndElementUnchecked("p", "item", "urn:hl7-org:v3epre");
        }
      }
      output.WriteEndElementUnchecked("p", "list", "urn:hl7-org:v3epre");
      output.WriteEndElement();
      // After the runtime and context node, ac receives two text fragments built from the
      // rehabilitative catalogue version and OID. The same two values also appear again, as plain
      // navigators, within the usual parameter list.
      ac(runtime, contextNode, runtime.TextRtfConstruction(codeSystemVersion_catalogo_locale_prestazioni_riabilitative.Value, "file:///c:/Users/jdoe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"), runtime.TextRtfConstruction(OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative.Value, "file:///c:/Users/jdoe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"), codesystem_esenzione, codice_esenzione, codice_nazionale_esenzione, codice_regionale_esenzione, otto_per_regione, descrizione_mw_esenzione, codice_mw_esenzione, riquadro_numero_esenzione, barcode, assistito_regione, piano_AIFA, is_trasporto, tipo_di_prescrizione, CodDiagnosi, DescrizioneDiagnosi, oscurata, motivo, motivo_senza_posologia, posologia_concatenata, sintesi, tipo_impegnativa, titolare_codice_fiscale, code_specializzazione_displayname, code_specializzazione, referring_doctor_contratto, medico_codice_fiscale, medico_codice_regionale_mmg, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione, confidentiality_code, urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice, tipologia_della_ricetta_amb_dom, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipologia_della_prescrizione_descrizione, tipologia_della_prescrizione_codice, OID_HL7_IT_codeSystem_note_AIFA, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codice_fiscale, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica, catalogo_accertamenti_versione, catalogo_accertamenti_nome, descrizione_generatore_identificativo_impegnativa, id_univoco_delle_revisioni, id_univoco_del_documento, nome_regione, codice_asl_di_convenzione, codice_regione_di_convenzione, assistito_provincia, assistito_asl);
    }

    
    else if (string.Equals(tipo_di_prescrizione.Value, "prescrizione_di_ricovero"))
    {
      // The admission branch walks the same index 26 and 27 children as
      // prescrizione_specialistica_A, with its own counter starting at zero.
      output.WriteStartElement("p", "text", "urn:hl7-org:v3epre");
      output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
      output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
      output.StartElementContentUnchecked();
      output.WriteStartElementUnchecked("p", "list", "urn:hl7-org:v3epre");
      output.WriteStartAttributeUnchecked("ID");
      output.WriteStringUnchecked("RQO");
      output.WriteEndAttributeUnchecked();
      output.StartElementContentUnchecked();
      output.WriteStartElementUnchecked("p", "caption", "urn:hl7-org:v3epre");
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked("Prestazioni richieste");
      output.WriteEndElementUnchecked("p", "caption", "urn:hl7-org:v3epre");
      int admissionCount = 0;
      admissionGroupIterator.Create(contextNode, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));
      while (admissionGroupIterator.MoveNext())
      {
        admissionItemIterator.Create(admissionGroupIterator.Current, runtime.GetAtomizedName(27), runtime.GetAtomizedName(1));
        while (admissionItemIterator.MoveNext())
        {
          admissionCount++;
          output.WriteStartElementUnchecked("p", "item", "urn:hl7-org:v3epre");
          output.StartElementContentUnchecked();
          output.WriteStartElementUnchecked("p", "content", "urn:hl7-org:v3epre");
          output.WriteStartAttributeUnchecked("ID");
          output.WriteStringUnchecked(runtime.TextRtfConstruction("prest_" + runtime.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltConvert.ToString(System.Xml.Xsl.Runtime.XsltConvert.ToDouble(admissionCount)), "file:///c:/Users/jdoe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl").Value, "file:///c:/Users/jdoe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl").Value);
          output.WriteEndAttributeUnchecked();
          output.StartElementContentUnchecked();
          System.Xml.Xsl.Runtime.XmlQueryOutput admissionOutput = output;
          runtime.StartRtfConstruction("file:///c:/Users/jdoe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl", out output);
          System.Xml.Xsl.Runtime.XmlQueryRuntime admissionRuntime = runtime;
          // The sequence is cleared for each item, so j never sees admission descriptions from a
          // previous item.
          admissionNodes = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(admissionNodes);
          System.Xml.Xsl.Runtime.XmlQueryNodeSequence admissionSequence = admissionNodes;
          admissionDescriptionIterator.Create(admissionItemIterator.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
          while (true)
          {
            if (!admissionDescriptionIterator.MoveNext()) break;
            admissionSequence.AddClone(admissionDescriptionIterator.Current);
            admissionSequence = admissionNodes;
          }

          j(admissionRuntime, admissionNodes);
          admissionOutput.WriteStringUnchecked(runtime.EndRtfConstruction(out output).Value);
          output.WriteEndElementUnchecked("p", "content", "urn:hl7-org:v3epre");
          output.WriteEndElementUnchecked("p", "item", "urn:hl7-org:v3epre");
        }
      }
      output.WriteEndElementUnchecked("p", "list", "urn:hl7-org:v3epre");
      output.WriteEndElement();
      // ab receives three leading fragments, the literal ACCM followed by the admission catalogue
      // version and OID, before the usual parameter list.
      ab(runtime, contextNode, runtime.TextRtfConstruction("ACCM", "file:///c:/Users/jdoe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"), runtime.TextRtfConstruction(codeSystemVersion_catalogo_locale_prestazioni_di_ricovero.Value, "file:///c:/Users/jdoe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"), runtime.TextRtfConstruction(OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero.Value, "file:///c:/Users/jdoe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"), codesystem_esenzione, codice_esenzione, codice_nazionale_esenzione, codice_regionale_esenzione, otto_per_regione, descrizione_mw_esenzione, codice_mw_esenzione, riquadro_numero_esenzione, barcode, assistito_regione, piano_AIFA, is_trasporto, tipo_di_prescrizione, CodDiagnosi, DescrizioneDiagnosi, oscurata, motivo, motivo_senza_posologia, posologia_concatenata, sintesi, tipo_impegnativa, titolare_codice_fiscale, code_specializzazione_displayname, code_specializzazione, referring_doctor_contratto, medico_codice_fiscale, medico_codice_regionale_mmg, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione, confidentiality_code, urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice, tipologia_della_ricetta_amb_dom, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipologia_della_prescrizione_descrizione, tipologia_della_prescrizione_codice, OID_HL7_IT_codeSystem_note_AIFA, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codice_fiscale, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica, catalogo_accertamenti_versione, catalogo_accertamenti_nome, descrizione_generatore_identificativo_impegnativa, id_univoco_delle_revisioni, id_univoco_del_documento, nome_regione, codice_asl_di_convenzione, codice_regione_di_convenzione, assistito_provincia, assistito_asl);
    }

    
    else if (string.Equals(tipo_di_prescrizione.Value, "prescrizione_richiesta_trasporto"))
    {
      // The transport branch reads no children of the context node; its list always holds one
      // fixed item.
      output.WriteStartElement("p", "text", "urn:hl7-org:v3epre");
      output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
      output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
      output.StartElementContentUnchecked();
      output.WriteStartElementUnchecked("p", "list", "urn:hl7-org:v3epre");
      output.WriteStartAttributeUnchecked("ID");
      output.WriteStringUnchecked("RQO");
      output.WriteEndAttributeUnchecked();
      output.StartElementContentUnchecked();
      output.WriteStartElementUnchecked("p", "caption", "urn:hl7-org:v3epre");
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked("Prestazioni richieste");
      output.WriteEndElementUnchecked("p", "caption", "urn:hl7-org:v3epre");
      // The single item's content has the fixed ID m_1 and the fixed text Motivo. No counter,
      // lookup, fragment or note is involved, so this part of the output does not depend on the
      // input.
      output.WriteStartElementUnchecked("p", "item", "urn:hl7-org:v3epre");
      output.StartElementContentUnchecked();
      output.WriteStartElementUnchecked("p", "content", "urn:hl7-org:v3epre");
      output.WriteStartAttributeUnchecked("ID");
      output.WriteStringUnchecked("m_1");
      output.WriteEndAttributeUnchecked();
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked("Motivo");
      output.WriteEndElementUnchecked("p", "content", "urn:hl7-org:v3epre");
      output.WriteEndElementUnchecked("p", "item", "urn:hl7-org:v3epre");
      output.WriteEndElementUnchecked("p", "list", "urn:hl7-org:v3epre");
      output.WriteEndElement();
      // aa receives the literal TRNS and the transport catalogue version and OID as fragments, in
      // the same positions as ab's three leading fragments.
      aa(runtime, contextNode, runtime.TextRtfConstruction("TRNS", "file:///c:/Users/jdoe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"), runtime.TextRtfConstruction(codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto.Value, "file:///c:/Users/jdoe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"), runtime.TextRtfConstruction(OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto.Value, "file:///c:/Users/jdoe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"), codesystem_esenzione, codice_esenzione, codice_nazionale_esenzione, codice_regionale_esenzione, otto_per_regione, descrizione_mw_esenzione, codice_mw_esenzione, riquadro_numero_esenzione, barcode, assistito_regione, piano_AIFA, is_trasporto, tipo_di_prescrizione, CodDiagnosi, DescrizioneDiagnosi, oscurata, motivo, motivo_senza_posologia, posologia_concatenata, sintesi, tipo_impegnativa, titolare_codice_fiscale, code_specializzazione_displayname, code_specializzazione, referring_doctor_contratto, medico_codice_fiscale, medico_codice_regionale_mmg, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione, confidentiality_code, urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice, tipologia_della_ricetta_amb_dom, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipologia_della_prescrizione_descrizione, tipologia_della_prescrizione_codice, OID_HL7_IT_codeSystem_note_AIFA, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codice_fiscale, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica, catalogo_accertamenti_versione, catalogo_accertamenti_nome, descrizione_generatore_identificativo_impegnativa, id_univoco_delle_revisioni, id_univoco_del_documento, nome_regione, codice_asl_di_convenzione, codice_regione_di_convenzione, assistito_provincia, assistito_asl);
    }

    
    else if (string.Equals(tipo_di_prescrizione.Value, "prescrizione_presidi_e_ausili"))
    {
      // The aids branch writes its list like the specialist branch, then builds two separate
      // fragments for its follow-up call to z.
      output.WriteStartElement("p", "text", "urn:hl7-org:v3epre");
      output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
      output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
      output.StartElementContentUnchecked();
      output.WriteStartElementUnchecked("p", "list", "urn:hl7-org:v3epre");
      output.WriteStartAttributeUnchecked("ID");
      output.WriteStringUnchecked("RQO");
      output.WriteEndAttributeUnchecked();
      output.StartElementContentUnchecked();
      output.WriteStartElementUnchecked("p", "caption", "urn:hl7-org:v3epre");
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked("Prestazioni richieste");
      output.WriteEndElementUnchecked("p", "caption", "urn:hl7-org:v3epre");
      // This counter is local to the branch, so the IDs run from prest_1 for each call.
      int aidsCount = 0;
      aidsGroupIterator.Create(contextNode, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
      while (aidsGroupIterator.MoveNext())
      {
        aidsItemIterator.Create(aidsGroupIterator.Current, runtime.GetAtomizedName(22), runtime.GetAtomizedName(1));
        while (aidsItemIterator.MoveNext())
        {
          aidsCount++;
          output.WriteStartElementUnchecked("p", "item", "urn:hl7-org:v3epre");
          output.StartElementContentUnchecked();
          output.WriteStartElementUnchecked("p", "content", "urn:hl7-org:v3epre");
          output.WriteStartAttributeUnchecked("ID");
          output.WriteStringUnchecked(runtime.TextRtfConstruction("prest_" + runtime.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltConvert.ToString(System.Xml.Xsl.Runtime.XsltConvert.ToDouble(aidsCount)), "file:///c:/Users/jdoe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl").Value, "file:///c:/Users/jdoe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl").Value);
          output.WriteEndAttributeUnchecked();
          output.StartElementContentUnchecked();
          System.Xml.Xsl.Runtime.XmlQueryOutput aidsOutput = output;
          runtime.StartRtfConstruction("file:///c:/Users/jdoe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl", out output);
          System.Xml.Xsl.Runtime.XmlQueryRuntime aidsRuntime = runtime;
          aidsNodes = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(aidsNodes);
          System.Xml.Xsl.Runtime.XmlQueryNodeSequence aidsSequence = aidsNodes;
          aidsDescriptionIterator.Create(aidsItemIterator.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
          while (true)
          {
            if (!aidsDescriptionIterator.MoveNext()) break;
            aidsSequence.AddClone(aidsDescriptionIterator.Current);
            aidsSequence = aidsNodes;
          }

          // j's output for this item collects in the fragment opened above and becomes the item's
          // content text.
          j(aidsRuntime, aidsNodes);
          aidsOutput.WriteStringUnchecked(runtime.EndRtfConstruction(out output).Value);
          output.WriteEndElementUnchecked("p", "content", "urn:hl7-org:v3epre");
          output.WriteEndElementUnchecked("p", "item", "urn:hl7-org:v3epre");
        }
      }
      output.WriteEndElementUnchecked("p", "list", "urn:hl7-org:v3epre");
      output.WriteEndElement();
      // The runtime and context node are captured before the two fragments are started; they
      // become z's first two arguments.
      System.Xml.Xsl.Runtime.XmlQueryRuntime aidsSectionRuntime = runtime;
      System.Xml.XPath.XPathNavigator aidsSectionNode = contextNode;
      // The first fragment holds the aids catalogue version. It is ended right after the condition
      // below, which restores output before the second fragment is started.
      runtime.StartRtfConstruction("file:///c:/Users/jdoe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl", out output);
      // The condition repeats this branch's own test, so within this branch it always passes and
      // the fragment always receives the version text.
      if (string.Equals(tipo_di_prescrizione.Value, "prescrizione_presidi_e_ausili"))
      {
        output.WriteStringUnchecked(codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili.Value);
      }
      System.Xml.XPath.XPathNavigator aidsCodeSystemVersion = runtime.EndRtfConstruction(out output);
      // The second fragment holds the aids catalogue OID, behind the same repeated condition. It
      // is ended inside z's argument list, so output is restored before z runs.
      runtime.StartRtfConstruction("file:///c:/Users/jdoe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl", out output);
      if (string.Equals(tipo_di_prescrizione.Value, "prescrizione_presidi_e_ausili"))
      {
        output.WriteStringUnchecked(OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili.Value);
      }
      // z receives the runtime, the context node, the version fragment and the OID fragment, then
      // the usual parameters in reverse of this method's order. The aids version and OID are
      // therefore passed twice, once as fragments and once as the original navigators.
      z(aidsSectionRuntime, aidsSectionNode, aidsCodeSystemVersion, runtime.EndRtfConstruction(out output), codesystem_esenzione, codice_esenzione, codice_nazionale_esenzione, codice_regionale_esenzione, otto_per_regione, descrizione_mw_esenzione, codice_mw_esenzione, riquadro_numero_esenzione, barcode, assistito_regione, piano_AIFA, is_trasporto, tipo_di_prescrizione, CodDiagnosi, DescrizioneDiagnosi, oscurata, motivo, motivo_senza_posologia, posologia_concatenata, sintesi, tipo_impegnativa, titolare_codice_fiscale, code_specializzazione_displayname, code_specializzazione, referring_doctor_contratto, medico_codice_fiscale, medico_codice_regionale_mmg, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione, confidentiality_code, urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice, tipologia_della_ricetta_amb_dom, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipologia_della_prescrizione_descrizione, tipologia_della_prescrizione_codice, OID_HL7_IT_codeSystem_note_AIFA, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codice_fiscale, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica, catalogo_accertamenti_versione, catalogo_accertamenti_nome, descrizione_generatore_identificativo_impegnativa, id_univoco_delle_revisioni, id_univoco_del_documento, nome_regione, codice_asl_di_convenzione, codice_regione_di_convenzione, assistito_provincia, assistito_asl);
    }
  }
}
