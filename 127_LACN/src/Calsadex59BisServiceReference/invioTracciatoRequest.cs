using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Xml.Serialization;

namespace LACN.Calsadex59BisServiceReference
{
  [MessageContract(WrapperName="invioTracciato", WrapperNamespace="http://service.axis.ws.solinfo.it", IsWrapped=true)]
  [DebuggerStepThrough]
  [GeneratedCode("System.ServiceModel", "4.0.0.0")]
  [EditorBrowsable(EditorBrowsableState.Advanced)]
  public class invioTracciatoRequest
  {
    [MessageBodyMember(Namespace="", Order=0)]
    public string codFiscaleMedico;
    [MessageBodyMember(Namespace="", Order=1)]
    public string username;
    [MessageBodyMember(Namespace="", Order=2)]
    public string password;
    [MessageBodyMember(Namespace="", Order=3)]
    public string aziendaCartella;
    [MessageBodyMember(Namespace="", Order=4)]
    [SoapElement(DataType="base64Binary")]
    public byte[] file;

    public invioTracciatoRequest()
    {
    }

    public invioTracciatoRequest(string codFiscaleMedico, string username, string password, string aziendaCartella, byte[] file)
    {
      this.codFiscaleMedico = codFiscaleMedico;
      this.username = username;
      this.password = password;
      this.aziendaCartella = aziendaCartella;
      this.file = file;
    }
  }
}
