using CommonLib;
using System;
using System.Collections.Generic;

namespace CommonLib.API
{
    /// <summary>
    /// Node of a class tree; children are serialized as Child items, while the parent link is left
    /// out of the XML.
    /// </summary>
    [Serializable]
    public class RetrievedClassType
    {
        public RetrievedClassType()
        {
            ID = string.Empty;
            ClidrenClasses = new List<RetrievedClassType>();
            ClassName = string.Empty;
        }

        public RetrievedClassType(RetrievedClassType item)
        {
            ID = string.Empty;
            ClidrenClasses = new List<RetrievedClassType>();
            ClassName = string.Empty;
            CopyData(item);
        }

        public RetrievedClassType Clone()
        {
            return new RetrievedClassType(this);
        }
        private void CopyData(RetrievedClassType o)
        {
            if (o == null)
            {
                return;
            }
            // ParentClass is cloned first and the children afterwards, each with their own deep
            // copy.
            ID = o.ID == null ? null : String.Copy(o.ID);
            // Cloning the parent also clones the parent's children, so a deep tree is copied again
            // for each level.
            ParentClass = o.ParentClass == null ? null : o.ParentClass.Clone();
            // A null child list stays null; otherwise a new list is made and then filled below.
            ClidrenClasses = o.ClidrenClasses == null ? null : new List<RetrievedClassType>();
            ClassName = o.ClassName == null ? null : String.Copy(o.ClassName);
            if (o.ClidrenClasses != null)
            {
                foreach (RetrievedClassType loopVariable in o.ClidrenClasses)
                {
                    // Each child is cloned recursively; the cloned children still point to a
                    // separate clone of their own parent, not to this object.
                    ClidrenClasses.Add(loopVariable.Clone());
                }
            }
        }

        [System.Xml.Serialization.XmlAttribute("ID")]
        public string ID { get; set; }
        /// <summary>
        /// Left out of the XML because a parent link back up the tree would make the serializer
        /// loop; after deserialization ParentClass is null.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public RetrievedClassType ParentClass { get; set; }
        [System.Xml.Serialization.XmlArrayItem(ElementName = "Child")]
        public List<RetrievedClassType> ClidrenClasses { get; set; }

        [System.Xml.Serialization.XmlElement("ClassName")]
        public string ClassName { get; set; }
    }
}
