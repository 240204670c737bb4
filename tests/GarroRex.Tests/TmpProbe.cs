using Xunit;
namespace GarroRex.Tests {
public class TmpProbe {
  [Fact] public void Probe() {
    var ti = typeof(MilleAuthTests); System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(ti.TypeHandle);
    try { MilleAuth.MilleAuthHelper.GetSamlAssertionAuth2F_VENETO("DEMAT_SSN_INVIO", "http://127.0.0.1:8097/x", "GetMyPatients", new Eu.Teltaza.MilleCommons.Beans.Credentials { Username = "medico", Password = "segreta" }, "RSSMRA70A01L736X", "RSSMRA70A01L736X", null, "050", "501",
      (m, l, n, e) => System.IO.File.AppendAllText("/tmp/probe038.txt", m + "\n" + e + "\n")); } catch { }
  } } }
