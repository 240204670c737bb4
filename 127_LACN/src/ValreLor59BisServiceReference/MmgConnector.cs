namespace LACN.ValreLor59BisServiceReference {
    using System.ServiceModel;

    // Missing from the part: the service contract of the generated MmgConnector proxy (the regional 59-bis HL7 connector).
    [ServiceContractAttribute(Namespace="http://ws", ConfigurationName="ValreLor59BisServiceReference.MmgConnector")]
    public interface MmgConnector {

        [OperationContractAttribute(Action="", ReplyAction="*")]
        sendMessageAResponse sendMessageA(sendMessageARequest request);

        [OperationContractAttribute(Action="", ReplyAction="*")]
        sendMessageSResponse sendMessageS(sendMessageSRequest request);
    }
}
