/*
 * Content with an extra ID, written as a ContentID XML attribute and copied along with the
 * inherited fields when the source is itself a RetrievedContent.
 */
using CommonLib;
using System;

namespace CommonLib.API
{
    [Serializable]
    public class RetrievedContent : Content
    {
        public RetrievedContent() : base()
        {
            ID = string.Empty;
        }

        /// <summary>
        /// A plain Content source has no ID, so the copy keeps the empty ID and takes only the
        /// inherited fields.
        /// </summary>
        public RetrievedContent(Content item)
        {
            ID = string.Empty;
            CopyData(item);
        }

        public RetrievedContent(RetrievedContent item)
        {
            ID = string.Empty;
            CopyData(item);
        }

        /// <summary>
        /// Hides Content.Clone, so it runs only when the call is made through a RetrievedContent
        /// reference.
        /// </summary>
        public new RetrievedContent Clone()
        {
            return new RetrievedContent(this);
        }
        private void CopyData(RetrievedContent o)
        {
            if (o == null)
            {
                return;
            }
            base.CopyData(o);
            ID = o.ID == null ? null : String.Copy(o.ID);
        }
        private void CopyData(Content o)
        {
            if (o == null)
            {
                return;
            }
            base.CopyData(o);
        }
        [System.Xml.Serialization.XmlAttribute("ContentID")]
        public string ID { get; set; }
    }
}
