namespace Talvodor.Pdf
{
    ///
    /// <summary>
    ///  Page box.
    /// </summary>
    ///
    public enum PDFPageBox
    {
        ///
        /// <summary>
        /// Page art size.
        /// </summary>
        ///
        ePageBoxArt = 0,
        ///
        /// <summary>
        /// Page bleed size.
        /// </summary>
        ///
        ePageBoxBleed = 1,
        ///
        /// <summary>
        /// Page crop size.
        /// </summary>
        ///
        ePageBoxCrop = 2,
        ///
        /// <summary>
        /// Page media size.
        /// </summary>
        ///
        ePageBoxMedia = 3,
        ///
        /// <summary>
        /// Page trim size.
        /// </summary>
        ///
        ePageBoxTrim = 4,
    }
}
