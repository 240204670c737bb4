using System.Collections.Generic;
using System.IO;
using MimeKit;

namespace Eu.Teltaza.MilleCommons.Utility.MIME
{
    /// <summary>
    /// Splits a MIME document (a regional reply, an exported attachment) into its leaf parts,
    /// in document order. Written from its callers; the parsing is MimeKit's.
    /// </summary>
    public static class MimeManager
    {
        public static List<MimePart> GetMimePartList(byte[] mimeData)
        {
            List<MimePart> parts = new List<MimePart>();
            using (MemoryStream stream = new MemoryStream(mimeData))
            {
                MimeEntity entity = MimeEntity.Load(stream);
                using (MimeIterator iterator = new MimeIterator(new MimeMessage(entity)))
                {
                    while (iterator.MoveNext())
                    {
                        if (iterator.Current is MimePart part)
                        {
                            parts.Add(part);
                        }
                    }
                }
            }
            return parts;
        }
    }
}
