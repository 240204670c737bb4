// The part of the Tuscany e-prescription service proxy (HL7v3, urn:hl7-org:v3) that the generated
// files here and DEMAT_TOSCANA use and that the folder lacks: data types, message wrappers,
// acknowledgement types. Written from the callers: only the members they set or read.
namespace Eu.Teltaza.MilleDemat.ePrescriptionService
{
    using System.Xml.Serialization;

    public class ANY
    {
        [XmlAttribute] public NullFlavor nullFlavor { get; set; }
        [XmlIgnore] public bool nullFlavorSpecified { get; set; }
    }

    public class II : ANY
    {
        [XmlAttribute] public string root { get; set; }
        [XmlAttribute] public string extension { get; set; }
        [XmlAttribute] public string assigningAuthorityName { get; set; }
        [XmlAttribute] public bool displayable { get; set; }
    }

    public class CD : ANY
    {
        [XmlAttribute] public string code { get; set; }
        [XmlAttribute] public string codeSystem { get; set; }
        [XmlAttribute] public string codeSystemName { get; set; }
        [XmlAttribute] public string codeSystemVersion { get; set; }
        [XmlAttribute] public string displayName { get; set; }
    }

    public class CE : CD { }
    public class CS : CD { }

    public class ED : ANY
    {
        [XmlAttribute] public BinaryDataEncoding representation { get; set; }
        [XmlText] public string[] Text { get; set; }
    }

    /// <summary>The document text: the wrapped request travels as an XML body.</summary>
    public class EDMOD : ANY
    {
        [XmlAttribute] public BinaryDataEncodingMOD representation { get; set; }
        [XmlAnyElement] public System.Xml.XmlElement xmlbody { get; set; }
    }

    public class ST : ED { }

    public class SC : ST
    {
        [XmlAttribute] public string code { get; set; }
        [XmlAttribute] public string codeSystem { get; set; }
        [XmlAttribute] public string codeSystemName { get; set; }
        [XmlAttribute] public string codeSystemVersion { get; set; }
        [XmlAttribute] public string displayName { get; set; }
    }

    public class TS : ANY
    {
        [XmlAttribute] public string value { get; set; }
    }

    public class SXCM_TS : TS { }
    public class IVL_TS : SXCM_TS { }

    public class INT : ANY
    {
        [XmlAttribute] public string value { get; set; }
    }

    public class TEL : ANY
    {
        [XmlAttribute] public string value { get; set; }
    }

    public class EN : ANY
    {
        [XmlText] public string[] Text { get; set; }
    }

    public enum RoleClassAgent { AGNT }
    public enum RoleClassRoot { ROL }
    public enum RoleClassPatient { PAT }
    public enum RoleClassAssignedEntity { ASSIGNED }
    public enum x_ActMoodDefEvn { DEF, EVN }
    public enum x_ActMoodIntentEvent { EVN, INT }
    public enum x_ActRelationshipDocument { RPLC, APND, XFRM }

    public class MCCI_MT000100UV01Sender
    {
        public MCCI_MT000100UV01Device device { get; set; }
        [XmlAttribute] public CommunicationFunctionType typeCode { get; set; }
    }

    public class MCCI_MT000100UV01RespondTo { }
    public class MCCI_MT000100UV01AttentionLine { }
    public class MCCI_MT000100UV01LocatedEntity { }
    public class MCCI_MT000100UV01Organization { }

    [XmlRoot("RCMR_IN000023UV02", Namespace = "urn:hl7-org:v3")]
    public class RCMR_IN000023UV02 : RCMR_IN000023UV02MCCI_MT000100UV01Message { }

    [XmlType(TypeName = "RCMR_IN000023UV02.MCAI_MT700201UV01.ControlActProcess", Namespace = "urn:hl7-org:v3")]
    public class RCMR_IN000023UV02MCAI_MT700201UV01ControlActProcess
    {
        [XmlElement("subject")] public RCMR_IN000023UV02MCAI_MT700201UV01Subject2[] subject { get; set; }
        [XmlAttribute] public ActClassControlAct classCode { get; set; }
        [XmlAttribute] public x_ActMoodIntentEvent moodCode { get; set; }
    }

