using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Security;
using Xunit;

namespace FSE.Tests
{
    public class MilleFSESigningTests
    {
        // 061 SignPdf, as MilleFSE's publish and replace call it for every region but 041: the PDF carries
        // the PAdES certificate's detached signature of its signed byte range.
        [Fact]
        public void SignPdf_EmbedsTheCertificatesSignatureOfTheDocument()
        {
            string xsl = Path.Combine(Path.GetTempPath(), "fse_sign_test.xsl");
            File.WriteAllText(xsl, "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\"><xsl:template match=\"/\"><html><body><p><xsl:value-of select=\"//title\"/></p></body></html></xsl:template></xsl:stylesheet>");
            byte[] pdf = MilleFSE.MilleFSE.GetPdf("<ClinicalDocument><title>Referto</title></ClinicalDocument>", xsl);
            var cert = new X509Certificate2("norlebex.p12", "prova", X509KeyStorageFlags.Exportable);

            var signPdf = typeof(MilleFSE.MilleFSE).GetMethod("SignPdf", BindingFlags.NonPublic | BindingFlags.Static);
            byte[] signed = (byte[])signPdf.Invoke(null, new object[] { pdf, cert, null, null, "200", null });

            string text = Encoding.GetEncoding("ISO-8859-1").GetString(signed);
            int[] range = Regex.Match(text, @"/ByteRange\s*\[\s*(\d+)\s+(\d+)\s+(\d+)\s+(\d+)\s*\]").Groups.Cast<Group>().Skip(1).Select(g => int.Parse(g.Value)).ToArray();
            byte[] content = signed.Skip(range[0]).Take(range[1]).Concat(signed.Skip(range[2]).Take(range[3])).ToArray();
            // /Contents holds the signature, padded with zeros.
            byte[] contents = Org.BouncyCastle.Utilities.Encoders.Hex.Decode(text.Substring(range[1] + 1, range[2] - range[1] - 2));
            var cms = new CmsSignedData(new CmsProcessableByteArray(content), new Org.BouncyCastle.Asn1.Asn1InputStream(contents).ReadObject().GetEncoded());
            SignerInformation signer = cms.GetSignerInfos().GetSigners().Cast<SignerInformation>().Single();
            Assert.True(signer.Verify(DotNetUtilities.FromX509Certificate(cert)));
        }
    }
}
