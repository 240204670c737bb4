// Stand-in for HL7SDK.Cda, the third-party HL7 CDA R2 object model no registry serves. Only the
// types and members the CDA2 builders (161) and the Lazio FSE plug-in (048) call. ClinicalDocument.Xml
// writes the tree as CDA XML (urn:hl7-org:v3): properties become attributes (simple values) or child
// elements (objects, lists) in declaration order; unset values and empty elements are left out.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;

namespace HL7SDK.Cda
{
    public enum x_ActMoodDocumentObservation { EVN, INT, GOL, RQO, PRP, APT, ARQ, PRMS }
    public enum x_DocumentActMood { EVN, INT, RQO, PRMS, PRP, APT, ARQ }
    public enum x_ActClassDocumentEntryAct { ACT, ACCM, CONS, CTTEVENT, INC, INFRM, PCPR, REG, SPCTRT }
    public enum x_ActRelationshipEntryRelationship { COMP, CAUS, GEVL, MFST, REFR, RSON, SAS, SPRT, SUBJ, XCRPT }
    public enum x_DocumentSubstanceMood { EVN, INT, PRMS, PRP, RQO }

    // Marker interfaces the callers cast to.
    public interface ICS { }
    public interface III { }
    public interface ICD { }
    public interface IAD { }
    public interface IPN { }
    public interface IADXP { }
    public interface IENXP { }
    public interface IST { string Text { get; set; } string MediaType { get; set; } }
    public interface ISection { IST Title { get; set; } }
    public interface IAuthor { }
    public interface IRecordTarget { }
    public interface IDataEnterer { }
    public interface IComponent1 { }
    public interface IComponent3 { }
    public interface IRelatedDocument { }
    public interface IStrucDocTr { }
    public class ICSCollection : List<ICS> { }
    public class IADXPCollection : List<IADXP> { }
    public class IENXPCollection : List<IENXP> { }

    // ---- data types ----
    public class DataTypeElement { public string NullFlavor { get; set; } }
    public class BIN : DataTypeElement { public string Text { get; set; } }
    public class ST : BIN, IST { public string MediaType { get; set; } }
    public class ADXP : ST, IADXP { }
    public class adxpcity : ADXP { }
    public class adxpcensusTract : ADXP { }
    public class adxpcountry : ADXP { }
    public class adxppostalCode : ADXP { }
    public class adxpstreetName : ADXP { }
    public class adxphouseNumber : ADXP { }
    public class ENXP : ST, IENXP { }
    public class enfamily : ENXP { }
    public class engiven : ENXP { }
    public class AD : DataTypeElement, IAD { public IADXPCollection Items { get; } = new IADXPCollection(); }
    public class PN : DataTypeElement, IPN { public IENXPCollection Items { get; } = new IENXPCollection(); }
    public class II : DataTypeElement, III
    {
        public string Root { get; set; }
        public string Extension { get; set; }
        public string AssigningAuthorityName { get; set; }
        public bool? Displayable { get; set; }
    }
    public class TEL : DataTypeElement { public string Value { get; set; } }
    public class ED : BIN { public TEL Reference { get; } = new TEL(); }
    public class CS : DataTypeElement, ICS { public string Code { get; set; } }
    public class CR : DataTypeElement
    {
        public CD Name { get; } = new CD();
        public CD Value { get; } = new CD();
    }
    public class CD : CS, ICD
    {
        public string CodeSystem { get; set; }
        public string CodeSystemName { get; set; }
        public string CodeSystemVersion { get; set; }
        public string DisplayName { get; set; }
        public ED OriginalText { get; } = new ED();
        public List<CR> Qualifier { get; } = new List<CR>();
        public List<ICD> Translation { get; } = new List<ICD>();
    }
    public class BN : DataTypeElement
    {
        public bool? Value { get; set; }
        public bool ValueSpecified { get; set; }
    }
    public class INT : DataTypeElement { public int? Value { get; set; } }
    public class TS : DataTypeElement
    {
        public string Value { get; set; }
        public DateTime AsDateTime { set { Value = value.ToString("yyyyMMddHHmmss"); } }
    }

    // ---- structure ----
    public class CDAElement
    {
        public ICSCollection RealmCode { get; } = new ICSCollection();
        public II TypeId { get; } = new II();
        public List<III> TemplateId { get; } = new List<III>();
    }
    public class ClinicalDocument : CDAElement
    {
        public II Id { get; } = new II();
        public CD Code { get; } = new CD();
        public ST Title { get; } = new ST();
        public TS EffectiveTime { get; } = new TS();
        public CD ConfidentialityCode { get; } = new CD();
        public CS LanguageCode { get; } = new CS();
        public II SetId { get; } = new II();
        public INT VersionNumber { get; } = new INT();
        public List<IRecordTarget> RecordTarget { get; } = new List<IRecordTarget>();
        public List<IAuthor> Author { get; } = new List<IAuthor>();
        public IDataEnterer DataEnterer { get; set; } = new DataEnterer();
        public Custodian Custodian { get; } = new Custodian();
        public LegalAuthenticator LegalAuthenticator { get; } = new LegalAuthenticator();
        public List<Participant1> Participant { get; } = new List<Participant1>();
        public List<IRelatedDocument> RelatedDocument { get; } = new List<IRelatedDocument>();
        public IComponent1 ComponentOf { get; set; } = new Component1();
        public Component2 Component { get; } = new Component2();

