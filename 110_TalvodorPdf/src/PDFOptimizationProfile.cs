namespace Talvodor.Pdf
{
    /// <summary>
    /// Optimization profile.
    /// </summary>

    public enum PDFOptimizationProfile
    {
        /// <summary>
        /// Default optimization profile.
        /// </summary>
        eOptimizationProfileDefault,
        /// <summary>
        /// Web optimization profile.
        /// </summary>
        eOptimizationProfileWeb,
        /// <summary>
        /// Print optimization profile.
        /// </summary>
        eOptimizationProfilePrint,
        /// <summary>
        /// Max profile.
        /// </summary>
        eOptimizationProfileMax,
        /// <summary>
        /// MRC profile.
        /// </summary>
        eOptimizationProfileMRC,
        /// <summary>
        /// Archive profile.
        /// </summary>
        eOptimizationProfileArchive
    }
}
