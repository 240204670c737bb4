using System.ServiceModel;

namespace LACN.Lordanor59BisServiceReference
{
  // Missing from the part: the service contract of the generated FlussoMMGWS proxy and its flow-type enum.
  [ServiceContract(Namespace="it/insielmercato/flussocontattimmg/ws", ConfigurationName="Lordanor59BisServiceReference.FlussoMMGWS")]
  public interface FlussoMMGWS
  {
    [OperationContract(Action="", ReplyAction="*")]
    [XmlSerializerFormat(SupportFaults=true)]
    invioFlussoResponse invioFlusso(invioFlussoRequest request);
  }

  [System.Xml.Serialization.XmlType(Namespace="it/insielmercato/flussocontattimmg/ws")]
  public enum tipoFlusso
  {
    MMG
  }
}