    [XmlType(TypeName = "RCMR_IN000023UV02.MCAI_MT700201UV01.Subject2", Namespace = "urn:hl7-org:v3")]
    public class RCMR_IN000023UV02MCAI_MT700201UV01Subject2
    {
        public RCMR_MT000001UV02ClinicalDocument clinicalDocument { get; set; }
        [XmlAttribute] public ActRelationshipHasSubject typeCode { get; set; }
    }

    /// <summary>The prescription message: the header of RCMR_IN000023UV02 with its own control act.</summary>
    [XmlRoot("RCMR_IN000002UV02", Namespace = "urn:hl7-org:v3")]
    [XmlType(Namespace = "urn:hl7-org:v3")]
    public class RCMR_IN000002UV02
    {
        public II id { get; set; }
        public TS creationTime { get; set; }
        public II interactionId { get; set; }
        public CS processingCode { get; set; }
        public CS processingModeCode { get; set; }
        public CS acceptAckCode { get; set; }
        [XmlElement("receiver")] public MCCI_MT000100UV01Receiver[] receiver { get; set; }
        public MCCI_MT000100UV01Sender sender { get; set; }
        public RCMR_IN000002UV02MCAI_MT700201UV01ControlActProcess controlActProcess { get; set; }
    }

    [XmlType(TypeName = "RCMR_IN000002UV02.MCAI_MT700201UV01.ControlActProcess", Namespace = "urn:hl7-org:v3")]
    public class RCMR_IN000002UV02MCAI_MT700201UV01ControlActProcess
    {
        [XmlElement("subject")] public RCMR_IN000002UV02MCAI_MT700201UV01Subject2[] subject { get; set; }
        [XmlAttribute] public ActClassControlAct classCode { get; set; }
        [XmlAttribute] public x_ActMoodIntentEvent moodCode { get; set; }
    }

    [XmlType(TypeName = "RCMR_IN000002UV02.MCAI_MT700201UV01.Subject2", Namespace = "urn:hl7-org:v3")]
    public class RCMR_IN000002UV02MCAI_MT700201UV01Subject2
    {
        public RCMR_MT000002UV02ClinicalDocument clinicalDocument { get; set; }
        [XmlAttribute] public ActRelationshipHasSubject typeCode { get; set; }
    }

    [XmlType(TypeName = "RCMR_MT000001UV02.ClinicalDocument", Namespace = "urn:hl7-org:v3")]
    public class RCMR_MT000001UV02ClinicalDocument
    {
        public II id { get; set; }
        public CE code { get; set; }
        public ED text { get; set; }
        public CS statusCode { get; set; }
        public TS effectiveTime { get; set; }
        public CE confidentialityCode { get; set; }
        public INT versionNumber { get; set; }
        [XmlElement("recordTarget")] public RCMR_MT000001UV02RecordTarget[] recordTarget { get; set; }
        [XmlElement("author")] public RCMR_MT000001UV02Author[] author { get; set; }
        public RCMR_MT000001UV02Custodian custodian { get; set; }
        [XmlElement("relatedDocument")] public RCMR_MT000001UV02RelatedDocument[] relatedDocument { get; set; }
    }

    [XmlType(TypeName = "RCMR_MT000001UV02.RecordTarget", Namespace = "urn:hl7-org:v3")]
    public class RCMR_MT000001UV02RecordTarget
    {
        public COCT_MT050000UV01Patient patient { get; set; }
        [XmlAttribute] public ParticipationRecordTarget typeCode { get; set; }
    }

    [XmlType(TypeName = "RCMR_MT000001UV02.Author", Namespace = "urn:hl7-org:v3")]
    public class RCMR_MT000001UV02Author
    {
        public TS time { get; set; }
        public RCMR_MT000001UV02AssignedAuthor assignedAuthor { get; set; }
        [XmlAttribute] public ParticipationAuthorOriginator typeCode { get; set; }
    }

