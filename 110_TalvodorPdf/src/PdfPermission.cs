using System;

namespace Talvodor.Pdf
{
    /// <summary>
    /// Document Permission. 
    /// <para>
    /// Default, unspecified. Keep the original permissions of the source or set all to default for a target document.
    ///</para>
    ///<see><cref>PDFPermission.ePermSameAsInput</cref></see>
    /// </summary>
    /// 
    [Flags]
    public enum PDFPermission
    {
        /// <summary>
        /// Print the document
        /// </summary>
        ePermPrint = 0x0004,
        /// <summary>
        /// Modify the contents of the document by operations other than those controlled by bits 4, 6 and 9
        /// </summary>
        ePermModify = 0x0008,
        /// <summary>
        /// Extract or modify text and graphics from document
        /// </summary>
        ePermCopy = 0x0010,
        /// <summary>
        /// Add or modify text annotations and interactive form fields
        /// </summary>
        ePermAnnotate = 0x0020,
        /// <summary>
        /// Fill in existing interactive form fields. This operation takes precedence over bit 6. 
        /// </summary>
        ePermFillForms = 0x0100,
        /// <summary>
        /// Extract text and graphics in support of accessibility to disabled users or for other purposes.
        /// </summary>
        ePermSupportDisabilities = 0x0200,
        /// <summary>
        /// Assemble the document (insert, rotate or delete pages and create bookmarks or thumbnail images)
        /// </summary>
        ePermAssemble = 0x0400,
        /// <summary>
        /// Print the document in a faithful representation
        /// </summary>
        ePermDigitalPrint = 0x0800,

        /// <summary>
        /// All permissions
        /// </summary>
        ePermAll = ePermDigitalPrint | ePermAssemble | ePermSupportDisabilities | ePermFillForms | ePermAnnotate | ePermCopy | ePermModify | ePermPrint,

        /// <summary>
        /// As input document
        /// </summary>
        ePermSameAsInput = -2,

        /// <summary>
        /// No encryption
        /// </summary>
        ePermNoEncryption = -1,

        /// <summary>
        /// No permissions
        /// </summary>
        ePermNone = 0
    }
}
