using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Xsl;
using Eu.Teltaza.MilleCommons.Utility;
using Eu.Teltaza.MilleCommons.Utility.MIME;
using Xunit;

namespace MilleCommons.Tests
{
    public class MilleUtilsTests
    {
        private const string Stylesheet =
            "<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform'>" +
            "<xsl:template match='/'><DEMAT><nre><xsl:value-of select='/Publ_Impegnativa/nre'/></nre></DEMAT></xsl:template>" +
            "</xsl:stylesheet>";

        // A compiled stylesheet class, built the way the XSLT compiler builds them, in a loaded
        // assembly: GetXsl must find it by the stylesheet's file name.
        private static Type CompileStylesheetClass(string className)
        {
            AssemblyBuilder assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("Xsl_" + className), AssemblyBuilderAccess.Run);
            TypeBuilder type = assembly.DefineDynamicModule("Xsl_" + className).DefineType(className, TypeAttributes.Public | TypeAttributes.Abstract | TypeAttributes.Sealed);
            XslCompiledTransform.CompileToType(XmlReader.Create(new StringReader(Stylesheet)), XsltSettings.Default, null, false, type, null);
            return type.CreateType();
        }

        [Fact]
        public void GetXsl_LoadsTheCompiledStylesheetByName_AndTransformXmlRunsIt()
        {
            Type compiled = CompileStylesheetClass("MW_TEST_to_DEMAT_SAMPLE");

            Type found = MilleUtils.GetXsl("DEMAT_SAMPLE/MW_TEST_to_DEMAT_SAMPLE.xsl");
            string output = MilleUtils.TransformXml("<Publ_Impegnativa><nre>080A1234567</nre></Publ_Impegnativa>", found, null);

            Assert.Same(compiled, found);
            Assert.Equal("080A1234567", MilleUtils.GetValue(output, "DEMAT/nre"));
        }

        [Fact]
        public void GetXsl_UnknownName_Throws()
        {
            Assert.Throws<TypeLoadException>(() => MilleUtils.GetXsl("NO_SUCH_TRANSFORM.xsl"));
        }

        [Fact]
        public void TransformXml_RunsAStylesheetGivenAsText()
        {
            string output = MilleUtils.TransformXml("<Publ_Impegnativa><nre>X1</nre></Publ_Impegnativa>", Stylesheet, null);

            Assert.Equal("X1", MilleUtils.GetValue(output, "/DEMAT/nre"));
        }

        [Fact]
        public void SetValue_CreatesTheMissingPathAndAttribute_GetValueAndGetOccurrencesReadThem()
        {
            string xml = "<Publ_Impegnativa><Intestazione/></Publ_Impegnativa>";
            string root = MilleUtils.DocumentElement(xml);

            xml = MilleUtils.SetValue(xml, root + "/Intestazione/SOFTWARE_INVIANTE/id_progetto", "SOLE");
            xml = MilleUtils.SetValue(xml, root + "/Intestazione/@nota", "N1");

            Assert.Equal("SOLE", MilleUtils.GetValue(xml, root + "/Intestazione/SOFTWARE_INVIANTE/id_progetto"));
            Assert.Equal("N1", MilleUtils.GetValue(xml, "Intestazione/@nota"));
            Assert.Equal(string.Empty, MilleUtils.GetValue(xml, root + "/Missing"));
            Assert.Equal(1, MilleUtils.GetOccurrences(xml, root + "/Intestazione/SOFTWARE_INVIANTE"));
        }

        [Fact]
        public void GetCaseInsensitiveItemValue_IgnoresTheCaseOfTheChildName()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<r><DettaglioPrescrizione><TIPOACCESSO>1</TIPOACCESSO></DettaglioPrescrizione></r>");

            Assert.Equal("1", MilleUtils.GetCaseInsensitiveItemValue(doc, "r/DettaglioPrescrizione", "tipoAccesso"));
            Assert.Equal(string.Empty, MilleUtils.GetCaseInsensitiveItemValue(doc.DocumentElement.FirstChild, "numeroNota"));
        }

        [Fact]
        public void GetXmlInternalResponseEx_WritesTheQueueParameters()
        {
            string xml = MilleUtils.GetXmlInternalResponseEx("AUTH1", "NRE1", new DateTime(2024, 3, 5), string.Empty, "Rossi", "Mario",
                new System.Collections.Generic.Dictionary<string, string> { { "IDENTIFICATIVO_UNIVOCO", "U1" }, { "Nre", "ignored" } });

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            Assert.Equal("NRE1", doc.SelectSingleNode("//parameters/parameter[@name='Nre']").InnerText);
            Assert.Equal("AUTH1", doc.SelectSingleNode("//parameters/parameter[@name='AuthenticationCode']").InnerText);
            Assert.Equal("U1", doc.SelectSingleNode("//parameters/parameter[@name='IDENTIFICATIVO_UNIVOCO']").InnerText);
            Assert.Equal(1, doc.SelectNodes("//parameters/parameter[@name='Nre']").Count);
        }

        [Fact]
        public void EncryptBase64_IsReadableWithThePrivateKey()
        {
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(1024))
            {
                string encrypted = MilleUtils.EncryptBase64(rsa, "RSSMRA80A01H501U");

                Assert.Equal("RSSMRA80A01H501U", Encoding.ASCII.GetString(rsa.Decrypt(Convert.FromBase64String(encrypted), false)));
            }
        }

        [Fact]
        public void Code128_AddsStartCheckAndStopCharacters()
        {
            // Set B: 104 + 1*33 + 2*34 + 3*35 = 310, 310 mod 103 = 1 -> '!'.
            Assert.Equal("\u00CCABC!\u00CE", MilleUtils.Code128("ABC", MilleUtils.C128StartType.B));
            // Set C packs digit pairs: 105 + 12 + 2*34 = 185, 185 mod 103 = 82 -> 'r'.
            Assert.Equal("\u00CD,Br\u00CE", MilleUtils.Code128("1234", MilleUtils.C128StartType.CodeSetC));
        }

        [Fact]
        public void GetMimePartList_ReturnsTheLeafParts()
        {
            string mime = "MIME-Version: 1.0\r\nContent-Type: multipart/related; boundary=\"b1\"\r\n\r\n" +
                "--b1\r\nContent-Type: text/xml\r\n\r\n<esito>OK</esito>\r\n" +
                "--b1\r\nContent-Type: application/pdf\r\nContent-Transfer-Encoding: base64\r\n\r\nJVBERi0=\r\n--b1--\r\n";

            var parts = MimeManager.GetMimePartList(Encoding.UTF8.GetBytes(mime));

            Assert.Equal(2, parts.Count);
            Assert.Equal("<esito>OK</esito>", ((MimeKit.TextPart)parts[0]).Text.Trim());
            Assert.Equal("application/pdf", parts[1].ContentType.MimeType);
        }
    }
}
