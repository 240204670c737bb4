/*
 * Serializable data holder for CodiceRegione, CodiceAsl and DescrizioneAsl, with no behaviour of
 * its own.
 */
using System;

namespace Eu.Teltaza.BrisaRex
{
    [Serializable]
    public class Asl
    {
        public Int32? CodiceRegione;

        public Int32? CodiceAsl;

        public String DescrizioneAsl;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public Asl()
        {
            // The description starts as an empty string rather than null, while both nullable
            // codes stay null until assigned.
            DescrizioneAsl = string.Empty;
        }
    }
}
