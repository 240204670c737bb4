#pragma warning disable 1591

using System;
using System.Security;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;
using System.Collections;
using System.Collections.Generic;


[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml.Xsl.XslCompiledTransform", "4.0.0.0")]
public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019
{
    
    private static Type[] ebTypes;
    
    private static XPathNavigator SyncToNavigator(XPathNavigator navigatorThis, XPathNavigator navigatorTo)
    {
        if (((navigatorThis != null) 
                    && navigatorThis.MoveTo(navigatorTo)))
        {
            return navigatorThis;
        }
        else
        {
            return navigatorTo.Clone();
        }
    }
    
    private static void Execute(XmlQueryRuntime runtime)
    {
        Root(runtime);
    }
    
    private static void Root(XmlQueryRuntime runtime)
    {
        XmlQueryOutput output = runtime.Output;
        output.WriteStartRoot();
        bf(runtime, runtime.ExternalContext.DefaultDataSource);
        output.WriteEndRoot();
    }
    
    private static void WritePrescrittoreDcEnvelope(XmlQueryRuntime runtime, XPathNavigator root_rsrc)
    {
        ElementContentIterator productLevel1 = default(ElementContentIterator);
        ElementContentIterator productLevel2 = default(ElementContentIterator);
        ElementContentIterator productLevel3 = default(ElementContentIterator);
        ElementContentIterator productIterator = default(ElementContentIterator);
        ElementContentIterator versionLevel1 = default(ElementContentIterator);
        ElementContentIterator versionLevel2 = default(ElementContentIterator);
        ElementContentIterator versionLevel3 = default(ElementContentIterator);
        ElementContentIterator versionIterator = default(ElementContentIterator);
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("soap-env", "Envelope", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.xslt-tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.WriteStartAttributeUnchecked("soap-env", "encodingStyle", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteStringUnchecked("http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteEndAttributeUnchecked();
        productLevel1.Create(root_rsrc, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
        string clientProductText = "";
        bool productFound = false;
        while (!productFound && productLevel1.MoveNext())
        {
            productLevel2.Create(productLevel1.Current, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
            while (!productFound && productLevel2.MoveNext())
            {
                productLevel3.Create(productLevel2.Current, runtime.GetAtomizedName(6), runtime.GetAtomizedName(1));
                while (!productFound && productLevel3.MoveNext())
                {
                    productIterator.Create(productLevel3.Current, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
                    if (productIterator.MoveNext())
                    {
                        clientProductText = productIterator.Current.Value;
                        productFound = true;
                    }
                }
            }
        }
        XPathNavigator clientProduct = runtime.TextRtfConstruction(clientProductText, "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_" +
                    "IMPEGNATIVA_to_DEMAT_NORNEZA_2019.xsl");
        versionLevel1.Create(root_rsrc, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
        string clientVersionText = "";
        bool versionFound = false;
        while (!versionFound && versionLevel1.MoveNext())
        {
            versionLevel2.Create(versionLevel1.Current, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
            while (!versionFound && versionLevel2.MoveNext())
            {
                versionLevel3.Create(versionLevel2.Current, runtime.GetAtomizedName(6), runtime.GetAtomizedName(1));
                while (!versionFound && versionLevel3.MoveNext())
                {
                    versionIterator.Create(versionLevel3.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                    if (versionIterator.MoveNext())
                    {
                        clientVersionText = versionIterator.Current.Value;
                        versionFound = true;
                    }
                }
            }
        }
        XPathNavigator clientVersion = runtime.TextRtfConstruction(clientVersionText, "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_" +
                    "IMPEGNATIVA_to_DEMAT_NORNEZA_2019.xsl");
        output.WriteStartElement("soap-env", "Header", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteStartElement("a", "AppContext", "http://www.crs.norneza.it/schemas/mw/2004-01/appcontext/");
        output.WriteStartElementLocalName("Request");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("\n           pinFEA=[\"\"]\n           clientProd = [\"");
        output.WriteStringUnchecked(XsltFunctions.NormalizeSpace(clientProduct.Value));
        output.WriteStringUnchecked("\"]\n\t\t\t\t\t clientVer = [\"");
        output.WriteStringUnchecked(XsltFunctions.NormalizeSpace(clientVersion.Value));
        output.WriteStringUnchecked("\"]\n          ");
        output.WriteEndElement();
        output.WriteEndElement();
        output.WriteEndElement();
        output.WriteStartElementUnchecked("soap-env", "Body", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteStartElement("m", "GSSC.registraPrescrizioniPrescrittoreDC", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescr" +
                "ittoreDC/");
        output.WriteStartAttributeUnchecked("dataSetVersion");
        output.WriteStringUnchecked("1.0");
        output.WriteEndAttributeUnchecked();
        ah(runtime, root_rsrc, clientVersion, clientProduct);
        output.WriteEndElement();
        output.WriteEndElementUnchecked("soap-env", "Body", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteEndElement();
    }
    
    private static void WritePrescrizioniBiancheEnvelope(XmlQueryRuntime runtime, XPathNavigator root_rsrc)
    {
        ElementContentIterator productLevel1 = default(ElementContentIterator);
        ElementContentIterator productLevel2 = default(ElementContentIterator);
        ElementContentIterator productLevel3 = default(ElementContentIterator);
        ElementContentIterator productIterator = default(ElementContentIterator);
        ElementContentIterator versionLevel1 = default(ElementContentIterator);
        ElementContentIterator versionLevel2 = default(ElementContentIterator);
        ElementContentIterator versionLevel3 = default(ElementContentIterator);
        ElementContentIterator versionIterator = default(ElementContentIterator);
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("soap-env", "Envelope", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.xslt-tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.WriteStartAttributeUnchecked("soap-env", "encodingStyle", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteStringUnchecked("http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("soap-env", "Header", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteStartElement("a", "AppContext", "http://www.crs.norneza.it/schemas/mw/2004-01/appcontext/");
        output.WriteStartElementLocalName("Request");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("\n            pinFEA=[\"\"]\n            clientProd = [\"");
        productLevel1.Create(root_rsrc, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
        string clientProductText = "";
        bool productFound = false;
        while (!productFound && productLevel1.MoveNext())
        {
            productLevel2.Create(productLevel1.Current, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
            while (!productFound && productLevel2.MoveNext())
            {
                productLevel3.Create(productLevel2.Current, runtime.GetAtomizedName(6), runtime.GetAtomizedName(1));
                while (!productFound && productLevel3.MoveNext())
                {
                    productIterator.Create(productLevel3.Current, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
                    if (productIterator.MoveNext())
                    {
                        clientProductText = productIterator.Current.Value;
                        productFound = true;
                    }
                }
            }
        }
        output.WriteStringUnchecked(XsltFunctions.NormalizeSpace(runtime.TextRtfConstruction(clientProductText, "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_" +
                        "IMPEGNATIVA_to_DEMAT_NORNEZA_2019.xsl").Value));
        output.WriteStringUnchecked("\"]\n            clientVer = [\"");
        versionLevel1.Create(root_rsrc, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
        string clientVersionText = "";
        bool versionFound = false;
        while (!versionFound && versionLevel1.MoveNext())
        {
            versionLevel2.Create(versionLevel1.Current, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
            while (!versionFound && versionLevel2.MoveNext())
            {
                versionLevel3.Create(versionLevel2.Current, runtime.GetAtomizedName(6), runtime.GetAtomizedName(1));
                while (!versionFound && versionLevel3.MoveNext())
                {
                    versionIterator.Create(versionLevel3.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                    if (versionIterator.MoveNext())
                    {
                        clientVersionText = versionIterator.Current.Value;
                        versionFound = true;
                    }
                }
            }
        }
        output.WriteStringUnchecked(XsltFunctions.NormalizeSpace(runtime.TextRtfConstruction(clientVersionText, "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_" +
                        "IMPEGNATIVA_to_DEMAT_NORNEZA_2019.xsl").Value));
        output.WriteStringUnchecked("\"]\n          ");
        output.WriteEndElement();
        output.WriteEndElement();
        output.WriteEndElementUnchecked("soap-env", "Header", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteStartElementUnchecked("soap-env", "Body", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteStartElement("m", "GSSC.registraPrescrizioniBianche", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteStartAttributeUnchecked("dataSetVersion");
        output.WriteStringUnchecked("1.0");
        output.WriteEndAttributeUnchecked();
        y(runtime, root_rsrc);
        output.WriteEndElement();
        output.WriteEndElementUnchecked("soap-env", "Body", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteEndElement();
    }
    
    private static void add_gross_lines(XmlQueryRuntime runtime, IList<XPathItem> pText, IList<XPathNavigator> pOld, IList<XPathNavigator> pNew)
    {
        XmlQueryOutput output = runtime.Output;
        XmlQueryItemSequence remainder = default(XmlQueryItemSequence);
        if (XsltConvert.ToBoolean(pText))
        {
            string textWithOld = string.Concat(XsltConvert.ToString(pText), (pOld.Count == 0) ? "" : pOld[0].Value);
            output.WriteString(XsltFunctions.SubstringBefore(textWithOld, (pOld.Count == 0) ? "" : pOld[0].Value));
            if (XsltFunctions.Contains(XsltConvert.ToString(pText), (pOld.Count == 0) ? "" : pOld[0].Value))
            {
                output.WriteString((pNew.Count == 0) ? "" : pNew[0].Value);
                remainder = XmlQueryItemSequence.CreateOrReuse(remainder, XmlILStorageConverter.StringToAtomicValue(XsltFunctions.SubstringAfter(XsltConvert.ToString(pText), (pOld.Count == 0) ? "" : pOld[0].Value), 0, runtime));
                add_gross_lines(runtime, remainder, pOld, pNew);
                return;
            }
        }
        return;
    }
    
    private static void Formatta_data(XmlQueryRuntime runtime, IList<XPathNavigator> data_mw)
    {
        XmlQueryOutput output = runtime.Output;
        if (((data_mw.Count == 0) ? "" : data_mw[0].Value).Length > 0)
        {
            output.WriteString(string.Concat(XsltFunctions.Substring((data_mw.Count == 0) ? "" : data_mw[0].Value, 1, 4), XsltFunctions.Substring((data_mw.Count == 0) ? "" : data_mw[0].Value, 6, 2), XsltFunctions.Substring((data_mw.Count == 0) ? "" : data_mw[0].Value, 9, 2)));
        }
    }
    
    private static void ReplaceAcute(XmlQueryRuntime runtime, IList<XPathItem> sString, string sFrom, string sTo)
    {
        XmlQueryOutput output = runtime.Output;
        XmlQueryItemSequence remainder = default(XmlQueryItemSequence);
        if (XsltFunctions.Contains(XsltConvert.ToString(sString), sFrom))
        {
            output.WriteString(XsltFunctions.SubstringBefore(XsltConvert.ToString(sString), sFrom));
            output.WriteString(sTo);
            remainder = XmlQueryItemSequence.CreateOrReuse(remainder, XmlILStorageConverter.StringToAtomicValue(XsltFunctions.SubstringAfter(XsltConvert.ToString(sString), sFrom), 0, runtime));
            ReplaceAcute(runtime, remainder, sFrom, sTo);
            return;
        }
        output.WriteString(XsltConvert.ToString(sString));
    }
    
    private static void replace_string(XmlQueryRuntime runtime, string @string, IList<XPathItem> replace, IList<XPathItem> with)
    {
        XmlQueryOutput output = runtime.Output;
        if (XsltFunctions.Contains(@string, XsltConvert.ToString(replace)))
        {
            output.WriteString(XsltFunctions.SubstringBefore(@string, XsltConvert.ToString(replace)));
            output.WriteString(XsltConvert.ToString(with));
            replace_string(runtime, XsltFunctions.SubstringAfter(@string, XsltConvert.ToString(replace)), replace, with);
            return;
        }
        output.WriteString(@string);
    }
    
    private static void sostituisci_a_capo(XmlQueryRuntime runtime, string @string)
    {
        XmlQueryOutput output = runtime.Output;
        if (XsltFunctions.Contains(@string, "\r\n"))
        {
            output.WriteString(XsltFunctions.SubstringBefore(@string, "\r\n"));
            output.WriteStartElementLocalName("br");
            output.WriteEndElement();
            sostituisci_a_capo(runtime, XsltFunctions.SubstringAfter(@string, "\r\n"));
            return;
        }
        output.WriteString(@string);
    }
    
    private static void upper_case(XmlQueryRuntime runtime, string @string)
    {
        XmlQueryOutput output = runtime.Output;
        output.WriteStringUnchecked(XsltFunctions.Translate(@string, "abcdefghijklmnopqrstuvwxyz", "ABCDEFGHIJKLMNOPQRSTUVWXYZ"));
    }
    
    private static void lower_case(XmlQueryRuntime runtime, string @string)
    {
        XmlQueryOutput output = runtime.Output;
        output.WriteStringUnchecked(XsltFunctions.Translate(@string, "ABCDEFGHIJKLMNOPQRSTUVWXYZ", "abcdefghijklmnopqrstuvwxyz"));
    }
    
    private static void trim_prefix(XmlQueryRuntime runtime, XPathNavigator @string, XPathNavigator substring_to_remove)
    {
        XmlQueryOutput output = runtime.Output;
        if (XsltFunctions.StartsWith(@string.Value, substring_to_remove.Value))
        {
            trim_prefix(runtime, runtime.TextRtfConstruction(XsltFunctions.SubstringAfter(@string.Value, substring_to_remove.Value), "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/_mw_/to" +
                        "ols.add.template.xsl"), runtime.TextRtfConstruction(substring_to_remove.Value, "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/_mw_/to" +
                        "ols.add.template.xsl"));
            return;
        }
        output.WriteString(@string.Value);
    }
    
    private static void pad_trim_prefix(XmlQueryRuntime runtime, XPathNavigator @string, XPathNavigator substring_to_remove, XPathNavigator final_length)
    {
        XmlQueryOutput output = runtime.Output;
        if (XsltFunctions.StartsWith(@string.Value, substring_to_remove.Value))
        {
            if ((XsltConvert.ToDouble(final_length.Value) < XsltConvert.ToDouble(@string.Value.Length)))
            {
                pad_trim_prefix(runtime, runtime.TextRtfConstruction(XsltFunctions.SubstringAfter(@string.Value, substring_to_remove.Value), "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/_mw_/to" +
                            "ols.add.template.xsl"), runtime.TextRtfConstruction(substring_to_remove.Value, "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/_mw_/to" +
                            "ols.add.template.xsl"), runtime.TextRtfConstruction(final_length.Value, "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/_mw_/to" +
                            "ols.add.template.xsl"));
                return;
            }
        }
        output.WriteString(@string.Value);
    }
    
    private static void trim_postfix(XmlQueryRuntime runtime, XPathNavigator @string, XPathNavigator substring_to_remove)
    {
        XmlQueryOutput output = runtime.Output;
        if (string.Equals(substring_to_remove.Value, XsltFunctions.Substring(@string.Value, (XsltConvert.ToDouble(@string.Value.Length) - XsltConvert.ToDouble(substring_to_remove.Value.Length)) + 1)))
        {
            trim_postfix(runtime, runtime.TextRtfConstruction(@string.Value.Substring(0, @string.Value.Length - substring_to_remove.Value.Length), "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/_mw_/to" +
                        "ols.add.template.xsl"), runtime.TextRtfConstruction(substring_to_remove.Value, "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/_mw_/to" +
                        "ols.add.template.xsl"));
            return;
        }
        output.WriteString(@string.Value);
    }
    
    private static void pad_trim_postfix(XmlQueryRuntime runtime, XPathNavigator @string, XPathNavigator substring_to_remove, XPathNavigator final_length)
    {
        XmlQueryOutput output = runtime.Output;
        if (string.Equals(substring_to_remove.Value, XsltFunctions.Substring(@string.Value, (XsltConvert.ToDouble(@string.Value.Length) - XsltConvert.ToDouble(substring_to_remove.Value.Length)) + 1)))
        {
            if ((XsltConvert.ToDouble(final_length.Value) < XsltConvert.ToDouble(@string.Value.Length)))
            {
                pad_trim_postfix(runtime, runtime.TextRtfConstruction(@string.Value.Substring(0, @string.Value.Length - substring_to_remove.Value.Length), "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/_mw_/to" +
                            "ols.add.template.xsl"), runtime.TextRtfConstruction(substring_to_remove.Value, "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/_mw_/to" +
                            "ols.add.template.xsl"), runtime.TextRtfConstruction(final_length.Value, "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/_mw_/to" +
                            "ols.add.template.xsl"));
                return;
            }
        }
        output.WriteString(@string.Value);
    }
    
    private static void pad_prefix(XmlQueryRuntime runtime, string @string, IList<XPathItem> final_length, IList<XPathItem> pad_char)
    {
        XmlQueryOutput output = runtime.Output;
        XmlQueryItemSequence lengthSequence = default(XmlQueryItemSequence);
        if ((XsltConvert.ToString(pad_char).Length == 1))
        {
            XsltLibrary xsltLibrary = runtime.XsltFunctions;
            double comparisonOperator = 2;
            lengthSequence = XmlQueryItemSequence.CreateOrReuse(lengthSequence, XmlILStorageConverter.DoubleToAtomicValue(XsltConvert.ToDouble(@string.Length), 1, runtime));
            if (xsltLibrary.RelationalOperator(comparisonOperator, lengthSequence, final_length))
            {
                pad_prefix(runtime, string.Concat(XsltConvert.ToString(pad_char), @string), final_length, pad_char);
                return;
            }
        }
        output.WriteString(@string);
    }
    
    private static void pad_postfix(XmlQueryRuntime runtime, string @string, IList<XPathItem> final_length, IList<XPathItem> pad_char)
    {
        XmlQueryOutput output = runtime.Output;
        XmlQueryItemSequence lengthSequence = default(XmlQueryItemSequence);
        if ((XsltConvert.ToString(pad_char).Length == 1))
        {
            XsltLibrary xsltLibrary = runtime.XsltFunctions;
            double comparisonOperator = 2;
            lengthSequence = XmlQueryItemSequence.CreateOrReuse(lengthSequence, XmlILStorageConverter.DoubleToAtomicValue(XsltConvert.ToDouble(@string.Length), 1, runtime));
            if (xsltLibrary.RelationalOperator(comparisonOperator, lengthSequence, final_length))
            {
                pad_postfix(runtime, string.Concat(@string, XsltConvert.ToString(pad_char)), final_length, pad_char);
                return;
            }
        }
        output.WriteString(@string);
    }
    
    private static void first_letter_uppercase(XmlQueryRuntime runtime, string input_string)
    {
        XmlQueryOutput output = runtime.Output;
        runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/_mw_/to" +
                "ols.add.template.xsl", out output);
        upper_case(runtime, XsltFunctions.Substring(input_string, 1, 1));
        lower_case(runtime, XsltFunctions.Substring(input_string, 2));
        XPathNavigator capitalized = runtime.EndRtfConstruction(out output);
        if ((XsltFunctions.SubstringAfter(capitalized.Value, " ").Length != 0))
        {
            output.WriteStringUnchecked(XsltFunctions.SubstringBefore(capitalized.Value, " "));
            output.WriteStringUnchecked(" ");
            XmlQueryOutput outerOutput = output;
            runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/_mw_/to" +
                    "ols.add.template.xsl", out output);
            first_letter_uppercase(runtime, XsltFunctions.SubstringAfter(capitalized.Value, " "));
            outerOutput.WriteStringUnchecked(runtime.EndRtfConstruction(out output).Value);
            return;
        }
        output.WriteStringUnchecked(capitalized.Value);
    }
    
    private static void encode_uri(XmlQueryRuntime runtime, string @string)
    {
        XmlQueryOutput output = runtime.Output;
        if ((@string.Length != 0))
        {
            XPathNavigator hexDigits = runtime.TextRtfConstruction("0123456789ABCDEF", "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/_mw_/to" +
                        "ols.add.template.xsl");
            double charCode = XsltConvert.ToDouble(XsltFunctions.SubstringBefore(runtime.TextRtfConstruction(" !\"#$%&\'()*+,-./0123456789:;<=>?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\\]^_`abcdefghijklmnopqrstuvwxyz{|}" +
                            "~", "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/_mw_/to" +
                            "ols.add.template.xsl").Value, XsltFunctions.Substring(@string, 1, 1)).Length) + 32;
            output.WriteString(string.Concat(XsltFunctions.Substring(hexDigits.Value, System.Math.Floor(charCode / 16) + 1, 1), XsltFunctions.Substring(hexDigits.Value, (charCode % 16) + 1, 1)));
            if ((@string.Length > 1))
            {
                encode_uri(runtime, XsltFunctions.Substring(@string, 2));
            }
        }
    }
    
    private static void rm_non_digit(XmlQueryRuntime runtime, XPathNavigator @string)
    {
        XmlQueryOutput output = runtime.Output;
        output.WriteStringUnchecked(XsltFunctions.Translate(@string.Value, XsltFunctions.Translate(@string.Value, "0123456789", ""), ""));
    }
}
#pragma warning restore 1591