        public string Xml { get { return CdaWriter.Write(this); } }
    }
    public class DataEnterer : CDAElement, IDataEnterer { }
    public class Component1 : CDAElement, IComponent1 { }
    public class RecordTarget : CDAElement, IRecordTarget { public PatientRole PatientRole { get; } = new PatientRole(); }
    public class PatientRole : CDAElement
    {
        public List<III> Id { get; } = new List<III>();
        public List<IAD> Addr { get; } = new List<IAD>();
        public Patient Patient { get; } = new Patient();
    }
    public class Patient : CDAElement
    {
        public List<IPN> Name { get; } = new List<IPN>();
        public CD AdministrativeGenderCode { get; } = new CD();
        public TS BirthTime { get; } = new TS();
        public Birthplace Birthplace { get; } = new Birthplace();
    }
    public class Birthplace : CDAElement { public Place Place { get; } = new Place(); }
    public class Place : CDAElement { public IAD Addr { get; set; } }
    public class Person : CDAElement { public List<IPN> Name { get; } = new List<IPN>(); }
    public class Author : CDAElement, IAuthor
    {
        public TS Time { get; } = new TS();
        public AssignedAuthor AssignedAuthor { get; } = new AssignedAuthor();
    }
    public class AssignedAuthor : CDAElement
    {
        public List<III> Id { get; } = new List<III>();
        public Person AsPerson { get; } = new Person();
    }
    public class Organization : CDAElement
    {
        public List<III> Id { get; } = new List<III>();
        public List<IAD> Addr { get; } = new List<IAD>();
    }
    public class Custodian : CDAElement { public AssignedCustodian AssignedCustodian { get; } = new AssignedCustodian(); }
    public class AssignedCustodian : CDAElement { public Organization RepresentedCustodianOrganization { get; } = new Organization(); }
    public class LegalAuthenticator : CDAElement
    {
        public TS Time { get; } = new TS();
        public CS SignatureCode { get; } = new CS();
        public AssignedEntity AssignedEntity { get; } = new AssignedEntity();
    }
    public class AssignedEntity : CDAElement
    {
        public List<III> Id { get; } = new List<III>();
        public Person AssignedPerson { get; } = new Person();
    }
    public class Participant1 : CDAElement
    {
        public string TypeCode { get; set; }
        public CD FunctionCode { get; } = new CD();
        public TS Time { get; } = new TS();
        public AssociatedEntity AssociatedEntity { get; } = new AssociatedEntity();
    }
    public class AssociatedEntity : CDAElement
    {
        public string ClassCode { get; set; }
        public List<III> Id { get; } = new List<III>();
        public Organization ScopingOrganization { get; } = new Organization();
    }
    public class RelatedDocument : CDAElement, IRelatedDocument
    {
        public string TypeCode { get; set; }
        public ParentDocument ParentDocument { get; } = new ParentDocument();
    }
    public class ParentDocument : CDAElement { public List<III> Id { get; } = new List<III>(); }
    public class Component2 : CDAElement { public StructuredBody AsStructuredBody { get; } = new StructuredBody(); }
    public class StructuredBody : CDAElement { public List<IComponent3> Component { get; } = new List<IComponent3>(); }
    public class Component3 : CDAElement, IComponent3 { public Section Section { get; } = new Section(); }
    public class Section : CDAElement, ISection
    {
        public CD Code { get; } = new CD();
        public IST Title { get; set; } = new ST();
        public StrucDocText Text { get; } = new StrucDocText();
        public List<Entry> Entry { get; } = new List<Entry>();
    }
    public class Entry : CDAElement
    {
        public Act AsAct { get; } = new Act();
        public Observation AsObservation { get; } = new Observation();
        public SubstanceAdministration AsSubstanceAdministration { get; } = new SubstanceAdministration();
    }
    public class EntryRelationship : Entry
    {
        public x_ActRelationshipEntryRelationship? TypeCode { get; set; }
        public Supply AsSupply { get; } = new Supply();
    }
    public class Act : CDAElement
    {
        public x_ActClassDocumentEntryAct? ClassCode { get; set; }
        public x_DocumentActMood? MoodCode { get; set; }
        public CD Code { get; } = new CD();
        public ED Text { get; } = new ED();
        public CD PriorityCode { get; } = new CD();
        public List<Participant1> Participant { get; } = new List<Participant1>();
        public List<EntryRelationship> EntryRelationship { get; } = new List<EntryRelationship>();
    }
    public class Observation : CDAElement
    {
        public string ClassCode { get; set; }
        public x_ActMoodDocumentObservation? MoodCode { get; set; }
        public CD Code { get; } = new CD();
        public INT RepeatNumber { get; } = new INT();
        public CD PriorityCode { get; } = new CD();
        public List<DataTypeElement> Value { get; } = new List<DataTypeElement>();
        public List<EntryRelationship> EntryRelationship { get; } = new List<EntryRelationship>();
    }
    public class SubstanceAdministration : CDAElement
    {
        public Consumable Consumable { get; } = new Consumable();
        public List<EntryRelationship> EntryRelationship { get; } = new List<EntryRelationship>();
    }
    public class Consumable : CDAElement { public ManufacturedProduct ManufacturedProduct { get; } = new ManufacturedProduct(); }
    public class ManufacturedProduct : CDAElement { public LabeledDrug AsLabeledDrug { get; } = new LabeledDrug(); }
    public class LabeledDrug : CDAElement
    {
        public CD Code { get; } = new CD();
        public ST Name { get; } = new ST();
    }
    public class Supply : CDAElement
    {
        public x_DocumentSubstanceMood? MoodCode { get; set; }
        public BN IndependentInd { get; } = new BN();
        public INT Quantity { get; } = new INT();
    }

