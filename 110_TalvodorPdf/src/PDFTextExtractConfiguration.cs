namespace Talvodor.Pdf
{
    /// <summary>
    /// Configuration text extraction flags.
    /// </summary>
    public enum PDFTextExtractConfiguration
    {
        /// <summary>
        /// Insert end of word in the text if the text state changes.
        /// </summary>
        eTECBreakTextState = 0x01,
        /// <summary>
        /// Insert end of word in the text if the graphics state changes.
        /// </summary>
        eTECBreakGraphicsState = 0x02,
        /// <summary>
        /// Insert space character to represent break.
        /// </summary>
        eTECBreakSpaceUnicode = 0x04,
        /// <summary>
        /// Optimize position between words and remove multi space word break.
        /// </summary>
        eTECPosMergeSingleSpace = 0x08,
        /// <summary>
        /// Keep multiple space word break.
        /// </summary>
        eTECPosMergeMultiSpace = 0x10
    }
}
