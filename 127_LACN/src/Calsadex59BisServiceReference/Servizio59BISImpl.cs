using System.ServiceModel;

namespace LACN.Calsadex59BisServiceReference
{
  // Missing from the part: the service contract of the generated Servizio59BISImpl proxy.
  [ServiceContract(Namespace="http://service.axis.ws.solinfo.it", ConfigurationName="Calsadex59BisServiceReference.Servizio59BISImpl")]
  public interface Servizio59BISImpl
  {
    [OperationContract(Action="", ReplyAction="*")]
    [XmlSerializerFormat(Style=OperationFormatStyle.Rpc, SupportFaults=true, Use=OperationFormatUse.Encoded)]
    invioTracciatoResponse invioTracciato(invioTracciatoRequest request);
  }
}
