using System;

namespace Talvodor.Pdf
{
    /// <summary>
    /// PDF strip document info options.
    /// </summary>
    [Flags]
    public enum PDFStripType
    {
        /// <summary>
        /// Used on input. Process the first thread dictionary.
        /// </summary>
        eStripThreads = 0x00000001,
        /// <summary>
        /// Used on input. Ignore metadata.
        /// </summary>
        eStripMetadata = 0x00000002,
        /// <summary>
        /// Used on input. Ignore piece-info dictionaries.
        /// </summary>
        eStripPieceInfo = 0x00000004,
        /// <summary>
        /// Used on input. Ignore existing tag trees.
        /// </summary>
        eStripStructTree = 0x00000008,
        /// <summary>
        /// Used on input. Replace existing tumbnails.
        /// </summary>
        eStripThumb = 0x00000010,
        /// <summary>
        /// Used on input. Override existing optional content flag.
        /// </summary>
        eStripSpider = 0x00000020,
        /// <summary>
        /// Used on input. Override existing alternate dictionaries.
        /// </summary>
        eStripAlternates = 0x00000040,
        /// <summary>
        /// Used on input. Override existing interactive form fields. 
        /// </summary>
        eStripForms = 0x00000080,
        /// <summary>
        /// Used on input. Remove links.
        /// </summary>
        eStripLinks = 0x0000100,
        /// <summary>
        /// Used on input. Remove annotations.
        /// </summary>
        eStripAnnots = 0x00000200,
        /// <summary>
        /// Used on input. Remove annotations and forms.
        /// </summary>
        eStripFormsAnnots = 0x00000380,
        /// <summary>
        /// Used on input. Remove output intents.
        /// </summary>
        eStripOutputIntents = 0x00000400,
        /// <summary>
        /// Used on input. Remove invisible annotations.
        /// </summary>
        eStripInvisibleAnnots = 0x00000800,
        /// <summary>
        /// Used on input. Process all available dictionaries.
        /// </summary>
        eStripAll = 0x00000FFF,
    }
}