    [XmlType(TypeName = "RCMR_MT000001UV02.AssignedAuthor", Namespace = "urn:hl7-org:v3")]
    public class RCMR_MT000001UV02AssignedAuthor
    {
        [XmlElement("id")] public II[] id { get; set; }
    }

    [XmlType(TypeName = "RCMR_MT000001UV02.Custodian", Namespace = "urn:hl7-org:v3")]
    public class RCMR_MT000001UV02Custodian
    {
        public RCMR_MT000001UV02AssignedCustodian assignedCustodian { get; set; }
        [XmlAttribute] public ParticipationCustodian typeCode { get; set; }
    }

    [XmlType(TypeName = "RCMR_MT000001UV02.AssignedCustodian", Namespace = "urn:hl7-org:v3")]
    public class RCMR_MT000001UV02AssignedCustodian
    {
        public COCT_MT150000UV02Organization representedOrganization { get; set; }
        [XmlAttribute] public RoleClassAssignedEntity classCode { get; set; }
    }

    [XmlType(TypeName = "RCMR_MT000001UV02.RelatedDocument", Namespace = "urn:hl7-org:v3")]
    public class RCMR_MT000001UV02RelatedDocument
    {
        public RCMR_MT000001UV02ParentDocument parentDocument { get; set; }
        [XmlAttribute] public x_ActRelationshipDocument typeCode { get; set; }
    }

    [XmlType(TypeName = "RCMR_MT000001UV02.ParentDocument", Namespace = "urn:hl7-org:v3")]
    public class RCMR_MT000001UV02ParentDocument
    {
        [XmlElement("id")] public II[] id { get; set; }
        [XmlAttribute] public ActClassClinicalDocument classCode { get; set; }
        [XmlAttribute] public ActMoodEventOccurrence moodCode { get; set; }
    }

    [XmlType(TypeName = "RCMR_MT000002UV02.ClinicalDocument", Namespace = "urn:hl7-org:v3")]
    public class RCMR_MT000002UV02ClinicalDocument
    {
        public II id { get; set; }
        public CE code { get; set; }
        public EDMOD text { get; set; }
        public CS statusCode { get; set; }
        public TS effectiveTime { get; set; }
        public CE confidentialityCode { get; set; }
        public INT versionNumber { get; set; }
        [XmlElement("recordTarget")] public RCMR_MT000002UV02RecordTarget[] recordTarget { get; set; }
        [XmlElement("author")] public RCMR_MT000002UV02Author[] author { get; set; }
        public RCMR_MT000002UV02Custodian custodian { get; set; }
    }

    [XmlType(TypeName = "RCMR_MT000002UV02.RecordTarget", Namespace = "urn:hl7-org:v3")]
    public class RCMR_MT000002UV02RecordTarget
    {
        public COCT_MT050000UV01Patient patient { get; set; }
        [XmlAttribute] public ParticipationRecordTarget typeCode { get; set; }
    }

    [XmlType(TypeName = "RCMR_MT000002UV02.Author", Namespace = "urn:hl7-org:v3")]
    public class RCMR_MT000002UV02Author
    {
        public TS time { get; set; }
        public RCMR_MT000002UV02AssignedAuthor assignedAuthor { get; set; }
        [XmlAttribute] public ParticipationAuthorOriginator typeCode { get; set; }
    }

    [XmlType(TypeName = "RCMR_MT000002UV02.AssignedAuthor", Namespace = "urn:hl7-org:v3")]
    public class RCMR_MT000002UV02AssignedAuthor
    {
        [XmlElement("id")] public II[] id { get; set; }
        [XmlAttribute] public RoleClassAssignedEntity classCode { get; set; }
    }

    [XmlType(TypeName = "RCMR_MT000002UV02.Custodian", Namespace = "urn:hl7-org:v3")]
    public class RCMR_MT000002UV02Custodian
    {
        public RCMR_MT000002UV02AssignedCustodian assignedCustodian { get; set; }
        [XmlAttribute] public ParticipationCustodian typeCode { get; set; }
    }

