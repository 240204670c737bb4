/*
 * Builds the central part of an XML prescription message by reading patient, doctor and
 * prescription values through accessor methods and streaming elements to the runtime's
 * XmlQueryOutput. WritePrescrizione opens the Prescrizione element and then hands off in a fixed
 * chain: WriteAssistito, WriteDatiPrescrizione, WritePrioritaRao and finally ak. Each step appends
 * sibling elements inside Prescrizione, which is closed only after the whole chain returns, so the
 * call order fixes the element order in the output. Many elements are opened unconditionally but
 * get text only when a condition holds, so they are written empty otherwise. WriteTelefMedico is
 * separate: it writes one telefMedico element holding a prefixed phone string.
 */
using System;
using System.Collections.Generic;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA {
    /// <summary>
    /// Writes telefMedico. The main phone number is used, falling back to the mobile one, and the
    /// result is prefixed with a country marker. Temporary text is built between
    /// StartRtfConstruction and EndRtfConstruction, and both calls reassign the local output
    /// through their out parameter.
    /// </summary>
    static void WriteTelefMedico(XmlQueryRuntime runtime) {
      XmlQueryOutput output = runtime.Output;
      output.WriteStartElementLocalName("telefMedico");
      output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
      output.StartElementContentUnchecked();

      // TextRtfConstruction
      XmlQueryOutput outerOutput = output;


      // The mobile number is chosen only when the main number is empty or whitespace after
      // normalize-space. Spaces are stripped from whichever number is chosen. For example, a main
      // number "06 123 45" becomes "0612345". A blank main number with mobile "333 1 2" becomes
      // "33312".
      XPathNavigator phoneNumber = runtime.TextRtfConstruction(
        XsltFunctions.NormalizeSpace(referring_doctor_telefono(runtime).Value).Length <= 0 ? 
        XsltFunctions.Translate(referring_doctor_telefono_cellulare(runtime).Value, " ", "") :
        XsltFunctions.Translate(referring_doctor_telefono(runtime).Value, " ", ""),
        @"file:///c:/Users/builduser/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA.xsl");


      // if ... else ...
      string phoneText;
      // A number that already starts with "+" is passed to u with "+|". Any other number goes to
      // t, and its result gets "+39|" in front.
      if (XsltFunctions.StartsWith(phoneNumber.Value, "+"))
      {
        // TextRtfConstruction
        runtime.StartRtfConstruction(@"file:///c:/Users/builduser/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA.xsl", out output);
        u(runtime, phoneNumber, "+|");
        phoneText = runtime.EndRtfConstruction(out output).Value;
      }
      else
      {
        string prefix = "+39|";
        runtime.StartRtfConstruction(@"file:///c:/Users/builduser/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA.xsl", out output);
        t(runtime, phoneNumber);
        // The prefix is concatenated after EndRtfConstruction. It is not written into the
        // temporary output, so only the text produced by t goes through that builder.
        phoneText = prefix + runtime.EndRtfConstruction(out output).Value;
      }
      // The result goes to outerOutput, the writer saved before the branches, because output was
      // reassigned while the temporary text was built.
      outerOutput.WriteStringUnchecked(phoneText);
      output.WriteEndElement();
    }
    /// <summary>
    /// Opens Prescrizione and writes the fixed header values, the sending application and the
    /// prescriber block, then calls WriteAssistito, which chains the remaining sections. The
    /// closing WriteEndElement at the end runs only after that whole chain has returned, so every
    /// later section lands inside Prescrizione.
    /// </summary>
    static void WritePrescrizione(XmlQueryRuntime runtime, XPathNavigator root) {
      XmlQueryOutput output = runtime.Output;
      output.WriteStartElementLocalName("Prescrizione");
      output.WriteNamespaceDeclaration("xsi", "http://www.w3.org/2001/XMLSchema-instance");
      output.WriteNamespaceDeclaration("tool", "http://www.tools.example/xslt-tools");
      output.StartElementContentUnchecked();
      output.WriteStartElementUnchecked("versione");
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked("DM-02-11-2011");
      output.WriteEndElementUnchecked("versione");
      output.WriteStartElementUnchecked("nomeApplicativoInviante");
      output.StartElementContentUnchecked();

      // ValueOf
      IList<XPathNavigator> sendingApplication = prescription_sending_application(runtime);
      // Index 0 selects the first node of the sending-application list. An empty list yields an
      // empty string instead of an out-of-range access.
      int index = -1;
      index++;
      output.WriteStringUnchecked(index < sendingApplication.Count ? sendingApplication[index].Value : "");
      output.WriteEndElementUnchecked("nomeApplicativoInviante");
      output.WriteStartElementUnchecked("tipoOperazione");
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked("I");
      output.WriteEndElementUnchecked("tipoOperazione");
      output.WriteStartElementUnchecked("ritornoPromemoria");
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked("SI");
      output.WriteEndElementUnchecked("ritornoPromemoria");
      output.WriteStartElementUnchecked("prescrittore");
      output.StartElementContentUnchecked();
      output.WriteStartElementUnchecked("cfMedico1");
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(referring_doctor_codice_fiscale(runtime).Value);
      output.WriteEndElementUnchecked("cfMedico1");
      output.WriteStartElementUnchecked("cognNomeMedico1");
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(referring_doctor_nominativo(runtime).Value);
      output.WriteEndElementUnchecked("cognNomeMedico1");
      // cfMedico2 and cognNomeMedico2 are filled only when the signing doctor's fiscal code
      // differs from the referring doctor's, using ordinal string comparison. When the two codes
      // match, both elements are still written, but empty.
      output.WriteStartElementLocalName("cfMedico2");

      // if ...
      if (!string.Equals(signer_doctor_codice_fiscale(runtime).Value, referring_doctor_codice_fiscale(runtime).Value))
      {
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(signer_doctor_codice_fiscale(runtime).Value);
      }
      output.WriteEndElement();
      output.WriteStartElementLocalName("cognNomeMedico2");

      // if ...
      if (!string.Equals(signer_doctor_codice_fiscale(runtime).Value, referring_doctor_codice_fiscale(runtime).Value))
      {
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(signer_doctor_nominativo(runtime).Value);
      }
      output.WriteEndElement();
      // Maps the referring doctor's contract code to a single letter: MSA gives A, MSP gives C,
      // MMG gives F, MCA gives G, PLS gives P, MTI gives X and MSZ gives Z. Any other value,
      // including empty, falls through to F, the same letter as MMG.
      output.WriteStartElementUnchecked("tipoPrescrittore");
      output.StartElementContentUnchecked();

      // ValueOf
      output.WriteStringUnchecked(
        !string.Equals(referring_doctor_contratto(runtime).Value, "MSA") ? (!string.Equals(referring_doctor_contratto(runtime).Value, "MSP") ? (!string.Equals(referring_doctor_contratto(runtime).Value, "MMG") ? (!string.Equals(referring_doctor_contratto(runtime).Value, "MCA") ? (!string.Equals(referring_doctor_contratto(runtime).Value, "PLS") ? (!string.Equals(referring_doctor_contratto(runtime).Value, "MTI") ? (!string.Equals(referring_doctor_contratto(runtime).Value, "MSZ") ? "F" : "Z") : "X") : "P") : "G") : "F") : "C") : "A"
      );
      output.WriteEndElementUnchecked("tipoPrescrittore");
      output.WriteStartElementUnchecked("codiceStruttura");
      output.StartElementContentUnchecked();

      // ValueOf
      output.WriteStringUnchecked(referring_doctor_codice_struttura(runtime).Value);
      output.WriteEndElementUnchecked("codiceStruttura");
      // The prescription reason goes here only when prescription_type_1 is neither ACC nor RIA.
      // For those two types the diagnosis text goes into descrizioneDiagnosi instead.
      output.WriteStartElementUnchecked("datiAggiuntivi");
      output.StartElementContentUnchecked();

      // ValueOf
      output.WriteStringUnchecked(
        !string.Equals(prescription_type_1(runtime).Value, "ACC") && !string.Equals(prescription_type_1(runtime).Value, "RIA") ? prescription_motivo(runtime) : ""
      );
      output.WriteEndElementUnchecked("datiAggiuntivi");
      output.WriteEndElementUnchecked("prescrittore");

      // ApplyTemplates
      WriteAssistito(runtime, root);
      // Closes Prescrizione. The elements written by WriteAssistito and every section after it are
      // already inside this element by this point.
      output.WriteEndElement();
    }
    /// <summary>
    /// Writes the assistito block with the patient's identity, address, health-unit and
    /// navigation-card data. It then writes testata1, testata2, nre and tipoRic as siblings after
    /// assistito, and passes control on to WriteDatiPrescrizione.
    /// </summary>
    static void WriteAssistito(XmlQueryRuntime runtime, XPathNavigator root) {
      XmlQueryOutput output = runtime.Output;
      output.WriteStartElementLocalName("assistito");
      output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
      output.StartElementContentUnchecked();
      output.WriteStartElementUnchecked("codiceAss");
      output.StartElementContentUnchecked();

      // ValueOf
      output.WriteStringUnchecked(paziente_codice_fiscale(runtime).Value);
      output.WriteEndElementUnchecked("codiceAss");
      output.WriteStartElementUnchecked("cognome");
      output.StartElementContentUnchecked();

      // ValueOf
      output.WriteStringUnchecked(paziente_cognome(runtime).Value);
      output.WriteEndElementUnchecked("cognome");
      output.WriteStartElementUnchecked("nome");
      output.StartElementContentUnchecked();

      // ValueOf
      output.WriteStringUnchecked(paziente_nome(runtime).Value);
      output.WriteEndElementUnchecked("nome");
      // When prescription_oscurata is the string "true", the address, postcode, city and province
      // elements are written empty. The same flag makes WriteDatiPrescrizione put "1" into
      // oscuramDati, so the two stay consistent.
      output.WriteStartElementLocalName("indirizzo");

      // if (...)
      if (!string.Equals(prescription_oscurata(runtime), "true"))
      {
        output.StartElementContentUnchecked();

        // ValueOf
        output.WriteStringUnchecked(paziente_domicilio_via_piazza(runtime).Value);
      }
      output.WriteEndElement();
      output.WriteStartElementLocalName("cap");

      // if (...)
      if (!string.Equals(prescription_oscurata(runtime), "true"))
      {
        output.StartElementContentUnchecked();

        // ValueOf
        output.WriteStringUnchecked(paziente_domicilio_cap(runtime).Value);
      }
      output.WriteEndElement();
      output.WriteStartElementLocalName("citta");

      // if (...)
      if (!string.Equals(prescription_oscurata(runtime), "true"))
      {
        output.StartElementContentUnchecked();

        // ValueOf
        output.WriteStringUnchecked(paziente_domicilio_comune(runtime).Value);
      }
      output.WriteEndElement();
      output.WriteStartElementLocalName("prov");

      // if (...)
      if (!string.Equals(prescription_oscurata(runtime), "true"))
      {
        output.StartElementContentUnchecked();

        // ValueOf
        output.WriteStringUnchecked(paziente_domicilio_sigla_provincia(runtime).Value);
      }
      output.WriteEndElement();
      // The province of residence is filled only when the patient's health-unit code is non-blank.
      // codAslResidenza is written from that code in every case, so it may be empty.
      output.WriteStartElementLocalName("provResidenza");

      // if (...)
      if (XsltFunctions.NormalizeSpace(paziente_asl_appartenenza_codice(runtime).Value).Length > 0)
      {
        output.StartElementContentUnchecked();

        // ValueOf
        output.WriteStringUnchecked(paziente_asl_appartenenza_sigla_provincia(runtime).Value);
      }
      output.WriteEndElement();
      output.WriteStartElementUnchecked("codAslResidenza");
      output.StartElementContentUnchecked();

      // ValueOf
      output.WriteStringUnchecked(paziente_asl_appartenenza_codice(runtime).Value);
      output.WriteEndElementUnchecked("codAslResidenza");

      // TextRtfConstruction
      XPathNavigator sasnFlag = runtime.TextRtfConstruction(
        !string.Equals(prescription_type_2(runtime).Value, "NA") && !string.Equals(prescription_type_2(runtime).Value, "ND") && !string.Equals(prescription_type_2(runtime).Value, "NX") ? "false" : "true",
        @"file:///c:/Users/builduser/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA.xsl");


      // sasnFlag is "true" only when prescription_type_2 is NA, ND or NX. Only then do numTessSasn
      // and socNavigaz carry the card number and institution code. For every other type both
      // elements are written empty.
      output.WriteStartElementLocalName("numTessSasn");

      // if (...)
      if (string.Equals(sasnFlag.Value, "true"))
      {
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(numero_tessera(runtime));
      }
      output.WriteEndElement();
      output.WriteStartElementLocalName("socNavigaz");

      // if (...)
      if (string.Equals(sasnFlag.Value, "true"))
      {
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(codice_identificativo_istituzione(runtime));
      }
      output.WriteEndElement();
      // The six foreign-patient elements are always written empty. They keep the structure intact
      // but carry no data from this code.
      output.WriteStartElementUnchecked("statoEstero");
      output.StartElementContentUnchecked();
      output.WriteEndElementUnchecked("statoEstero");
      output.WriteStartElementUnchecked("istituzCompetente");
      output.StartElementContentUnchecked();
      output.WriteEndElementUnchecked("istituzCompetente");
      output.WriteStartElementUnchecked("numIdentPers");
      output.StartElementContentUnchecked();
      output.WriteEndElementUnchecked("numIdentPers");
      output.WriteStartElementUnchecked("numIdentTess");
      output.StartElementContentUnchecked();
      output.WriteEndElementUnchecked("numIdentTess");
      output.WriteStartElementUnchecked("dataNascitaEstero");
      output.StartElementContentUnchecked();
      output.WriteEndElementUnchecked("dataNascitaEstero");
      output.WriteStartElementUnchecked("dataScadTessera");
      output.StartElementContentUnchecked();
      output.WriteEndElementUnchecked("dataScadTessera");
      // Closes assistito. Everything written from here on is a sibling of assistito inside
      // Prescrizione.
      output.WriteEndElement();
      // testata1 and testata2 get namespace declarations but no content call, so they come out as
      // empty elements.
      output.WriteStartElementLocalName("testata1");
      output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
      output.WriteEndElement();
      output.WriteStartElementLocalName("testata2");
      output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
      output.WriteEndElement();
      // nre is given the prescription IUP only when that value is non-blank after normalize-space.
      // Otherwise the element is empty.
      output.WriteStartElementLocalName("nre");
      output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");

      // if (...)
      if (XsltFunctions.NormalizeSpace(prescription_iup(runtime)).Length > 0)
      {
        output.StartElementContentUnchecked();

        // ValueOf
        output.WriteStringUnchecked(prescription_iup(runtime));
      }
      output.WriteEndElement();
      // tipoRic carries the same prescription_type_2 value that set sasnFlag above.
      output.WriteStartElementLocalName("tipoRic");
      output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
      output.StartElementContentUnchecked();

      // ValueOf
      output.WriteStringUnchecked(prescription_type_2(runtime).Value);
      output.WriteEndElement();

      // ApplyTemplates
      WriteDatiPrescrizione(runtime, root);
    }
    /// <summary>
    /// Writes the prescription-detail elements as siblings under Prescrizione. These cover
    /// obscuring, type, exemption, income, diagnosis, date, visit kind, regional field and
    /// indication. It then continues the chain with WritePrioritaRao.
    /// </summary>
    static void WriteDatiPrescrizione(XmlQueryRuntime runtime, XPathNavigator root) {
      XmlQueryOutput output = runtime.Output;
      // Namespace declarations are written before any StartElementContentUnchecked call. When the
      // condition is false, the element closes with no content.
      output.WriteStartElementLocalName("oscuramDati");
      output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");

      // if (...)
      if (string.Equals(prescription_oscurata(runtime), "true"))
      {
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("1");
      }
      output.WriteEndElement();
      // Gives P for ACC or RIA and F for every other prescription_type_1, matching the split used
      // for datiAggiuntivi and descrizioneDiagnosi.
      output.WriteStartElementLocalName("tipoPrescrizione");
      output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
      output.StartElementContentUnchecked();

      // ValueOf
      output.WriteStringUnchecked(
        !string.Equals(prescription_type_1(runtime).Value, "ACC") && !string.Equals(prescription_type_1(runtime).Value, "RIA") ? "F" : "P"
      );
      output.WriteEndElement();
      output.WriteStartElementLocalName("ricettaInterna");
      output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
      output.StartElementContentUnchecked();

      // ValueOf
      output.WriteStringUnchecked("");
      output.WriteEndElement();
      output.WriteStartElementLocalName("codEsenzione");
      output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
      output.StartElementContentUnchecked();

      // ValueOf
      output.WriteStringUnchecked(codice_esenzione(runtime).Value);
      output.WriteEndElement();
      // nonEsente and reddito each get "1" only when their flag is exactly the string "true". Any
      // other value leaves them empty.
      output.WriteStartElementLocalName("nonEsente");
      output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");

      // if (...)
      if (string.Equals(marca_non_esente(runtime), "true"))
      {
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("1");
      }
      output.WriteEndElement();
      output.WriteStartElementLocalName("reddito");
      output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");

      // if (...)
      if (string.Equals(riquadro_r(runtime), "true"))
      {
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("1");
      }
      output.WriteEndElement();
      // The diagnosis code is written only when the option equals "1" and three conditions hold.
      // The reason must be non-blank. It must equal either the problem description alone or the
      // code and description joined by one space. The problem count must be exactly 1. For
      // example, with code "A1" and description "xyz", the reason "A1 xyz" or "xyz" gives "A1",
      // but "A1  xyz" gives an empty element. If the option is not "1", the element has no content
      // at all.
      output.WriteStartElementLocalName("codDiagnosi");
      output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");

      // if (...)
      if (string.Equals(prescription_opzione_icd9_su_acc(runtime), "1"))
      {
        output.StartElementContentUnchecked();

        // ValueOf
        output.WriteStringUnchecked(
          XsltFunctions.NormalizeSpace(prescription_motivo(runtime)).Length > 0 && (
          string.Equals(descrizione_icd9_cm_problema_mw(runtime), prescription_motivo(runtime)) || string.Equals(codice_icd9_cm_problema_mw(runtime) + " " + descrizione_icd9_cm_problema_mw(runtime), prescription_motivo(runtime))
          ) && CountProblemElements(runtime, root) == 1 ? codice_icd9_cm_problema_mw(runtime) : ""
        );
      }
      output.WriteEndElement();
      // The diagnostic question is copied only for ACC and RIA types. Every other type gets an
      // empty string.
      output.WriteStartElementLocalName("descrizioneDiagnosi");
      output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
      output.StartElementContentUnchecked();

      // ValueOf
      output.WriteStringUnchecked(
        !string.Equals(prescription_type_1(runtime).Value, "ACC") && !string.Equals(prescription_type_1(runtime).Value, "RIA") ? "" : prescription_quesito_diagnostico(runtime).Value
      );
      output.WriteEndElement();
      output.WriteStartElementLocalName("dataCompilazione");
      output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
      output.StartElementContentUnchecked();

      // ValueOf
      output.WriteStringUnchecked(prescription_timestamp(runtime).Value);
      output.WriteEndElement();
      // D is written when home sampling is the string "true". Any other value, including empty,
      // gives A.
      output.WriteStartElementLocalName("tipoVisita");
      output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
      output.StartElementContentUnchecked();

      // ValueOf
      output.WriteStringUnchecked(
        string.Equals(prescription_prelievo_domiciliare(runtime), "true") ? "D" : "A"
      );
      output.WriteEndElement();
      output.WriteStartElementLocalName("dispReg");
      output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
      output.StartElementContentUnchecked();

      // ValueOf
      output.WriteStringUnchecked(prescription_otto_per_regione(runtime));
      output.WriteEndElement();
      // indicazionePrescr keeps prescription_type_3 only when it is exactly S or H. Any other
      // value leaves the element empty.
      output.WriteStartElementLocalName("indicazionePrescr");
      output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");

      // if (...)
      if (string.Equals(prescription_type_3(runtime).Value, "S") || string.Equals(prescription_type_3(runtime).Value, "H"))
      {
        output.StartElementContentUnchecked();

        // ValueOf
        output.WriteStringUnchecked(prescription_type_3(runtime).Value);
      }
      output.WriteEndElement();
      output.WriteStartElementLocalName("altro");
      output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
      output.WriteEndElement();

      // ApplyTemplates
      WritePrioritaRao(runtime, root);
    }
    // Counts the nested problem elements below the root, stopping as soon as more than one is found.
    static int CountProblemElements(XmlQueryRuntime runtime, XPathNavigator root) {
      // Both iterators are structs, so parents and children must be local variables that are
      // mutated in place through Create and MoveNext.
      ElementContentIterator parents = default(ElementContentIterator);
      ElementContentIterator children = default(ElementContentIterator);
      int count = 0;
      // The outer iterator walks child elements of root with one atomized name. The inner one
      // walks child elements of each match with another name. The same second argument is used on
      // both levels.
      parents.Create(root, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
      // Both loops stop as soon as count reaches 2, so the result is 0, 1 or 2 rather than the
      // full total. The only caller checks for exactly 1, so counting further is unnecessary.
      while (count <= 1 && parents.MoveNext())
      {
        children.Create(parents.Current, runtime.GetAtomizedName(20), runtime.GetAtomizedName(1));
        while (count <= 1 && children.MoveNext())
        {
          count++;
        }
      }
      return count;
    }
    /// <summary>
    /// Writes the priority, repeatability, total quantity and rao block, then hands off to ak as
    /// the last step of the chain.
    /// </summary>
    static void WritePrioritaRao(XmlQueryRuntime runtime, XPathNavigator root) {
      XmlQueryOutput output = runtime.Output;
      output.WriteStartElementLocalName("classePriorita");
      output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
      output.StartElementContentUnchecked();

      // ValueOf
      output.WriteStringUnchecked(prescription_priority(runtime).Value);
      output.WriteEndElement();
      // ripetibile gets S only when the flag is the string "true". Any other value gives N.
      output.WriteStartElementLocalName("ripetibile");
      output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
      output.StartElementContentUnchecked();

      // ValueOf
      output.WriteStringUnchecked(
        !string.Equals(ripetibile(runtime), "true") ? "N" : "S"
      );
      output.WriteEndElement();
      output.WriteStartElementLocalName("totPezzi");
      output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
      output.StartElementContentUnchecked();

      // ValueOf
      output.WriteStringUnchecked(prescription_total_quantity(runtime));
      output.WriteEndElement();
      // The rao element always contains id, codice, sequenza and pianoDiagnostico in that order.
      // The rao value only changes what text goes into them, and pianoDiagnostico is always empty.
      output.WriteStartElementLocalName("rao");
      output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");

      // if ... else if ... else ...
      if (rao(runtime).Value.Length == 0)
      {
        // An empty rao value produces all four children empty, without looking up the additional
        // code.
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("id");
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("id");
        output.WriteStartElementUnchecked("codice");
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("codice");
        output.WriteStartElementUnchecked("sequenza");
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("sequenza");
        output.WriteStartElementUnchecked("pianoDiagnostico");
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("pianoDiagnostico");
      }
      else if (XsltFunctions.StartsWith(rao(runtime).Value, "URGENTE"))
      {
        // A rao value starting with "URGENTE" gives the fixed code URG. The remainder after that
        // prefix becomes the sequence; for example, "URGENTE12" gives sequenza "12".
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("id");
        output.StartElementContentUnchecked();

        // ValueOf
        output.WriteStringUnchecked(codice_aggiuntivo(runtime).Value);
        output.WriteEndElementUnchecked("id");
        output.WriteStartElementUnchecked("codice");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("URG");
        output.WriteEndElementUnchecked("codice");
        output.WriteStartElementUnchecked("sequenza");
        output.StartElementContentUnchecked();

        // ValueOf
        output.WriteStringUnchecked(
          XsltFunctions.SubstringAfter(rao(runtime).Value, "URGENTE")
        );
        output.WriteEndElementUnchecked("sequenza");
        output.WriteStartElementUnchecked("pianoDiagnostico");
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("pianoDiagnostico");
      }
      else
      {
        // Otherwise codice is the single character at position 4 and sequenza is everything from
        // position 5 onward, using XPath 1-based positions. For example, "abcDefg" gives codice
        // "D" and sequenza "efg". A value shorter than 4 characters gives empty strings for both.
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("id");
        output.StartElementContentUnchecked();

        // ValueOf
        output.WriteStringUnchecked(codice_aggiuntivo(runtime).Value);
        output.WriteEndElementUnchecked("id");
        output.WriteStartElementUnchecked("codice");
        output.StartElementContentUnchecked();

        // ValueOf
        output.WriteStringUnchecked(
          XsltFunctions.Substring(rao(runtime).Value, 4.0, 1.0)
        );
        output.WriteEndElementUnchecked("codice");
        output.WriteStartElementUnchecked("sequenza");
        output.StartElementContentUnchecked();

        // ValueOf
        output.WriteStringUnchecked(
          XsltFunctions.Substring(rao(runtime).Value, 5.0)
        );
        output.WriteEndElementUnchecked("sequenza");
        output.WriteStartElementUnchecked("pianoDiagnostico");
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("pianoDiagnostico");
      }
      // Closes rao. Control then goes to ak, which continues writing inside Prescrizione.
      output.WriteEndElement();

      // ApplyTemplates
      ak(runtime, root);
    }
  }
