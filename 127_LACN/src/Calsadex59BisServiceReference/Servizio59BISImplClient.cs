using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace LACN.Calsadex59BisServiceReference
{
  [DebuggerStepThrough]
  [GeneratedCode("System.ServiceModel", "4.0.0.0")]
  public class Servizio59BISImplClient : ClientBase<Servizio59BISImpl>, Servizio59BISImpl
  {
    public Servizio59BISImplClient()
    {
    }

    public Servizio59BISImplClient(string endpointConfigurationName) : base(endpointConfigurationName)
    {
    }

    public Servizio59BISImplClient(string endpointConfigurationName, string remoteAddress) : base(endpointConfigurationName, remoteAddress)
    {
    }

    public Servizio59BISImplClient(string endpointConfigurationName, EndpointAddress remoteAddress) : base(endpointConfigurationName, remoteAddress)
    {
    }

    public Servizio59BISImplClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
    {
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    invioTracciatoResponse Servizio59BISImpl.invioTracciato(invioTracciatoRequest request)
    {
      return this.Channel.invioTracciato(request);
    }

    public byte[] invioTracciato(string codFiscaleMedico, string username, string password, string aziendaCartella, byte[] file)
    {
      invioTracciatoRequest inValue = new invioTracciatoRequest();
      inValue.codFiscaleMedico = codFiscaleMedico;
      inValue.username = username;
      inValue.password = password;
      inValue.aziendaCartella = aziendaCartella;
      inValue.file = file;
      invioTracciatoResponse retVal = ((Servizio59BISImpl) this).invioTracciato(inValue);
      return retVal.invioTracciatoReturn;
    }
  }
}
