using System;

namespace Talvodor.Pdf
{
    ///
    /// <summary>
    /// PDF recovery options.
    ///  <para>
    /// Some properties of PDF documents depend on the application environment. 
    /// For example the position of a form field on a screen may depend on the screen resolution, 
    /// the document name may depend on the operating system, and so on. 
    /// This is why importing and exporting of PDF form fields, document metadata and bookmarks takes 
    /// important role in Prisavo SDK.
    /// </para>
    /// </summary>
    ///
    [Flags]
    public enum PDFRecoveryOption
    {
      ///
      /// <summary>
      /// Allow to recover xref table while opening the damaged PDF document.
      /// </summary>
      ///
      eRecoverXREF = 0x0001,
        ///
        /// <summary>
        /// Allow to recover pages object and page tree where they are missing. Will try find all pages in the file.
        /// </summary>
        ///
        eRecoverPages = 0x0002,
        ///
        /// <summary>
        /// Deprecated in Version 4.7
        /// 
        /// This option has no effect and will be removed in future versions"
        /// </summary>
        ///
        [Obsolete("Deprecated in Version 4.7. This option has no effect and will be removed in future versions")]
        eRecoverImages = 0x0004
    }
}
