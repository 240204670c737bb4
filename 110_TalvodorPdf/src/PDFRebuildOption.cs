using System;

namespace Talvodor.Pdf
{
    /// <summary>
    /// PDF rebuild options.
    /// </summary>
    [Flags]
    public enum PDFRebuildOption
    {
        /// <summary>
        /// Rebuild invalid streams in order to fix errors like invalid length.
        /// </summary>
        eRebuildStreams = 0x0001,
        /// <summary>
        /// Rebuild fonts containing the Type 2 and Type CIDfontType2 subtypes.
        /// </summary>
        eRebuildFonts = 0x0002,
        /// <summary>
        /// Automatically convert CFF subtypes to Type 1 fonts.
        /// </summary>
        eRebuildFontsAsType1 = 0x0004,
    }
}
