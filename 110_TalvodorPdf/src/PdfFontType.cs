using System;

namespace Talvodor.Pdf
{
    /// <summary>
    /// Font file format type.
    /// </summary>
    [Flags]
    public enum PDFFontType
    {
        /// <summary>
        /// Type 1 font.
        /// </summary>
        eFontType1 = 1,
        /// <summary>
        /// TrueType font.
        /// </summary>
        eFontTrueType = 2,
        /// <summary>
        /// CFF font.
        /// </summary>
        eFontCFF = 4,
        /// <summary>
        /// Type 3 font.
        /// </summary>
        eFontType3 = 8,
    }
}
