/*
 * Id and name of one folder, written by XmlSerializer as Id and Name elements.
 */
using System;

namespace CommonLib
{
    [Serializable]
    public class FolderNameResponse
    {
        public FolderNameResponse()
        {
        }

        [System.Xml.Serialization.XmlElement("Id")]
        public string Id { get; set;}

        [System.Xml.Serialization.XmlElement("Name")]
        public string Name { get; set;}
    }
}
