namespace Elvetia.NORVATEC.Gate.ePrescriptionService {
    /// <remarks/>
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="RCMR_MT000002UV02.RelatedDocument", Namespace="urn:hl7-org:v3")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    public class RCMR_MT000002UV02RelatedDocument {
        [System.Xml.Serialization.XmlElementAttribute("realmCode")]
        public CS[] realmCode { get; set; }

        /// <remarks/>
        public II typeId { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("templateId")]
        public II[] templateId { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public RCMR_MT000002UV02ParentDocument parentDocument { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public NullFlavor nullFlavor { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nullFlavorSpecified { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public x_ActRelationshipDocument typeCode { get; set; }
    }

    /// <remarks/>
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="RCMR_MT000002UV02.Performer1", Namespace="urn:hl7-org:v3")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    public class RCMR_MT000002UV02Performer1 {
        [System.Xml.Serialization.XmlElementAttribute("realmCode")]
        public CS[] realmCode { get; set; }

        /// <remarks/>
        public II typeId { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("templateId")]
        public II[] templateId { get; set; }

        /// <remarks/>
        public CE functionCode { get; set; }

        /// <remarks/>
        public IVL_TS time { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public COCT_MT090100UV01AssignedPerson assignedPerson { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public NullFlavor nullFlavor { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nullFlavorSpecified { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public x_ServiceEventPerformer typeCode { get; set; }
    }

    /// <remarks/>
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="RCMR_MT000002UV02.ServiceEvent", Namespace="urn:hl7-org:v3")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    public class RCMR_MT000002UV02ServiceEvent {
        [System.Xml.Serialization.XmlElementAttribute("realmCode")]
        public CS[] realmCode { get; set; }

        /// <remarks/>
        public II typeId { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("templateId")]
        public II[] templateId { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("id")]
        public II[] id { get; set; }

        /// <remarks/>
        public CE code { get; set; }

        /// <remarks/>
        public IVL_TS effectiveTime { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("performer", IsNullable=true)]
        public RCMR_MT000002UV02Performer1[] performer { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public NullFlavor nullFlavor { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nullFlavorSpecified { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ActClassRoot classCode { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ActMoodEventOccurrence moodCode { get; set; }
    }

    /// <remarks/>
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="RCMR_MT000002UV02.DocumentationOf", Namespace="urn:hl7-org:v3")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    public class RCMR_MT000002UV02DocumentationOf {
        [System.Xml.Serialization.XmlElementAttribute("realmCode")]
        public CS[] realmCode { get; set; }

        /// <remarks/>
        public II typeId { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("templateId")]
        public II[] templateId { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public RCMR_MT000002UV02ServiceEvent serviceEvent { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public NullFlavor nullFlavor { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nullFlavorSpecified { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ActRelationshipDocuments typeCode { get; set; }
    }

    /// <remarks/>
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="RCMR_MT000002UV02.Order", Namespace="urn:hl7-org:v3")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    public class RCMR_MT000002UV02Order {
        [System.Xml.Serialization.XmlElementAttribute("realmCode")]
        public CS[] realmCode { get; set; }

        /// <remarks/>
        public II typeId { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("templateId")]
        public II[] templateId { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("id")]
        public II[] id { get; set; }

        /// <remarks/>
        public CE code { get; set; }

        /// <remarks/>
        public CE priorityCode { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public NullFlavor nullFlavor { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nullFlavorSpecified { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ActClassRoot classCode { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ActMoodRequest moodCode { get; set; }
    }

    /// <remarks/>
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="RCMR_MT000002UV02.InFulfillmentOf", Namespace="urn:hl7-org:v3")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    public class RCMR_MT000002UV02InFulfillmentOf {
        [System.Xml.Serialization.XmlElementAttribute("realmCode")]
        public CS[] realmCode { get; set; }

        /// <remarks/>
        public II typeId { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("templateId")]
        public II[] templateId { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public RCMR_MT000002UV02Order order { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public NullFlavor nullFlavor { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nullFlavorSpecified { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ActRelationshipFulfills typeCode { get; set; }
    }

    /// <remarks/>
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="RCMR_MT000002UV02.AssociatedEntity", Namespace="urn:hl7-org:v3")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    public class RCMR_MT000002UV02AssociatedEntity {
        [System.Xml.Serialization.XmlElementAttribute("realmCode")]
        public CS[] realmCode { get; set; }

        /// <remarks/>
        public II typeId { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("templateId")]
        public II[] templateId { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("id")]
        public II[] id { get; set; }

        /// <remarks/>
        public CE code { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("addr")]
        public AD[] addr { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("telecom")]
        public TEL[] telecom { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public RCMR_MT000002UV02Person associatedPerson { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public COCT_MT150000UV02Organization scopingOrganization { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public NullFlavor nullFlavor { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nullFlavorSpecified { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public RoleClassAssociative classCode { get; set; }
    }

    /// <remarks/>
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="RCMR_MT000002UV02.Person", Namespace="urn:hl7-org:v3")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    public class RCMR_MT000002UV02Person {
        [System.Xml.Serialization.XmlElementAttribute("realmCode")]
        public CS[] realmCode { get; set; }

        /// <remarks/>
        public II typeId { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("templateId")]
        public II[] templateId { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("name")]
        public PN[] name { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public NullFlavor nullFlavor { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nullFlavorSpecified { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public EntityClassPerson classCode { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public EntityDeterminerSpecific determinerCode { get; set; }
    }

    /// <remarks/>
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="RCMR_MT000002UV02.Participant1", Namespace="urn:hl7-org:v3")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    public class RCMR_MT000002UV02Participant1 {
        [System.Xml.Serialization.XmlElementAttribute("realmCode")]
        public CS[] realmCode { get; set; }

        /// <remarks/>
        public II typeId { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("templateId")]
        public II[] templateId { get; set; }

        /// <remarks/>
        public CE functionCode { get; set; }

        /// <remarks/>
        public IVL_TS time { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public RCMR_MT000002UV02AssociatedEntity associatedEntity { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public NullFlavor nullFlavor { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nullFlavorSpecified { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ParticipationType typeCode { get; set; }
    }

    /// <remarks/>
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="RCMR_MT000002UV02.Authenticator", Namespace="urn:hl7-org:v3")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    public class RCMR_MT000002UV02Authenticator {
        [System.Xml.Serialization.XmlElementAttribute("realmCode")]
        public CS[] realmCode { get; set; }

        /// <remarks/>
        public II typeId { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("templateId")]
        public II[] templateId { get; set; }

        /// <remarks/>
        public TS time { get; set; }

        /// <remarks/>
        public CS signatureCode { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public COCT_MT090100UV01AssignedPerson assignedPerson { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public NullFlavor nullFlavor { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nullFlavorSpecified { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ParticipationAuthenticator typeCode { get; set; }
    }

    /// <remarks/>
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="RCMR_MT000002UV02.LegalAuthenticator", Namespace="urn:hl7-org:v3")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    public class RCMR_MT000002UV02LegalAuthenticator {
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("realmCode")]
        public CS[] realmCode { get; set; }

        /// <remarks/>
        public II typeId { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("templateId")]
        public II[] templateId { get; set; }

        /// <remarks/>
        public TS time { get; set; }

        /// <remarks/>
        public CS signatureCode { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public COCT_MT090100UV01AssignedPerson assignedPerson { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public NullFlavor nullFlavor { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nullFlavorSpecified { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ParticipationLegalAuthenticator typeCode { get; set; }
    }
}
