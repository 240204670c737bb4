using System;
using System.Collections.Generic;
using System.Xml.Xsl;
using System.Xml.XPath;

    public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1
    {

        private static void formatDate(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, global::System.Collections.Generic.IList<global::System.Xml.XPath.XPathNavigator> data_mw) {
            global::System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
            int index = -1;
            index++;
            if ((index < data_mw.Count ? data_mw[index].Value : "").Length 
                > 0) {
                global::System.Xml.Xsl.Runtime.XmlQueryOutput _0 = output;
                int sequence_index = -1;
                sequence_index++;
                string string0 = global::System.Xml.Xsl.Runtime.XsltFunctions.Substring(sequence_index < data_mw.Count ? data_mw[sequence_index].Value : "", 1D, 4D);
                int sequence_index1 = -1;
                sequence_index1++;
                string string1 = global::System.Xml.Xsl.Runtime.XsltFunctions.Substring(sequence_index1 < data_mw.Count ? data_mw[sequence_index1].Value : "", 6D, 2D);
                int sequence_index2 = -1;
                sequence_index2++;
                _0.WriteStringUnchecked(string.Concat(string0
                , string1
                , global::System.Xml.Xsl.Runtime.XsltFunctions.Substring(sequence_index2 < data_mw.Count ? data_mw[sequence_index2].Value : "", 9D, 2D))
                );
            }
        }

        private static void formatDateOra(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, global::System.Collections.Generic.IList<global::System.Xml.XPath.XPathNavigator> ora_mw) {
            global::System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
            int index = -1;
            index++;
            if ((index < ora_mw.Count ? ora_mw[index].Value : "").Length 
                > 0) {
                global::System.Xml.Xsl.Runtime.XmlQueryOutput _0 = output;
                int sequence_index = -1;
                sequence_index++;
                string string0 = global::System.Xml.Xsl.Runtime.XsltFunctions.Substring(sequence_index < ora_mw.Count ? ora_mw[sequence_index].Value : "", 1D, 2D);
                int sequence_index1 = -1;
                sequence_index1++;
                string string1 = global::System.Xml.Xsl.Runtime.XsltFunctions.Substring(sequence_index1 < ora_mw.Count ? ora_mw[sequence_index1].Value : "", 4D, 2D);
                int sequence_index2 = -1;
                sequence_index2++;
                _0.WriteStringUnchecked(string.Concat(string0
                , string1
                , global::System.Xml.Xsl.Runtime.XsltFunctions.Substring(sequence_index2 < ora_mw.Count ? ora_mw[sequence_index2].Value : "", 7D, 2D))
                );
            }
        }

        private static void mapTipoContrattoRoleCode(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, global::System.Xml.XPath.XPathNavigator medico_tipo_contratto) {
            global::System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
            output.WriteStartElement("", "code", "urn:hl7-org:v3");
            output.WriteNamespaceDeclaration("tool", "http://www.millewin.it/xslt-tools");
            output.WriteStartAttributeUnchecked("codeSystem");
            output.WriteStringUnchecked("2.16.840.1.113883.2.9.5.1.111");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("codeSystemName");
            output.WriteStringUnchecked("Estensione Vocabolario RoleCode");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("codeSystemVersion");
            output.WriteStringUnchecked("1.0");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("code");
            output.WriteStringUnchecked(!string.Equals(medico_tipo_contratto.Value, "MMG") ? !string.Equals(medico_tipo_contratto.Value, "MTI") ? !string.Equals(medico_tipo_contratto.Value, "PLS") ? !string.Equals(medico_tipo_contratto.Value, "MCA") ? !string.Equals(medico_tipo_contratto.Value, "MSP") ? !string.Equals(medico_tipo_contratto.Value, "MSA") ? !string.Equals(medico_tipo_contratto.Value, "MSZ") ? "MMG" : "MSD" : "MSA" : "MSA" : "MCA" : "PLS" : "MMG" : "MMG");
            output.WriteEndAttributeUnchecked();
            copyOf(runtime, medico_tipo_contratto);
            output.WriteEndElement();
        }

        private static void generateParticipant(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, string functionCode_code, string functionCode_displayName, global::System.Xml.XPath.XPathNavigator medico_codice_regionale_mmg, global::System.Xml.XPath.XPathNavigator medico_codice_fiscale, global::System.Xml.XPath.XPathNavigator medico_tipo_contratto, global::System.Xml.XPath.XPathNavigator medico_titolo, global::System.Xml.XPath.XPathNavigator medico_nome, global::System.Xml.XPath.XPathNavigator medico_cognome, global::System.Xml.XPath.XPathNavigator medico_codice_struttura, global::System.Xml.XPath.XPathNavigator medico_descrizione_struttura, global::System.Xml.XPath.XPathNavigator medico_asl_di_convenzione) {
            global::System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
            output.WriteStartElement("", "participant", "urn:hl7-org:v3");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.it/xslt-tools");
            output.WriteStartAttributeUnchecked("typeCode");
            output.WriteStringUnchecked("IND");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "functionCode", "urn:hl7-org:v3");
            output.WriteStartAttributeUnchecked("codeSystem");
            output.WriteStringUnchecked("2.16.840.1.113883.2.9.5.1.88");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("codeSystemName");
            output.WriteStringUnchecked("Estensione Vocabolario ParticipationFunction");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("code");
            output.WriteStringUnchecked(functionCode_code);
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("displayName");
            output.WriteStringUnchecked(functionCode_displayName);
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("", "functionCode", "urn:hl7-org:v3");
            output.WriteStartElement("", "associatedEntity", "urn:hl7-org:v3");
            output.WriteStartAttributeUnchecked("classCode");
            output.WriteStringUnchecked("PROV");
            output.WriteEndAttributeUnchecked();
            if (medico_codice_regionale_mmg.Value.Length > 0) {
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("", "id", "urn:hl7-org:v3");
                output.WriteStartAttributeUnchecked("root");
                output.WriteStringUnchecked(OID_HL7_IT_codice_regionale_mmg(runtime).Value);
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("extension");
                output.WriteStringUnchecked(medico_codice_regionale_mmg.Value);
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("assigningAuthorityName");
                output.WriteStringUnchecked(nome_regione(runtime).Value);
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("", "id", "urn:hl7-org:v3");
            }
            output.WriteStartElement("", "id", "urn:hl7-org:v3");
            output.WriteStartAttributeUnchecked("root");
            output.WriteStringUnchecked(OID_HL7_IT_codice_fiscale(runtime).Value);
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("extension");
            output.WriteStringUnchecked(medico_codice_fiscale.Value);
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("assigningAuthorityName");
            output.WriteStringUnchecked("Ministero Economia e Finanze");
            output.WriteEndAttributeUnchecked();
            output.WriteEndElement();
            if (string.Equals(codice_regione_di_convenzione(runtime).Value, "100")) {
                mapTipoContrattoRoleCode(runtime, medico_tipo_contratto);
            }
            output.WriteStartElementUnchecked("", "associatedPerson", "urn:hl7-org:v3");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "name", "urn:hl7-org:v3");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "prefix", "urn:hl7-org:v3");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(medico_titolo.Value);
            output.WriteEndElementUnchecked("", "prefix", "urn:hl7-org:v3");
            output.WriteStartElementUnchecked("", "given", "urn:hl7-org:v3");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(medico_nome.Value);
            output.WriteEndElementUnchecked("", "given", "urn:hl7-org:v3");
            output.WriteStartElementUnchecked("", "family", "urn:hl7-org:v3");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(medico_cognome.Value);
            output.WriteEndElementUnchecked("", "family", "urn:hl7-org:v3");
            output.WriteEndElementUnchecked("", "name", "urn:hl7-org:v3");
            output.WriteEndElementUnchecked("", "associatedPerson", "urn:hl7-org:v3");
            if (string.Equals(codice_regione_di_convenzione(runtime).Value, "100")) {
                output.WriteStartElementUnchecked("", "scopingOrganization", "urn:hl7-org:v3");
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("", "id", "urn:hl7-org:v3");
                output.WriteStartAttributeUnchecked("root");
                output.WriteStringUnchecked("2.16.840.1.113883.2.9.2.100.4.12");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("assigningAuthorityName");
                output.WriteStringUnchecked("Regione Umbria");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("extension");
                output.WriteStringUnchecked(medico_codice_struttura.Value);
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("", "id", "urn:hl7-org:v3");
                output.WriteStartElementUnchecked("", "name", "urn:hl7-org:v3");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked(medico_descrizione_struttura.Value);
                output.WriteEndElementUnchecked("", "name", "urn:hl7-org:v3");
                output.WriteStartElementUnchecked("", "asOrganizationPartOf", "urn:hl7-org:v3");
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("", "id", "urn:hl7-org:v3");
                output.WriteStartAttributeUnchecked("root");
                output.WriteStringUnchecked("2.16.840.1.113883.2.9.4.1.1");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("assigningAuthorityName");
                output.WriteStringUnchecked("Ministero della Salute");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("extension");
                output.WriteStringUnchecked(string.Concat(codice_regione_di_convenzione(runtime).Value, medico_asl_di_convenzione.Value));
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("", "id", "urn:hl7-org:v3");
                output.WriteEndElementUnchecked("", "asOrganizationPartOf", "urn:hl7-org:v3");
                output.WriteEndElementUnchecked("", "scopingOrganization", "urn:hl7-org:v3");
            }
            output.WriteEndElement();
            output.WriteEndElement();
        }

        private static void calcoloQuantitaPrestazioneBatteria(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, global::System.Xml.XPath.XPathNavigator context, global::System.Xml.XPath.XPathNavigator tipo_di_prescrizione, global::System.Collections.Generic.IList<global::System.Xml.XPath.XPathNavigator> tipo_ciclo, global::System.Collections.Generic.IList<global::System.Xml.XPath.XPathNavigator> max_cicli, global::System.Xml.XPath.XPathNavigator riga_impegnativa_quantita, global::System.Xml.XPath.XPathNavigator riga_prelievo_quantita) {
            global::System.Xml.Xsl.Runtime.ElementContentIterator iter_3 = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
            global::System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
            global::System.Xml.Xsl.Runtime.XmlQueryOutput _0 = output;
            bool specialistica = string.Equals(tipo_di_prescrizione.Value, "prescrizione_specialistica");
            string string1_1;
            if (specialistica && containsValue(tipo_ciclo, "N")) {
                string1_1 = riga_impegnativa_quantita.Value;
            }
            else if (specialistica && containsValue(tipo_ciclo, "G") && containsPositive(max_cicli)) {
                double double1_1 = global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(riga_impegnativa_quantita.Value);
                string1_1 = global::System.Xml.Xsl.Runtime.XsltConvert.ToString(
                    global::System.Math.Ceiling(double1_1 / global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(valueAtPosition(max_cicli, 1D))));
            }
            else if (specialistica && containsValue(tipo_ciclo, "C") && containsPositive(max_cicli)) {
                double double1_1 = global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(riga_impegnativa_quantita.Value);
                double double1_5 = 
                    global::System.Math.Floor(double1_1 / global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(valueAtPosition(max_cicli, 1D))) 
                    + 
                    global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(riga_impegnativa_quantita.Value) 
                    % 
                    global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(valueAtPosition(max_cicli, 1D));
                string1_1 = global::System.Xml.Xsl.Runtime.XsltConvert.ToString(double1_5);
            }
            else {
                string1_1 = riga_impegnativa_quantita.Value;
                iter_3.Create(context, runtime.GetAtomizedName(74), runtime.GetAtomizedName(1));
                while (iter_3.MoveNext()) {
                    if (string.Equals(iter_3.Current.Value, "true")) {
                        string1_1 = riga_prelievo_quantita.Value;
                        break;
                    }
                }
            }
            _0.WriteStringUnchecked
            (
                string1_1
            );
        }

        private static bool containsValue(global::System.Collections.Generic.IList<global::System.Xml.XPath.XPathNavigator> nodes, string value) {
            for (int index = 0; index < nodes.Count; index++) {
                if (string.Equals(nodes[index].Value, value)) {
                    return true;
                }
            }
            return false;
        }

        private static bool containsPositive(global::System.Collections.Generic.IList<global::System.Xml.XPath.XPathNavigator> nodes) {
            for (int index = 0; index < nodes.Count; index++) {
                if (global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(nodes[index].Value) > 0D) {
                    return true;
                }
            }
            return false;
        }

        private static string valueAtPosition(global::System.Collections.Generic.IList<global::System.Xml.XPath.XPathNavigator> nodes, double position) {
            for (int index = 0; index < nodes.Count; index++) {
                if (global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(index + 1) == position) {
                    return nodes[index].Value;
                }
            }
            return "";
        }

        private static void dateAdd(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, double year, global::System.Xml.XPath.XPathNavigator month, global::System.Collections.Generic.IList<global::System.Xml.XPath.XPathItem> day, global::System.Collections.Generic.IList<global::System.Xml.XPath.XPathItem> days, global::System.Collections.Generic.IList<global::System.Xml.XPath.XPathItem> dayTotal) {
            const string templateUri = "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/_external_/date.add.template.xsl";
            global::System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
            double double0_0 = year % 4;
            double double0_1 = year % 100;
            double double0_2 = year % 400;
            bool bool0_0 = (!(double0_0 < 0D || double0_0 > 0D) && (double0_1 < 0D || double0_1 > 0D)) || !(double0_2 < 0D || double0_2 > 0D);
            global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence sequence_2 = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(null);
            global::System.Xml.XPath.XPathNavigator navigator0_0 = runtime.ExternalContext.GetDataSource("", templateUri);
            if (navigator0_0 != null) {
                global::System.Xml.Xsl.Runtime.NodeKindContentIterator iter_3 = default(global::System.Xml.Xsl.Runtime.NodeKindContentIterator);
                global::System.Xml.Xsl.Runtime.ElementContentIterator iter_4 = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
                global::System.Xml.Xsl.Runtime.ElementContentIterator iter_5 = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
                iter_3.Create(navigator0_0, global::System.Xml.XPath.XPathNodeType.Element);
                while (iter_3.MoveNext()) {
                    iter_4.Create(iter_3.Current, runtime.GetAtomizedName(75), runtime.GetAtomizedName(76));
                    while (iter_4.MoveNext()) {
                        iter_5.Create(iter_4.Current, runtime.GetAtomizedName(77), runtime.GetAtomizedName(76));
                        while (iter_5.MoveNext()) {
                            sequence_2.AddClone(iter_5.Current);
                        }
                    }
                }
            }
            double monthNumber = global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(month.Value);
            string string1_6;
            if (monthNumber == 2D && bool0_0 != false) {
                string1_6 = global::System.Xml.Xsl.Runtime.XsltConvert.ToString(
                    global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(valueAtPosition(sequence_2, monthNumber)) + 1D);
            }
            else {
                string1_6 = valueAtPosition(sequence_2, monthNumber);
            }
            global::System.Xml.XPath.XPathNavigator navigator0_1 = runtime.TextRtfConstruction(string1_6, templateUri);
            global::System.Xml.Xsl.Runtime.XmlQueryItemSequence dims_6 = global::System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(null, global::System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("NaN", 0, runtime));
            if (runtime.XsltFunctions.EqualityOperator(0D, dayTotal, dims_6)) {
                global::System.Xml.Xsl.Runtime.XmlQueryItemSequence dims_7 = global::System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(null, global::System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 0, runtime));
                global::System.Xml.Xsl.Runtime.XmlQueryItemSequence dims_8 = global::System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(null, global::System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 0, runtime));
                global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence sequence_9 = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(null, navigator0_1);
                string string2_0 = !runtime.XsltFunctions.RelationalOperator(4D, day, sequence_9)
                    ? global::System.Xml.Xsl.Runtime.XsltConvert.ToString(global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(day) + global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(days))
                    : global::System.Xml.Xsl.Runtime.XsltConvert.ToString(global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(navigator0_1.Value) + global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(days));
                global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence sequence_10 = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(null, runtime.TextRtfConstruction(string2_0, templateUri));
                dateAdd(runtime, year, month, dims_7, dims_8, sequence_10);
                return;
            }
            global::System.Xml.Xsl.Runtime.XmlQueryItemSequence dims_11 = global::System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(null, global::System.Xml.Xsl.Runtime.XmlILStorageConverter.DoubleToAtomicValue(1D, 1, runtime));
            if (runtime.XsltFunctions.RelationalOperator(2D, dayTotal, dims_11)) {
                double double0_3 = year - (monthNumber != 1D ? 0D : 1D);
                global::System.Xml.XPath.XPathNavigator navigator2_11 = runtime.TextRtfConstruction(monthNumber != 1D ? global::System.Xml.Xsl.Runtime.XsltConvert.ToString(monthNumber - 1D) : "12", templateUri);
                global::System.Xml.Xsl.Runtime.XmlQueryItemSequence dims_12 = global::System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(null, global::System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 0, runtime));
                global::System.Xml.Xsl.Runtime.XmlQueryItemSequence dims_13 = global::System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(null, global::System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 0, runtime));
                double double0_5 = global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(dayTotal);
                string string2_1;
                if (bool0_0 && monthNumber == 3D) {
                    string2_1 = "29";
                }
                else if (monthNumber == 1D) {
                    string2_1 = "31";
                }
                else {
                    string2_1 = valueAtPosition(sequence_2, monthNumber - 1D);
                }
                global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence sequence_14 = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(null, runtime.TextRtfConstruction(global::System.Xml.Xsl.Runtime.XsltConvert.ToString(double0_5 + global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(runtime.TextRtfConstruction(string2_1, templateUri).Value)), templateUri));
                dateAdd(runtime, double0_3, navigator2_11, dims_12, dims_13, sequence_14);
                return;
            }
            global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence sequence_15 = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(null, navigator0_1);
            if (runtime.XsltFunctions.RelationalOperator(4D, dayTotal, sequence_15)) {
                double double0_6 = year + (monthNumber != 12D ? 0D : 1D);
                global::System.Xml.XPath.XPathNavigator navigator2_12 = runtime.TextRtfConstruction(monthNumber != 12D ? global::System.Xml.Xsl.Runtime.XsltConvert.ToString(monthNumber + 1D) : "1", templateUri);
                global::System.Xml.Xsl.Runtime.XmlQueryItemSequence dims_16 = global::System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(null, global::System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 0, runtime));
                global::System.Xml.Xsl.Runtime.XmlQueryItemSequence dims_17 = global::System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(null, global::System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 0, runtime));
                global::System.Xml.Xsl.Runtime.XmlQueryItemSequence dims_18 = global::System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(null, global::System.Xml.Xsl.Runtime.XmlILStorageConverter.DoubleToAtomicValue(global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(dayTotal) - global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(navigator0_1.Value), 1, runtime));
                dateAdd(runtime, double0_6, navigator2_12, dims_16, dims_17, dims_18);
                return;
            }
            output.WriteString(runtime.XsltFunctions.FormatNumberStatic(year, yearFormatter(runtime)));
            output.WriteString("-");
            output.WriteString(runtime.XsltFunctions.FormatNumberStatic(monthNumber, monthFormatter(runtime)));
            output.WriteString("-");
            output.WriteString(runtime.XsltFunctions.FormatNumberStatic(global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(dayTotal), dayFormatter(runtime)));
        }

        private static void replaceAll(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, string @string, global::System.Collections.Generic.IList<global::System.Xml.XPath.XPathItem> replace, global::System.Collections.Generic.IList<global::System.Xml.XPath.XPathItem> with) {
            global::System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
            if (global::System.Xml.Xsl.Runtime.XsltFunctions.Contains(@string, global::System.Xml.Xsl.Runtime.XsltConvert.ToString(replace))) {
                output.WriteString(global::System.Xml.Xsl.Runtime.XsltFunctions.SubstringBefore(@string, global::System.Xml.Xsl.Runtime.XsltConvert.ToString(replace)));
                output.WriteString(global::System.Xml.Xsl.Runtime.XsltConvert.ToString(with));
                replaceAll(runtime, global::System.Xml.Xsl.Runtime.XsltFunctions.SubstringAfter(@string, global::System.Xml.Xsl.Runtime.XsltConvert.ToString(replace)), replace, with);
            }
            else {
                output.WriteString(@string);
            }
        }
    }