    // ---- narrative block ----
    public class StrucDocItems : CDAElement
    {
        public string XmlId { get; set; }
        public List<object> Items { get; } = new List<object>();
    }
    public class StrucDocText : StrucDocItems { }
    public class StrucDocContent : StrucDocItems { }
    public class StrucDocParagraph : StrucDocItems { }
    public class StrucDocTh : StrucDocItems { }
    public class StrucDocTd : StrucDocItems { }
    public class StrucDocTr : StrucDocItems, IStrucDocTr { }
    public class StrucDocTbody : CDAElement { public List<IStrucDocTr> Tr { get; } = new List<IStrucDocTr>(); }
    public class StrucDocThead : CDAElement { public List<IStrucDocTr> Tr { get; } = new List<IStrucDocTr>(); }
    public class StrucDocTable : CDAElement
    {
        public StrucDocThead Thead { get; } = new StrucDocThead();
        public List<StrucDocTbody> Tbody { get; } = new List<StrucDocTbody>();
    }

    internal static class CdaWriter
    {
        const string Ns = "urn:hl7-org:v3";
        const string Xsi = "http://www.w3.org/2001/XMLSchema-instance";

        internal static string Write(ClinicalDocument document)
        {
            XmlDocument xml = new XmlDocument();
            xml.AppendChild(Element(xml, "ClinicalDocument", document, false) ?? xml.CreateElement("ClinicalDocument", Ns));
            return xml.OuterXml;
        }

        static string Camel(string name)
        {
            if (name == "XmlId") return "ID";
            if (name.StartsWith("As") && name.Length > 2 && char.IsUpper(name[2])) name = name.Substring(2);
            return char.ToLowerInvariant(name[0]) + name.Substring(1);
        }

        // Element name of an object held in a mixed Items list: StrucDocContent -> content, adxpcity -> city.
        static string ItemName(Type type)
        {
            string name = type.Name;
            foreach (string prefix in new[] { "StrucDoc", "adxp", "en" })
                if (name.StartsWith(prefix)) return Camel(name.Substring(prefix.Length));
            return Camel(name);
        }

        static IEnumerable<PropertyInfo> Properties(Type type)
        {
            List<Type> chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType) chain.Insert(0, t);
            return chain.SelectMany(t => t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && p.Name != "Xml" && !p.Name.EndsWith("Specified"))
                .OrderBy(p => p.MetadataToken));
        }

        static bool Simple(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal);
        }

        static string Text(object value)
        {
            return value is bool ? ((bool)value ? "true" : "false") : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        // Returns null when the object carries nothing to write.
        static XmlElement Element(XmlDocument xml, string name, object value, bool typed)
        {
            XmlElement element = xml.CreateElement(name, Ns);
            if (typed)
                element.SetAttribute("type", Xsi, value.GetType().Name == "BN" ? "BL" : value.GetType().Name);
            bool content = false;
            foreach (PropertyInfo property in Properties(value.GetType()))
            {
                object child = property.GetValue(value, null);
                if (child == null) continue;
                if (property.Name == "Text" && child is string)
                {
                    if ((string)child != string.Empty) { element.AppendChild(xml.CreateTextNode((string)child)); content = true; }
                }
                else if (Simple(property.PropertyType))
                {
                    element.SetAttribute(Camel(property.Name), Text(child));
                    content = true;
                }
                else if (property.Name == "Items")
                {
                    foreach (object item in (IEnumerable)child)
                    {
                        XmlNode node = item is string ? xml.CreateTextNode((string)item) : (XmlNode)Element(xml, ItemName(item.GetType()), item, false);
                        if (node != null) { element.AppendChild(node); content = true; }
                    }
                }
                else if (child is IEnumerable)
                {
                    foreach (object item in (IEnumerable)child)
                    {
                        XmlElement node = Element(xml, Camel(property.Name), item, property.Name == "Value");
                        if (node != null) { element.AppendChild(node); content = true; }
                    }
                }
                else
                {
                    XmlElement node = Element(xml, Camel(property.Name), child, false);
                    if (node != null) { element.AppendChild(node); content = true; }
                }
            }
            return content ? element : null;
        }
    }
}
