using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Xml.Serialization;

namespace LACN.Calsadex59BisServiceReference
{
  [EditorBrowsable(EditorBrowsableState.Advanced)]
  [GeneratedCode("System.ServiceModel", "4.0.0.0")]
  [DebuggerStepThrough]
  [MessageContract(WrapperName="invioTracciatoResponse", WrapperNamespace="http://10.5.10.127:8080/MIR/services/servizio59BISWS", IsWrapped=true)]
  public class invioTracciatoResponse
  {
    [SoapElement(DataType="base64Binary")]
    [MessageBodyMember(Namespace="", Order=0)]
    public byte[] invioTracciatoReturn;

    public invioTracciatoResponse()
    {
    }

    public invioTracciatoResponse(byte[] invioTracciatoReturn)
    {
      this.invioTracciatoReturn = invioTracciatoReturn;
    }
  }
}
