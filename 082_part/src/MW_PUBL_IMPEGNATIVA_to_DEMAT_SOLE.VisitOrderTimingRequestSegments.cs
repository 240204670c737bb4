using System;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Collections;
using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Schema;


public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE
{
    private static void g(XmlQueryRuntime runtime)
    {
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("", "PV1", "urn:hl7-org:v2xml");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.xslt-tools.example/xslt-tools");
        output.WriteStartElement("", "PV1.2", "urn:hl7-org:v2xml");
        if (bianca(runtime))
        {
        }
        else
        {
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("A");
        }
        output.WriteEndElement();
        output.WriteStartElementUnchecked("", "PV1.8", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "XCN.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(referring_doctor_codice_fiscale(runtime).Value);
        output.WriteEndElementUnchecked("", "XCN.1", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "XCN.2", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "FN.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(referring_doctor_cognome(runtime).Value);
        output.WriteEndElementUnchecked("", "FN.1", "urn:hl7-org:v2xml");
        output.WriteEndElementUnchecked("", "XCN.2", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "XCN.3", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(referring_doctor_nome(runtime).Value);
        output.WriteEndElementUnchecked("", "XCN.3", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "XCN.7", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(referring_doctor_tipologia_medico(runtime).Value);
        output.WriteEndElementUnchecked("", "XCN.7", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "XCN.9", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "HD.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("Ministero Finanze");
        output.WriteEndElementUnchecked("", "HD.1", "urn:hl7-org:v2xml");
        output.WriteEndElementUnchecked("", "XCN.9", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "XCN.13", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("NNITA");
        output.WriteEndElementUnchecked("", "XCN.13", "urn:hl7-org:v2xml");
        StringConcat addressConcat = default(StringConcat);
        if (bianca(runtime))
        {
            output.WriteStartElementUnchecked("", "XCN.14", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "HD.1", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            XmlQueryOutput addressOutput = output;
            addressConcat.Clear(); addressConcat.Concat(referring_doctor_domicilio_via_piazza(runtime).Value); addressConcat.Concat(", "); addressConcat.Concat(referring_doctor_domicilio_numero_civico(runtime).Value); addressConcat.Concat("|"); addressConcat.Concat(referring_doctor_domicilio_cap(runtime).Value); addressConcat.Concat("|"); addressConcat.Concat(referring_doctor_domicilio_comune(runtime).Value); addressConcat.Concat("|"); addressConcat.Concat(referring_doctor_domicilio_sigla_provincia(runtime).Value);
            addressOutput.WriteStringUnchecked(addressConcat.GetResult());
            output.WriteEndElementUnchecked("", "HD.1", "urn:hl7-org:v2xml");
            output.WriteEndElementUnchecked("", "XCN.14", "urn:hl7-org:v2xml");
        }
        output.WriteStartElementUnchecked("", "XCN.22", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "CWE.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(string.Concat(referring_doctor_asl_regione(runtime).Value, referring_doctor_asl_codice(runtime).Value));
        output.WriteEndElementUnchecked("", "CWE.1", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "CWE.3", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("Azienda medico prescrittore");
        output.WriteEndElementUnchecked("", "CWE.3", "urn:hl7-org:v2xml");
        output.WriteEndElementUnchecked("", "XCN.22", "urn:hl7-org:v2xml");
        output.WriteEndElementUnchecked("", "PV1.8", "urn:hl7-org:v2xml");
        if (bianca(runtime))
        {
            output.WriteStartElementUnchecked("", "PV1.8", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "XCN.1", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(referring_doctor_numero_iscrizione_albo(runtime).Value);
            output.WriteEndElementUnchecked("", "XCN.1", "urn:hl7-org:v2xml");
            output.WriteStartElementUnchecked("", "XCN.2", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "FN.1", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(referring_doctor_cognome(runtime).Value);
            output.WriteEndElementUnchecked("", "FN.1", "urn:hl7-org:v2xml");
            output.WriteEndElementUnchecked("", "XCN.2", "urn:hl7-org:v2xml");
            output.WriteStartElementUnchecked("", "XCN.3", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(referring_doctor_nome(runtime).Value);
            output.WriteEndElementUnchecked("", "XCN.3", "urn:hl7-org:v2xml");
            output.WriteStartElementUnchecked("", "XCN.7", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(referring_doctor_titoli_professionali(runtime).Value);
            output.WriteEndElementUnchecked("", "XCN.7", "urn:hl7-org:v2xml");
            output.WriteStartElementUnchecked("", "XCN.13", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("NIA");
            output.WriteEndElementUnchecked("", "XCN.13", "urn:hl7-org:v2xml");
            output.WriteEndElementUnchecked("", "PV1.8", "urn:hl7-org:v2xml");
        }
        if (bianca(runtime))
        {
        }
        else
        {
            output.WriteStartElementUnchecked("", "PV1.20", "urn:hl7-org:v2xml");
            if (codice_esenzione(runtime).Value.Length > 0)
            {
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("", "FC.1", "urn:hl7-org:v2xml");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked(codice_esenzione(runtime).Value);
                output.WriteEndElementUnchecked("", "FC.1", "urn:hl7-org:v2xml");
                output.WriteStartElementUnchecked("", "FC.2", "urn:hl7-org:v2xml");
                output.WriteStartElement("", "TS.1", "urn:hl7-org:v2xml");
                if (scadenza_esenzione(runtime).Value.Length > 0)
                {
                    output.StartElementContentUnchecked();
                    output.WriteStringUnchecked(scadenza_esenzione(runtime).Value);
                }
                output.WriteEndElement();
                output.WriteEndElementUnchecked("", "FC.2", "urn:hl7-org:v2xml");
            }
            else
            {
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("", "FC.1", "urn:hl7-org:v2xml");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked("N");
                output.WriteEndElementUnchecked("", "FC.1", "urn:hl7-org:v2xml");
                output.WriteStartElementUnchecked("", "FC.2", "urn:hl7-org:v2xml");
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("", "TS.1", "urn:hl7-org:v2xml");
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("", "TS.1", "urn:hl7-org:v2xml");
                output.WriteEndElementUnchecked("", "FC.2", "urn:hl7-org:v2xml");
            }
            output.WriteEndElementUnchecked("", "PV1.20", "urn:hl7-org:v2xml");
        }
        output.WriteEndElement();
    }

    private static void h(XmlQueryRuntime runtime, IList<XPathItem> piano_terapeutico_PROTOCOLLO)
    {
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("", "ORC", "urn:hl7-org:v2xml");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.xslt-tools.example/xslt-tools");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "ORC.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("NW");
        output.WriteEndElementUnchecked("", "ORC.1", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "ORC.2", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "EI.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(prescription_iup(runtime).Value);
        output.WriteEndElementUnchecked("", "EI.1", "urn:hl7-org:v2xml");
        output.WriteEndElementUnchecked("", "ORC.2", "urn:hl7-org:v2xml");
        if (string.Equals(prescription_type_1(runtime).Value, "TER") && XsltFunctions.NormalizeSpace(XsltConvert.ToString(piano_terapeutico_PROTOCOLLO)).Length > 0)
        {
            output.WriteStartElementUnchecked("", "ORC.8", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "EIP.1", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "EI.1", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(XsltConvert.ToString(piano_terapeutico_PROTOCOLLO));
            output.WriteEndElementUnchecked("", "EI.1", "urn:hl7-org:v2xml");
            output.WriteEndElementUnchecked("", "EIP.1", "urn:hl7-org:v2xml");
            output.WriteEndElementUnchecked("", "ORC.8", "urn:hl7-org:v2xml");
        }
        if (bianca(runtime))
        {
            output.WriteStartElementUnchecked("", "ORC.9", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "TS.1", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(prescription_timestamp(runtime).Value);
            output.WriteEndElementUnchecked("", "TS.1", "urn:hl7-org:v2xml");
            output.WriteEndElementUnchecked("", "ORC.9", "urn:hl7-org:v2xml");
        }
        if (bianca(runtime))
        {
        }
        else
        {
            output.WriteStartElementUnchecked("", "ORC.10", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "XCN.1", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(signer_doctor_codice_fiscale(runtime).Value);
            output.WriteEndElementUnchecked("", "XCN.1", "urn:hl7-org:v2xml");
            output.WriteStartElementUnchecked("", "XCN.2", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "FN.1", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(signer_doctor_cognome(runtime).Value);
            output.WriteEndElementUnchecked("", "FN.1", "urn:hl7-org:v2xml");
            output.WriteEndElementUnchecked("", "XCN.2", "urn:hl7-org:v2xml");
            output.WriteStartElementUnchecked("", "XCN.3", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(signer_doctor_nome(runtime).Value);
            output.WriteEndElementUnchecked("", "XCN.3", "urn:hl7-org:v2xml");
            output.WriteStartElementUnchecked("", "XCN.7", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(signer_doctor_tipologia_medico(runtime).Value);
            output.WriteEndElementUnchecked("", "XCN.7", "urn:hl7-org:v2xml");
            output.WriteStartElementUnchecked("", "XCN.9", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "HD.1", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("Ministero Finanze");
            output.WriteEndElementUnchecked("", "HD.1", "urn:hl7-org:v2xml");
            output.WriteEndElementUnchecked("", "XCN.9", "urn:hl7-org:v2xml");
            output.WriteStartElementUnchecked("", "XCN.13", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("NNITA");
            output.WriteEndElementUnchecked("", "XCN.13", "urn:hl7-org:v2xml");
            output.WriteEndElementUnchecked("", "ORC.10", "urn:hl7-org:v2xml");
        }
        if (bianca(runtime))
        {
        }
        else
        {
            output.WriteStartElementUnchecked("", "ORC.16", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "CE.1", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(prescription_type_2(runtime).Value);
            output.WriteEndElementUnchecked("", "CE.1", "urn:hl7-org:v2xml");
            output.WriteEndElementUnchecked("", "ORC.16", "urn:hl7-org:v2xml");
        }
        output.WriteEndElement();
    }

    private static void i(XmlQueryRuntime runtime, XPathNavigator quantity, IList<XPathItem> mesi_validita)
    {
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("", "TQ1", "urn:hl7-org:v2xml");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.xslt-tools.example/xslt-tools");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "TQ1.2", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "CQ.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(quantity.Value);
        output.WriteEndElementUnchecked("", "CQ.1", "urn:hl7-org:v2xml");
        output.WriteEndElementUnchecked("", "TQ1.2", "urn:hl7-org:v2xml");
        if (bianca(runtime))
        {
            output.WriteStartElementUnchecked("", "TQ1.6", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "CQ.1", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(XsltConvert.ToString(mesi_validita));
            output.WriteEndElementUnchecked("", "CQ.1", "urn:hl7-org:v2xml");
            output.WriteEndElementUnchecked("", "TQ1.6", "urn:hl7-org:v2xml");
        }
        if (bianca(runtime))
        {
        }
        else
        {
            if (string.Equals(prescription_type_1(runtime).Value, "ACC") || string.Equals(prescription_type_1(runtime).Value, "RIA"))
            {
                output.WriteStartElementUnchecked("", "TQ1.9", "urn:hl7-org:v2xml");
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("", "CWE.1", "urn:hl7-org:v2xml");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked(tipo_accesso(runtime).Value);
                output.WriteEndElementUnchecked("", "CWE.1", "urn:hl7-org:v2xml");
                output.WriteStartElementUnchecked("", "CWE.3", "urn:hl7-org:v2xml");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked("Tipo Accesso");
                output.WriteEndElementUnchecked("", "CWE.3", "urn:hl7-org:v2xml");
                output.WriteEndElementUnchecked("", "TQ1.9", "urn:hl7-org:v2xml");
                if (string.Equals(tipo_accesso(runtime).Value, "1"))
                {
                    output.WriteStartElementUnchecked("", "TQ1.9", "urn:hl7-org:v2xml");
                    output.StartElementContentUnchecked();
                    output.WriteStartElementUnchecked("", "CWE.1", "urn:hl7-org:v2xml");
                    output.StartElementContentUnchecked();
                    output.WriteStringUnchecked(prescription_priority(runtime).Value);
                    output.WriteEndElementUnchecked("", "CWE.1", "urn:hl7-org:v2xml");
                    output.WriteStartElementUnchecked("", "CWE.3", "urn:hl7-org:v2xml");
                    output.StartElementContentUnchecked();
                    output.WriteStringUnchecked("Priorita");
                    output.WriteEndElementUnchecked("", "CWE.3", "urn:hl7-org:v2xml");
                    output.WriteEndElementUnchecked("", "TQ1.9", "urn:hl7-org:v2xml");
                }
            }
            if (XsltFunctions.NormalizeSpace(prescription_type_3(runtime).Value).Length > 0)
            {
                output.WriteStartElementUnchecked("", "TQ1.10", "urn:hl7-org:v2xml");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked(prescription_type_3(runtime).Value);
                output.WriteEndElementUnchecked("", "TQ1.10", "urn:hl7-org:v2xml");
            }
            if (XsltFunctions.NormalizeSpace(prescription_otto_per_regione(runtime)).Length > 0)
            {
                output.WriteStartElementUnchecked("", "TQ1.11", "urn:hl7-org:v2xml");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked(prescription_otto_per_regione(runtime));
                output.WriteEndElementUnchecked("", "TQ1.11", "urn:hl7-org:v2xml");
            }
            output.WriteStartElementUnchecked("", "TQ1.14", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(prescription_total_quantity(runtime));
            output.WriteEndElementUnchecked("", "TQ1.14", "urn:hl7-org:v2xml");
        }
        output.WriteEndElement();
    }

    private static void j(XmlQueryRuntime runtime, double posizione, IList<XPathNavigator> codice_asl, IList<XPathNavigator> codice_mw, string descrizione, IList<XPathNavigator> branca, IList<XPathNavigator> dmr_mw, string codice_pacchetto_sole, string quesito, string proposta, IList<XPathNavigator> tempistica_min, IList<XPathNavigator> tempistica_max, IList<XPathNavigator> tempistica_tipo)
    {
        StringConcat timingConcat = default(StringConcat);
        XmlQueryOutput output = runtime.Output;
        XmlQueryRuntime queryRuntime = runtime;
        XPathNavigator codice_dmr = queryRuntime.TextRtfConstruction((0 >= dmr_mw.Count ? "" : dmr_mw[0].Value).Length > 0 && !XsltFunctions.StartsWith(0 >= dmr_mw.Count ? "" : dmr_mw[0].Value, "MW") && !XsltFunctions.StartsWith(0 >= dmr_mw.Count ? "" : dmr_mw[0].Value, "DRG") ? (0 >= dmr_mw.Count ? "" : dmr_mw[0].Value) : "", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl");
        output.WriteStartElement("", "OBR", "urn:hl7-org:v2xml");
        output.WriteNamespaceDeclaration("tool", "http://www.xslt-tools.example/xslt-tools");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "OBR.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(XsltConvert.ToString(posizione));
        output.WriteEndElementUnchecked("", "OBR.1", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "OBR.2", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "EI.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(prescription_iup(runtime).Value);
        output.WriteEndElementUnchecked("", "EI.1", "urn:hl7-org:v2xml");
        output.WriteEndElementUnchecked("", "OBR.2", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "OBR.4", "urn:hl7-org:v2xml");
        if ((0 >= codice_asl.Count ? "" : codice_asl[0].Value).Length > 0)
        {
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "CE.1", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            XmlQueryOutput aslOutput = output;
            aslOutput.WriteStringUnchecked(0 >= codice_asl.Count ? "" : codice_asl[0].Value);
            output.WriteEndElementUnchecked("", "CE.1", "urn:hl7-org:v2xml");
            output.WriteStartElementUnchecked("", "CE.2", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(descrizione);
            output.WriteEndElementUnchecked("", "CE.2", "urn:hl7-org:v2xml");
            output.WriteStartElementUnchecked("", "CE.3", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("Catalogo Unico SOLE");
            output.WriteEndElementUnchecked("", "CE.3", "urn:hl7-org:v2xml");
        }
        else
        {
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "CE.1", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("");
            output.WriteEndElementUnchecked("", "CE.1", "urn:hl7-org:v2xml");
            output.WriteStartElementUnchecked("", "CE.2", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("");
            output.WriteEndElementUnchecked("", "CE.2", "urn:hl7-org:v2xml");
            output.WriteStartElementUnchecked("", "CE.3", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("");
            output.WriteEndElementUnchecked("", "CE.3", "urn:hl7-org:v2xml");
        }
        output.WriteEndElementUnchecked("", "OBR.4", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "OBR.13", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(proposta);
        output.WriteEndElementUnchecked("", "OBR.13", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "OBR.18", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        XmlQueryOutput brancaOutput = output;
        brancaOutput.WriteStringUnchecked(0 >= branca.Count ? "" : branca[0].Value);
        output.WriteEndElementUnchecked("", "OBR.18", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "OBR.31", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "CE.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("", "CE.1", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "CE.2", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(XsltFunctions.Substring(quesito, 1, 256));
        output.WriteEndElementUnchecked("", "CE.2", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "CE.3", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("", "CE.3", "urn:hl7-org:v2xml");
        output.WriteEndElementUnchecked("", "OBR.31", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "OBR.46", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "CE.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(codice_dmr.Value);
        output.WriteEndElementUnchecked("", "CE.1", "urn:hl7-org:v2xml");
        output.WriteStartElement("", "CE.2", "urn:hl7-org:v2xml");
        if (XsltFunctions.NormalizeSpace(codice_dmr.Value).Length == 0)
        {
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(descrizione);
        }
        else if (string.Equals(prescription_type_1(runtime).Value, "ACC") || string.Equals(prescription_type_1(runtime).Value, "RIA"))
        {
            if (string.Equals(tipo_accesso(runtime).Value, "0"))
            {
                if (XsltFunctions.NormalizeSpace(0 >= tempistica_max.Count ? "" : tempistica_max[0].Value).Length > 0)
                {
                    output.StartElementContentUnchecked();
                    XmlQueryOutput timingOutput = output;
                    timingConcat.Clear(); timingConcat.Concat("[[ fra "); timingConcat.Concat(0 >= tempistica_max.Count ? "" : tempistica_max[0].Value); timingConcat.Concat(" "); timingConcat.Concat(0 >= tempistica_tipo.Count ? "" : tempistica_tipo[0].Value); timingConcat.Concat(" ]]");
                    timingOutput.WriteStringUnchecked(timingConcat.GetResult());
                }
            }
        }
        output.WriteEndElement();
        output.WriteStartElementUnchecked("", "CE.3", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("DMR");
        output.WriteEndElementUnchecked("", "CE.3", "urn:hl7-org:v2xml");
        output.WriteEndElementUnchecked("", "OBR.46", "urn:hl7-org:v2xml");
        al(runtime, codice_dmr, tempistica_tipo, tempistica_max, tempistica_min, proposta, quesito, codice_pacchetto_sole, dmr_mw, branca, descrizione, codice_mw, codice_asl);
        output.WriteEndElement();
    }

}
