namespace Eu.Teltaza.MilleDemat.ePrescriptionService
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System.Xml.Schema;
    using System;
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlTypeAttribute(TypeName = "RCMR_IN000023UV02.MCCI_MT000100UV01.Message", Namespace = "urn:hl7-org:v3")]
    public class RCMR_IN000023UV02MCCI_MT000100UV01Message
    {

        private CS[] realmCodeField;

        private II typeIdField;

        private II[] templateIdField;

        private II idField;

        private TS creationTimeField;

        private ST securityTextField;

        private CS versionCodeField;

        private II interactionIdField;

        private II[] profileIdField;

        private CS processingCodeField;

        private CS processingModeCodeField;

        private CS acceptAckCodeField;

        private INT sequenceNumberField;

        private ED[] attachmentTextField;

        private MCCI_MT000100UV01Receiver[] receiverField;

        private MCCI_MT000100UV01RespondTo[] respondToField;

        private MCCI_MT000100UV01Sender senderField;

        private MCCI_MT000100UV01AttentionLine[] attentionLineField;

        private RCMR_IN000023UV02MCAI_MT700201UV01ControlActProcess controlActProcessField;

        /// <remarks/>
        [XmlElementAttribute("realmCode")]
        public CS[] realmCode
        {
            get
            {
                return this.realmCodeField;
            }
            set
            {
                this.realmCodeField = value;
            }
        }

        /// <remarks/>
        public II typeId
        {
            get
            {
                return this.typeIdField;
            }
            set
            {
                this.typeIdField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute("templateId")]
        public II[] templateId
        {
            get
            {
                return this.templateIdField;
            }
            set
            {
                this.templateIdField = value;
            }
        }

        /// <remarks/>
        public II id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        /// <remarks/>
        public TS creationTime
        {
            get
            {
                return this.creationTimeField;
            }
            set
            {
                this.creationTimeField = value;
            }
        }

        /// <remarks/>
        public ST securityText
        {
            get
            {
                return this.securityTextField;
            }
            set
            {
                this.securityTextField = value;
            }
        }

        /// <remarks/>
        public CS versionCode
        {
            get
            {
                return this.versionCodeField;
            }
            set
            {
                this.versionCodeField = value;
            }
        }

        /// <remarks/>
        public II interactionId
        {
            get
            {
                return this.interactionIdField;
            }
            set
            {
                this.interactionIdField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute("profileId")]
        public II[] profileId
        {
            get
            {
                return this.profileIdField;
            }
            set
            {
                this.profileIdField = value;
            }
        }

        /// <remarks/>
        public CS processingCode
        {
            get
            {
                return this.processingCodeField;
            }
            set
            {
                this.processingCodeField = value;
            }
        }

        /// <remarks/>
        public CS processingModeCode
        {
            get
            {
                return this.processingModeCodeField;
            }
            set
            {
                this.processingModeCodeField = value;
            }
        }

        /// <remarks/>
        public CS acceptAckCode
        {
            get
            {
                return this.acceptAckCodeField;
            }
            set
            {
                this.acceptAckCodeField = value;
            }
        }

        /// <remarks/>
        public INT sequenceNumber
        {
            get
            {
                return this.sequenceNumberField;
            }
            set
            {
                this.sequenceNumberField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute("attachmentText")]
        public ED[] attachmentText
        {
            get
            {
                return this.attachmentTextField;
            }
            set
            {
                this.attachmentTextField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute("receiver")]
        public MCCI_MT000100UV01Receiver[] receiver
        {
            get
            {
                return this.receiverField;
            }
            set
            {
                this.receiverField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute("respondTo", IsNullable = true)]
        public MCCI_MT000100UV01RespondTo[] respondTo
        {
            get
            {
                return this.respondToField;
            }
            set
            {
                this.respondToField = value;
            }
        }

        /// <remarks/>
        public MCCI_MT000100UV01Sender sender
        {
            get
            {
                return this.senderField;
            }
            set
            {
                this.senderField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute("attentionLine", IsNullable = true)]
        public MCCI_MT000100UV01AttentionLine[] attentionLine
        {
            get
            {
                return this.attentionLineField;
            }
            set
            {
                this.attentionLineField = value;
            }
        }

        /// <remarks/>
        public RCMR_IN000023UV02MCAI_MT700201UV01ControlActProcess controlActProcess
        {
            get
            {
                return this.controlActProcessField;
            }
            set
            {
                this.controlActProcessField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlTypeAttribute(TypeName = "MCCI_MT000100UV01.Receiver", Namespace = "urn:hl7-org:v3")]
    public class MCCI_MT000100UV01Receiver
    {

        private CS[] realmCodeField;

        private II typeIdField;

        private II[] templateIdField;

        private TEL telecomField;

        private MCCI_MT000100UV01Device deviceField;

        private CommunicationFunctionType typeCodeField;

        /// <remarks/>
        [XmlElementAttribute("realmCode")]
        public CS[] realmCode
        {
            get
            {
                return this.realmCodeField;
            }
            set
            {
                this.realmCodeField = value;
            }
        }

        /// <remarks/>
        public II typeId
        {
            get
            {
                return this.typeIdField;
            }
            set
            {
                this.typeIdField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute("templateId")]
        public II[] templateId
        {
            get
            {
                return this.templateIdField;
            }
            set
            {
                this.templateIdField = value;
            }
        }

        /// <remarks/>
        public TEL telecom
        {
            get
            {
                return this.telecomField;
            }
            set
            {
                this.telecomField = value;
            }
        }

        /// <remarks/>
        public MCCI_MT000100UV01Device device
        {
            get
            {
                return this.deviceField;
            }
            set
            {
                this.deviceField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public CommunicationFunctionType typeCode
        {
            get
            {
                return this.typeCodeField;
            }
            set
            {
                this.typeCodeField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlTypeAttribute(TypeName = "MCCI_MT000100UV01.Device", Namespace = "urn:hl7-org:v3")]
    public class MCCI_MT000100UV01Device
    {

        private CS[] realmCodeField;

        private II typeIdField;

        private II[] templateIdField;

        private II[] idField;

        private EN[] nameField;

        private ED descField;

        private IVL_TS existenceTimeField;

        private TEL[] telecomField;

        private SC manufacturerModelNameField;

        private SC softwareNameField;

        private MCCI_MT000100UV01Agent asAgentField;

        private MCCI_MT000100UV01LocatedEntity[] asLocatedEntityField;

        private EntityClassDevice classCodeField;

        private EntityDeterminerSpecific determinerCodeField;

        /// <remarks/>
        [XmlElementAttribute("realmCode")]
        public CS[] realmCode
        {
            get
            {
                return this.realmCodeField;
            }
            set
            {
                this.realmCodeField = value;
            }
        }

        /// <remarks/>
        public II typeId
        {
            get
            {
                return this.typeIdField;
            }
            set
            {
                this.typeIdField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute("templateId")]
        public II[] templateId
        {
            get
            {
                return this.templateIdField;
            }
            set
            {
                this.templateIdField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute("id")]
        public II[] id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute("name")]
        public EN[] name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <remarks/>
        public ED desc
        {
            get
            {
                return this.descField;
            }
            set
            {
                this.descField = value;
            }
        }

        /// <remarks/>
        public IVL_TS existenceTime
        {
            get
            {
                return this.existenceTimeField;
            }
            set
            {
                this.existenceTimeField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute("telecom")]
        public TEL[] telecom
        {
            get
            {
                return this.telecomField;
            }
            set
            {
                this.telecomField = value;
            }
        }

        /// <remarks/>
        public SC manufacturerModelName
        {
            get
            {
                return this.manufacturerModelNameField;
            }
            set
            {
                this.manufacturerModelNameField = value;
            }
        }

        /// <remarks/>
        public SC softwareName
        {
            get
            {
                return this.softwareNameField;
            }
            set
            {
                this.softwareNameField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public MCCI_MT000100UV01Agent asAgent
        {
            get
            {
                return this.asAgentField;
            }
            set
            {
                this.asAgentField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute("asLocatedEntity", IsNullable = true)]
        public MCCI_MT000100UV01LocatedEntity[] asLocatedEntity
        {
            get
            {
                return this.asLocatedEntityField;
            }
            set
            {
                this.asLocatedEntityField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public EntityClassDevice classCode
        {
            get
            {
                return this.classCodeField;
            }
            set
            {
                this.classCodeField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public EntityDeterminerSpecific determinerCode
        {
            get
            {
                return this.determinerCodeField;
            }
            set
            {
                this.determinerCodeField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlTypeAttribute(TypeName = "MCCI_MT000100UV01.Agent", Namespace = "urn:hl7-org:v3")]
    public class MCCI_MT000100UV01Agent
    {

        private CS[] realmCodeField;

        private II typeIdField;

        private II[] templateIdField;

        private MCCI_MT000100UV01Organization representedOrganizationField;

        private NullFlavor nullFlavorField;

        private bool nullFlavorFieldSpecified;

        private RoleClassAgent classCodeField;

        /// <remarks/>
        [XmlElementAttribute("realmCode")]
        public CS[] realmCode
        {
            get
            {
                return this.realmCodeField;
            }
            set
            {
                this.realmCodeField = value;
            }
        }

        /// <remarks/>
        public II typeId
        {
            get
            {
                return this.typeIdField;
            }
            set
            {
                this.typeIdField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute("templateId")]
        public II[] templateId
        {
            get
            {
                return this.templateIdField;
            }
            set
            {
                this.templateIdField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public MCCI_MT000100UV01Organization representedOrganization
        {
            get
            {
                return this.representedOrganizationField;
            }
            set
            {
                this.representedOrganizationField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public NullFlavor nullFlavor
        {
            get
            {
                return this.nullFlavorField;
            }
            set
            {
                this.nullFlavorField = value;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool nullFlavorSpecified
        {
            get
            {
                return this.nullFlavorFieldSpecified;
            }
            set
            {
                this.nullFlavorFieldSpecified = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public RoleClassAgent classCode
        {
            get
            {
                return this.classCodeField;
            }
            set
            {
                this.classCodeField = value;
            }
        }
    }
}
