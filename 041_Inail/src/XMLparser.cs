using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using Beans;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Certificates.Tests")]

namespace Inail
{
    /// <summary>
    /// Writes and reads the certificate XML the wizard saves and imports: a CertificatiMedici root (with the version
    /// of the certificates) holding one CertificatoMedico per certificate, an element per filled field named after its
    /// property; the prognosis and the admission carry their kind in the "tipo" attribute.
    /// </summary>
    internal class XMLparser
    {
        private readonly string versione;

        public XMLparser(string versione)
        {
            this.versione = versione;
        }

        public XmlDocument GetXML(Inail_CertificatoMedico certificato)
        {
            var doc = new XmlDocument();
            XmlElement root = doc.CreateElement("CertificatiMedici");
            root.SetAttribute("versione", versione ?? string.Empty);
            doc.AppendChild(root);
            root.AppendChild(Write(doc, "CertificatoMedico", certificato));
            return doc;
        }

        public List<Inail_CertificatoMedico> Deserialize(string fileName)
        {
            var doc = new XmlDocument();
            doc.Load(fileName);
            return doc.DocumentElement.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "CertificatoMedico")
                .Select(e => (Inail_CertificatoMedico)Read(e, typeof(Inail_CertificatoMedico))).ToList();
        }

        private static XmlElement Write(XmlDocument doc, string name, object value)
        {
            XmlElement e = doc.CreateElement(name);
            Type type = value.GetType();
            if (value is iRicovero || value is iPrognosi)
                e.SetAttribute("tipo", type.Name);
            if (value is iRicovero ricovero)
                e.InnerText = ricovero.GetValue() ?? string.Empty;
            else if (IsSimple(type))
                e.InnerText = value is DateTime d ? XmlConvert.ToString(d, XmlDateTimeSerializationMode.Unspecified) : Convert.ToString(value, CultureInfo.InvariantCulture);
            else
                foreach (var p in type.GetProperties().Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0))
                {
                    object v = p.GetValue(value);
                    if (v != null && !"".Equals(v))
                        e.AppendChild(Write(doc, p.Name, v));
                }
            return e;
        }

        private static object Read(XmlElement e, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(iRicovero))
                return e.GetAttribute("tipo") == nameof(Ricoverato) ? (iRicovero)new Ricoverato() : new StrutturaRicovero(e.InnerText);
            if (type == typeof(iPrognosi))
                type = typeof(iPrognosi).Assembly.GetType(typeof(iPrognosi).Namespace + "." + e.GetAttribute("tipo"), true);
            if (type.IsEnum)
                return Enum.Parse(type, e.InnerText);
            if (type == typeof(DateTime))
                return XmlConvert.ToDateTime(e.InnerText, XmlDateTimeSerializationMode.Unspecified);
            if (IsSimple(type))
                return Convert.ChangeType(e.InnerText, type, CultureInfo.InvariantCulture);
            object o = Activator.CreateInstance(type);
            foreach (XmlElement c in e.ChildNodes.OfType<XmlElement>())
            {
                var p = type.GetProperty(c.Name);
                if (p != null && p.CanWrite)
                    p.SetValue(o, Read(c, p.PropertyType));
            }
            return o;
        }

        private static bool IsSimple(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(DateTime) || t == typeof(decimal);
    }
}
