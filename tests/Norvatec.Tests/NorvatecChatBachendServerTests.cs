using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml;
using NorvatecChatBachendServer.Engine;
using Xunit;

namespace Norvatec.Tests
{
    public class NorvatecChatBachendServerTests
    {
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        // Posts one call as VelnoLin's clients do: function in the query, argument as the text of
        // the __xml__ form field; returns the text of the <valore> reply.
        private static string CallX1V1(string funcName, string argument)
        {
            var engine = new Engine();
            int port = FreePort();
            engine.StartX1V1Engine(port);
            try
            {
                var xml = new XmlDocument();
                xml.AppendChild(xml.CreateElement("param")).InnerText = argument;
                using (var client = new WebClient())
                {
                    byte[] reply = client.UploadValues("http://127.0.0.1:" + port + "/bs/osm/Func.do?func_name=" + funcName,
                        new NameValueCollection { { "__xml__", xml.OuterXml } });
                    var answer = new XmlDocument();
                    answer.LoadXml(Encoding.UTF8.GetString(reply));
                    Assert.Equal("valore", answer.DocumentElement.Name);
                    return answer.DocumentElement.InnerText;
                }
            }
            finally
            {
                engine.EndEngine();
            }
        }

        [Fact]
        public void X1V1Engine_ReturnsTheGatewayEnvelopeForTheCall()
        {
            var request = new X1V1.RGRegoleFuncProt { RetGuid = Guid.NewGuid() };
            request.AddParamByRef(string.Empty);

            var answer = X1V1.RGRegoleFuncProt.Deserialize(CallX1V1("IsLoginExpired", request.Serialize()));

            Assert.Equal(request.RetGuid, answer.RetGuid);
            // No gateway connection has been made, so the login counts as expired.
            Assert.Equal(true, answer.RetValue);
        }

        [Fact]
        public void X1V1Engine_UnknownFunctionGivesAnEmptyValore()
        {
            Assert.Equal(string.Empty, CallX1V1("NoSuchFunction", "x"));
        }

        [Fact]
        public void Engine_StoresAnUploadedFileAfterTheJsonModule()
        {
            var engine = new Engine();
            int port = FreePort();
            engine.StartEngine(port);
            string name = "upload_" + Guid.NewGuid().ToString("N") + ".txt";
            string source = Path.Combine(Path.GetTempPath(), name);
            string stored = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
            File.WriteAllText(source, "referto");
            try
            {
                using (var client = new WebClient())
                    client.UploadFile("http://127.0.0.1:" + port + "/bs/chat/upload", source);
                Assert.Equal("referto", File.ReadAllText(stored));
            }
            finally
            {
                engine.EndEngine();
                File.Delete(source);
                File.Delete(stored);
            }
        }
    }
}
