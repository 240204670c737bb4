namespace Talvodor.Pdf
{
    ///
    /// <summary>
    ///  Page orientation
    /// </summary>
    ///
    public enum PDFOrientation
    {
        ///
        /// <summary>
        /// Undefined page orientation.
        /// </summary>
        ///
        eOrientationUndef = 0,
        ///
        /// <summary>
        /// Top left orientation.
        /// </summary>
        ///
        eOrientationTopLeft = 1,
        ///
        /// <summary>
        /// Top right orientation.
        /// </summary>
        ///
        eOrientationTopRight = 2,
        ///
        /// <summary>
        /// Bottom right orientation.
        /// </summary>
        ///
        eOrientationBottomRight = 3,
        ///
        /// <summary>
        /// Bottom left orientation.
        /// </summary>
        ///
        eOrientationBottomLeft = 4,
        ///
        /// <summary>
        /// Left top orientation.
        /// </summary>
        ///
        eOrientationLeftTop = 5,
        ///
        /// <summary>
        /// Right top orientation.
        /// </summary>
        ///
        eOrientationRightTop = 6,
        ///
        /// <summary>
        /// Right bottom orientation.
        /// </summary>
        ///
        eOrientationRightBottom = 7,
        ///
        /// <summary>
        /// Left bottom orientation.
        /// </summary>
        ///
        eOrientationLeftBottom = 8
    }
}
