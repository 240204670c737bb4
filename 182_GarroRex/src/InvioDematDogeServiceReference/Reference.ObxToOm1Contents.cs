namespace GarroRex.InvioDematDogeServiceReference {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="OBX.11.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class OBX11CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string tableField;
        
        private string longNameField;
        
        private string valueField;

        public OBX11CONTENT() {

            itemField = "";
            typeField = "";
            tableField = "";
            longNameField = "";
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get { return itemField; }
            set { itemField = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get { return typeField; }
            set { typeField = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Table {
            get { return tableField; }
            set { tableField = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get { return longNameField; }
            set { longNameField = value; }
        }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get { return valueField; }
            set { valueField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="OBX.13.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class OBX13CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;

        public OBX13CONTENT() {

            itemField = "";
            typeField = "";
            longNameField = "";
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get { return itemField; }
            set { itemField = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get { return typeField; }
            set { typeField = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get { return longNameField; }
            set { longNameField = value; }
        }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get { return valueField; }
            set { valueField = value; }
        }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ODS.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class ODSCONTENT {
        
        private ODS1CONTENT oDS1Field;
        
        private ODS2CONTENT[] oDS2Field;
        
        private ODS3CONTENT[] oDS3Field;
        
        private ODS4CONTENT[] oDS4Field;
        
        private System.Xml.XmlElement anyField;

        public ODSCONTENT() {
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ODS.1")]
        public ODS1CONTENT ODS1 {
            get { return oDS1Field; }
            set { oDS1Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ODS.2")]
        public ODS2CONTENT[] ODS2 {
            get { return oDS2Field; }
            set { oDS2Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ODS.3")]
        public ODS3CONTENT[] ODS3 {
            get { return oDS3Field; }
            set { oDS3Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ODS.4")]
        public ODS4CONTENT[] ODS4 {
            get { return oDS4Field; }
            set { oDS4Field = value; }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement Any {
            get { return anyField; }
            set { anyField = value; }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ODS.1.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class ODS1CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string tableField;
        
        private string longNameField;
        
        private string valueField;
        
        public ODS1CONTENT() {

            itemField = "";
            typeField = "";
            tableField = "";
            longNameField = "";
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get { return itemField; }
            set { itemField = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get { return typeField; }
            set { typeField = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Table {
            get { return tableField; }
            set { tableField = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get { return longNameField; }
            set { longNameField = value; }
        }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get { return valueField; }
            set { valueField = value; }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ODS.4.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class ODS4CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;

        public ODS4CONTENT() {

            itemField = "";
            typeField = "";
            longNameField = "";
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get { return itemField; }
            set { itemField = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get { return typeField; }
            set { typeField = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get { return longNameField; }
            set { longNameField = value; }
        }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get { return valueField; }
            set { valueField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ODT.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class ODTCONTENT {
        
        private ODT1CONTENT oDT1Field;
        
        private ODT2CONTENT[] oDT2Field;
        
        private ODT3CONTENT oDT3Field;
        
        private System.Xml.XmlElement anyField;

        public ODTCONTENT() {
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ODT.1")]
        public ODT1CONTENT ODT1 {
            get { return oDT1Field; }
            set { oDT1Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ODT.2")]
        public ODT2CONTENT[] ODT2 {
            get { return oDT2Field; }
            set { oDT2Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ODT.3")]
        public ODT3CONTENT ODT3 {
            get { return oDT3Field; }
            set { oDT3Field = value; }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement Any {
            get { return anyField; }
            set { anyField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ODT.3.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class ODT3CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;

        public ODT3CONTENT() {

            itemField = "";
            typeField = "";
            longNameField = "";
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get { return itemField; }
            set { itemField = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get { return typeField; }
            set { typeField = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get { return longNameField; }
            set { longNameField = value; }
        }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get { return valueField; }
            set { valueField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="OM1.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class OM1CONTENT {
        
        private OM11CONTENT oM11Field;
        
        private OM12CONTENT oM12Field;
        
        private OM13CONTENT[] oM13Field;
        
        private OM14CONTENT oM14Field;
        
        private OM15CONTENT oM15Field;
        
        private OM16CONTENT oM16Field;
        
        private OM17CONTENT oM17Field;
        
        private OM18CONTENT[] oM18Field;
        
        private OM19CONTENT oM19Field;
        
        private OM110CONTENT oM110Field;
        
        private OM111CONTENT oM111Field;
        
        private OM112CONTENT oM112Field;
        
        private OM113CONTENT[] oM113Field;
        
        private OM114CONTENT[] oM114Field;
        
        private OM115CONTENT oM115Field;
        
        private OM116CONTENT[] oM116Field;
        
        private OM117CONTENT oM117Field;
        
        private OM118CONTENT oM118Field;
        
        private OM119CONTENT oM119Field;
        
        private OM120CONTENT oM120Field;
        
        private OM121CONTENT oM121Field;
        
        private OM122CONTENT oM122Field;
        
        private OM123CONTENT oM123Field;
        
        private OM124CONTENT oM124Field;
        
        private OM125CONTENT[] oM125Field;
        
        private OM126CONTENT oM126Field;
        
        private OM127CONTENT[] oM127Field;
        
        private OM128CONTENT[] oM128Field;
        
        private OM129CONTENT oM129Field;
        
        private OM130CONTENT oM130Field;
        
        private OM131CONTENT oM131Field;
        
        private OM132CONTENT oM132Field;
        
        private OM133CONTENT oM133Field;
        
        private OM134CONTENT[] oM134Field;
        
        private OM135CONTENT oM135Field;
        
        private OM136CONTENT oM136Field;
        
        private OM137CONTENT oM137Field;
        
        private OM138CONTENT oM138Field;
        
        private OM139CONTENT oM139Field;
        
        private OM140CONTENT[] oM140Field;
        
        private OM141CONTENT oM141Field;
        
        private OM142CONTENT oM142Field;
        
        private OM143CONTENT oM143Field;
        
        private OM144CONTENT oM144Field;
        
        private OM145CONTENT oM145Field;
        
        private OM146CONTENT oM146Field;
        
        private OM147CONTENT oM147Field;
        
        private System.Xml.XmlElement anyField;

        public OM1CONTENT() {
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.1")]
        public OM11CONTENT OM11 {
            get { return oM11Field; }
            set { oM11Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.2")]
        public OM12CONTENT OM12 {
            get { return oM12Field; }
            set { oM12Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.3")]
        public OM13CONTENT[] OM13 {
            get { return oM13Field; }
            set { oM13Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.4")]
        public OM14CONTENT OM14 {
            get { return oM14Field; }
            set { oM14Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.5")]
        public OM15CONTENT OM15 {
            get { return oM15Field; }
            set { oM15Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.6")]
        public OM16CONTENT OM16 {
            get { return oM16Field; }
            set { oM16Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.7")]
        public OM17CONTENT OM17 {
            get { return oM17Field; }
            set { oM17Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.8")]
        public OM18CONTENT[] OM18 {
            get { return oM18Field; }
            set { oM18Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.9")]
        public OM19CONTENT OM19 {
            get { return oM19Field; }
            set { oM19Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.10")]
        public OM110CONTENT OM110 {
            get { return oM110Field; }
            set { oM110Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.11")]
        public OM111CONTENT OM111 {
            get { return oM111Field; }
            set { oM111Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.12")]
        public OM112CONTENT OM112 {
            get { return oM112Field; }
            set { oM112Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.13")]
        public OM113CONTENT[] OM113 {
            get { return oM113Field; }
            set { oM113Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.14")]
        public OM114CONTENT[] OM114 {
            get { return oM114Field; }
            set { oM114Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.15")]
        public OM115CONTENT OM115 {
            get { return oM115Field; }
            set { oM115Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.16")]
        public OM116CONTENT[] OM116 {
            get { return oM116Field; }
            set { oM116Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.17")]
        public OM117CONTENT OM117 {
            get { return oM117Field; }
            set { oM117Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.18")]
        public OM118CONTENT OM118 {
            get { return oM118Field; }
            set { oM118Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.19")]
        public OM119CONTENT OM119 {
            get { return oM119Field; }
            set { oM119Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.20")]
        public OM120CONTENT OM120 {
            get { return oM120Field; }
            set { oM120Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.21")]
        public OM121CONTENT OM121 {
            get { return oM121Field; }
            set { oM121Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.22")]
        public OM122CONTENT OM122 {
            get { return oM122Field; }
            set { oM122Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.23")]
        public OM123CONTENT OM123 {
            get { return oM123Field; }
            set { oM123Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.24")]
        public OM124CONTENT OM124 {
            get { return oM124Field; }
            set { oM124Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.25")]
        public OM125CONTENT[] OM125 {
            get { return oM125Field; }
            set { oM125Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.26")]
        public OM126CONTENT OM126 {
            get { return oM126Field; }
            set { oM126Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.27")]
        public OM127CONTENT[] OM127 {
            get { return oM127Field; }
            set { oM127Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.28")]
        public OM128CONTENT[] OM128 {
            get { return oM128Field; }
            set { oM128Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.29")]
        public OM129CONTENT OM129 {
            get { return oM129Field; }
            set { oM129Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.30")]
        public OM130CONTENT OM130 {
            get { return oM130Field; }
            set { oM130Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.31")]
        public OM131CONTENT OM131 {
            get { return oM131Field; }
            set { oM131Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.32")]
        public OM132CONTENT OM132 {
            get { return oM132Field; }
            set { oM132Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.33")]
        public OM133CONTENT OM133 {
            get { return oM133Field; }
            set { oM133Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.34")]
        public OM134CONTENT[] OM134 {
            get { return oM134Field; }
            set { oM134Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.35")]
        public OM135CONTENT OM135 {
            get { return oM135Field; }
            set { oM135Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.36")]
        public OM136CONTENT OM136 {
            get { return oM136Field; }
            set { oM136Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.37")]
        public OM137CONTENT OM137 {
            get { return oM137Field; }
            set { oM137Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.38")]
        public OM138CONTENT OM138 {
            get { return oM138Field; }
            set { oM138Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.39")]
        public OM139CONTENT OM139 {
            get { return oM139Field; }
            set { oM139Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.40")]
        public OM140CONTENT[] OM140 {
            get { return oM140Field; }
            set { oM140Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.41")]
        public OM141CONTENT OM141 {
            get { return oM141Field; }
            set { oM141Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.42")]
        public OM142CONTENT OM142 {
            get { return oM142Field; }
            set { oM142Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.43")]
        public OM143CONTENT OM143 {
            get { return oM143Field; }
            set { oM143Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.44")]
        public OM144CONTENT OM144 {
            get { return oM144Field; }
            set { oM144Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.45")]
        public OM145CONTENT OM145 {
            get { return oM145Field; }
            set { oM145Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.46")]
        public OM146CONTENT OM146 {
            get { return oM146Field; }
            set { oM146Field = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OM1.47")]
        public OM147CONTENT OM147 {
            get { return oM147Field; }
            set { oM147Field = value; }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement Any {
            get { return anyField; }
            set { anyField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="OM1.1.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class OM11CONTENT {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        private string valueField;

        public OM11CONTENT() {

            itemField = "";
            typeField = "";
            longNameField = "";
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get { return itemField; }
            set { itemField = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get { return typeField; }
            set { typeField = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get { return longNameField; }
            set { longNameField = value; }
        }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get { return valueField; }
            set { valueField = value; }
        }
    }
}
