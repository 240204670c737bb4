/*
 * Writes the citizen block of an outgoing XML message as seven sibling elements in a fixed order:
 * tax code, STP identifier, personal identification number, surname, first name, sex and birth
 * date. Each element is always opened and closed, but most of them get text only when the module
 * type is "09" and, for the three identifier elements, when the SISS prescription type falls in
 * that element's own set of codes. Every looked-up value comes from the first match of a chain of
 * child-element steps under the current node, or is empty if nothing matches. After the birth
 * date, control passes to bb with all of ba's navigators and strings, listed in exactly reverse
 * order.
 */
using System;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019 {
    /// <summary>
    /// Writes into runtime.Output from the current input node plus the passed-in values. Of the
    /// parameters, only tipo_modulo, tipologia_della_ricetta_siss and data_nascita_assistito are
    /// read here; the rest are only handed on to bb. All three that are read are dereferenced
    /// through .Value, so each must be non-null.
    /// </summary>
    private static void ba(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current, System.Xml.XPath.XPathNavigator codiceEsenzione, System.Xml.XPath.XPathNavigator codiceEsenzioneConICD9, System.Xml.XPath.XPathNavigator flagEsenzionePatologia, System.Xml.XPath.XPathNavigator isEsenzionePerPatologia, System.Xml.XPath.XPathNavigator oscurata, System.Xml.XPath.XPathNavigator codice_motivo_per_non_sostituibile, System.Xml.XPath.XPathNavigator scheda_ammissione, System.Xml.XPath.XPathNavigator nota_prescizione, System.Xml.XPath.XPathNavigator quesito_diagnostico, System.Xml.XPath.XPathNavigator quesito, System.Xml.XPath.XPathNavigator codice_asl_assistito, System.Xml.XPath.XPathNavigator codice_regione_asl_assistito, System.Xml.XPath.XPathNavigator data_nascita_assistito, string codice_identificativo_istituzione, string numero_tessera, System.Xml.XPath.XPathNavigator urgenza_codice, System.Xml.XPath.XPathNavigator tipo_visita, System.Xml.XPath.XPathNavigator medico_firmatario_cf, System.Xml.XPath.XPathNavigator medico_titolare_cf, System.Xml.XPath.XPathNavigator tipo_medico_firmatario_impegnativa, System.Xml.XPath.XPathNavigator generaPromemoria, System.Xml.XPath.XPathNavigator flagRicElettronica, System.Xml.XPath.XPathNavigator tipo_modulo, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_siss, System.Xml.XPath.XPathNavigator concessa, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_mw, System.Xml.XPath.XPathNavigator tipo_di_prescrizione, System.Xml.XPath.XPathNavigator id_prescrizione, System.Xml.XPath.XPathNavigator versione_prodotto, System.Xml.XPath.XPathNavigator nome_prodotto) {
      // One group of child-element iterators per looked-up field, one iterator per path step. Each
      // is a struct that Create re-initialises for every new parent, so the same local serves
      // every pass of its loop.
      System.Xml.Xsl.Runtime.ElementContentIterator fiscalCodeStep1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator fiscalCodeStep2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator fiscalCodeStep3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator fiscalCodeStep4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator stpIdStep1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator stpIdStep2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator stpIdStep3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator stpIdStep4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator personalIdStep1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator personalIdStep2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator personalIdStep3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator personalIdStep4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator personalIdStep5 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator surnameStep1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator surnameStep2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator surnameStep3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator surnameStep4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator firstNameStep1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator firstNameStep2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator firstNameStep3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator firstNameStep4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator sexStep1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator sexStep2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator sexStep3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator sexStep4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      // All elements below go to this one output object, so the order of calls here is the order
      // of the elements in the result.
      System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
            // The start tag is written even when the conditions below leave the element without
            // text, so the element always appears, just empty in that case.
            output.WriteStartElementLocalName("codiceFiscaleCittadino");
            // The same eight prefix declarations are repeated on each of the seven elements. They
            // belong to the start tag, so they must come before StartElementContentUnchecked.
            output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescrittoreDC/");
            output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
            output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
            output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
            output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
            output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
            output.WriteNamespaceDeclarationUnchecked("my", "my:my");
            // With any module type other than "09", codiceFiscaleCittadino stays empty.
            if (string.Equals(tipo_modulo.Value, "09")) {
                // The tax code is filled only for an empty SISS type or for "NA" or "ND". The STP
                // and personal-number elements use disjoint sets, so at most one of the three
                // identifiers gets text. A type such as "XX" leaves all three empty.
                if (string.Equals(tipologia_della_ricetta_siss.Value, "") || string.Equals(tipologia_della_ricetta_siss.Value, "NA") || string.Equals(tipologia_della_ricetta_siss.Value, "ND")) {
                    output.StartElementContentUnchecked();
                    System.Xml.Xsl.Runtime.XmlQueryOutput fiscalCodeOutput = output;
                    // The default stays "" when the path has no match, so an empty text node is
                    // written rather than nothing.
                    string fiscalCode = "";
                    bool fiscalCodeFound = false;
                    // Step one starts from the current node and walks its children with atomized
                    // local name 16 in namespace name 1. Each deeper step takes the node the step
                    // above is on as its parent.
                    fiscalCodeStep1.Create(current, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
                    // The found flag is tested in every loop, so after the first hit every level
                    // stops. This keeps the value of the first matching node in document order.
                    while (!fiscalCodeFound && fiscalCodeStep1.MoveNext()) {
                        fiscalCodeStep2.Create(fiscalCodeStep1.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
                        while (!fiscalCodeFound && fiscalCodeStep2.MoveNext()) {
                            fiscalCodeStep3.Create(fiscalCodeStep2.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
                            while (!fiscalCodeFound && fiscalCodeStep3.MoveNext()) {
                                // The deepest step only needs its first child, so it is an if, not
                                // a loop. If the first name-18 node has no name-19 child but the
                                // second does, the outer loops go on and the second one's value is
                                // used.
                                fiscalCodeStep4.Create(fiscalCodeStep3.Current, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
                                if (fiscalCodeStep4.MoveNext()) {
                                    fiscalCode = fiscalCodeStep4.Current.Value;
                                    fiscalCodeFound = true;
                                }
                            }
                        }
                    }
                    // The full string value of the matched node is written with no truncation,
                    // unlike the surname and first name below.
                    fiscalCodeOutput.WriteStringUnchecked(fiscalCode);
                }
            }
            // Closes the tax-code element whether or not any content was started for it.
            output.WriteEndElement();
            output.WriteStartElementLocalName("idCittadinoSTP");
            output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescrittoreDC/");
            output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
            output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
            output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
            output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
            output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
            output.WriteNamespaceDeclarationUnchecked("my", "my:my");
            // idCittadinoSTP follows the same "09" module rule as the tax code.
            if (string.Equals(tipo_modulo.Value, "09")) {
                // Only SISS type "ST" selects this element's text.
                if (string.Equals(tipologia_della_ricetta_siss.Value, "ST")) {
                    output.StartElementContentUnchecked();
                    System.Xml.Xsl.Runtime.XmlQueryOutput stpIdOutput = output;
                    string stpId = "";
                    bool stpIdFound = false;
                    // The path here (names 16, 17, 18, 19) is the same as for the tax code, so
                    // both elements read the same source node. Only the SISS type decides which of
                    // the two receives it.
                    stpIdStep1.Create(current, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
                    while (!stpIdFound && stpIdStep1.MoveNext()) {
                        stpIdStep2.Create(stpIdStep1.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
                        while (!stpIdFound && stpIdStep2.MoveNext()) {
                            stpIdStep3.Create(stpIdStep2.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
                            while (!stpIdFound && stpIdStep3.MoveNext()) {
                                stpIdStep4.Create(stpIdStep3.Current, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
                                if (stpIdStep4.MoveNext()) {
                                    stpId = stpIdStep4.Current.Value;
                                    stpIdFound = true;
                                }
                            }
                        }
                    }
                    // Writes the first match's value, or "" if the path found none.
                    stpIdOutput.WriteStringUnchecked(stpId);
                }
            }
            // Closes idCittadinoSTP, empty when the module is not "09" or the type is not "ST".
            output.WriteEndElement();
            output.WriteStartElementLocalName("numIdentPers");
            output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescrittoreDC/");
            output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
            output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
            output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
            output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
            output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
            output.WriteNamespaceDeclarationUnchecked("my", "my:my");
            // numIdentPers is filled only for module "09".
            if (string.Equals(tipo_modulo.Value, "09")) {
                // The personal number is chosen for SISS types "UE", "NE", "NX" and "EE".
                if (string.Equals(tipologia_della_ricetta_siss.Value, "UE") || string.Equals(tipologia_della_ricetta_siss.Value, "NE") || string.Equals(tipologia_della_ricetta_siss.Value, "NX") || string.Equals(tipologia_della_ricetta_siss.Value, "EE")) {
                    output.StartElementContentUnchecked();
                    System.Xml.Xsl.Runtime.XmlQueryOutput personalIdOutput = output;
                    string personalId = "";
                    bool personalIdFound = false;
                    // This chain is one step deeper than the tax-code chain. It shares the first
                    // three steps but then goes through name 20 to name 21, so the loop nest has
                    // five levels.
                    personalIdStep1.Create(current, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
                    while (!personalIdFound && personalIdStep1.MoveNext()) {
                        personalIdStep2.Create(personalIdStep1.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
                        while (!personalIdFound && personalIdStep2.MoveNext()) {
                            personalIdStep3.Create(personalIdStep2.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
                            while (!personalIdFound && personalIdStep3.MoveNext()) {
                                // Step four is a loop rather than an if, because a name-20 node
                                // without a name-21 child must not end the search. The next
                                // name-20 sibling is tried instead.
                                personalIdStep4.Create(personalIdStep3.Current, runtime.GetAtomizedName(20), runtime.GetAtomizedName(1));
                                while (!personalIdFound && personalIdStep4.MoveNext()) {
                                    personalIdStep5.Create(personalIdStep4.Current, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
                                    if (personalIdStep5.MoveNext()) {
                                        personalId = personalIdStep5.Current.Value;
                                        personalIdFound = true;
                                    }
                                }
                            }
                        }
                    }
                    // Written only after the whole nest has finished or stopped at its first hit.
                    personalIdOutput.WriteStringUnchecked(personalId);
                }
            }
            output.WriteEndElement();
            output.WriteStartElementLocalName("cognomeCittadino");
            output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescrittoreDC/");
            output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
            output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
            output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
            output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
            output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
            output.WriteNamespaceDeclarationUnchecked("my", "my:my");
            // Surname and first name depend on module "09" alone, not on the SISS type.
            if (string.Equals(tipo_modulo.Value, "09")) {
                output.StartElementContentUnchecked();
                System.Xml.Xsl.Runtime.XmlQueryOutput surnameOutput = output;
                string surname = "";
                bool surnameFound = false;
                surnameStep1.Create(current, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
                while (!surnameFound && surnameStep1.MoveNext()) {
                    surnameStep2.Create(surnameStep1.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
                    while (!surnameFound && surnameStep2.MoveNext()) {
                        surnameStep3.Create(surnameStep2.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
                        while (!surnameFound && surnameStep3.MoveNext()) {
                            // Same first three steps as the tax code, ending at name 22.
                            surnameStep4.Create(surnameStep3.Current, runtime.GetAtomizedName(22), runtime.GetAtomizedName(1));
                            if (surnameStep4.MoveNext()) {
                                surname = surnameStep4.Current.Value;
                                surnameFound = true;
                            }
                        }
                    }
                }
                // XSLT substring is one-based and counts characters, so (1, 50) keeps at most the
                // first 50. A 60-character surname becomes its first 50 characters. A 12-character
                // one and the empty default pass through unchanged.
                surnameOutput.WriteStringUnchecked(System.Xml.Xsl.Runtime.XsltFunctions.Substring(surname, 1, 50));
            }
            output.WriteEndElement();
            output.WriteStartElementLocalName("nomeCittadino");
            output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescrittoreDC/");
            output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
            output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
            output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
            output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
            output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
            output.WriteNamespaceDeclarationUnchecked("my", "my:my");
            // Like the surname, the first name needs only module "09".
            if (string.Equals(tipo_modulo.Value, "09")) {
                output.StartElementContentUnchecked();
                System.Xml.Xsl.Runtime.XmlQueryOutput firstNameOutput = output;
                string firstName = "";
                bool firstNameFound = false;
                firstNameStep1.Create(current, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
                while (!firstNameFound && firstNameStep1.MoveNext()) {
                    firstNameStep2.Create(firstNameStep1.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
                    while (!firstNameFound && firstNameStep2.MoveNext()) {
                        firstNameStep3.Create(firstNameStep2.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
                        while (!firstNameFound && firstNameStep3.MoveNext()) {
                            // The last step uses name 23. Everything else mirrors the surname
                            // lookup.
                            firstNameStep4.Create(firstNameStep3.Current, runtime.GetAtomizedName(23), runtime.GetAtomizedName(1));
                            if (firstNameStep4.MoveNext()) {
                                firstName = firstNameStep4.Current.Value;
                                firstNameFound = true;
                            }
                        }
                    }
                }
                // Capped at 50 characters in the same way as the surname.
                firstNameOutput.WriteStringUnchecked(System.Xml.Xsl.Runtime.XsltFunctions.Substring(firstName, 1, 50));
            }
            output.WriteEndElement();
            // sessoCittadino has no module or type condition, so it always gets content, which may
            // be "" when no match exists.
            output.WriteStartElementLocalName("sessoCittadino");
            output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescrittoreDC/");
            output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
            output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
            output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
            output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
            output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
            output.WriteNamespaceDeclarationUnchecked("my", "my:my");
            // Content starts unconditionally here, unlike the elements above.
            output.StartElementContentUnchecked();
            System.Xml.Xsl.Runtime.XmlQueryOutput sexOutput = output;
            string sex = "";
            bool sexFound = false;
            sexStep1.Create(current, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
            while (!sexFound && sexStep1.MoveNext()) {
                sexStep2.Create(sexStep1.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
                while (!sexFound && sexStep2.MoveNext()) {
                    sexStep3.Create(sexStep2.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
                    while (!sexFound && sexStep3.MoveNext()) {
                        // The last step uses name 130, still under the same first three steps.
                        sexStep4.Create(sexStep3.Current, runtime.GetAtomizedName(130), runtime.GetAtomizedName(1));
                        if (sexStep4.MoveNext()) {
                            sex = sexStep4.Current.Value;
                            sexFound = true;
                        }
                    }
                }
            }
            // The raw value is written, with no length cap and no check of the code's content.
            sexOutput.WriteStringUnchecked(sex);
            output.WriteEndElement();
            // The birth date is the last citizen element and, like the sex, is always filled.
            output.WriteStartElementLocalName("dataNascitaCittadino");
            output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescrittoreDC/");
            output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
            output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
            output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
            output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
            output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
            output.WriteNamespaceDeclarationUnchecked("my", "my:my");
            output.StartElementContentUnchecked();
            // The birth date is not looked up in the input tree. It is the text value of the
            // data_nascita_assistito parameter, written as it is.
            output.WriteStringUnchecked(data_nascita_assistito.Value);
            output.WriteEndElement();
            // Control moves on to bb only after all seven elements are closed, so whatever bb
            // writes follows the birth date. The arguments are ba's own parameters in reverse
            // order, from nome_prodotto down to codiceEsenzione. Adding or removing a parameter
            // therefore means changing both lists to match bb's signature.
            bb(runtime, current, nome_prodotto, versione_prodotto, id_prescrizione, tipo_di_prescrizione, tipologia_della_ricetta_mw, concessa, tipologia_della_ricetta_siss, tipo_modulo, flagRicElettronica, generaPromemoria, tipo_medico_firmatario_impegnativa, medico_titolare_cf, medico_firmatario_cf, tipo_visita, urgenza_codice, numero_tessera, codice_identificativo_istituzione, data_nascita_assistito, codice_regione_asl_assistito, codice_asl_assistito, quesito, quesito_diagnostico, nota_prescizione, scheda_ammissione, codice_motivo_per_non_sostituibile, oscurata, isEsenzionePerPatologia, flagEsenzionePatologia, codiceEsenzioneConICD9, codiceEsenzione);
    }
}
