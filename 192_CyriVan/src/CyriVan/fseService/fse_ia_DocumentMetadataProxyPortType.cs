using System;
using System.CodeDom.Compiler;
using System.ServiceModel;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using CyriVan.fseService;

namespace CyriVan.fseService;

[GeneratedCode("System.ServiceModel", "4.0.0.0")]
[ServiceContract(Namespace = "http://obdalindigitale.it/fse/FSEDocumentMetadataWS", ConfigurationName = "fseService.fse_ia_DocumentMetadataProxyPortType")]
public interface fse_ia_DocumentMetadataProxyPortType
{
	[OperationContract(Action = "urn:put", ReplyAction = "http://obdalindigitale.it/fse/FSEDocumentMetadataWS/RLUSPortType/putResponse")]
	[XmlSerializerFormat(SupportFaults = true)]
	[ServiceKnownType(typeof(ANY))]
	[ServiceKnownType(typeof(Resource))]
	[ServiceKnownType(typeof(errorCode))]
	[ServiceKnownType(typeof(ResourceContainer))]
	[ServiceKnownType(typeof(Element))]
	[ServiceKnownType(typeof(RLUSInitializeRequestSrcStruct))]
	[ServiceKnownType(typeof(RLUSSearchStructType))]
	[ServiceKnownType(typeof(RLUSsemanticsignifierRecordLocationStruct))]
	putResponse put(putRequest request);

	[OperationContract(Action = "urn:discard", ReplyAction = "http://obdalindigitale.it/fse/FSEDocumentMetadataWS/RLUSPortType/discardResponse")]
	[XmlSerializerFormat(SupportFaults = true)]
	[ServiceKnownType(typeof(Element))]
	[ServiceKnownType(typeof(errorCode))]
	[ServiceKnownType(typeof(RLUSsemanticsignifierRecordLocationStruct))]
	[ServiceKnownType(typeof(RLUSInitializeRequestSrcStruct))]
	[ServiceKnownType(typeof(ResourceContainer))]
	[ServiceKnownType(typeof(ANY))]
	[ServiceKnownType(typeof(Resource))]
	[ServiceKnownType(typeof(RLUSSearchStructType))]
	discardResponse discard(discardRequest request);

	[OperationContract(Action = "urn:list", ReplyAction = "http://obdalindigitale.it/fse/FSEDocumentMetadataWS/RLUSPortType/listResponse")]
	[ServiceKnownType(typeof(ANY))]
	[ServiceKnownType(typeof(errorCode))]
	[ServiceKnownType(typeof(Element))]
	[ServiceKnownType(typeof(RLUSSearchStructType))]
	[ServiceKnownType(typeof(RLUSsemanticsignifierRecordLocationStruct))]
	[XmlSerializerFormat(SupportFaults = true)]
	[ServiceKnownType(typeof(ResourceContainer))]
	[ServiceKnownType(typeof(Resource))]
	[ServiceKnownType(typeof(RLUSInitializeRequestSrcStruct))]
	listResponse list(listRequest request);

	[OperationContract(Action = "urn:get", ReplyAction = "http://obdalindigitale.it/fse/FSEDocumentMetadataWS/RLUSPortType/getResponse")]
	[ServiceKnownType(typeof(Element))]
	[ServiceKnownType(typeof(ResourceContainer))]
	[XmlSerializerFormat(SupportFaults = true)]
	[ServiceKnownType(typeof(RLUSsemanticsignifierRecordLocationStruct))]
	[ServiceKnownType(typeof(ANY))]
	[ServiceKnownType(typeof(errorCode))]
	[ServiceKnownType(typeof(Resource))]
	[ServiceKnownType(typeof(RLUSInitializeRequestSrcStruct))]
	[ServiceKnownType(typeof(RLUSSearchStructType))]
	getResponse @get(getRequest request);
}
