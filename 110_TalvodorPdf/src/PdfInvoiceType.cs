namespace Talvodor.Pdf
{
    ///
    /// <summary>
    ///  PDF invoice type
    /// </summary>
    ///
    public enum PDFInvoiceType
    {
        ///
        /// <summary>
        /// All ZUGFeRD values.
        /// </summary>
        ///
        ePDFInvoiceZugferd = 0x7E0FF, // all ZUGFeRD values
        ///
        /// <summary>
        /// All FacturX values.
        /// </summary>
        ///
        ePDFInvoiceFacturX = 0x1F00, // all FacturX values
        ///
        /// <summary>
        /// ZUGFeRD 1.0 Basic.
        /// </summary>
        ///
        ePDFInvoiceZugferd1p0Basic = 0x00001, // ZUGFeRD 1p0 Basic
        ///
        /// <summary>
        /// ZUGFeRD 1.0 Comfort.
        /// </summary>
        ///
        ePDFInvoiceZugferd1p0Comfort = 0x00002, // ZUGFeRD 1p0 Comfort
        ///
        /// <summary>
        /// ZUGFeRD 1.0 Extended.
        /// </summary>
        ///
        ePDFInvoiceZugferd1p0Extended = 0x00004, // ZUGFeRD 1p0 Extended
        ///
        /// <summary>
        /// ZUGFeRD 2.0 Minimum.
        /// </summary>
        ///
        ePDFInvoiceZugferd2p0Minimum = 0x00008, // ZUGFeRD 2p0 Minimum
        ///
        /// <summary>
        /// ZUGFeRD 2.0 Basic WL.
        /// </summary>
        ///
        ePDFInvoiceZugferd2p0BasicWL = 0x00010, // ZUGFeRD 2p0 Basic WL
        ///
        /// <summary>
        /// ZUGFeRD 2.0 Basic.
        /// </summary>
        ///
        ePDFInvoiceZugferd2p0Basic = 0x00020, // ZUGFeRD 2p0 Basic
        ///
        /// <summary>
        /// ZUGFeRD 2.0 En16931.
        /// </summary>
        ///
        ePDFInvoiceZugferd2p0EN16931 = 0x00040, // ZUGFeRD 2p0 En16931
        ///
        /// <summary>
        /// ZUGFeRD 2.0 Extended.
        /// </summary>
        ///
        ePDFInvoiceZugferd2p0Extended = 0x00080, // ZUGFeRD 2p0 Extended
        ///
        /// <summary>
        /// FacturX 1.0 Minimum.
        /// </summary>
        ///
        ePDFInvoiceFacturX1p0Minimum = 0x00100, // FacturX 1p0 Minimum
        ///
        /// <summary>
        /// FacturX 1.0 BasicWL.
        /// </summary>
        ///
        ePDFInvoiceFacturX1p0BasicWL = 0x00200, // FacturX 1p0 BasicWL
        ///
        /// <summary>
        /// FacturX 1.0 Basic.
        /// </summary>
        ///
        ePDFInvoiceFacturX1p0Basic = 0x00400, // FacturX 1p0 Basic
        ///
        /// <summary>
        /// FacturX 1.0 En16931.
        /// </summary>
        ///
        ePDFInvoiceFacturX1p0EN16931 = 0x00800, // FacturX 1p0 En16931
        ///
        /// <summary>
        /// FacturX 1.0 Extended.
        /// </summary>
        ///
        ePDFInvoiceFacturX1p0Extended = 0x01000, // FacturX 1p0 Extended
        ///
        /// <summary>
        /// ZUGFeRD 2.1 Minimum.
        /// </summary>
        ///
        ePDFInvoiceZugferd2p1Minimum = 0x2000, // ZUGFeRD 2p1 Minimum
        ///
        /// <summary>
        /// ZUGFeRD 2.1 BasicWL.
        /// </summary>
        ///
        ePDFInvoiceZugferd2p1BasicWL = 0x4000, // ZUGFeRD 2p1 Basic WL
        ///
        /// <summary>
        /// ZUGFeRD 2.1 Basic.
        /// </summary>
        ///
        ePDFInvoiceZugferd2p1Basic = 0x8000, // ZUGFeRD 2p1 Basic
        ///
        /// <summary>
        /// ZUGFeRD 2.1 En16931.
        /// </summary>
        ///
        ePDFInvoiceZugferd2p1EN16931 = 0x10000, // ZUGFeRD 2p1 En16931
        ///
        /// <summary>
        /// ZUGFeRD 2.1 Extended.
        /// </summary>
        ///
        ePDFInvoiceZugferd2p1Extended = 0x20000, // ZUGFeRD 2p1 Extended
        ///
        /// <summary>
        /// ZUGFeRD 2.1 XRechnung.
        /// </summary>
        ///
        ePDFInvoiceZugferd2p1XRechnung = 0x40000, // ZUGFeRD 2p1 XRechnung
    }
}
