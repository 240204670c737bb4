using System.Drawing;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using System.ComponentModel.Design;
using System.Security.Policy;
using System.Windows.Forms;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;
namespace PelvaFen
{
    /// <summary>
    /// Formato di stampa pagina pdf
    /// </summary>   
	public enum PageOrientation : short
	{
		/// <summary>
		/// Zero is the value of any unassigned PageOrientation, so Default stands for "not chosen"
		/// and is kept apart from Portrait and Landscape.
		/// </summary>
		Default = 0,
        /// <summary>
        /// Stampa verticale
        /// </summary>
		Portrait = 1,
        /// <summary>
        /// Stampa Orizontale
        /// </summary>
		Landscape = 2,
	}

    /// <summary>
    /// Codici di errore
    /// </summary>
	public enum PdfPrintEngineErrorCode : short
	{
        /// <summary>
        /// Codes start at 1, so zero, the value of an unassigned variable, matches no listed error.
        /// </summary>
        ERR_LOCATE_LIB = 1,
		ERR_UNLOCK_LIB = 2,
		ERR_DISPOSE_LIB = 3,
        /// <summary>
        /// eccezione generica
        /// </summary>
		ERR_GENERIC = 4,
        /// <summary>
        /// eccezione durante il caricamento del file
        /// </summary>
		ERR_LOADING_FILE = 5,
		/// <summary>
		/// These numbers equal those of the same names in PdfRenderEngineErrorCode; renumbering
		/// only one enum breaks that match.
		/// </summary>
		ERR_LOADING_STREAM = 6,
	}

    /// <summary>
    /// Settaggi di stampa
    /// </summary>
	public enum PdfPrintEngineSettingsCode : short
	{
        /// <summary>
        /// formato della carta
        /// </summary>
        Pape_size = 1,
        /// <summary>
        /// Lunghezza carta
        /// </summary>
		Paper_length = 2,
        /// <summary>
        /// Larghezza carta
        /// </summary>
		Paper_width = 3,
        /// <summary>
        /// Numero di copie 
        /// </summary>
		Copies = 4,
		/// <summary>
		/// Each setting has a fixed short value, so reordering members does not change the number a
		/// name maps to; changing a value does.
		/// </summary>
		Print_quality = 5,
		Color = 6,
		Duplex = 7,
		Collate = 8,
		Defaul_source = 9,
		Media_type = 10,
        /// <summary>
        /// Orientamente stampa Vertiale/Orrizzontale
        /// </summary>
		Orientation = 11,
	}

    /// <summary>
    /// Codici di errore
    /// </summary>
	public enum PdfRenderEngineErrorCode : short
	{
        /// <summary>
        /// Codes start at 1, so zero, the value of an unassigned variable, matches no listed error.
        /// </summary>
        ERR_LOCATE_LIB = 1,
		ERR_UNLOCK_LIB = 2,
		ERR_DISPOSE_LIB = 3,
        /// <summary>
        /// eccezione generica
        /// </summary>
		ERR_GENERIC = 4,
        /// <summary>
        /// errore durante il caricamento di un file
        /// </summary>
		ERR_LOADING_FILE = 5,
		/// <summary>
		/// These numbers equal those of the same names in PdfPrintEngineErrorCode; renumbering only
		/// one enum breaks that match.
		/// </summary>
		ERR_LOADING_STREAM = 6,
	}

    /// <summary>
    /// Formati immagine di salvataggio
    /// </summary>
	public enum PdfRenderImageFormat
	{
        /// <summary>
        /// formato bmp
        /// </summary>
		BMP,
        /// <summary>
        /// Formato Jpeg
        /// </summary>
		JPEG,
        /// <summary>
        /// Formato Wmf
        /// </summary>
		WMF,
        /// <summary>
        /// Formato Emf
        /// </summary>
		EMF,
        /// <summary>
        /// Formato Eps
        /// </summary>
		EPS,
        /// <summary>
        /// Formato Png
        /// </summary>
		PNG,
        /// <summary>
        /// Formato Gif
        /// </summary>
		GIF,
        /// <summary>
        /// Formato Tiff
        /// </summary>
		TIFF,
        /// <summary>
        /// Formato EmfPlus
        /// </summary>
		EMF_PLUS,
        /// <summary>
        /// Formato Html5
        /// </summary>
		HTML5,
        /// <summary>
        /// Formato G4Tiff
        /// </summary>
		G4_TIFF,
	}
}
