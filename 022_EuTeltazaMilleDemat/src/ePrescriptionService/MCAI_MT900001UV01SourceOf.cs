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
    [XmlTypeAttribute(TypeName = "MCAI_MT900001UV01.SourceOf", Namespace = "urn:hl7-org:v3")]
    public class MCAI_MT900001UV01SourceOf
    {

        private CS[] realmCodeField;

        private II typeIdField;

        private II[] templateIdField;

        private MCAI_MT900001UV01DetectedIssueManagement detectedIssueManagementField;

        private NullFlavor nullFlavorField;

        private bool nullFlavorFieldSpecified;

        private ActRelationshipMitigates typeCodeField;

        private bool contextConductionIndField;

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
        public MCAI_MT900001UV01DetectedIssueManagement detectedIssueManagement
        {
            get
            {
                return this.detectedIssueManagementField;
            }
            set
            {
                this.detectedIssueManagementField = value;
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
        public ActRelationshipMitigates typeCode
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

        /// <remarks/>
        [XmlAttributeAttribute()]
        [DefaultValueAttribute(false)]
        public bool contextConductionInd
        {
            get
            {
                return this.contextConductionIndField;
            }
            set
            {
                this.contextConductionIndField = value;
            }
        }

        public MCAI_MT900001UV01SourceOf()
        {
            this.contextConductionInd = false;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlTypeAttribute(TypeName = "MCAI_MT900001UV01.DetectedIssueManagement", Namespace = "urn:hl7-org:v3")]
    public class MCAI_MT900001UV01DetectedIssueManagement
    {

        private CS[] realmCodeField;

        private II typeIdField;

        private II[] templateIdField;

        private CD codeField;

        private ED textField;

        private NullFlavor nullFlavorField;

        private bool nullFlavorFieldSpecified;

        private ActClassRoot classCodeField;

        private x_ActMoodDefEvn moodCodeField;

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
        public CD code
        {
            get
            {
                return this.codeField;
            }
            set
            {
                this.codeField = value;
            }
        }

        /// <remarks/>
        public ED text
        {
            get
            {
                return this.textField;
            }
            set
            {
                this.textField = value;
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
        public ActClassRoot classCode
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
        public x_ActMoodDefEvn moodCode
        {
            get
            {
                return this.moodCodeField;
            }
            set
            {
                this.moodCodeField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlTypeAttribute(TypeName = "MCAI_MT900001UV01.Requires", Namespace = "urn:hl7-org:v3")]
    public class MCAI_MT900001UV01Requires
    {

        private CS[] realmCodeField;

        private II typeIdField;

        private II[] templateIdField;

        private MCAI_MT900001UV01ActOrderRequired actOrderRequiredField;

        private NullFlavor nullFlavorField;

        private bool nullFlavorFieldSpecified;

        private ActRelationshipHasTrigger typeCodeField;

        private bool contextConductionIndField;

        private bool contextConductionIndFieldSpecified;

        private bool negationIndField;

        private bool negationIndFieldSpecified;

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
        public MCAI_MT900001UV01ActOrderRequired actOrderRequired
        {
            get
            {
                return this.actOrderRequiredField;
            }
            set
            {
                this.actOrderRequiredField = value;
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
        public ActRelationshipHasTrigger typeCode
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

        /// <remarks/>
        [XmlAttributeAttribute()]
        public bool contextConductionInd
        {
            get
            {
                return this.contextConductionIndField;
            }
            set
            {
                this.contextConductionIndField = value;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool contextConductionIndSpecified
        {
            get
            {
                return this.contextConductionIndFieldSpecified;
            }
            set
            {
                this.contextConductionIndFieldSpecified = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public bool negationInd
        {
            get
            {
                return this.negationIndField;
            }
            set
            {
                this.negationIndField = value;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool negationIndSpecified
        {
            get
            {
                return this.negationIndFieldSpecified;
            }
            set
            {
                this.negationIndFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlTypeAttribute(TypeName = "MCAI_MT900001UV01.ActOrderRequired", Namespace = "urn:hl7-org:v3")]
    public class MCAI_MT900001UV01ActOrderRequired
    {

        private CS[] realmCodeField;

        private II typeIdField;

        private II[] templateIdField;

        private CE codeField;

        private SXCM_TS[] effectiveTimeField;

        private MCAI_MT900001UV01Subject[] subjectField;

        private NullFlavor nullFlavorField;

        private bool nullFlavorFieldSpecified;

        private ActClassRoot classCodeField;

        private ActMoodRequest moodCodeField;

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
        public CE code
        {
            get
            {
                return this.codeField;
            }
            set
            {
                this.codeField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute("effectiveTime")]
        public SXCM_TS[] effectiveTime
        {
            get
            {
                return this.effectiveTimeField;
            }
            set
            {
                this.effectiveTimeField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute("subject", IsNullable = true)]
        public MCAI_MT900001UV01Subject[] subject
        {
            get
            {
                return this.subjectField;
            }
            set
            {
                this.subjectField = value;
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
        public ActClassRoot classCode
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
        public ActMoodRequest moodCode
        {
            get
            {
                return this.moodCodeField;
            }
            set
            {
                this.moodCodeField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlTypeAttribute(TypeName = "MCAI_MT900001UV01.Subject", Namespace = "urn:hl7-org:v3")]
    public class MCAI_MT900001UV01Subject
    {

        private CS[] realmCodeField;

        private II typeIdField;

        private II[] templateIdField;

        private MCAI_MT900001UV01Role roleField;

        private NullFlavor nullFlavorField;

        private bool nullFlavorFieldSpecified;

        private ParticipationTargetSubject typeCodeField;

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
        public MCAI_MT900001UV01Role role
        {
            get
            {
                return this.roleField;
            }
            set
            {
                this.roleField = value;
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
        public ParticipationTargetSubject typeCode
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
    [XmlTypeAttribute(TypeName = "MCAI_MT900001UV01.Role", Namespace = "urn:hl7-org:v3")]
    public class MCAI_MT900001UV01Role
    {

        private CS[] realmCodeField;

        private II typeIdField;

        private II[] templateIdField;

        private CE codeField;

        private NullFlavor nullFlavorField;

        private bool nullFlavorFieldSpecified;

        private RoleClassRoot classCodeField;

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
        public CE code
        {
            get
            {
                return this.codeField;
            }
            set
            {
                this.codeField = value;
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
        public RoleClassRoot classCode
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
