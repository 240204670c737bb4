using System;
using System.Windows.Forms;

namespace Elvetia.Security {
    /// <summary>
    /// Asks the user for the smart card PIN. OK closes with DialogResult.OK and PIN holds the text
    /// typed; Annulla closes with DialogResult.Cancel.
    /// </summary>
    public partial class frmPIN : Form {
        public frmPIN() {
            InitializeComponent();
        }

        public string PIN {
            get { return txtPIN.Text; }
        }
    }
}
