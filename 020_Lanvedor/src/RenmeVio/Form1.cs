/*
 * Builds a hidden, minimized form whose constructor opens the extractor GUI with "TorlaVex" and
 * Lanvedor.AVACS.dll.
 */
using MilleExtractor;
using System.Windows.Forms;

namespace RenmeVio
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
            Visible = false;
            ExtractorGUI.OpenGUI("TorlaVex", "", "", "Lanvedor.AVACS.dll", "", "");
        }
    }
}
