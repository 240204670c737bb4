public static partial class NormeVio
{
    /// <summary>
    /// Writes condErogabilitaMelsarix, approprPrescrittiva, patologia and prescrizione1 in this order,
    /// each as a child of the element currently open on runTime.Output. Most parameters are unused
    /// here; they are passed so that every template in the chain keeps the same parameter list.
    /// Each element repeats the full set of namespace declarations, so it can be moved or removed
    /// without breaking prefix bindings.
    /// </summary>
    private static void aw(
        System.Xml.Xsl.Runtime.XmlQueryRuntime runTime,
        System.Xml.XPath.XPathNavigator root,
        System.Xml.XPath.XPathNavigator notaPrestazione,
        System.Xml.XPath.XPathNavigator confezioni_quantita,
        System.Xml.XPath.XPathNavigator id_prescrizione,
        System.Xml.XPath.XPathNavigator tipo_di_prescrizione,
        System.Xml.XPath.XPathNavigator tipologia_della_ricetta_mw,
        System.Xml.XPath.XPathNavigator concessa,
        System.Xml.XPath.XPathNavigator tipologia_della_ricetta_siss,
        System.Xml.XPath.XPathNavigator tipo_modulo,
        System.Xml.XPath.XPathNavigator flagRicElettronica,
        System.Xml.XPath.XPathNavigator generaPromemoria,
        System.Xml.XPath.XPathNavigator tipo_medico_firmatario_impegnativa,
        System.Xml.XPath.XPathNavigator medico_titolare_cf,
        System.Xml.XPath.XPathNavigator medico_firmatario_cf,
        System.Xml.XPath.XPathNavigator tipo_visita,
        System.Xml.XPath.XPathNavigator urgenza_codice,
        string numero_tessera,
        string codice_identificativo_istituzione,
        System.Xml.XPath.XPathNavigator data_nascita_assistito,
        System.Xml.XPath.XPathNavigator codice_regione_asl_assistito,
        System.Xml.XPath.XPathNavigator codice_asl_assistito,
        System.Xml.XPath.XPathNavigator quesito,
        System.Xml.XPath.XPathNavigator quesito_diagnostico,
        System.Xml.XPath.XPathNavigator nota_prescizione,
        System.Xml.XPath.XPathNavigator codice_motivo_per_non_sostituibile,
        System.Xml.XPath.XPathNavigator oscurata,
        System.Xml.XPath.XPathNavigator isEsenzionePerPatologia,
        System.Xml.XPath.XPathNavigator flagEsenzionePatologia,
        System.Xml.XPath.XPathNavigator codiceEsenzioneConICD9,
        System.Xml.XPath.XPathNavigator codiceEsenzione,
        System.Xml.XPath.XPathNavigator io_id_prescrizione_accertamento,
        System.Xml.XPath.XPathNavigator prescrizioni_quantita)
    {
       // Each iterator starts as a default struct and is set up by Create just before it is read;
       // every element below has its own iterator, so no scan position carries over from one
       // element to the next.
       System.Xml.Xsl.Runtime.ElementContentIterator condErogabilitaIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
       System.Xml.Xsl.Runtime.ElementContentIterator approprIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
       System.Xml.Xsl.Runtime.ElementContentIterator patologiaIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
       System.Xml.Xsl.Runtime.ElementContentIterator prescrizioneIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
       // All four elements go through this one writer, so they come out as siblings under whatever
       // element the caller left open, in the order they are written here.
       System.Xml.Xsl.Runtime.XmlQueryOutput output = runTime.Output;
       output.WriteStartElementLocalName("condErogabilitaMelsarix");
       output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
       output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
       output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
       output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
       output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
       output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
       output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
       output.WriteNamespaceDeclarationUnchecked("my", "my:my");
       // StartElementContentUnchecked closes the start tag, so all namespace declarations must
       // come before it, and the text written next becomes the element's content.
       output.StartElementContentUnchecked();
       System.Xml.Xsl.Runtime.XmlQueryOutput condErogabilitaOutput = output;
       // Create selects child elements of root by local name and namespace, both taken by index
       // from the runtime's atomized-name table; every lookup in this file uses entry 1 as the
       // namespace and varies only the local-name entry.
       condErogabilitaIterator.Create(root, runTime.GetAtomizedName(125), runTime.GetAtomizedName(1));
       // Only the first matching child of root is used. When there is none, the element is still
       // written with empty content, so the output always contains condErogabilitaMelsarix.
       condErogabilitaOutput.WriteStringUnchecked(!condErogabilitaIterator.MoveNext() ? "" : condErogabilitaIterator.Current.Value);
       // Closing each element before the next WriteStartElementLocalName keeps the four as
       // siblings; leaving one open would nest the rest inside it.
       output.WriteEndElement();
       output.WriteStartElementLocalName("approprPrescrittiva");
       output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
       output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
       output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
       output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
       output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
       output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
       output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
       output.WriteNamespaceDeclarationUnchecked("my", "my:my");
       output.StartElementContentUnchecked();
       System.Xml.Xsl.Runtime.XmlQueryOutput approprOutput = output;
       // Same first-child-or-empty rule as condErogabilitaMelsarix, applied to children named by
       // entry 126.
       approprIterator.Create(root, runTime.GetAtomizedName(126), runTime.GetAtomizedName(1));
       approprOutput.WriteStringUnchecked(!approprIterator.MoveNext() ? "" : approprIterator.Current.Value);
       output.WriteEndElement();
       output.WriteStartElementLocalName("patologia");
       output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
       output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
       output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
       output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
       output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
       output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
       output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
       output.WriteNamespaceDeclarationUnchecked("my", "my:my");
       output.StartElementContentUnchecked();
       System.Xml.Xsl.Runtime.XmlQueryOutput patologiaOutput = output;
       // Same rule again, for children named by entry 127.
       patologiaIterator.Create(root, runTime.GetAtomizedName(127), runTime.GetAtomizedName(1));
       patologiaOutput.WriteStringUnchecked(!patologiaIterator.MoveNext() ? "" : patologiaIterator.Current.Value);
       output.WriteEndElement();
       output.WriteStartElementLocalName("prescrizione1");
       output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
       output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
       output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
       output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
       output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
       output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
       output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
       output.WriteNamespaceDeclarationUnchecked("my", "my:my");
       output.StartElementContentUnchecked();
       System.Xml.Xsl.Runtime.XmlQueryOutput prescrizioneOutput = output;
       // Unlike the three elements above, which read only the first match, this one examines every
       // child named by entry 120.
       prescrizioneIterator.Create(root, runTime.GetAtomizedName(120), runTime.GetAtomizedName(1));
       // str starts empty, so prescrizione1 is written with empty content when there is no such
       // child or none of them holds "true".
       string str = "";
       while(prescrizioneIterator.MoveNext())
       {
         // string.Equals with no comparison argument is ordinal and case-sensitive: children
         // "false" then "true" give "TV;", while "True" or " true" leave str empty. The break
         // stops at the first hit, so the text is never repeated.
         if(string.Equals(prescrizioneIterator.Current.Value, "true"))
         {
           str = "TV;";
           break;
         }
       }
       prescrizioneOutput.WriteStringUnchecked(str);
       output.WriteEndElement();
    }

    /// <summary>
    /// Writes notaPrestazione, flagNonSostituibile, codMotivazione and motivazNote, in this order,
    /// as children of the element open on runTime.Output. Of its parameters, only root,
    /// nota_prescizione, descrizione_farmaco_full, codice_motivo_per_non_sostituibile and
    /// quesito_diagnostico are read. The last three elements all depend on one test: whether
    /// descrizione_farmaco_full contains the "®" character. When it does, flagNonSostituibile is
    /// "S" and the other two carry text. When it does not, flagNonSostituibile is "N" and the other
    /// two are closed without content.
    /// </summary>
    private static void ax(
        System.Xml.Xsl.Runtime.XmlQueryRuntime runTime,
        System.Xml.XPath.XPathNavigator root,
        System.Xml.XPath.XPathNavigator confezioni_quantita,
        System.Xml.XPath.XPathNavigator io_id_prescrizione_farmaco,
        System.Xml.XPath.XPathNavigator codice_nota_AIFA,
        System.Xml.XPath.XPathNavigator nome_equivalenza,
        System.Xml.XPath.XPathNavigator codice_equivalenza,
        System.Xml.XPath.XPathNavigator modo_farmaco_stampato,
        System.Xml.XPath.XPathNavigator codice_atc_principio_attivo,
        System.Xml.XPath.XPathNavigator descrizione_farmaco,
        System.Xml.XPath.XPathNavigator descrizione_farmaco_temp,
        System.Xml.XPath.XPathNavigator descrizione_farmaco_full,
        System.Xml.XPath.XPathNavigator codice_aic_farmaco,
        System.Xml.XPath.XPathNavigator id_item_farmaco_2,
        System.Xml.XPath.XPathNavigator n_prescrizione_2,
        System.Xml.XPath.XPathNavigator codiceEsenzione,
        System.Xml.XPath.XPathNavigator codiceEsenzioneConICD9,
        System.Xml.XPath.XPathNavigator flagEsenzionePatologia,
        System.Xml.XPath.XPathNavigator isEsenzionePerPatologia,
        System.Xml.XPath.XPathNavigator oscurata,
        System.Xml.XPath.XPathNavigator codice_motivo_per_non_sostituibile,
        System.Xml.XPath.XPathNavigator nota_prescizione,
        System.Xml.XPath.XPathNavigator quesito_diagnostico,
        System.Xml.XPath.XPathNavigator quesito,
        System.Xml.XPath.XPathNavigator codice_asl_assistito,
        System.Xml.XPath.XPathNavigator codice_regione_asl_assistito,
        System.Xml.XPath.XPathNavigator data_nascita_assistito,
        string codice_identificativo_istituzione,
        string numero_tessera,
        System.Xml.XPath.XPathNavigator urgenza_codice,
        System.Xml.XPath.XPathNavigator tipo_visita,
        System.Xml.XPath.XPathNavigator medico_firmatario_cf,
        System.Xml.XPath.XPathNavigator medico_titolare_cf,
        System.Xml.XPath.XPathNavigator tipo_medico_firmatario_impegnativa,
        System.Xml.XPath.XPathNavigator generaPromemoria,
        System.Xml.XPath.XPathNavigator flagRicElettronica,
        System.Xml.XPath.XPathNavigator tipo_modulo,
        System.Xml.XPath.XPathNavigator tipologia_della_ricetta_siss,
        System.Xml.XPath.XPathNavigator concessa,
        System.Xml.XPath.XPathNavigator tipologia_della_ricetta_mw,
        System.Xml.XPath.XPathNavigator tipo_di_prescrizione,
        System.Xml.XPath.XPathNavigator id_prescrizione)
    {
       System.Xml.Xsl.Runtime.ElementContentIterator firstCheckIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
       System.Xml.Xsl.Runtime.ElementContentIterator secondCheckIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
       System.Xml.Xsl.Runtime.ElementContentIterator firstJoinIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
       System.Xml.Xsl.Runtime.ElementContentIterator secondJoinIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
       System.Xml.Xsl.Runtime.ElementContentIterator firstOnlyCheckIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
       System.Xml.Xsl.Runtime.ElementContentIterator firstOnlyIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
       System.Xml.Xsl.Runtime.ElementContentIterator secondOnlyIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
       // As in aw, one writer is shared by all four elements, so each must be closed before the
       // next is started.
       System.Xml.Xsl.Runtime.XmlQueryOutput output = runTime.Output;
       output.WriteStartElementLocalName("notaPrestazione");
       output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
       output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
       output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
       output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
       output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
       output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
       output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
       output.WriteNamespaceDeclarationUnchecked("my", "my:my");
       output.StartElementContentUnchecked();
       System.Xml.Xsl.Runtime.XmlQueryOutput notaOutput = output;
       // null means no value has been chosen yet. It is kept apart from "", which the last
       // fallback below can legitimately produce.
       string stringValue = null;
       // The first text taken is the first child of root named by entry 54; an empty string stands
       // in when there is none.
       firstCheckIterator.Create(root, runTime.GetAtomizedName(54), runTime.GetAtomizedName(1));
       if((!firstCheckIterator.MoveNext() ? "" : firstCheckIterator.Current.Value).Length > 0)
       {
         // Reached only when the entry-54 text is non-empty; the entry-55 child is then tested the
         // same way.
         secondCheckIterator.Create(root, runTime.GetAtomizedName(55), runTime.GetAtomizedName(1));
         if((!secondCheckIterator.MoveNext() ? "" : secondCheckIterator.Current.Value).Length > 0)
         {
           // Each Create starts a new scan from root's first child, so the parts joined here are
           // the same first children that were just tested.
           firstJoinIterator.Create(root, runTime.GetAtomizedName(54), runTime.GetAtomizedName(1));
           string firstPart = !firstJoinIterator.MoveNext() ? "" : firstJoinIterator.Current.Value;
           string separator = " - ";
           secondJoinIterator.Create(root, runTime.GetAtomizedName(55), runTime.GetAtomizedName(1));
           // With entry 54 = "A" and entry 55 = "B" the result is "A - B". XsltFunctions.Substring
           // follows XPath's 1-based positions, so start 1 with length 256 keeps the first 256
           // characters. A 300-character join, separator included, is cut to 256.
           stringValue = System.Xml.Xsl.Runtime.XsltFunctions.Substring(string.Concat(firstPart, separator, !secondJoinIterator.MoveNext() ? "" : secondJoinIterator.Current.Value), 1d, 256d);
         }
       }
       // Reached when either of the two children is missing or empty. The choices below are tried
       // in priority order.
       if(stringValue == null)
       {
         firstOnlyCheckIterator.Create(root, runTime.GetAtomizedName(54), runTime.GetAtomizedName(1));
         if((!firstOnlyCheckIterator.MoveNext() ? "" : firstOnlyCheckIterator.Current.Value).Length > 0)
         {
           // Here entry 54 is non-empty, so entry 55 must have been empty; the entry-54 text alone
           // is used, cut to 256 characters.
           firstOnlyIterator.Create(root, runTime.GetAtomizedName(54), runTime.GetAtomizedName(1));
           stringValue = System.Xml.Xsl.Runtime.XsltFunctions.Substring(!firstOnlyIterator.MoveNext() ? "" : firstOnlyIterator.Current.Value, 1d, 256d);
         }
         else if(nota_prescizione.Value.Length > 0)
         {
           // nota_prescizione is used only when entry 54 is empty, and it takes precedence over
           // entry 55 even when entry 55 has text.
           stringValue = System.Xml.Xsl.Runtime.XsltFunctions.Substring(nota_prescizione.Value, 1d, 256d);
         }
         else
         {
           // Last choice: the entry-55 text, which may itself be empty. For example, entry 54 =
           // "", nota_prescizione = "" and entry 55 = "X" gives "X"; if all three are empty,
           // notaPrestazione is written with empty content.
           secondOnlyIterator.Create(root, runTime.GetAtomizedName(55), runTime.GetAtomizedName(1));
           stringValue = System.Xml.Xsl.Runtime.XsltFunctions.Substring(!secondOnlyIterator.MoveNext() ? "" : secondOnlyIterator.Current.Value, 1d, 256d);
         }
       }
       // Every path above assigns stringValue, so it is non-null at this point.
       notaOutput.WriteStringUnchecked(stringValue);
       output.WriteEndElement();
       output.WriteStartElementLocalName("flagNonSostituibile");
       output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
       output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
       output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
       output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
       output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
       output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
       output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
       output.WriteNamespaceDeclarationUnchecked("my", "my:my");
       output.StartElementContentUnchecked();
       System.Xml.Xsl.Runtime.XmlQueryOutput flagOutput = output;
       // XsltFunctions.Contains does a plain substring test, so "®" anywhere in
       // descrizione_farmaco_full gives "S". A description without it, including an empty one,
       // gives "N".
       string flagValue = System.Xml.Xsl.Runtime.XsltFunctions.Contains(
         descrizione_farmaco_full.Value, "®"
       ) ? "S" : "N";
       flagOutput.WriteStringUnchecked(flagValue);
       output.WriteEndElement();
       output.WriteStartElementLocalName("codMotivazione");
       output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
       output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
       output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
       output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
       output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
       output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
       output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
       output.WriteNamespaceDeclarationUnchecked("my", "my:my");
       // The same test is repeated here and in motivazNote, so "S" in flagNonSostituibile always
       // goes with both of those elements having content, and "N" with neither.
       if(System.Xml.Xsl.Runtime.XsltFunctions.Contains(descrizione_farmaco_full.Value, "®"))
       {
         output.StartElementContentUnchecked();
         // The text is copied as is, with no length limit, unlike notaPrestazione.
         output.WriteStringUnchecked(codice_motivo_per_non_sostituibile.Value);
       }

       // When the test fails, no content is started or written, so codMotivazione carries only its
       // namespace declarations and no text.
       output.WriteEndElement();
       output.WriteStartElementLocalName("motivazNote");
       output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
       output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
       output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
       output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
       output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
       output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
       output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
       output.WriteNamespaceDeclarationUnchecked("my", "my:my");
       if(System.Xml.Xsl.Runtime.XsltFunctions.Contains(descrizione_farmaco_full.Value, "®"))
       {
         output.StartElementContentUnchecked();
         // quesito_diagnostico is written in full; it is not cut to 256 characters as
         // notaPrestazione is.
         output.WriteStringUnchecked(quesito_diagnostico.Value);
       }

       // motivazNote is the last element ax writes; the caller's element is still open when ax
       // returns.
       output.WriteEndElement();
    }

    /// <summary>
    /// Forwards to az after runTime and root, passing its own parameters in reverse order:
    /// codiceEsenzione first, id_prescrizione last. ay writes nothing itself.
    /// </summary>
    private static void ay(
        System.Xml.Xsl.Runtime.XmlQueryRuntime runTime,
        System.Xml.XPath.XPathNavigator root,
        System.Xml.XPath.XPathNavigator id_prescrizione,
        System.Xml.XPath.XPathNavigator tipo_di_prescrizione,
        System.Xml.XPath.XPathNavigator tipologia_della_ricetta_mw,
        System.Xml.XPath.XPathNavigator concessa,
        System.Xml.XPath.XPathNavigator tipologia_della_ricetta_siss,
        System.Xml.XPath.XPathNavigator tipo_modulo,
        System.Xml.XPath.XPathNavigator flagRicElettronica,
        System.Xml.XPath.XPathNavigator generaPromemoria,
        System.Xml.XPath.XPathNavigator tipo_medico_firmatario_impegnativa,
        System.Xml.XPath.XPathNavigator medico_titolare_cf,
        System.Xml.XPath.XPathNavigator medico_firmatario_cf,
        System.Xml.XPath.XPathNavigator tipo_visita,
        System.Xml.XPath.XPathNavigator urgenza_codice,
        string numero_tessera,
        string codice_identificativo_istituzione,
        System.Xml.XPath.XPathNavigator data_nascita_assistito,
        System.Xml.XPath.XPathNavigator codice_regione_asl_assistito,
        System.Xml.XPath.XPathNavigator codice_asl_assistito,
        System.Xml.XPath.XPathNavigator quesito,
        System.Xml.XPath.XPathNavigator quesito_diagnostico,
        System.Xml.XPath.XPathNavigator nota_prescizione,
        System.Xml.XPath.XPathNavigator codice_motivo_per_non_sostituibile,
        System.Xml.XPath.XPathNavigator oscurata,
        System.Xml.XPath.XPathNavigator isEsenzionePerPatologia,
        System.Xml.XPath.XPathNavigator flagEsenzionePatologia,
        System.Xml.XPath.XPathNavigator codiceEsenzioneConICD9,
        System.Xml.XPath.XPathNavigator codiceEsenzione)
    {
       // Nearly all arguments share the type XPathNavigator, and the two string arguments share a
       // type, so swapping two of the same type would still compile. The order here must match
       // az's parameter list exactly, including numero_tessera and
       // codice_identificativo_istituzione, which trade places relative to ay's own list.
       az(
         runTime, root, codiceEsenzione, codiceEsenzioneConICD9, flagEsenzionePatologia, 
         isEsenzionePerPatologia, oscurata, codice_motivo_per_non_sostituibile, nota_prescizione, quesito_diagnostico, quesito, 
         codice_asl_assistito, codice_regione_asl_assistito, data_nascita_assistito, codice_identificativo_istituzione, numero_tessera, 
         urgenza_codice, tipo_visita, medico_firmatario_cf, medico_titolare_cf, tipo_medico_firmatario_impegnativa, 
         generaPromemoria, flagRicElettronica, tipo_modulo, tipologia_della_ricetta_siss, concessa, 
         tipologia_della_ricetta_mw, tipo_di_prescrizione, id_prescrizione
       );
    }
}