    [XmlType(TypeName = "RCMR_MT000002UV02.AssignedCustodian", Namespace = "urn:hl7-org:v3")]
    public class RCMR_MT000002UV02AssignedCustodian
    {
        public COCT_MT150000UV02Organization representedOrganization { get; set; }
        [XmlAttribute] public RoleClassAssignedEntity classCode { get; set; }
    }

    [XmlType(TypeName = "COCT_MT050000UV01.Patient", Namespace = "urn:hl7-org:v3")]
    public class COCT_MT050000UV01Patient
    {
        [XmlElement("id")] public II[] id { get; set; }
        public CS statusCode { get; set; }
        [XmlElement("patientPerson")] public COCT_MT030000UV04Person Item { get; set; }
        [XmlAttribute] public RoleClassPatient classCode { get; set; }
    }

    [XmlType(TypeName = "COCT_MT030000UV04.Person", Namespace = "urn:hl7-org:v3")]
    public class COCT_MT030000UV04Person
    {
        [XmlAttribute] public EntityClassPerson classCode { get; set; }
        [XmlAttribute] public EntityDeterminerSpecific determinerCode { get; set; }
    }

    [XmlType(TypeName = "COCT_MT150000UV02.Organization", Namespace = "urn:hl7-org:v3")]
    public class COCT_MT150000UV02Organization
    {
        [XmlElement("id")] public II[] id { get; set; }
        [XmlAttribute] public EntityClassOrganization classCode { get; set; }
        [XmlAttribute] public EntityDeterminerSpecific determinerCode { get; set; }
    }

    /// <summary>The service's acknowledgement: the details carry the outcome, the NRE and the messages.</summary>
    [XmlRoot("MCCI_IN000002UV01", Namespace = "urn:hl7-org:v3")]
    [XmlType(Namespace = "urn:hl7-org:v3")]
    public class MCCI_IN000002UV01
    {
        [XmlElement("acknowledgement")] public MCCI_MT000200UV01Acknowledgement[] acknowledgement { get; set; }
    }

    [XmlType(TypeName = "MCCI_MT000200UV01.Acknowledgement", Namespace = "urn:hl7-org:v3")]
    public class MCCI_MT000200UV01Acknowledgement
    {
        [XmlElement("acknowledgementDetail")] public MCCI_MT000200UV01AcknowledgementDetail[] acknowledgementDetail { get; set; }
    }

    [XmlType(TypeName = "MCCI_MT000200UV01.AcknowledgementDetail", Namespace = "urn:hl7-org:v3")]
    public class MCCI_MT000200UV01AcknowledgementDetail
    {
        public MCCI_MT000200UV01AcknowledgementDetailCodeType code { get; set; }
        public ED text { get; set; }
        [XmlElement("dataInfo")] public DataInfoType[] dataInfo { get; set; }
        [XmlAttribute] public string type { get; set; }
        [XmlAttribute] public string typeCode { get; set; }
    }

    [XmlType(Namespace = "urn:hl7-org:v3")]
    public class MCCI_MT000200UV01AcknowledgementDetailCodeType
    {
        [XmlAttribute] public string code { get; set; }
    }

    // The detail's type and code travel as text: the gate compares them both with these values and
    // with plain strings.
    public static class MCCI_MT000200UV01AcknowledgementDetailTypeCode
    {
        public const string E = "E";
        public const string W = "W";
    }

    public static class MCCI_MT000200UV01AcknowledgementDetailCode
    {
        public const string _1 = "1";
        public const string GEN0063 = "GEN0063";
        public const string GEN0064 = "GEN0064";
        public const string GEN0065 = "GEN0065";
        public const string GEN0066 = "GEN0066";
    }

    [XmlType(Namespace = "urn:hl7-org:v3")]
    public class DataInfoType
    {
        [XmlAttribute] public string key { get; set; }
        [XmlAttribute] public string Name { get; set; }
        [XmlText] public string Value { get; set; }
    }
}
