using System;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace Utility.Tests
{
    public class DataTests
    {
        static string NewDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "utiltest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void AZippedFileIsReadBackByUnzip()
        {
            string dir = NewDir(), file = Path.Combine(dir, "piano.xml"), zip = Path.Combine(dir, "piano.zip"), outDir = Path.Combine(dir, "out");
            File.WriteAllText(file, "<piano/>");
            Zip.ZipFile(file, zip, false);
            Zip.Unzip(zip, outDir);
            Assert.Equal("<piano/>", File.ReadAllText(Path.Combine(outDir, "piano.xml")));
        }

        [Fact]
        public void AnEncryptedStreamOpensOnlyWithItsPassword()
        {
            var zipped = Zip.EncriptMemoryStream(new MemoryStream(Encoding.ASCII.GetBytes("%PDF-1.4")), "segreta");
            using (var zf = new ZipFile(zipped, true) { Password = "segreta" })
            using (var r = new StreamReader(zf.GetInputStream(zf[0])))
                Assert.Equal("%PDF-1.4", r.ReadToEnd());
            zipped.Position = 0;
            using (var zf = new ZipFile(zipped) { Password = "altra" })
                Assert.ThrowsAny<Exception>(() => new StreamReader(zf.GetInputStream(zf[0])).ReadToEnd());
        }

        [Fact]
        public void CompressedTextRoundTrips()
        {
            Assert.Equal("{\"a\":\"àè\"}", "{\"a\":\"àè\"}".CompressedBase64String().UncompressedString());
        }

        [Fact]
        public void AnIniFileIsSavedAndReadBack()
        {
            string file = Path.Combine(NewDir(), "backup.ini");
            var ini = new IniFiles.Light.IniFileLight(file);
            ini.Sections.Add("source", new System.Collections.Generic.Dictionary<string, string> { ["HostName"] = "127.0.0.1" });
            ini.Save(file);
            Assert.Equal("127.0.0.1", new IniFiles.Light.IniFileLight(file).Sections["source"]["HostName"]);
        }

        [Fact]
        public void GetXmlSegmentCutsTheNamedElementOutOfTheText()
        {
            const string text = "<x><ns2:ESITO a=\"1\"><DATA>ok</DATA></ns2:ESITO></x>";
            Assert.Equal("<ns2:ESITO a=\"1\"><DATA>ok</DATA></ns2:ESITO>", XmlParser.GetXml_SEGMENT(text, "ESITO", false));
            Assert.Equal("ok", XmlParser.GetXml_SEGMENT(text, "DATA", true));
            Assert.Equal(string.Empty, XmlParser.GetXml_SEGMENT(text, "NONE", false));
        }

        [Fact]
        public void ATranscodingTableWrittenAsDbfIsReadBack()
        {
            string file = Path.Combine(NewDir(), "TRANSCOD.DBF");
            var dbf = new Utility.IO.FastDBF.DbfFile(Encoding.GetEncoding(1252));
            dbf.Open(file, FileMode.Create);
            dbf.Header.AddColumn(new Utility.IO.FastDBF.DbfColumn("TIPO_COD", Utility.IO.FastDBF.DbfColumn.DbfColumnType.Character, 8, 0));
            dbf.Header.AddColumn(new Utility.IO.FastDBF.DbfColumn("CODICE_MW", Utility.IO.FastDBF.DbfColumn.DbfColumnType.Character, 4, 0));
            var rec = new Utility.IO.FastDBF.DbfRecord(dbf.Header);
            rec[0] = "_VERSION"; rec[1] = "2024X";
            dbf.Write(rec, true);
            dbf.Close();

            var table = ParseDBF.ReadDBF(file);
            Assert.Single(table.Rows);
            Assert.Equal("_VERSION", table.Rows[0]["TIPO_COD"]);
            Assert.Equal("2024", table.Rows[0]["CODICE_MW"]);
        }
    }
}
