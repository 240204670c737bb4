using System;
using System.Reflection;
using Elvetia.Lanvedor.Services;
using Elvetia.NORVATEC.Contract;
using Eu.Teltaza.MilleDemat.Utility;
using Xunit;

namespace FSE.Tests
{
    public class LanvedorNorvatecTests
    {
        // The gate client's own loader and login (DoRedManager), as its LANVEDOR paper-prescription path runs them.
        private static object RunGateClient(string method, params object[] args)
        {
            try { return Type.GetType("Elvetia.NORVATEC.DematClient.DoRedManager, Elvetia.NORVATEC.DematClient").GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args); }
            catch (TargetInvocationException ex) { throw ex.InnerException; }
        }

        [Fact]
        public void GateClientLoadsLanvedorAndGetsTheIupOfAPaperPrescription()
        {
            var lanvedor = (iNorvatecLanvedor)RunGateClient("LANVEDOR_CreateInstance");
            // No card reader here: the login stops at the card check, which the gate client lets through.
            Assert.Equal("SmartCardReader_Not_Found", Assert.ThrowsAny<Exception>(() => RunGateClient("LANVEDOR_InitializeInstance", lanvedor, "VRDLGU60B02F205X", "201", "<CardData><SerialNumber>0A1B</SerialNumber><Pin>1234</Pin></CardData>")).Message);

            string notify = string.Empty, internalMessage = string.Empty;
            string iup = DematUtils.LANVEDOR_GetIupForRedPrescription(lanvedor, "200042", ref notify, ref internalMessage, null);
            Assert.StartsWith("200042", iup);
            Assert.True(GestioneIUD.checkValidity(iup));
            // A regional code that is not all digits gives no valid IUD: no IUP, with the reason.
            Assert.Equal(string.Empty, DematUtils.LANVEDOR_GetIupForRedPrescription(lanvedor, "MED0042", ref notify, ref internalMessage, null));
            Assert.Equal("GetIUD: IUD Generato in maniera non corretta.", internalMessage);
        }
    }
}
