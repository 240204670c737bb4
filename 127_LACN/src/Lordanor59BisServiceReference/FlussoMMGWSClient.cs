using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace LACN.Lordanor59BisServiceReference
{
  [DebuggerStepThrough]
  [GeneratedCode("System.ServiceModel", "4.0.0.0")]
  public class FlussoMMGWSClient : ClientBase<FlussoMMGWS>, FlussoMMGWS
  {
    public FlussoMMGWSClient()
    {
    }

    public FlussoMMGWSClient(string endpointConfigurationName) : base(endpointConfigurationName)
    {
    }

    public FlussoMMGWSClient(string endpointConfigurationName, string remoteAddress) : base(endpointConfigurationName, remoteAddress)
    {
    }

    public FlussoMMGWSClient(string endpointConfigurationName, EndpointAddress remoteAddress) : base(endpointConfigurationName, remoteAddress)
    {
    }

    public FlussoMMGWSClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
    {
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    invioFlussoResponse FlussoMMGWS.invioFlusso(invioFlussoRequest request)
    {
      return this.Channel.invioFlusso(request);
    }

    public flussoResponse invioFlusso(flussoRequest arg0)
    {
      invioFlussoRequest inValue = new invioFlussoRequest();
      inValue.arg0 = arg0;
      invioFlussoResponse retVal = ((FlussoMMGWS) this).invioFlusso(inValue);
      return retVal.@return;
    }
  }
}
