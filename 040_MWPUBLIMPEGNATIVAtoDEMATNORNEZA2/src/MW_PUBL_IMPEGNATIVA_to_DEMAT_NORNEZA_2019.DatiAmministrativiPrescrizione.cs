public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019 {
    /// <summary>
    /// Entry point of the chain that writes the prescription's administrative and sensitive blocks.
    /// It forwards every argument unchanged to aj. The last two go as versione_prodotto then
    /// nome_prodotto because aj declares them in that order, so each value still lands on the
    /// parameter of the same name.
    /// </summary>
    private static void ai(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator ctxt, System.Xml.XPath.XPathNavigator codiceEsenzione, System.Xml.XPath.XPathNavigator codiceEsenzioneConICD9, System.Xml.XPath.XPathNavigator flagEsenzionePatologia, System.Xml.XPath.XPathNavigator isEsenzionePerPatologia, System.Xml.XPath.XPathNavigator oscurata, System.Xml.XPath.XPathNavigator codice_motivo_per_non_sostituibile, System.Xml.XPath.XPathNavigator scheda_ammissione, System.Xml.XPath.XPathNavigator nota_prescizione, System.Xml.XPath.XPathNavigator quesito_diagnostico, System.Xml.XPath.XPathNavigator quesito, System.Xml.XPath.XPathNavigator codice_asl_assistito, System.Xml.XPath.XPathNavigator codice_regione_asl_assistito, System.Xml.XPath.XPathNavigator data_nascita_assistito, string codice_identificativo_istituzione, string numero_tessera, System.Xml.XPath.XPathNavigator urgenza_codice, System.Xml.XPath.XPathNavigator tipo_visita, System.Xml.XPath.XPathNavigator medico_firmatario_cf, System.Xml.XPath.XPathNavigator medico_titolare_cf, System.Xml.XPath.XPathNavigator tipo_medico_firmatario_impegnativa, System.Xml.XPath.XPathNavigator generaPromemoria, System.Xml.XPath.XPathNavigator flagRicElettronica, System.Xml.XPath.XPathNavigator tipo_modulo, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_siss, System.Xml.XPath.XPathNavigator concessa, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_mw, System.Xml.XPath.XPathNavigator tipo_di_prescrizione, System.Xml.XPath.XPathNavigator id_prescrizione, System.Xml.XPath.XPathNavigator nome_prodotto, System.Xml.XPath.XPathNavigator versione_prodotto) {
      System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
      aj(runtime, ctxt, codiceEsenzione, codiceEsenzioneConICD9, flagEsenzionePatologia, isEsenzionePerPatologia, oscurata, codice_motivo_per_non_sostituibile, scheda_ammissione, nota_prescizione, quesito_diagnostico, quesito, codice_asl_assistito, codice_regione_asl_assistito, data_nascita_assistito, codice_identificativo_istituzione, numero_tessera, urgenza_codice, tipo_visita, medico_firmatario_cf, medico_titolare_cf, tipo_medico_firmatario_impegnativa, generaPromemoria, flagRicElettronica, tipo_modulo, tipologia_della_ricetta_siss, concessa, tipologia_della_ricetta_mw, tipo_di_prescrizione, id_prescrizione, versione_prodotto, nome_prodotto);
      return;
    }
    /// <summary>
    /// Writes datiAmministrativiPrescrizione and its children, then closes it and lets ak write
    /// datiSensibiliPrescrizione as the next sibling. Child values come either straight from
    /// navigator arguments or from searches under ctxt that turn a "true" node into a flag letter.
    /// Each .Value read on a navigator argument throws NullReferenceException if that argument is
    /// null.
    /// </summary>
    private static void aj(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator ctxt, System.Xml.XPath.XPathNavigator codiceEsenzione, System.Xml.XPath.XPathNavigator codiceEsenzioneConICD9, System.Xml.XPath.XPathNavigator flagEsenzionePatologia, System.Xml.XPath.XPathNavigator isEsenzionePerPatologia, System.Xml.XPath.XPathNavigator oscurata, System.Xml.XPath.XPathNavigator codice_motivo_per_non_sostituibile, System.Xml.XPath.XPathNavigator scheda_ammissione, System.Xml.XPath.XPathNavigator nota_prescizione, System.Xml.XPath.XPathNavigator quesito_diagnostico, System.Xml.XPath.XPathNavigator quesito, System.Xml.XPath.XPathNavigator codice_asl_assistito, System.Xml.XPath.XPathNavigator codice_regione_asl_assistito, System.Xml.XPath.XPathNavigator data_nascita_assistito, string codice_identificativo_istituzione, string numero_tessera, System.Xml.XPath.XPathNavigator urgenza_codice, System.Xml.XPath.XPathNavigator tipo_visita, System.Xml.XPath.XPathNavigator medico_firmatario_cf, System.Xml.XPath.XPathNavigator medico_titolare_cf, System.Xml.XPath.XPathNavigator tipo_medico_firmatario_impegnativa, System.Xml.XPath.XPathNavigator generaPromemoria, System.Xml.XPath.XPathNavigator flagRicElettronica, System.Xml.XPath.XPathNavigator tipo_modulo, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_siss, System.Xml.XPath.XPathNavigator concessa, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_mw, System.Xml.XPath.XPathNavigator tipo_di_prescrizione, System.Xml.XPath.XPathNavigator id_prescrizione, System.Xml.XPath.XPathNavigator versione_prodotto, System.Xml.XPath.XPathNavigator nome_prodotto) {
      // The iterators are structs left at their default values. Each is set up by Create before
      // use, and Create runs again for every parent node, so one variable serves every pass of an
      // inner loop.
      System.Xml.Xsl.Runtime.XmlQueryNodeSequence dateSequence = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
      System.Xml.Xsl.Runtime.ElementContentIterator dateParentIter = default(System.Xml.Xsl.Runtime.ElementContentIterator), dateIter = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator suggeritaRootIter = default(System.Xml.Xsl.Runtime.ElementContentIterator), suggeritaParentIter = default(System.Xml.Xsl.Runtime.ElementContentIterator), suggeritaIter = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator ospedalieraRootIter = default(System.Xml.Xsl.Runtime.ElementContentIterator), ospedalieraParentIter = default(System.Xml.Xsl.Runtime.ElementContentIterator), ospedalieraIter = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator urgenzaRootIter = default(System.Xml.Xsl.Runtime.ElementContentIterator), urgenzaParentIter = default(System.Xml.Xsl.Runtime.ElementContentIterator), urgenzaGroupIter = default(System.Xml.Xsl.Runtime.ElementContentIterator), urgenzaIter = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      // Every write here, in f and az, and in ak goes to this one shared output. Where a helper's
      // elements end up therefore depends only on which elements are still open when it is called.
      System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
      output.WriteStartElementLocalName("datiAmministrativiPrescrizione");
      // The same eight prefixes are declared again on datiSensibiliPrescrizione in ak, so a change
      // to one list needs the matching change in the other.
      output.WriteNamespaceDeclaration("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescrittoreDC/");
      output.WriteNamespaceDeclaration("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
      output.WriteNamespaceDeclaration("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
      output.WriteNamespaceDeclaration("xsd", "http://www.w3.org/1999/XMLSchema");
      output.WriteNamespaceDeclaration("xsi", "http://www.w3.org/1999/XMLSchema-instance");
      output.WriteNamespaceDeclaration("msxsl", "urn:schemas-microsoft-com:xslt");
      output.WriteNamespaceDeclaration("tool", "http://www.sylenor.it/xslt-tools");
      output.WriteNamespaceDeclaration("my", "my:my");
      // dataEmissione is opened here and closed only after f has run, so whatever f writes becomes
      // the content of this element.
      output.WriteStartElementLocalName("dataEmissione");
      System.Xml.Xsl.Runtime.XmlQueryRuntime dateRuntime = runtime;
      // CreateOrReuse on the default (null) sequence yields an empty sequence that collects the
      // matching nodes.
      dateSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(dateSequence);
      System.Xml.Xsl.Runtime.XmlQueryNodeSequence dateTarget = dateSequence;
      // Two nested passes: first each child element of ctxt that matches the first atomized name,
      // then each of its children that matches the second. All hits are appended in document
      // order. With no matches the sequence stays empty and f is still called.
      dateParentIter.Create(ctxt, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
      while (dateParentIter.MoveNext()) {
      dateIter.Create(dateParentIter.Current, runtime.GetAtomizedName(96), runtime.GetAtomizedName(1));
      while (dateIter.MoveNext()) {
      // AddClone stores a clone of the current navigator rather than the navigator the iterator
      // keeps moving.
      dateTarget.AddClone(dateIter.Current);
      dateTarget = dateSequence;
      }
      }
      f(dateRuntime, dateSequence);
      output.WriteEndElement();
      // From here the Unchecked writers are used and the output's well-formedness checks are
      // skipped. Every start therefore needs StartElementContentUnchecked before any text and a
      // matching WriteEndElementUnchecked with the same local name.
      output.WriteStartElementUnchecked("tipologiaPrescrizione");
      output.StartElementContentUnchecked();
      // The prescription type is copied as text with no validation or mapping.
      output.WriteStringUnchecked(tipo_di_prescrizione.Value);
      output.WriteEndElementUnchecked("tipologiaPrescrizione");
      // tipoRicetta is always written but gets text only when tipo_modulo is exactly "09"
      // (ordinal, case-sensitive). For "9" or " 09" it is emitted empty. The checked start/end
      // pair here copes with an element that may receive no content.
      output.WriteStartElementLocalName("tipoRicetta");
      if (string.Equals(tipo_modulo.Value, "09")) {
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(tipologia_della_ricetta_siss.Value);
      }
      output.WriteEndElement();
      output.WriteStartElementUnchecked("tipoModulo");
      output.StartElementContentUnchecked();
      // tipoModulo repeats the raw tipo_modulo value that decided tipoRicetta's content above.
      output.WriteStringUnchecked(tipo_modulo.Value);
      output.WriteEndElementUnchecked("tipoModulo");
      output.WriteStartElementUnchecked("tipoVisita");
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(tipo_visita.Value);
      output.WriteEndElementUnchecked("tipoVisita");
      output.WriteStartElementUnchecked("flagSuggerita");
      output.StartElementContentUnchecked();
      // flagSuggerita is "S" if any node on a three-level path under ctxt (atomized names 11, 12,
      // 97) has string value exactly "true", otherwise "N". The break leaves only the innermost
      // loop; the outer loops test suggeritaFound, so the whole search stops at the first hit.
      // "True", "1" or a missing path all give "N".
      System.Xml.Xsl.Runtime.XmlQueryOutput suggeritaOutput = output;
      bool suggeritaFound = false;
      suggeritaRootIter.Create(ctxt, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
      while (!suggeritaFound && suggeritaRootIter.MoveNext()) {
      suggeritaParentIter.Create(suggeritaRootIter.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
      while (!suggeritaFound && suggeritaParentIter.MoveNext()) {
      suggeritaIter.Create(suggeritaParentIter.Current, runtime.GetAtomizedName(97), runtime.GetAtomizedName(1));
      while (suggeritaIter.MoveNext()) {
      if (string.Equals(suggeritaIter.Current.Value, "true")) {
      suggeritaFound = true;
      break;
      }
      }
      }
      }
      string suggeritaValue = suggeritaFound ? "S" : "N";
      suggeritaOutput.WriteStringUnchecked(suggeritaValue);
      output.WriteEndElementUnchecked("flagSuggerita");
      // flagOspedaliera runs the same search as flagSuggerita, with the same first two path steps
      // and only the last name changed (98). The result is again "S" or "N".
      output.WriteStartElementUnchecked("flagOspedaliera");
      output.StartElementContentUnchecked();
      System.Xml.Xsl.Runtime.XmlQueryOutput ospedalieraOutput = output;
      bool ospedalieraFound = false;
      ospedalieraRootIter.Create(ctxt, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
      while (!ospedalieraFound && ospedalieraRootIter.MoveNext()) {
      ospedalieraParentIter.Create(ospedalieraRootIter.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
      while (!ospedalieraFound && ospedalieraParentIter.MoveNext()) {
      ospedalieraIter.Create(ospedalieraParentIter.Current, runtime.GetAtomizedName(98), runtime.GetAtomizedName(1));
      while (ospedalieraIter.MoveNext()) {
      if (string.Equals(ospedalieraIter.Current.Value, "true")) {
      ospedalieraFound = true;
      break;
      }
      }
      }
      }
      string ospedalieraValue = ospedalieraFound ? "S" : "N";
      ospedalieraOutput.WriteStringUnchecked(ospedalieraValue);
      output.WriteEndElementUnchecked("flagOspedaliera");
      output.WriteStartElementUnchecked("flagRicEl");
      output.StartElementContentUnchecked();
      // flagRicEl copies flagRicElettronica verbatim, unlike the neighbouring flags that are
      // derived from the document.
      output.WriteStringUnchecked(flagRicElettronica.Value);
      output.WriteEndElementUnchecked("flagRicEl");
      // flagUrgenza searches one level deeper (names 11, 12, 38, 99). Unlike flagSuggerita and
      // flagOspedaliera, a failed search yields an empty string, so the element is written empty
      // rather than with "N".
      output.WriteStartElementUnchecked("flagUrgenza");
      output.StartElementContentUnchecked();
      System.Xml.Xsl.Runtime.XmlQueryOutput urgenzaOutput = output;
      bool urgenzaFound = false;
      urgenzaRootIter.Create(ctxt, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
      while (!urgenzaFound && urgenzaRootIter.MoveNext()) {
      urgenzaParentIter.Create(urgenzaRootIter.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
      while (!urgenzaFound && urgenzaParentIter.MoveNext()) {
      urgenzaGroupIter.Create(urgenzaParentIter.Current, runtime.GetAtomizedName(38), runtime.GetAtomizedName(1));
      while (!urgenzaFound && urgenzaGroupIter.MoveNext()) {
      urgenzaIter.Create(urgenzaGroupIter.Current, runtime.GetAtomizedName(99), runtime.GetAtomizedName(1));
      while (urgenzaIter.MoveNext()) {
      if (string.Equals(urgenzaIter.Current.Value, "true")) {
      urgenzaFound = true;
      break;
      }
      }
      }
      }
      }
      // A matching node whose value is "false", or a missing path, both leave flagUrgenza with no
      // text.
      string urgenzaValue = urgenzaFound ? "S" : "";
      urgenzaOutput.WriteStringUnchecked(urgenzaValue);
      output.WriteEndElementUnchecked("flagUrgenza");
      output.WriteStartElementUnchecked("classePriorita");
      output.StartElementContentUnchecked();
      // classePriorita is taken from urgenza_codice, not from the flagUrgenza search, so this code
      // does not tie the two values together.
      output.WriteStringUnchecked(urgenza_codice.Value);
      output.WriteEndElementUnchecked("classePriorita");
      // flagRipetibile and ricettaInterna are always written with no text.
      output.WriteStartElementUnchecked("flagRipetibile");
      output.StartElementContentUnchecked();
      output.WriteEndElementUnchecked("flagRipetibile");
      output.WriteStartElementUnchecked("ricettaInterna");
      output.StartElementContentUnchecked();
      output.WriteEndElementUnchecked("ricettaInterna");
      // az runs while datiAmministrativiPrescrizione is still open, so its output becomes the last
      // children of that element. The arguments here are listed in the reverse of aj's parameter
      // order, matching this call by name.
      az(runtime, ctxt, nome_prodotto, versione_prodotto, id_prescrizione, tipo_di_prescrizione, tipologia_della_ricetta_mw, concessa, tipologia_della_ricetta_siss, tipo_modulo, flagRicElettronica, generaPromemoria, tipo_medico_firmatario_impegnativa, medico_titolare_cf, medico_firmatario_cf, tipo_visita, urgenza_codice, numero_tessera, codice_identificativo_istituzione, data_nascita_assistito, codice_regione_asl_assistito, codice_asl_assistito, quesito, quesito_diagnostico, nota_prescizione, scheda_ammissione, codice_motivo_per_non_sostituibile, oscurata, isEsenzionePerPatologia, flagEsenzionePatologia, codiceEsenzioneConICD9, codiceEsenzione);
      // Closes datiAmministrativiPrescrizione. This must come after az and before ak so that ak's
      // element becomes a sibling, not a child.
      output.WriteEndElement();
      ak(runtime, ctxt, nome_prodotto, versione_prodotto, id_prescrizione, tipo_di_prescrizione, tipologia_della_ricetta_mw, concessa, tipologia_della_ricetta_siss, tipo_modulo, flagRicElettronica, generaPromemoria, tipo_medico_firmatario_impegnativa, medico_titolare_cf, medico_firmatario_cf, tipo_visita, urgenza_codice, numero_tessera, codice_identificativo_istituzione, data_nascita_assistito, codice_regione_asl_assistito, codice_asl_assistito, quesito, quesito_diagnostico, nota_prescizione, scheda_ammissione, codice_motivo_per_non_sostituibile, oscurata, isEsenzionePerPatologia, flagEsenzionePatologia, codiceEsenzioneConICD9, codiceEsenzione);
      return;
    }
    /// <summary>
    /// Writes datiSensibiliPrescrizione: the diagnostic question text, the exemption code and
    /// flags, the reserved flag, then whatever al adds before the element is closed. Parameters are
    /// declared in the reverse of aj's order, so callers must keep the arguments matched by name.
    /// </summary>
    private static void ak(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator ctxt, System.Xml.XPath.XPathNavigator nome_prodotto, System.Xml.XPath.XPathNavigator versione_prodotto, System.Xml.XPath.XPathNavigator id_prescrizione, System.Xml.XPath.XPathNavigator tipo_di_prescrizione, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_mw, System.Xml.XPath.XPathNavigator concessa, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_siss, System.Xml.XPath.XPathNavigator tipo_modulo, System.Xml.XPath.XPathNavigator flagRicElettronica, System.Xml.XPath.XPathNavigator generaPromemoria, System.Xml.XPath.XPathNavigator tipo_medico_firmatario_impegnativa, System.Xml.XPath.XPathNavigator medico_titolare_cf, System.Xml.XPath.XPathNavigator medico_firmatario_cf, System.Xml.XPath.XPathNavigator tipo_visita, System.Xml.XPath.XPathNavigator urgenza_codice, string numero_tessera, string codice_identificativo_istituzione, System.Xml.XPath.XPathNavigator data_nascita_assistito, System.Xml.XPath.XPathNavigator codice_regione_asl_assistito, System.Xml.XPath.XPathNavigator codice_asl_assistito, System.Xml.XPath.XPathNavigator quesito, System.Xml.XPath.XPathNavigator quesito_diagnostico, System.Xml.XPath.XPathNavigator nota_prescizione, System.Xml.XPath.XPathNavigator scheda_ammissione, System.Xml.XPath.XPathNavigator codice_motivo_per_non_sostituibile, System.Xml.XPath.XPathNavigator oscurata, System.Xml.XPath.XPathNavigator isEsenzionePerPatologia, System.Xml.XPath.XPathNavigator flagEsenzionePatologia, System.Xml.XPath.XPathNavigator codiceEsenzioneConICD9, System.Xml.XPath.XPathNavigator codiceEsenzione) {
      System.Xml.Xsl.Runtime.ElementContentIterator redditoRootIter = default(System.Xml.Xsl.Runtime.ElementContentIterator), redditoParentIter = default(System.Xml.Xsl.Runtime.ElementContentIterator), redditoIter = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
      output.WriteStartElementLocalName("datiSensibiliPrescrizione");
      output.WriteNamespaceDeclaration("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescrittoreDC/");
      output.WriteNamespaceDeclaration("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
      output.WriteNamespaceDeclaration("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
      output.WriteNamespaceDeclaration("xsd", "http://www.w3.org/1999/XMLSchema");
      output.WriteNamespaceDeclaration("xsi", "http://www.w3.org/1999/XMLSchema-instance");
      output.WriteNamespaceDeclaration("msxsl", "urn:schemas-microsoft-com:xslt");
      output.WriteNamespaceDeclaration("tool", "http://www.sylenor.it/xslt-tools");
      output.WriteNamespaceDeclaration("my", "my:my");
      // testoQuesitoDiagnostico uses the checked pair because it may be left without content.
      output.WriteStartElementLocalName("testoQuesitoDiagnostico");
      // XPath substring is 1-based, so Substring(value, 1, 2) is the first two characters. If they
      // occur anywhere in "1.2.3.4." the element stays empty; otherwise the text is cut to its
      // first 256 characters. Example: "2.Dolore" gives "2.", which is found, so the element is
      // empty. "Dolore" gives "Do", which is not found, so "Dolore" is written. An empty value
      // gives "", which contains() treats as found, so it also yields an empty element.
      if (System.Xml.Xsl.Runtime.XsltFunctions.Contains("1.2.3.4.", System.Xml.Xsl.Runtime.XsltFunctions.Substring(quesito_diagnostico.Value, 1, 2))) {
      } else {
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(System.Xml.Xsl.Runtime.XsltFunctions.Substring(quesito_diagnostico.Value, 1, 256));
      }
      output.WriteEndElement();
      // codQuesitoDiagnostico is always empty; testoQuesitoDiagnostico is the only diagnostic
      // content written.
      output.WriteStartElementUnchecked("codQuesitoDiagnostico");
      output.StartElementContentUnchecked();
      output.WriteEndElementUnchecked("codQuesitoDiagnostico");
      output.WriteStartElementUnchecked("codiceEsenzione");
      output.StartElementContentUnchecked();
      // Only the exact value "VT432" is rewritten to "VT43.2". Any other code passes through
      // unchanged, including "vt432" or "VT43.2" itself.
      output.WriteStringUnchecked(string.Equals(codiceEsenzione.Value, "VT432") ? "VT43.2" : codiceEsenzione.Value);
      output.WriteEndElementUnchecked("codiceEsenzione");
      // flagEsenzioneReddito uses the same three-level search as flagSuggerita, with last name
      // 100. It writes "S" only on a match and otherwise leaves the element empty, never "N",
      // hence the checked start/end pair around optional content.
      output.WriteStartElementLocalName("flagEsenzioneReddito");
      bool redditoFound = false;
      redditoRootIter.Create(ctxt, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
      while (!redditoFound && redditoRootIter.MoveNext()) {
      redditoParentIter.Create(redditoRootIter.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
      while (!redditoFound && redditoParentIter.MoveNext()) {
      redditoIter.Create(redditoParentIter.Current, runtime.GetAtomizedName(100), runtime.GetAtomizedName(1));
      while (redditoIter.MoveNext()) {
      if (string.Equals(redditoIter.Current.Value, "true")) {
      redditoFound = true;
      break;
      }
      }
      }
      }
      // Content is started only on a match; with no match WriteEndElement closes an element that
      // has no text.
      if (redditoFound) {
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked("S");
      }
      output.WriteEndElement();
      output.WriteStartElementUnchecked("flagRiservata");
      output.StartElementContentUnchecked();
      // flagRiservata takes oscurata's value verbatim.
      output.WriteStringUnchecked(oscurata.Value);
      output.WriteEndElementUnchecked("flagRiservata");
      // flagStampaIniziali is always empty.
      output.WriteStartElementUnchecked("flagStampaIniziali");
      output.StartElementContentUnchecked();
      output.WriteEndElementUnchecked("flagStampaIniziali");
      // al runs before the closing WriteEndElement, so anything written during this call is nested
      // inside datiSensibiliPrescrizione. Arguments are listed in al's own order, which is aj's
      // order.
      al(runtime, ctxt, codiceEsenzione, codiceEsenzioneConICD9, flagEsenzionePatologia, isEsenzionePerPatologia, oscurata, codice_motivo_per_non_sostituibile, scheda_ammissione, nota_prescizione, quesito_diagnostico, quesito, codice_asl_assistito, codice_regione_asl_assistito, data_nascita_assistito, codice_identificativo_istituzione, numero_tessera, urgenza_codice, tipo_visita, medico_firmatario_cf, medico_titolare_cf, tipo_medico_firmatario_impegnativa, generaPromemoria, flagRicElettronica, tipo_modulo, tipologia_della_ricetta_siss, concessa, tipologia_della_ricetta_mw, tipo_di_prescrizione, id_prescrizione, versione_prodotto, nome_prodotto);
      output.WriteEndElement();
      return;
    }
    /// <summary>
    /// Forwards every argument to am and writes nothing itself. The arguments are listed in the
    /// reversed order that ak's parameters use, so each value keeps its name across the call.
    /// </summary>
    private static void al(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator ctxt, System.Xml.XPath.XPathNavigator codiceEsenzione, System.Xml.XPath.XPathNavigator codiceEsenzioneConICD9, System.Xml.XPath.XPathNavigator flagEsenzionePatologia, System.Xml.XPath.XPathNavigator isEsenzionePerPatologia, System.Xml.XPath.XPathNavigator oscurata, System.Xml.XPath.XPathNavigator codice_motivo_per_non_sostituibile, System.Xml.XPath.XPathNavigator scheda_ammissione, System.Xml.XPath.XPathNavigator nota_prescizione, System.Xml.XPath.XPathNavigator quesito_diagnostico, System.Xml.XPath.XPathNavigator quesito, System.Xml.XPath.XPathNavigator codice_asl_assistito, System.Xml.XPath.XPathNavigator codice_regione_asl_assistito, System.Xml.XPath.XPathNavigator data_nascita_assistito, string codice_identificativo_istituzione, string numero_tessera, System.Xml.XPath.XPathNavigator urgenza_codice, System.Xml.XPath.XPathNavigator tipo_visita, System.Xml.XPath.XPathNavigator medico_firmatario_cf, System.Xml.XPath.XPathNavigator medico_titolare_cf, System.Xml.XPath.XPathNavigator tipo_medico_firmatario_impegnativa, System.Xml.XPath.XPathNavigator generaPromemoria, System.Xml.XPath.XPathNavigator flagRicElettronica, System.Xml.XPath.XPathNavigator tipo_modulo, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_siss, System.Xml.XPath.XPathNavigator concessa, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_mw, System.Xml.XPath.XPathNavigator tipo_di_prescrizione, System.Xml.XPath.XPathNavigator id_prescrizione, System.Xml.XPath.XPathNavigator versione_prodotto, System.Xml.XPath.XPathNavigator nome_prodotto) {
      System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
      am(runtime, ctxt, nome_prodotto, versione_prodotto, id_prescrizione, tipo_di_prescrizione, tipologia_della_ricetta_mw, concessa, tipologia_della_ricetta_siss, tipo_modulo, flagRicElettronica, generaPromemoria, tipo_medico_firmatario_impegnativa, medico_titolare_cf, medico_firmatario_cf, tipo_visita, urgenza_codice, numero_tessera, codice_identificativo_istituzione, data_nascita_assistito, codice_regione_asl_assistito, codice_asl_assistito, quesito, quesito_diagnostico, nota_prescizione, scheda_ammissione, codice_motivo_per_non_sostituibile, oscurata, isEsenzionePerPatologia, flagEsenzionePatologia, codiceEsenzioneConICD9, codiceEsenzione);
      return;
    }
}
