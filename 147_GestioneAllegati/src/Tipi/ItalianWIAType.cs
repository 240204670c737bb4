/*
 * Wraps a WIA intent value and renders it as an Italian label. Unlike ItalianPixelType, Tipo has a
 * setter and can be set to null, and there is no Equals override, so instances compare by
 * reference.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GestioneAllegati.Tipi
{
    public class ItalianWIAType
    {
        Nullable<int> tipo;
       
        public ItalianWIAType(int pixelType)
        {
            tipo = new Nullable<int>(pixelType);
        }
        
        public Nullable<int> Tipo
        {
            get { return tipo; }
            set { tipo = value; }

        }
        public override string ToString()
        {
            if (tipo.HasValue)
            {
                // Matches whole values only: a combined intent such as 65537 (colour 1 plus
                // minimize size 65536) hits no case and gives an empty string, as null does.
                switch (tipo.GetValueOrDefault())
                {
                    case ((int)WiaConstants.WIA_INTENT_IMAGE_TYPE_COLOR): return "Colore";
                    case ((int)WiaConstants.WIA_INTENT_IMAGE_TYPE_GRAYSCALE): return "Scala di Grigi";
                    case ((int)WiaConstants.WIA_INTENT_IMAGE_TYPE_TEXT): return "Bianco e nero";
                    case ((int)WiaConstants.WIA_INTENT_MINIMIZE_SIZE): return "Dimensione minima";
                    case ((int)WiaConstants.WIA_INTENT_MAXIMIZE_QUALITY): return "Qualità massima";

                }
                return "";
            }
            return "";
        }

    }
}
