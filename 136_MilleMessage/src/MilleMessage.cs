/*
 * Declares the state of a Windows Forms message window that can also page like a wizard: action
 * separators, layout sizes, fixed label texts, page counters, a data manager reference and the
 * designer's panels and buttons.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Eu.Teltaza.MilleCommons.Utility;
using Elvetia.Millewin.Contract;

namespace MilleMessage
{
    public partial class MilleMessage : Form
    {
        #region Variabili di istanza

        /// <summary>
        /// Public and false by default, so code outside the form can turn it on before the form
        /// closes.
        /// </summary>
        public bool _isDataManagerToDisconnectOnClose = false;

        #endregion

        #region Costanti private

        private const char IMMEDIATE_ACTION_NAME_SEPARATOR  = '=';
        /// <summary>
        /// Immediate actions use single characters as separators, while enqueued ones below use
        /// strings, with the same character for values in both.
        /// </summary>
        private const char IMMEDIATE_ACTION_VALUES_SEPARATOR = '§';

        /// <summary>
        /// Public so other classes can build or split enqueued action text in the same format.
        /// </summary>
        public  const string ENQUEUED_ACTION_NAME_SEPARATOR = " -> ";
        public  const string ENQUEUED_ACTION_VALUES_SEPARATOR = "§";

        /// <summary>
        /// Layout sizes in pixels.
        /// </summary>
        private const int ICON_WIDTH = 80;
        private const int LEFT_PADDING = 40;
        private const int CONTROLS_BOTTOM_PADDING = 10;

        private const int AUTO_SCROLL_MARGIN_WIDTH = 20;

        private const string WZD_DONTEXEC_EMPTY = "WZD_DONTEXEC_EMPTY";
        private const string WZD_DONTEXEC_FALSE = "WZD_DONTEXEC_FALSE";
        private const string WZD_DONTEXEC_EMPTY_CRED = "WZD_DONTEXEC_EMPTY_CRED";

		/// <summary>
		/// Internal so other classes in the assembly can compare selected contract types against
		/// the same texts.
		/// </summary>
		internal const string TITOLARE = "Titolare";
		internal const string SOSTITUTO = "Sostituto";
		internal const string COLLABORATORE = "Collaboratore";
		internal const string COLLABORATORE_ESTESO = "Collaboratore con diritti estesi";
		private const string LBL_TIPO_DI_CONTRATTO = "Scegli il tipo di contratto:";
		private const string LBL_DIRITTI_DEI_COLLABORATORI = "Assegna i diritti dei collaboratori:";
		#endregion

		private int _MaxHeight;

        private IconType _iconType;

        #region Campi non previsti dal Visual Designer

        private Label icoControl;

        private int _nextControlTab;

		private bool _waitForFirstClick;

		/// <summary>
		/// Starts null, unlike the reports dictionary below, so it needs an assignment before use.
		/// </summary>
		private Dictionary<string, string> _wizardEnqueuedActions;

		/// <summary>
		/// Created empty so entries can be added without a null check.
		/// </summary>
		private Dictionary<string, KeyValuePair<string, string>> _wizardEnqueuedReports
			= new Dictionary<string, KeyValuePair<string, string>>();

		private int _pageIndex;
		private int _pageCount;

		private IMillewin _dataManager;
        #endregion

        #region Controlli del Visual Designer

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label SAMPLE_lblIcon;
        private System.Windows.Forms.Panel pnlOkButton;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Panel pnlWizardButtons;
        private System.Windows.Forms.Button btnPrevious;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Panel pnlCustomButtons;
        private System.Windows.Forms.Panel pnlBody;
        private System.Windows.Forms.Label SAMPLE_label_2;
        private System.Windows.Forms.PictureBox SAMPLE_pictureBox;
        private System.Windows.Forms.Label SAMPLE_label_1;
        private System.Windows.Forms.Panel pnlHideThisMessage;
        private System.Windows.Forms.CheckBox chkHideThisMessage;

        #endregion
    }
}
