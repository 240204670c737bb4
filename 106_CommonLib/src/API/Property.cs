/*
 * Name and value pair that XmlSerializer writes as Name and Value elements; the copy constructor
 * and Clone give the copy its own name string but assign the same Value reference, so a mutable
 * object stored in Value is shared by source and clone.
 */
using CommonLib;
using System;

namespace CommonLib.API
{
    [Serializable]
    public class Property
    {
        public Property()
        {
        }

        public Property(Property item)
        {
            CopyData(item);
        }

        public Property Clone()
        {
            return new Property(this);
        }
        private void CopyData(Property o)
        {
            if (o == null)
            {
                return;
            }
            Name = o.Name == null ? null : String.Copy(o.Name);
            Value = o.Value;
        }

        [System.Xml.Serialization.XmlElement("Name")]
        public string Name { get; set; }
        [System.Xml.Serialization.XmlElement("Value")]
        public object Value { get; set; }
    }
}
