#pragma warning disable 1591

using System;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;
using System.Collections;
using System.Collections.Generic;


[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml.Xsl.XslCompiledTransform", "4.0.0.0")]
public static partial class NormeVio {
    
    private static Type[] ebTypes;
    
    private static XPathNavigator SyncToNavigator(XPathNavigator navigator, XPathNavigator ctxt) {
        if (((navigator != null) 
                    && navigator.MoveTo(ctxt))) {
            return navigator;
        }
        return ctxt.Clone();
    }
    
    private static void Execute(XmlQueryRuntime _rt) {
        Root(_rt);
    }
    
    private static void Root(XmlQueryRuntime _rt) {
        XmlQueryOutput _output = _rt.Output;
        _output.WriteStartRoot();
        be(_rt, _rt.ExternalContext.DefaultDataSource);
        _output.WriteEndRoot();
    }
    
    private static void TemplateExport(XmlQueryRuntime _rt, XPathNavigator export) {
        System.Xml.Xsl.Runtime.ElementContentIterator _iterElem_src_5_0_0 = default(System.Xml.Xsl.Runtime.ElementContentIterator), _iterElem_src_6_4_0 = default(System.Xml.Xsl.Runtime.ElementContentIterator), _iterElem_src_7_8_4 = default(System.Xml.Xsl.Runtime.ElementContentIterator), _iterElem_src_8_12_4 = default(System.Xml.Xsl.Runtime.ElementContentIterator), _iterElem_src_9_49_4 = default(System.Xml.Xsl.Runtime.ElementContentIterator), _iterElem_src_10_52_4 = default(System.Xml.Xsl.Runtime.ElementContentIterator), _iterElem_src_11_54_4 = default(System.Xml.Xsl.Runtime.ElementContentIterator), _iterElem_src_12_55_4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        XmlQueryOutput _output = _rt.Output;
        _output.WriteStartElement("soap-env", "Envelope", "http://schemas.xmlsoap.org/soap/envelope/");
        _output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        _output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        _output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        _output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        _output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        _output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        _output.WriteStartAttributeUnchecked("soap-env", "encodingStyle", "http://schemas.xmlsoap.org/soap/envelope/");
        _output.WriteStringUnchecked("http://schemas.xmlsoap.org/soap/encoding/");
        _output.WriteEndAttributeUnchecked();
        _output.StartElementContentUnchecked();
        _output.WriteStartElementUnchecked("soap-env", "Header", "http://schemas.xmlsoap.org/soap/envelope/");
        _output.WriteStartElement("a", "AppContext", "http://www.crs.norneza.it/schemas/mw/2004-01/appcontext/");
        _output.WriteStartElementLocalName("Request");
        _output.StartElementContentUnchecked();
        _output.WriteStringUnchecked("\n            pinFEA=[\"\"]\n            clientProd = [\"");

        XmlQueryOutput _calcArg383 = _output;
        XmlQueryRuntime _rtCalcArg = _rt;
        _iterElem_src_5_0_0.Create(export, _rt.GetAtomizedName(4), _rt.GetAtomizedName(1));
        string clientProd = "";
        bool foundProd = false;
        while (!foundProd && _iterElem_src_5_0_0.MoveNext()) {
            _iterElem_src_6_4_0.Create(_iterElem_src_5_0_0.Current, _rt.GetAtomizedName(5), _rt.GetAtomizedName(1));
            while (!foundProd && _iterElem_src_6_4_0.MoveNext()) {
                _iterElem_src_7_8_4.Create(_iterElem_src_6_4_0.Current, _rt.GetAtomizedName(6), _rt.GetAtomizedName(1));
                while (!foundProd && _iterElem_src_7_8_4.MoveNext()) {
                    _iterElem_src_8_12_4.Create(_iterElem_src_7_8_4.Current, _rt.GetAtomizedName(7), _rt.GetAtomizedName(1));
                    if (_iterElem_src_8_12_4.MoveNext()) {
                        clientProd = _iterElem_src_8_12_4.Current.Value;
                        foundProd = true;
                    }
                }
            }
        }
        _calcArg383.WriteStringUnchecked(XsltFunctions.NormalizeSpace(_rtCalcArg.TextRtfConstruction(clientProd, "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/NormeVio.xsl").Value));

        _output.WriteStringUnchecked("\"]\n            clientVer = [\"");

        XmlQueryOutput _calcArg384 = _output;
        XmlQueryRuntime _rtCalcArg0 = _rt;
        _iterElem_src_9_49_4.Create(export, _rt.GetAtomizedName(4), _rt.GetAtomizedName(1));
        string clientVer = "";
        bool foundVer = false;
        while (!foundVer && _iterElem_src_9_49_4.MoveNext()) {
            _iterElem_src_10_52_4.Create(_iterElem_src_9_49_4.Current, _rt.GetAtomizedName(5), _rt.GetAtomizedName(1));
            while (!foundVer && _iterElem_src_10_52_4.MoveNext()) {
                _iterElem_src_11_54_4.Create(_iterElem_src_10_52_4.Current, _rt.GetAtomizedName(6), _rt.GetAtomizedName(1));
                while (!foundVer && _iterElem_src_11_54_4.MoveNext()) {
                    _iterElem_src_12_55_4.Create(_iterElem_src_11_54_4.Current, _rt.GetAtomizedName(8), _rt.GetAtomizedName(1));
                    if (_iterElem_src_12_55_4.MoveNext()) {
                        clientVer = _iterElem_src_12_55_4.Current.Value;
                        foundVer = true;
                    }
                }
            }
        }
        _calcArg384.WriteStringUnchecked(XsltFunctions.NormalizeSpace(_rtCalcArg0.TextRtfConstruction(clientVer, "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/NormeVio.xsl").Value));

        _output.WriteStringUnchecked("\"]\n          ");
        _output.WriteEndElement();
        _output.WriteEndElement();
        _output.WriteEndElementUnchecked("soap-env", "Header", "http://schemas.xmlsoap.org/soap/envelope/");
        _output.WriteStartElementUnchecked("soap-env", "Body", "http://schemas.xmlsoap.org/soap/envelope/");
        _output.WriteStartElement("m", "GSSC.registraPrescrizioniPrescrittoreDC", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        _output.WriteStartAttributeUnchecked("dataSetVersion");
        _output.WriteStringUnchecked("1.0");
        _output.WriteEndAttributeUnchecked();
        ag(_rt, export);
        _output.WriteEndElement();
        _output.WriteEndElementUnchecked("soap-env", "Body", "http://schemas.xmlsoap.org/soap/envelope/");
        _output.WriteEndElement();
    }
    
    private static void TemplateRecordSet(XmlQueryRuntime _rt, XPathNavigator export) {
        System.Xml.Xsl.Runtime.ElementContentIterator _iterElem_src_5_0_0 = default(System.Xml.Xsl.Runtime.ElementContentIterator), _iterElem_src_6_4_0 = default(System.Xml.Xsl.Runtime.ElementContentIterator), _iterElem_src_7_8_4 = default(System.Xml.Xsl.Runtime.ElementContentIterator), _iterElem_src_8_12_4 = default(System.Xml.Xsl.Runtime.ElementContentIterator), _iterElem_src_9_49_4 = default(System.Xml.Xsl.Runtime.ElementContentIterator), _iterElem_src_10_52_4 = default(System.Xml.Xsl.Runtime.ElementContentIterator), _iterElem_src_11_54_4 = default(System.Xml.Xsl.Runtime.ElementContentIterator), _iterElem_src_12_55_4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        XmlQueryOutput _output = _rt.Output;
        _output.WriteStartElement("soap-env", "Envelope", "http://schemas.xmlsoap.org/soap/envelope/");
        _output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        _output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        _output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        _output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        _output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        _output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        _output.WriteStartAttributeUnchecked("soap-env", "encodingStyle", "http://schemas.xmlsoap.org/soap/envelope/");
        _output.WriteStringUnchecked("http://schemas.xmlsoap.org/soap/encoding/");
        _output.WriteEndAttributeUnchecked();
        _output.StartElementContentUnchecked();
        _output.WriteStartElementUnchecked("soap-env", "Header", "http://schemas.xmlsoap.org/soap/envelope/");
        _output.WriteStartElement("a", "AppContext", "http://www.crs.norneza.it/schemas/mw/2004-01/appcontext/");
        _output.WriteStartElementLocalName("Request");
        _output.StartElementContentUnchecked();
        _output.WriteStringUnchecked("\n            pinFEA=[\"\"]\n            clientProd = [\"");

        XmlQueryOutput _calcArg385 = _output;
        XmlQueryRuntime _rtCalcArg1 = _rt;
        _iterElem_src_5_0_0.Create(export, _rt.GetAtomizedName(4), _rt.GetAtomizedName(1));
        string clientProd = "";
        bool foundProd = false;
        while (!foundProd && _iterElem_src_5_0_0.MoveNext()) {
            _iterElem_src_6_4_0.Create(_iterElem_src_5_0_0.Current, _rt.GetAtomizedName(5), _rt.GetAtomizedName(1));
            while (!foundProd && _iterElem_src_6_4_0.MoveNext()) {
                _iterElem_src_7_8_4.Create(_iterElem_src_6_4_0.Current, _rt.GetAtomizedName(6), _rt.GetAtomizedName(1));
                while (!foundProd && _iterElem_src_7_8_4.MoveNext()) {
                    _iterElem_src_8_12_4.Create(_iterElem_src_7_8_4.Current, _rt.GetAtomizedName(7), _rt.GetAtomizedName(1));
                    if (_iterElem_src_8_12_4.MoveNext()) {
                        clientProd = _iterElem_src_8_12_4.Current.Value;
                        foundProd = true;
                    }
                }
            }
        }
        _calcArg385.WriteStringUnchecked(XsltFunctions.NormalizeSpace(_rtCalcArg1.TextRtfConstruction(clientProd, "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/NormeVio.xsl").Value));
        _output.WriteStringUnchecked("\"]\n            clientVer = [\"");

        XmlQueryOutput _calcArg386 = _output;
        XmlQueryRuntime _rtCalcArg2 = _rt;
        _iterElem_src_9_49_4.Create(export, _rt.GetAtomizedName(4), _rt.GetAtomizedName(1));
        string clientVer = "";
        bool foundVer = false;
        while (!foundVer && _iterElem_src_9_49_4.MoveNext()) {
            _iterElem_src_10_52_4.Create(_iterElem_src_9_49_4.Current, _rt.GetAtomizedName(5), _rt.GetAtomizedName(1));
            while (!foundVer && _iterElem_src_10_52_4.MoveNext()) {
                _iterElem_src_11_54_4.Create(_iterElem_src_10_52_4.Current, _rt.GetAtomizedName(6), _rt.GetAtomizedName(1));
                while (!foundVer && _iterElem_src_11_54_4.MoveNext()) {
                    _iterElem_src_12_55_4.Create(_iterElem_src_11_54_4.Current, _rt.GetAtomizedName(8), _rt.GetAtomizedName(1));
                    if (_iterElem_src_12_55_4.MoveNext()) {
                        clientVer = _iterElem_src_12_55_4.Current.Value;
                        foundVer = true;
                    }
                }
            }
        }
        _calcArg386.WriteStringUnchecked(XsltFunctions.NormalizeSpace(_rtCalcArg2.TextRtfConstruction(clientVer, "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/NormeVio.xsl").Value));
        _output.WriteStringUnchecked("\"]\n          ");
        _output.WriteEndElement();
        _output.WriteEndElement();
        _output.WriteEndElementUnchecked("soap-env", "Header", "http://schemas.xmlsoap.org/soap/envelope/");
        _output.WriteStartElementUnchecked("soap-env", "Body", "http://schemas.xmlsoap.org/soap/envelope/");
        _output.WriteStartElement("m", "GSSC.registraPrescrizioniBianche", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        _output.WriteStartAttributeUnchecked("dataSetVersion");
        _output.WriteStringUnchecked("1.0");
        _output.WriteEndAttributeUnchecked();
        y(_rt, export);
        _output.WriteEndElement();
        _output.WriteEndElementUnchecked("soap-env", "Body", "http://schemas.xmlsoap.org/soap/envelope/");
        _output.WriteEndElement();
    }
    
    private static void MyReplaceStart(XmlQueryRuntime _rt, IList<XPathItem> pText, IList<XPathNavigator> pOld, IList<XPathNavigator> pNew) {
        XmlQueryOutput _output = _rt.Output;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence _whenTestValue_src_21_4 = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
        if (XsltConvert.ToBoolean(pText)) {
            _output.WriteString(XsltFunctions.SubstringBefore(XsltConvert.ToString(pText) + (0 >= pOld.Count ? "" : pOld[0].Value), 0 >= pOld.Count ? "" : pOld[0].Value));
            if (XsltFunctions.Contains(XsltConvert.ToString(pText), 0 >= pOld.Count ? "" : pOld[0].Value)) {
                _output.WriteString(0 >= pNew.Count ? "" : pNew[0].Value);
                XmlQueryRuntime _rtCalcArg3 = _rt;
                MyReplaceStart(_rtCalcArg3, _whenTestValue_src_21_4 = XmlQueryItemSequence.CreateOrReuse(_whenTestValue_src_21_4, XmlILStorageConverter.StringToAtomicValue(XsltFunctions.SubstringAfter(XsltConvert.ToString(pText), 0 >= pOld.Count ? "" : pOld[0].Value), 0, _rt)), pOld, pNew);
                return;
            }
        }
    }
    
    private static void GetFiscalCodeDate(XmlQueryRuntime _rt, IList<XPathNavigator> data_mw) {
        XmlQueryOutput _output = _rt.Output;
        if ((0 >= data_mw.Count ? "" : data_mw[0].Value).Length > 0) {
            _output.WriteString(XsltFunctions.Substring((0 >= data_mw.Count ? "" : data_mw[0].Value), 1, (double)(4)) + XsltFunctions.Substring((0 >= data_mw.Count ? "" : data_mw[0].Value), 6, (double)(2)) + XsltFunctions.Substring((0 >= data_mw.Count ? "" : data_mw[0].Value), 9, (double)(2)));
        }
    }
    
    private static void SupResidenza(XmlQueryRuntime _rt, IList<XPathItem> sString, string sFrom, string sTo) {
        XmlQueryOutput _output = _rt.Output;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence _whenTestValue_src_69_4 = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
        if (XsltFunctions.Contains(XsltConvert.ToString(sString), sFrom)) {
            _output.WriteString(XsltFunctions.SubstringBefore(XsltConvert.ToString(sString), sFrom));
            _output.WriteString(sTo);
            XmlQueryRuntime _rtCalcArg4 = _rt;
            SupResidenza(_rtCalcArg4, _whenTestValue_src_69_4 = XmlQueryItemSequence.CreateOrReuse(_whenTestValue_src_69_4, XmlILStorageConverter.StringToAtomicValue(XsltFunctions.SubstringAfter(XsltConvert.ToString(sString), sFrom), 0, _rt)), sFrom, sTo);
            return;
        } else {
            _output.WriteString(XsltConvert.ToString(sString));
        }
    }
    
    private static void ReplaceMultipleValues(XmlQueryRuntime _rt, string @string, IList<XPathItem> replace, IList<XPathItem> @with) {
        XmlQueryOutput _output = _rt.Output;

        if (XsltFunctions.Contains(@string, XsltConvert.ToString(replace))) {
            _output.WriteString(XsltFunctions.SubstringBefore(@string, XsltConvert.ToString(replace)));
            _output.WriteString(XsltConvert.ToString(@with));
            ReplaceMultipleValues(_rt, XsltFunctions.SubstringAfter(@string, XsltConvert.ToString(replace)), replace, @with);
            return;
        } else {
            _output.WriteString(@string);
        }
    }
    
    private static void GetNewLine(XmlQueryRuntime _rt, string @string) {
        XmlQueryOutput _output = _rt.Output;

        if (XsltFunctions.Contains(@string, "\r\n")) {
            _output.WriteString(XsltFunctions.SubstringBefore(@string, "\r\n"));
            _output.WriteStartElementLocalName("br");
            _output.WriteEndElement();
            GetNewLine(_rt, XsltFunctions.SubstringAfter(@string, "\r\n"));
            return;
        } else {
            _output.WriteString(@string);
        }
    }
    
    private static void ToUpperCase(XmlQueryRuntime _rt, string @string) {
        XmlQueryOutput _output = _rt.Output;
        _output.WriteStringUnchecked(XsltFunctions.Translate(@string, "abcdefghijklmnopqrstuvwxyz", "ABCDEFGHIJKLMNOPQRSTUVWXYZ"));
    }
    
    private static void ToLowerCase(XmlQueryRuntime _rt, string @string) {
        XmlQueryOutput _output = _rt.Output;
        _output.WriteStringUnchecked(XsltFunctions.Translate(@string, "ABCDEFGHIJKLMNOPQRSTUVWXYZ", "abcdefghijklmnopqrstuvwxyz"));
    }
    
    private static void RemoveStartSubstring(XmlQueryRuntime _rt, XPathNavigator @string, XPathNavigator substring_to_remove) {
        XmlQueryOutput _output = _rt.Output;

        if (XsltFunctions.StartsWith(@string.Value, substring_to_remove.Value)) {
            RemoveStartSubstring(_rt, _rt.TextRtfConstruction(XsltFunctions.SubstringAfter(@string.Value, substring_to_remove.Value), "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/_mw_/tools.add.template.xsl"), _rt.TextRtfConstruction(substring_to_remove.Value, "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/_mw_/tools.add.template.xsl"));
            return;
        } else {
            _output.WriteString(@string.Value);
        }
    }
    
    private static void RemoveStartSubstring(XmlQueryRuntime _rt, XPathNavigator @string, XPathNavigator substring_to_remove, XPathNavigator final_length) {
        XmlQueryOutput _output = _rt.Output;
        if (XsltFunctions.StartsWith(@string.Value, substring_to_remove.Value) && XsltConvert.ToDouble(final_length.Value) < XsltConvert.ToDouble(@string.Value.Length)) {
            RemoveStartSubstring(_rt, _rt.TextRtfConstruction(XsltFunctions.SubstringAfter(@string.Value, substring_to_remove.Value), "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/_mw_/tools.add.template.xsl"), _rt.TextRtfConstruction(substring_to_remove.Value, "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/_mw_/tools.add.template.xsl"), _rt.TextRtfConstruction(final_length.Value, "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/_mw_/tools.add.template.xsl"));
            return;
        } else {
            _output.WriteString(@string.Value);
        }
    }
    
    private static void RemoveEndSubstring(XmlQueryRuntime _rt, XPathNavigator @string, XPathNavigator substring_to_remove) {
        XmlQueryOutput _output = _rt.Output;
        if (string.Equals(substring_to_remove.Value, XsltFunctions.Substring(@string.Value, (XsltConvert.ToDouble(@string.Value.Length) - XsltConvert.ToDouble(substring_to_remove.Value.Length)) + 1))) {
            RemoveEndSubstring(_rt, _rt.TextRtfConstruction(XsltFunctions.Substring(@string.Value, 1d, XsltConvert.ToDouble(@string.Value.Length) - XsltConvert.ToDouble(substring_to_remove.Value.Length)), "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/_mw_/tools.add.template.xsl"), _rt.TextRtfConstruction(substring_to_remove.Value, "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/_mw_/tools.add.template.xsl"));
            return;
        } else {
            _output.WriteString(@string.Value);
        }
    }
    
    private static void RemoveEndSubstring(XmlQueryRuntime _rt, XPathNavigator @string, XPathNavigator substring_to_remove, XPathNavigator final_length) {
        XmlQueryOutput _output = _rt.Output;
        if (string.Equals(substring_to_remove.Value, XsltFunctions.Substring(@string.Value, (XsltConvert.ToDouble(@string.Value.Length) - XsltConvert.ToDouble(substring_to_remove.Value.Length)) + 1)) && XsltConvert.ToDouble(final_length.Value) < XsltConvert.ToDouble(@string.Value.Length)) {
            RemoveEndSubstring(_rt, _rt.TextRtfConstruction(XsltFunctions.Substring(@string.Value, 1d, XsltConvert.ToDouble(@string.Value.Length) - XsltConvert.ToDouble(substring_to_remove.Value.Length)), "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/_mw_/tools.add.template.xsl"), _rt.TextRtfConstruction(substring_to_remove.Value, "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/_mw_/tools.add.template.xsl"), _rt.TextRtfConstruction(final_length.Value, "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/_mw_/tools.add.template.xsl"));
            return;
        } else {
            _output.WriteString(@string.Value);
        }
    }
    
    private static void PadIntoStringStart(XmlQueryRuntime _rt, string @string, IList<XPathItem> final_length, IList<XPathItem> pad_char) {
        XmlQueryOutput _output = _rt.Output;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence _whenTestValue_src_74_4 = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
        if (XsltConvert.ToString(pad_char).Length != 1) {
            _output.WriteString(@string);
        }
        else {
            if (_rt.XsltFunctions.RelationalOperator(2d, _whenTestValue_src_74_4 = XmlQueryItemSequence.CreateOrReuse(_whenTestValue_src_74_4, XmlILStorageConverter.DoubleToAtomicValue(XsltConvert.ToDouble(@string.Length), 1, _rt)), final_length)) {
                PadIntoStringStart(_rt, XsltConvert.ToString(pad_char) + @string, final_length, pad_char);
                return;
            }
            else {
                _output.WriteString(@string);
            }
        }
    }
    
    private static void PadIntoStringEnd(XmlQueryRuntime _rt, string @string, IList<XPathItem> final_length, IList<XPathItem> pad_char) {
        XmlQueryOutput _output = _rt.Output;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence _whenTestValue_src_84_4 = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
        if (XsltConvert.ToString(pad_char).Length != 1) {
            _output.WriteString(@string);
        }
        else {
            if (_rt.XsltFunctions.RelationalOperator(2d, _whenTestValue_src_84_4 = XmlQueryItemSequence.CreateOrReuse(_whenTestValue_src_84_4, XmlILStorageConverter.DoubleToAtomicValue(XsltConvert.ToDouble(@string.Length), 1, _rt)), final_length)) {
                PadIntoStringEnd(_rt, @string + XsltConvert.ToString(pad_char), final_length, pad_char);
                return;
            }
            else {
                _output.WriteString(@string);
            }
        }
    }
    
    private static void CapitalizeWords(XmlQueryRuntime _rt, string input_string) {
        XmlQueryOutput _output = _rt.Output;
        _rt.StartRtfConstruction("file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/_mw_/tools.add.template.xsl", out _output);
        ToUpperCase(_rt, XsltFunctions.Substring(input_string, 1, 1));
        ToLowerCase(_rt, XsltFunctions.Substring(input_string, 2));
        XPathNavigator tmp = _rt.EndRtfConstruction(out _output);
        if (XsltFunctions.SubstringAfter(tmp.Value, " ").Length != 0) {
            _output.WriteStringUnchecked(XsltFunctions.SubstringBefore(tmp.Value, " "));
            _output.WriteStringUnchecked(" ");
            XmlQueryOutput _lateboundOutput06 = _output;
            _rt.StartRtfConstruction("file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/_mw_/tools.add.template.xsl", out _output);
            CapitalizeWords(_rt, XsltFunctions.SubstringAfter(tmp.Value, " "));
            _lateboundOutput06.WriteStringUnchecked(_rt.EndRtfConstruction(out _output).Value);
        }
        else {
            _output.WriteStringUnchecked(tmp.Value);
        }
    }
    
    private static void ToHex(XmlQueryRuntime _rt, string @string) {
        XmlQueryOutput _output = _rt.Output;
        if (@string.Length != 0) {
            XPathNavigator hexDigits = _rt.TextRtfConstruction("0123456789ABCDEF", "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/_mw_/tools.add.template.xsl");
            double variable = (XsltConvert.ToDouble(XsltFunctions.SubstringBefore(_rt.TextRtfConstruction(" !\"#$%&\'()*+,-./0123456789:;<=>?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\\]^_`abcdefghijklmnopqrstuvwxyz{|}~", "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/_mw_/tools.add.template.xsl").Value, XsltFunctions.Substring(@string, 1, 1)).Length) + (double)(32));
            _output.WriteString(XsltFunctions.Substring(hexDigits.Value, Math.Floor(variable / (double)(16)) + (double)(1), 1) + XsltFunctions.Substring(hexDigits.Value, (variable % (double)(16)) + (double)(1), 1));
            if (@string.Length > 1) {
                ToHex(_rt, XsltFunctions.Substring(@string, (double)(2)));
            }
        }
    }
    
    private static void GetOnlyNumbers(XmlQueryRuntime _rt, XPathNavigator @string) {
        XmlQueryOutput _output = _rt.Output;
        _output.WriteStringUnchecked(XsltFunctions.Translate(@string.Value, XsltFunctions.Translate(@string.Value, "0123456789", ""), ""));
    }
}

#pragma warning restore 1591
