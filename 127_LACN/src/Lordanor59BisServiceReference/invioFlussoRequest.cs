using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace LACN.Lordanor59BisServiceReference
{
  [DebuggerStepThrough]
  [GeneratedCode("System.ServiceModel", "4.0.0.0")]
  [EditorBrowsable(EditorBrowsableState.Advanced)]
  [MessageContract(WrapperName="invioFlusso", WrapperNamespace="it/insielmercato/flussocontattimmg/ws", IsWrapped=true)]
  public class invioFlussoRequest
  {
    [XmlElement(Form=XmlSchemaForm.Unqualified)]
    [MessageBodyMember(Namespace="it/insielmercato/flussocontattimmg/ws", Order=0)]
    public flussoRequest arg0;

    public invioFlussoRequest()
    {
    }

    public invioFlussoRequest(flussoRequest arg0)
    {
      this.arg0 = arg0;
    }
  }
}
