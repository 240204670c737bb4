/*
 * Writes the CodGruppoEquival, DescrGruppoEquival and Catalog elements for one prescription, and
 * builds two more text fragments, by driving an XmlQueryRuntime through a chain of static
 * templates. touter_template_9 writes the first two elements and then calls touter_template_10.
 * touter_template_10 writes Catalog, builds the sessions text and the typology text as result tree
 * fragments, and passes them with all incoming parameters to touter_template_11. Most values come
 * from a nested element walk from the document root: it finds a head or prescription element whose
 * attribute equals io_id_prescrizione and takes the first fitting child. The shared state is
 * runtime.Output, which StartRtfConstruction redirects into a fragment and EndRtfConstruction
 * restores, so those calls must stay paired and in order.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX
{
  /// <summary>
  /// Only tipo_impegnativa "F" with motivo_per_non_sostituibile other than "4" gets looked-up
  /// content. "F" with "4", and every other type, get empty elements. Both elements are always
  /// written, code first and description second, before the call onward.
  /// </summary>
  private static void touter_template_9(XmlQueryRuntime runtime, XPathNavigator root, XPathNavigator marca_urg_u, XPathNavigator marca_urg_p, XPathNavigator marca_urg_d, XPathNavigator marca_urg_b, XPathNavigator marca_sra, XPathNavigator marca_sra_r, XPathNavigator marca_sra_s, XPathNavigator urgenza, XPathNavigator diagnosi, XPathNavigator marca_r, XPathNavigator marca_non_esente, XPathNavigator tipo_impegnativa, XPathNavigator tipo_indirizzo, XPathNavigator piano_AIFA, XPathNavigator testata_2, XPathNavigator codice_pacc, XPathNavigator motivo, XPathNavigator io_id_paziente, XPathNavigator codRegione, XPathNavigator referring_doctor_contratto, XPathNavigator codEsenzione, XPathNavigator opzione_icd9, XPathNavigator farmaci_lista_56, XPathNavigator farmaci_lista_antibiotici, XPathNavigator farmaci_stampa_icd9, XPathNavigator diagnosiConRao, XPathNavigator marca_urg, XPathNavigator nota_cuf_1, XPathNavigator nota_cuf_2, double num_riga, XPathNavigator nota_cuf, XPathNavigator io_id_prescrizione, XPathNavigator codice_nomenclatore_tariffario, IList<XPathNavigator> nome_prescrizione, XPathNavigator non_sostituibile, XPathNavigator motivo_per_non_sostituibile, XPathNavigator solo_principio_attivo)
  {
    // Cached writer. It is reassigned through the out parameters of StartRtfConstruction and
    // EndRtfConstruction further down, so later writes go to whichever writer is current at that
    // point.
    XmlQueryOutput output = runtime.Output;
    ElementContentIterator codRootIterator = default(ElementContentIterator);
    XPathNavigator codRootNode = null;
    ElementContentIterator codTestaIterator = default(ElementContentIterator);
    ElementContentIterator codPrescrIterator = default(ElementContentIterator);
    XPathNavigator codPrescrNode = null;
    ElementContentIterator codValueIterator = default(ElementContentIterator);
    ElementContentIterator descrRootIterator = default(ElementContentIterator);
    XPathNavigator descrRootNode = null;
    ElementContentIterator descrTestaIterator = default(ElementContentIterator);
    ElementContentIterator descrPrescrIterator = default(ElementContentIterator);
    XPathNavigator descrPrescrNode = null;
    ElementContentIterator descrValueIterator = default(ElementContentIterator);
    XmlQueryNodeSequence descrSequence = default(XmlQueryNodeSequence);
    ElementContentIterator longRootIterator = default(ElementContentIterator);
    XPathNavigator longRootNode = null;
    ElementContentIterator longTestaIterator = default(ElementContentIterator);
    ElementContentIterator longPrescrIterator = default(ElementContentIterator);
    XPathNavigator longPrescrNode = null;
    ElementContentIterator longValueIterator = default(ElementContentIterator);
    // Exact, case-sensitive comparison: "f" or " F" takes the else branch and produces an empty
    // element.
    if (string.Equals(tipo_impegnativa.Value, @"F"))
    {
      if (string.Equals(motivo_per_non_sostituibile.Value, @"4"))
      {
        // A start followed directly by an end writes CodGruppoEquival with no content. The tool
        // namespace declaration is still added, so every variant carries the same prefix binding.
        output.WriteStartElementLocalName(@"CodGruppoEquival");
        output.WriteNamespaceDeclarationUnchecked(@"tool", @"http://tools.example/xslt-tools");
        output.WriteEndElement();
      }
      else
      {
        output.WriteStartElementLocalName(@"CodGruppoEquival");
        output.WriteNamespaceDeclarationUnchecked(@"tool", @"http://tools.example/xslt-tools");
        // Moves the element from the namespace/attribute state into content. It must come after
        // the namespace declaration and before any text.
        output.StartElementContentUnchecked();
        XmlQueryOutput codOutput = output;
        // The search always restarts from the document root, because MoveToRoot discards whatever
        // node the root parameter points at.
        codRootNode = SyncToNavigator(codRootNode, root);
        codRootNode.MoveToRoot();
        // Each Create/MoveNext level walks the element children with one atomized name, giving the
        // fixed path root → name 5 → name 46 → name 47. The description searches below use the
        // same path and indices.
        codRootIterator.Create(codRootNode, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
        string codGruppo = @"";
        bool codFound = false;
        // The found flag in every loop condition stops all three levels at the first hit. With
        // several matching prescriptions, only the first in document order counts.
        while (!codFound && codRootIterator.MoveNext())
        {
          codTestaIterator.Create(codRootIterator.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
          while (!codFound && codTestaIterator.MoveNext())
          {
            codPrescrIterator.Create(codTestaIterator.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
            while (!codFound && codPrescrIterator.MoveNext())
            {
              codPrescrNode = SyncToNavigator(codPrescrNode, codPrescrIterator.Current);
              // A prescription matches when it has the attribute at name index 63 and that value
              // equals io_id_prescrizione exactly. A prescription without the attribute is
              // skipped.
              if (codPrescrNode.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(codPrescrNode.Value, io_id_prescrizione.Value))
              {
                // The child search starts from the iterator's Current, not from codPrescrNode,
                // which has moved onto the attribute. If a matching prescription has no such
                // child, the flag stays false and the walk goes on to later prescriptions.
                codValueIterator.Create(codPrescrIterator.Current, runtime.GetAtomizedName(66), runtime.GetAtomizedName(1));
                if (codValueIterator.MoveNext())
                {
                  codGruppo = codValueIterator.Current.Value;
                  codFound = true;
                }
              }
            }
          }
        }
        // If nothing matched, the string is empty, so the element is present but has no text.
        codOutput.WriteStringUnchecked(codGruppo);
        output.WriteEndElement();
      }
    }
    else
    {
      output.WriteStartElementLocalName(@"CodGruppoEquival");
      output.WriteNamespaceDeclarationUnchecked(@"tool", @"http://tools.example/xslt-tools");
      output.WriteEndElement();
    }
    // Same condition as above, tested again, so the code element is closed before the description
    // element starts.
    if (string.Equals(tipo_impegnativa.Value, @"F"))
    {
      if (string.Equals(motivo_per_non_sostituibile.Value, @"4"))
      {
        output.WriteStartElementLocalName(@"DescrGruppoEquival");
        output.WriteNamespaceDeclarationUnchecked(@"tool", @"http://tools.example/xslt-tools");
        output.WriteEndElement();
      }
      else
      {
        XmlQueryRuntime descrRuntime = runtime;
        descrRootNode = SyncToNavigator(descrRootNode, root);
        descrRootNode.MoveToRoot();
        // Same path and attribute match as the code search, but the value comes from the child at
        // name index 67.
        descrRootIterator.Create(descrRootNode, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
        string descrGruppo = @"";
        bool descrFound = false;
        while (!descrFound && descrRootIterator.MoveNext())
        {
          descrTestaIterator.Create(descrRootIterator.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
          while (!descrFound && descrTestaIterator.MoveNext())
          {
            descrPrescrIterator.Create(descrTestaIterator.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
            while (!descrFound && descrPrescrIterator.MoveNext())
            {
              descrPrescrNode = SyncToNavigator(descrPrescrNode, descrPrescrIterator.Current);
              if (descrPrescrNode.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(descrPrescrNode.Value, io_id_prescrizione.Value))
              {
                descrValueIterator.Create(descrPrescrIterator.Current, runtime.GetAtomizedName(67), runtime.GetAtomizedName(1));
                if (descrValueIterator.MoveNext())
                {
                  descrGruppo = descrValueIterator.Current.Value;
                  descrFound = true;
                }
              }
            }
          }
        }
        // Wraps the first description as a text fragment; its Value length drives the length test
        // below.
        XPathNavigator extractedDescrGruppo = descrRuntime.TextRtfConstruction(descrGruppo, @"file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl");
        output.WriteStartElementLocalName(@"DescrGruppoEquival");
        output.WriteNamespaceDeclarationUnchecked(@"tool", @"http://tools.example/xslt-tools");
        output.StartElementContentUnchecked();
        // descrOutput keeps the element's writer. StartRtfConstruction then replaces output with a
        // fragment writer, and the final text must go through descrOutput to land inside
        // DescrGruppoEquival.
        XmlQueryOutput descrOutput = output;
        runtime.StartRtfConstruction(@"file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out output);
        XmlQueryRuntime sortRuntime = runtime;
        XmlQueryNodeSequence previousSequence = descrSequence;
        XmlQueryRuntime textRuntime = runtime;
        string finalDescrGruppo;
        // A description over 200 characters is replaced by a separate lookup of the child at name
        // index 68 under the same prescription. Example: a 250-character value triggers the
        // lookup, while exactly 200 characters keeps the value. If that lookup finds nothing, the
        // result is an empty string, not the long text.
        if (extractedDescrGruppo.Value.Length > 200)
        {
          longRootNode = SyncToNavigator(longRootNode, root);
          longRootNode.MoveToRoot();
          longRootIterator.Create(longRootNode, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
          finalDescrGruppo = @"";
          bool longFound = false;
          while (!longFound && longRootIterator.MoveNext())
          {
            longTestaIterator.Create(longRootIterator.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
            while (!longFound && longTestaIterator.MoveNext())
            {
              longPrescrIterator.Create(longTestaIterator.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
              while (!longFound && longPrescrIterator.MoveNext())
              {
                longPrescrNode = SyncToNavigator(longPrescrNode, longPrescrIterator.Current);
                if (longPrescrNode.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(longPrescrNode.Value, io_id_prescrizione.Value))
                {
                  longValueIterator.Create(longPrescrIterator.Current, runtime.GetAtomizedName(68), runtime.GetAtomizedName(1));
                  if (longValueIterator.MoveNext())
                  {
                    finalDescrGruppo = longValueIterator.Current.Value;
                    longFound = true;
                  }
                }
              }
            }
          }
        }
        else
        {
          // At 200 characters or fewer, the first description is used unchanged.
          finalDescrGruppo = extractedDescrGruppo.Value;
        }
        descrSequence = XmlQueryNodeSequence.CreateOrReuse(previousSequence, textRuntime.TextRtfConstruction(finalDescrGruppo, @"file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl"));
        SortNodeSequence(sortRuntime, descrSequence);
        // Written into the fragment opened above, not into the element directly.
        output.WriteStringUnchecked(finalDescrGruppo);
        // EndRtfConstruction restores output to the element writer and returns the fragment, whose
        // Value is finalDescrGruppo. It must run before WriteEndElement, which would otherwise act
        // on the fragment writer.
        descrOutput.WriteStringUnchecked(runtime.EndRtfConstruction(out output).Value);
        output.WriteEndElement();
      }
    }
    else
    {
      output.WriteStartElementLocalName(@"DescrGruppoEquival");
      output.WriteNamespaceDeclarationUnchecked(@"tool", @"http://tools.example/xslt-tools");
      output.WriteEndElement();
    }
    // Passes every parameter on in a different order. Most parameters share the type
    // XPathNavigator, so a swapped argument would still compile; the order must match
    // touter_template_10's signature.
    touter_template_10(runtime, root, solo_principio_attivo, motivo_per_non_sostituibile, non_sostituibile, nome_prescrizione, codice_nomenclatore_tariffario, io_id_prescrizione, nota_cuf, num_riga, nota_cuf_2, nota_cuf_1, marca_urg, diagnosiConRao, farmaci_stampa_icd9, farmaci_lista_antibiotici, farmaci_lista_56, opzione_icd9, codEsenzione, referring_doctor_contratto, codRegione, io_id_paziente, motivo, codice_pacc, testata_2, piano_AIFA, tipo_indirizzo, tipo_impegnativa, marca_non_esente, marca_r, diagnosi, urgenza, marca_sra_s, marca_sra_r, marca_sra, marca_urg_b, marca_urg_d, marca_urg_p, marca_urg_u);
  }
  
  /// <summary>
  /// Writes the Catalog element and builds the sessions and typology fragments. For region "020"
  /// and type "A" or "V", Catalog holds a value only if a matched head has a detail field exactly
  /// equal to "REF_020000"; otherwise it is empty. The other two fragments are not written here but
  /// are handed to touter_template_11.
  /// </summary>
  private static void touter_template_10(XmlQueryRuntime runtime, XPathNavigator root, XPathNavigator solo_principio_attivo, XPathNavigator motivo_per_non_sostituibile, XPathNavigator non_sostituibile, IList<XPathNavigator> nome_prescrizione, XPathNavigator codice_nomenclatore_tariffario, XPathNavigator io_id_prescrizione, XPathNavigator nota_cuf, double num_riga, XPathNavigator nota_cuf_2, XPathNavigator nota_cuf_1, XPathNavigator marca_urg, XPathNavigator diagnosiConRao, XPathNavigator farmaci_stampa_icd9, XPathNavigator farmaci_lista_antibiotici, XPathNavigator farmaci_lista_56, XPathNavigator opzione_icd9, XPathNavigator codEsenzione, XPathNavigator referring_doctor_contratto, XPathNavigator codRegione, XPathNavigator io_id_paziente, XPathNavigator motivo, XPathNavigator codice_pacc, XPathNavigator testata_2, XPathNavigator piano_AIFA, XPathNavigator tipo_indirizzo, XPathNavigator tipo_impegnativa, XPathNavigator marca_non_esente, XPathNavigator marca_r, XPathNavigator diagnosi, XPathNavigator urgenza, XPathNavigator marca_sra_s, XPathNavigator marca_sra_r, XPathNavigator marca_sra, XPathNavigator marca_urg_b, XPathNavigator marca_urg_d, XPathNavigator marca_urg_p, XPathNavigator marca_urg_u)
  {
    XmlQueryOutput output = runtime.Output;
    ElementContentIterator refRootIteratorA = default(ElementContentIterator);
    XPathNavigator refRootNodeA = null;
    ElementContentIterator refHl7IteratorA = default(ElementContentIterator);
    ElementContentIterator refTestaIteratorA = default(ElementContentIterator);
    XPathNavigator refTestaNodeA = null;
    ElementContentIterator refDetailIteratorA = default(ElementContentIterator);
    ElementContentIterator refFieldIteratorA = default(ElementContentIterator);
    ElementContentIterator catRootIteratorA = default(ElementContentIterator);
    XPathNavigator catRootNodeA = null;
    ElementContentIterator catHl7IteratorA = default(ElementContentIterator);
    ElementContentIterator catTestaIteratorA = default(ElementContentIterator);
    XPathNavigator catTestaNodeA = null;
    ElementContentIterator catDetailIteratorA = default(ElementContentIterator);
    ElementContentIterator catItemIteratorA = default(ElementContentIterator);
    ElementContentIterator refRootIteratorV = default(ElementContentIterator);
    XPathNavigator refRootNodeV = null;
    ElementContentIterator refAccIteratorV = default(ElementContentIterator);
    ElementContentIterator refTestaIteratorV = default(ElementContentIterator);
    XPathNavigator refTestaNodeV = null;
    ElementContentIterator refDetailIteratorV = default(ElementContentIterator);
    ElementContentIterator refFieldIteratorV = default(ElementContentIterator);
    ElementContentIterator catRootIteratorV = default(ElementContentIterator);
    XPathNavigator catRootNodeV = null;
    ElementContentIterator catAccIteratorV = default(ElementContentIterator);
    ElementContentIterator catTestaIteratorV = default(ElementContentIterator);
    XPathNavigator catTestaNodeV = null;
    ElementContentIterator catDetailIteratorV = default(ElementContentIterator);
    ElementContentIterator catItemIteratorV = default(ElementContentIterator);
    ElementContentIterator seduteIterator = default(ElementContentIterator);
    ElementContentIterator seduteValueIterator = default(ElementContentIterator);
    ElementContentIterator tipRootIteratorA = default(ElementContentIterator);
    XPathNavigator tipRootNodeA = null;
    ElementContentIterator tipHl7IteratorA = default(ElementContentIterator);
    ElementContentIterator tipTestaIteratorA = default(ElementContentIterator);
    XPathNavigator tipTestaNodeA = null;
    ElementContentIterator tipCodeIteratorA = default(ElementContentIterator);
    ElementContentIterator tipRootIteratorV = default(ElementContentIterator);
    XPathNavigator tipRootNodeV = null;
    ElementContentIterator tipAccIteratorV = default(ElementContentIterator);
    ElementContentIterator tipTestaIteratorV = default(ElementContentIterator);
    XPathNavigator tipTestaNodeV = null;
    ElementContentIterator tipCodeIteratorV = default(ElementContentIterator);
    // Output is redirected into a fragment before anything is written, so the catalog strings
    // below go into experimentalityDescription rather than the main result.
    runtime.StartRtfConstruction(@"file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out output);
    // Any region other than "020" skips both searches and yields an empty fragment, hence an empty
    // Catalog element.
    if (string.Equals(codRegione.Value, @"020"))
    {
      if (string.Equals(tipo_impegnativa.Value, @"A"))
      {
        refRootNodeA = SyncToNavigator(refRootNodeA, root);
        refRootNodeA.MoveToRoot();
        // Type "A" walks root → name 5 → name 81 → name 82, and type "V" below uses names 116 and
        // 117 instead. Both branches share the attribute match (63), the detail name (120) and the
        // field name (129).
        refRootIteratorA.Create(refRootNodeA, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
        bool refFoundA = false;
        while (!refFoundA && refRootIteratorA.MoveNext())
        {
          refHl7IteratorA.Create(refRootIteratorA.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
          while (!refFoundA && refHl7IteratorA.MoveNext())
          {
            refTestaIteratorA.Create(refHl7IteratorA.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
            while (!refFoundA && refTestaIteratorA.MoveNext())
            {
              refTestaNodeA = SyncToNavigator(refTestaNodeA, refTestaIteratorA.Current);
              if (refTestaNodeA.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(refTestaNodeA.Value, io_id_prescrizione.Value))
              {
                refDetailIteratorA.Create(refTestaIteratorA.Current, runtime.GetAtomizedName(120), runtime.GetAtomizedName(1));
                while (!refFoundA && refDetailIteratorA.MoveNext())
                {
                  refFieldIteratorA.Create(refDetailIteratorA.Current, runtime.GetAtomizedName(129), runtime.GetAtomizedName(1));
                  while (!refFoundA && refFieldIteratorA.MoveNext())
                  {
                    // Only an exact match on the field text counts, and all loops stop at the
                    // first such field.
                    if (string.Equals(refFieldIteratorA.Current.Value, @"REF_020000"))
                      refFoundA = true;
                  }
                }
              }
            }
          }
        }
        // The value comes from a second walk: the first detail under a matching head that has a
        // child at name index 121. This does not depend on which detail held the reference field.
        if (refFoundA)
        {
          // This is the fragment writer, since output was redirected at the start of the method.
          XmlQueryOutput catalogOutputA = output;
          catRootNodeA = SyncToNavigator(catRootNodeA, root);
          catRootNodeA.MoveToRoot();
          catRootIteratorA.Create(catRootNodeA, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
          string catalogValueA = @"";
          bool catFoundA = false;
          while (!catFoundA && catRootIteratorA.MoveNext())
          {
            catHl7IteratorA.Create(catRootIteratorA.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
            while (!catFoundA && catHl7IteratorA.MoveNext())
            {
              catTestaIteratorA.Create(catHl7IteratorA.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
              while (!catFoundA && catTestaIteratorA.MoveNext())
              {
                catTestaNodeA = SyncToNavigator(catTestaNodeA, catTestaIteratorA.Current);
                if (catTestaNodeA.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(catTestaNodeA.Value, io_id_prescrizione.Value))
                {
                  catDetailIteratorA.Create(catTestaIteratorA.Current, runtime.GetAtomizedName(120), runtime.GetAtomizedName(1));
                  while (!catFoundA && catDetailIteratorA.MoveNext())
                  {
                    catItemIteratorA.Create(catDetailIteratorA.Current, runtime.GetAtomizedName(121), runtime.GetAtomizedName(1));
                    if (catItemIteratorA.MoveNext())
                    {
                      catalogValueA = catItemIteratorA.Current.Value;
                      catFoundA = true;
                    }
                  }
                }
              }
            }
          }
          // An empty string if no detail had that child.
          catalogOutputA.WriteStringUnchecked(catalogValueA);
        }
      }
      else if (string.Equals(tipo_impegnativa.Value, @"V"))
      {
        // Same presence check and value lookup as for "A", along the name 116 → name 117 path.
        refRootNodeV = SyncToNavigator(refRootNodeV, root);
        refRootNodeV.MoveToRoot();
        refRootIteratorV.Create(refRootNodeV, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
        bool refFoundV = false;
        while (!refFoundV && refRootIteratorV.MoveNext())
        {
          refAccIteratorV.Create(refRootIteratorV.Current, runtime.GetAtomizedName(116), runtime.GetAtomizedName(1));
          while (!refFoundV && refAccIteratorV.MoveNext())
          {
            refTestaIteratorV.Create(refAccIteratorV.Current, runtime.GetAtomizedName(117), runtime.GetAtomizedName(1));
            while (!refFoundV && refTestaIteratorV.MoveNext())
            {
              refTestaNodeV = SyncToNavigator(refTestaNodeV, refTestaIteratorV.Current);
              if (refTestaNodeV.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(refTestaNodeV.Value, io_id_prescrizione.Value))
              {
                refDetailIteratorV.Create(refTestaIteratorV.Current, runtime.GetAtomizedName(120), runtime.GetAtomizedName(1));
                while (!refFoundV && refDetailIteratorV.MoveNext())
                {
                  refFieldIteratorV.Create(refDetailIteratorV.Current, runtime.GetAtomizedName(129), runtime.GetAtomizedName(1));
                  while (!refFoundV && refFieldIteratorV.MoveNext())
                  {
                    if (string.Equals(refFieldIteratorV.Current.Value, @"REF_020000"))
                      refFoundV = true;
                  }
                }
              }
            }
          }
        }
        if (refFoundV)
        {
          XmlQueryOutput catalogOutputV = output;
          catRootNodeV = SyncToNavigator(catRootNodeV, root);
          catRootNodeV.MoveToRoot();
          catRootIteratorV.Create(catRootNodeV, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
          string catalogValueV = @"";
          bool catFoundV = false;
          while (!catFoundV && catRootIteratorV.MoveNext())
          {
            catAccIteratorV.Create(catRootIteratorV.Current, runtime.GetAtomizedName(116), runtime.GetAtomizedName(1));
            while (!catFoundV && catAccIteratorV.MoveNext())
            {
              catTestaIteratorV.Create(catAccIteratorV.Current, runtime.GetAtomizedName(117), runtime.GetAtomizedName(1));
              while (!catFoundV && catTestaIteratorV.MoveNext())
              {
                catTestaNodeV = SyncToNavigator(catTestaNodeV, catTestaIteratorV.Current);
                if (catTestaNodeV.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(catTestaNodeV.Value, io_id_prescrizione.Value))
                {
                  catDetailIteratorV.Create(catTestaIteratorV.Current, runtime.GetAtomizedName(120), runtime.GetAtomizedName(1));
                  while (!catFoundV && catDetailIteratorV.MoveNext())
                  {
                    catItemIteratorV.Create(catDetailIteratorV.Current, runtime.GetAtomizedName(121), runtime.GetAtomizedName(1));
                    if (catItemIteratorV.MoveNext())
                    {
                      catalogValueV = catItemIteratorV.Current.Value;
                      catFoundV = true;
                    }
                  }
                }
              }
            }
          }
          catalogOutputV.WriteStringUnchecked(catalogValueV);
        }
      }
    }
    // Closes the first fragment and restores output to the main writer, so the Catalog element
    // itself goes into the result.
    XPathNavigator experimentalityDescription = runtime.EndRtfConstruction(out output);
    output.WriteStartElementLocalName(@"Catalog");
    output.WriteNamespaceDeclarationUnchecked(@"tool", @"http://tools.example/xslt-tools");
    output.StartElementContentUnchecked();
    // Writes the fragment's string value, which is empty when no branch wrote anything.
    output.WriteStringUnchecked(experimentalityDescription.Value);
    output.WriteEndElement();
    XmlQueryRuntime nextRuntime = runtime;
    XPathNavigator nextContext = root;
    // Second fragment: the sessions label, later passed on as nrSedute.
    runtime.StartRtfConstruction(@"file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out output);
    // Only these five region codes get a sessions label; for any other code the fragment stays
    // empty.
    if (string.Equals(codRegione.Value, @"010") || string.Equals(codRegione.Value, @"041") || string.Equals(codRegione.Value, @"060") || string.Equals(codRegione.Value, @"070") || string.Equals(codRegione.Value, @"160"))
    {
      // Unlike the other searches, this one iterates the children of root directly, without
      // MoveToRoot, so it sees whatever node the root parameter points at.
      seduteIterator.Create(root, runtime.GetAtomizedName(130), runtime.GetAtomizedName(1));
      bool hasSedute = false;
      while (!hasSedute && seduteIterator.MoveNext())
      {
        if (XsltConvert.ToDouble(seduteIterator.Current.Value) > 0d)
          hasSedute = true;
      }
      if (hasSedute)
      {
        XmlQueryOutput seduteOutput = output;
        string seduteLabel = @"N.SEDUTE: ";
        seduteValueIterator.Create(root, runtime.GetAtomizedName(130), runtime.GetAtomizedName(1));
        // The value comes from the first such child. Example: a single child "3" gives "N.SEDUTE:
        // 3 ", trailing space included.
        seduteOutput.WriteStringUnchecked(string.Concat(seduteLabel, !seduteValueIterator.MoveNext() ? @"" : seduteValueIterator.Current.Value, @" "));
      }
    }
    // Closes the sessions fragment. The third fragment, for the typology code, opens straight
    // after.
    XPathNavigator nrSedute = runtime.EndRtfConstruction(out output);
    runtime.StartRtfConstruction(@"file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out output);
    // Types other than "A" and "V" write nothing, so the typology fragment is empty.
    if (string.Equals(tipo_impegnativa.Value, @"A"))
    {
      XmlQueryOutput tipologicaOutputA = output;
      tipRootNodeA = SyncToNavigator(tipRootNodeA, root);
      tipRootNodeA.MoveToRoot();
      // Same head path as the catalog search for type "A", but the value is the first child at
      // name index 125 directly under the matching head.
      tipRootIteratorA.Create(tipRootNodeA, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
      string tipologicaA = @"";
      bool tipFoundA = false;
      while (!tipFoundA && tipRootIteratorA.MoveNext())
      {
        tipHl7IteratorA.Create(tipRootIteratorA.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
        while (!tipFoundA && tipHl7IteratorA.MoveNext())
        {
          tipTestaIteratorA.Create(tipHl7IteratorA.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
          while (!tipFoundA && tipTestaIteratorA.MoveNext())
          {
            tipTestaNodeA = SyncToNavigator(tipTestaNodeA, tipTestaIteratorA.Current);
            if (tipTestaNodeA.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(tipTestaNodeA.Value, io_id_prescrizione.Value))
            {
              tipCodeIteratorA.Create(tipTestaIteratorA.Current, runtime.GetAtomizedName(125), runtime.GetAtomizedName(1));
              if (tipCodeIteratorA.MoveNext())
              {
                tipologicaA = tipCodeIteratorA.Current.Value;
                tipFoundA = true;
              }
            }
          }
        }
      }
      // An empty string if no matching head has that child.
      tipologicaOutputA.WriteStringUnchecked(tipologicaA);
    }
    else if (string.Equals(tipo_impegnativa.Value, @"V"))
    {
      // Type "V" uses names 116 and 117 in place of 81 and 82, as in the catalog search.
      XmlQueryOutput tipologicaOutputV = output;
      tipRootNodeV = SyncToNavigator(tipRootNodeV, root);
      tipRootNodeV.MoveToRoot();
      tipRootIteratorV.Create(tipRootNodeV, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
      string tipologicaV = @"";
      bool tipFoundV = false;
      while (!tipFoundV && tipRootIteratorV.MoveNext())
      {
        tipAccIteratorV.Create(tipRootIteratorV.Current, runtime.GetAtomizedName(116), runtime.GetAtomizedName(1));
        while (!tipFoundV && tipAccIteratorV.MoveNext())
        {
          tipTestaIteratorV.Create(tipAccIteratorV.Current, runtime.GetAtomizedName(117), runtime.GetAtomizedName(1));
          while (!tipFoundV && tipTestaIteratorV.MoveNext())
          {
            tipTestaNodeV = SyncToNavigator(tipTestaNodeV, tipTestaIteratorV.Current);
            if (tipTestaNodeV.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(tipTestaNodeV.Value, io_id_prescrizione.Value))
            {
              tipCodeIteratorV.Create(tipTestaIteratorV.Current, runtime.GetAtomizedName(125), runtime.GetAtomizedName(1));
              if (tipCodeIteratorV.MoveNext())
              {
                tipologicaV = tipCodeIteratorV.Current.Value;
                tipFoundV = true;
              }
            }
          }
        }
      }
      tipologicaOutputV.WriteStringUnchecked(tipologicaV);
    }
    // The third fragment is closed inside the argument list. C# evaluates arguments left to right,
    // so EndRtfConstruction runs after nrSedute is read and before the call, restoring output for
    // touter_template_11. The fragments go in as nrSedute, the typology fragment, then
    // experimentalityDescription.
    touter_template_11(nextRuntime, nextContext, nrSedute, runtime.EndRtfConstruction(out output), experimentalityDescription, marca_urg_u, marca_urg_p, marca_urg_d, marca_urg_b, marca_sra, marca_sra_r, marca_sra_s, urgenza, diagnosi, marca_r, marca_non_esente, tipo_impegnativa, tipo_indirizzo, piano_AIFA, testata_2, codice_pacc, motivo, io_id_paziente, codRegione, referring_doctor_contratto, codEsenzione, opzione_icd9, farmaci_lista_56, farmaci_lista_antibiotici, farmaci_stampa_icd9, diagnosiConRao, marca_urg, nota_cuf_1, nota_cuf_2, num_riga, nota_cuf, io_id_prescrizione, codice_nomenclatore_tariffario, nome_prescrizione, non_sostituibile, motivo_per_non_sostituibile, solo_principio_attivo);
  }
}
