using System;
using System.IO;
using TeldeMex.Client;
using Xunit;

namespace Regional.Tests
{
    public class TeldeMexClientTests
    {
        private static RGRegoleFuncProt Call(LocalWrapper wrapper, string function, params object[] parameters)
        {
            var serializer = new RGRegoleFuncProtSerializer();
            var request = new RGRegoleFuncProt();
            request.ParametersByRef.AddRange(parameters);
            return serializer.Deserialize(wrapper.FUNC(function, serializer.Serialize(request)));
        }

        [Fact]
        public void LocalWrapper_StoresALotAndHandsOutItsFirstNre()
        {
            string dir = Path.Combine(Path.GetTempPath(), "teldemex-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // As the NRE engine (214) builds it: with a log configuration file.
            var wrapper = new LocalWrapper("LottiNre.log.xml") { Path = dir };

            var added = Call(wrapper, "AggiungiLotto", "RSSMRA70A01H501U", DateTime.Now, "120", "B2", "1", "654321", 0, 0, 0);
            Assert.Equal(0L, Convert.ToInt64(added.RetValue));

            var nre = Call(wrapper, "DammiNRE", "RSSMRA70A01H501U", 0, 0, 0);
            Assert.Equal("120B21654321000", nre.RetValue);
            Assert.Equal(0L, Convert.ToInt64(nre.ParametersByRef[3]));

            // A lot with identifier 2 holds 4 protocol digits, so 10000 numbers; the summary carries each value as element text.
            added = Call(wrapper, "AggiungiLotto", "RSSMRA70A01H501U", DateTime.Now, "120", "B2", "2", "12345", 0, 0, 0);
            Assert.Equal(0L, Convert.ToInt64(added.RetValue));
            string info = Convert.ToString(Call(wrapper, "InfoLotto", "RSSMRA70A01H501U", 0, 0).RetValue);
            Assert.Contains("<identificativo>2</identificativo><codice>12345</codice>", info);
            Assert.Contains("<totali>10000</totali>", info);
        }
    }
}
