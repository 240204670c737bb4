using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace LACN.Lordanor59BisServiceReference
{
  [GeneratedCode("System.ServiceModel", "4.0.0.0")]
  [EditorBrowsable(EditorBrowsableState.Advanced)]
  [MessageContract(WrapperName="invioFlussoResponse", WrapperNamespace="it/insielmercato/flussocontattimmg/ws", IsWrapped=true)]
  [DebuggerStepThrough]
  public class invioFlussoResponse
  {
    [XmlElement(Form=XmlSchemaForm.Unqualified)]
    [MessageBodyMember(Namespace="it/insielmercato/flussocontattimmg/ws", Order=0)]
    public flussoResponse @return;

    public invioFlussoResponse()
    {
    }

    public invioFlussoResponse(flussoResponse @return)
    {
      this.@return = @return;
    }
  }
}
