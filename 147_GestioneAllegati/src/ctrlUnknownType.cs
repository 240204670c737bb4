using System.Windows.Forms;

namespace GestioneAllegati
{
    /// <summary>
    /// Controllo usato per visualizzare un messaggio di solo testo quando il file è corrotto o la relativa anteprima non può essere visualizzata
    /// </summary>
    public partial class ctrlUnknownType : UserControl
    {

        /// <summary>
        /// The control holds only a fixed warning label and has no data or behaviour of its own.
        /// </summary>
        public ctrlUnknownType()
        {
            InitializeComponent();
        }
	}
}
