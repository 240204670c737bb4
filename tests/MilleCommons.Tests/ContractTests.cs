using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Beans;
using Beans.Commons;
using Elvetia.Millewin.Contract;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using Xunit;

namespace MilleCommons.Tests
{
    public class ContractTests
    {
        // The host program's option store behind IMillewin: options by "prefix|name", plus Dparameters.
        private class OptionStore : RealProxy
        {
            public readonly Dictionary<string, string> Options = new Dictionary<string, string>();
            public Dictionary<string, QueueParameter> Dparameters;

            public OptionStore() : base(typeof(IMillewin)) { }

            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                object[] a = call.Args;
                object result = null;
                switch (call.MethodName)
                {
                    case "get_Dparameters": result = Dparameters; break;
                    case "GetOpzione": Options.TryGetValue("|" + a[1], out string v); result = v; break;
                    case "SetOpzione": Options["|" + a[1]] = (string)a[2]; break;
                    case "GetOpzioneConNomeEventualmentePrefissatoConProfessionista":
                        Options.TryGetValue(((User)a[0]).CodiceFiscale + "|" + a[1], out string p); result = p; break;
                    case "SetOpzioneConNomeEventualmentePrefissatoConProfessionista":
                        Options[((User)a[0]).CodiceFiscale + "|" + a[1]] = (string)a[3]; result = true; break;
                }
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void LockCredenzialiTS_LocksTheProfessionalsPassword_AndANewPasswordUnlocksIt()
        {
            OptionStore store = new OptionStore();
            IMillewin millewin = (IMillewin)store.GetTransparentProxy();
            CredenzialiManager manager = new CredenzialiManager(millewin);
            User medico = new User { CodiceFiscale = "RSSMRA70A01H501U" };

            manager.LockCredenzialiTS(medico);
            Assert.True(manager.CredenzialiTSLocked(medico));
            Assert.False(manager.CredenzialiTSLocked());

            manager.SetCredenzialiTS(new Credenziali { Username = "u", Password = "nuova" }, medico);
            Assert.False(manager.CredenzialiTSLocked(medico));
        }

        [Fact]
        public void CredenzialiTSLocked_ThePasswordHandedInDparametersWinsOverTheStoredOne()
        {
            OptionStore store = new OptionStore();
            IMillewin millewin = (IMillewin)store.GetTransparentProxy();
            User medico = new User { CodiceFiscale = "RSSMRA70A01H501U" };
            new CredenzialiManager(millewin).LockCredenzialiTS(medico);
            store.Dparameters = new Dictionary<string, QueueParameter> { { "sogei_pwd", new QueueParameter("sogei_pwd", "segreta") } };

            Assert.False(new CredenzialiManager(millewin).CredenzialiTSLocked(millewin, medico));
        }

        [Fact]
        public void LogRequest_NamesTheDumpSoTheFileLogKnowsItAndItsService()
        {
            string written = null;
            DelegateLogHelper helper = new DelegateLogHelper(null, (s, name, overwrite) => written = name);

            helper.LogRequest("<req/>", "DEMAT_INVIA");
            string inProject = LogCommon.GetProjectFilename("VENETO", written);

            Assert.True(LogCommon.IsRequestOrResponseFilename(inProject));
            Assert.False(LogCommon.IsRequestOrResponseFilename(LogCommon.GetProjectFilename("VENETO", "norvatec_xml_input.xml")));
            Assert.Equal("DEMAT_INVIA", LogCommon.GetServiceFromFilename(written));
        }
    }
}
