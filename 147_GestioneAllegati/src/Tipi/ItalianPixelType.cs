/*
 * Wraps an unsigned 16-bit pixel-type code and renders it as an Italian label. The constructor
 * always sets a value, so Tipo is never null on an instance built here. Equals and GetHashCode
 * compare by code alone, so two wrappers of the same code count as equal in lookups.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GestioneAllegati.Tipi
{
    public class ItalianPixelType
    {
        Nullable<ushort> tipo;

        public Nullable<ushort> Tipo
        {
            get { return tipo; }
        }

        public ItalianPixelType(UInt16 pixelType)
        {
            tipo = new Nullable<ushort>(pixelType);
        }

        public override string ToString()
        {
            if (tipo.HasValue)
            {
                // Codes 0 to 11 and 16 have labels. Any other code, such as 12, falls out of the
                // switch and yields an empty string.
                switch (tipo.GetValueOrDefault())
                {
                    case (0): return "Bianco e nero";
                    case (1): return "Scala di Grigi";
                    case (2): return "Colore RGB";
                    case (3): return "Palette";
                    case (4): return "Tricromia CMY";
                    case (5): return "Quadricromia CMYK";
                    case (6): return "YUV (PAL)";
                    case (7): return "YUVK (Quadricromia PAL)";
                    case (8): return "Colore CieXYZ";
                    case (9): return "Colore Lab (Photoshop)";
                    case (10): return "Colore SRGB";
                    case (11): return "Colore SCRGB";
                    case (16): return "Infrarosso";

                }
                return "";
            }
            return "";
        }

        public override bool Equals(object obj)
        {
            if (obj == null || this.GetType() != obj.GetType())
                return false;

            // Requires the exact same runtime type, so a subclass instance never equals a base
            // instance with the same code.
            return ((ItalianPixelType)obj).Tipo == tipo;
        }

        public override int GetHashCode()
        {
            return tipo.GetHashCode();
        }

    }
}
