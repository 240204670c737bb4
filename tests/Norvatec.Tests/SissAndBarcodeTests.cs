using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Barcode.Client;
using Siss.Bridge;
using Xunit;

namespace Norvatec.Tests
{
    public class SissAndBarcodeTests
    {
        [Fact]
        public void SissBridge_ResendsOnceAfterAFailedCallAndReturnsTheReply()
        {
            // The local SISS client the bridge posts to; it fails the first call and echoes the second.
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:8000/");
            listener.Start();
            var server = Task.Run(() =>
            {
                for (int call = 0; call < 2; call++)
                {
                    var ctx = listener.GetContext();
                    string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                    ctx.Response.StatusCode = call == 0 ? 500 : 200;
                    using (var w = new StreamWriter(ctx.Response.OutputStream))
                        w.Write("<reply>" + body.Trim() + "</reply>");
                }
            });
            try
            {
                Assert.Equal("<reply><req>ICCE.invia</req></reply>", new SissShell().SendData("<req>ICCE.invia</req>"));
                Assert.True(server.Wait(5000));
            }
            finally
            {
                listener.Stop();
            }
        }

        private static string Call(BarcodeWrapper wrapper, string func, params object[] args)
        {
            var busta = new RGRegoleFuncProt();
            foreach (var a in args) busta.AddParamByRef(a);
            return wrapper.FUNC(func, busta.Serialize());
        }

        [Fact]
        public void BarcodeStore_HandsOutTheStoredNumberAndAdvancesIt()
        {
            var wrapper = new BarcodeWrapper { Path = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName };

            Assert.Equal(0, Convert.ToInt32(RGRegoleFuncProt.Deserialize(Call(wrapper, "SetBarcode", "P1", "123451234567055", false, 0)).RetValue));
            var given = RGRegoleFuncProt.Deserialize(Call(wrapper, "DammiBarcode", "P1", false, 0));
            var next = RGRegoleFuncProt.Deserialize(Call(wrapper, "ReadBarcode", "P1", false, 0));

            Assert.Equal("123451234567055", given.RetValue);
            // Progressive 05 -> 06, check digit = digit sum of date and progressive mod 9.
            Assert.Equal("123451234567067", next.RetValue);
        }
    }
}
