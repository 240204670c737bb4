/*
 * Node in a tree of class entries, each with an ID, a class name, a parent link and a list of
 * child nodes. XmlSerializer writes the children as nested Child elements and skips the parent
 * link, so serialization follows the tree only downward. Clone copies the whole subtree below a
 * node, and each copied child points at its new copied parent.
 */
using CommonLib;
using System;
using System.Collections.Generic;

namespace CommonLib.API
{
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
            // ParentClass is shared with the source and the children are deep copied afterwards.
            ID = o.ID == null ? null : String.Copy(o.ID);
            // The parent link refers to the same parent object as the source node.
            ParentClass = o.ParentClass;
            // A null source list stays null in the copy, replacing the empty list the constructor
            // created; an empty source list becomes a new empty list.
            ClidrenClasses = o.ClidrenClasses == null ? null : new List<RetrievedClassType>();
            ClassName = o.ClassName == null ? null : String.Copy(o.ClassName);
            if (o.ClidrenClasses != null)
            {
                // Entries must be non-null, because Clone is called on each one; the recursion
                // goes as deep as the subtree.
                foreach (RetrievedClassType loopVariable in o.ClidrenClasses)
                {
                    // Each child is cloned recursively; the cloned children point to this object.
                    RetrievedClassType child = loopVariable.Clone();
                    child.ParentClass = this;
                    ClidrenClasses.Add(child);
                }
            }
        }

        [System.Xml.Serialization.XmlAttribute("ID")]
        public string ID { get; set; }
        /// <summary>
        /// After XML deserialization this stays null, since the serializer neither writes nor reads
        /// it.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public RetrievedClassType ParentClass { get; set; }
        [System.Xml.Serialization.XmlArrayItem(ElementName = "Child")]
        public List<RetrievedClassType> ClidrenClasses { get; set; }

        [System.Xml.Serialization.XmlElement("ClassName")]
        public string ClassName { get; set; }
    }
}
