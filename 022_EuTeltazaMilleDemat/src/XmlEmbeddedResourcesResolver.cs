using System;
using System.Resources;
using System.Text;
using System.Xml;

namespace Eu.Teltaza.MilleDemat
{
    /// <summary>
    /// Serves the files a stylesheet includes or imports from the assembly's resources: the
    /// resource named after the file (without extension, dots as underscores), as text or bytes.
    /// A file that is not among the resources is read as the plain resolver reads it.
    /// </summary>
    public class XmlEmbeddedResourcesResolver : XmlUrlResolver
    {
        private readonly ResourceManager resourceManager;

        public XmlEmbeddedResourcesResolver(ResourceManager resourceManager)
        {
            this.resourceManager = resourceManager;
        }

        public override object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
        {
            var name = System.IO.Path.GetFileNameWithoutExtension(absoluteUri.LocalPath).Replace('.', '_');
            object resource = null;
            try { resource = resourceManager?.GetObject(name); } catch (MissingManifestResourceException) { }
            if (resource is string text)
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes(text));
            if (resource is byte[] bytes)
                return new System.IO.MemoryStream(bytes);
            return base.GetEntity(absoluteUri, role, ofObjectToReturn);
        }
    }
}
