/*
 * Holds a user's signature record as public fields, plus an image decoded from a stream.
 */
using System;

using System.IO;
using System.Drawing;

namespace Beans.Beans
{
    /// <summary>
    /// anagrafica firme
    /// </summary>
    public class User_firma
    {
        public String userid;
        public String modello;
        public Image immagine;
        public Int32 x, y, width, height;
        public String firma_ini;
        public DateTime data_upd, time_last;

        public void setImmagine(MemoryStream stream)
        {
            // GDI+ needs the stream kept open for as long as the image is used.
            immagine = System.Drawing.Image.FromStream(stream);
        }
    }
}
