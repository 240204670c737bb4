/*
 * Plugin control that turns its two button clicks into ActionFired events carrying a
 * ControlAction, and shows stacked status text in txt_LockMessage. The toggle button flips
 * _stopService, relabels itself and raises disable or enable to match, while the update button
 * raises update on every click. The constructor builds the layout and loads the base state, then
 * shows the toggle button only when the mw_gate debug resource reads yes.
 */
using System;
using System.Windows.Forms;
using U = Eu.Teltaza.MilleCommons.Utility;
using MB= Eu.Teltaza.MilleCommons.Beans;
using DAO;
using DAO.Millewin;
using Beans;


namespace Plugin_SyncML
{  
    public partial class ctrlMain : Beans.Controls.ctrl_basePlugin
    {
        /// <summary>
        /// Starts false, so the first toggle click sends disable and the next sends enable.
        /// </summary>
        bool _stopService = false;
        /**
 * This delegated function is used to declare the fired event that has to be declared into the constroller 
 * where the events are captured for further processing
 */
        public delegate void controActionEventHandler(object sender, ctrlMainArgs e);
        public event controActionEventHandler ActionFired = null;


       
    

        public ctrlMain()
       : base()
        {

            InitializeComponent();

            RefreshControls();
            String msg = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "debug");
            // The comparison ignores case, so "YES" also shows the button; a null or empty
            // resource keeps it hidden.
            btn_Arresta_Avvia.Visible = (!string.IsNullOrEmpty(msg) && msg.ToLower().Equals("yes"));
        }

        /// <summary>
        /// A null or empty message clears and hides the box; any other message is appended on its
        /// own line, so text builds up until cleared. A non-null backColor is a colour name passed
        /// to Color.FromName; null keeps the current colour.
        /// </summary>
        public void write_message(string message, string backColor = null)
        {
            if (string.IsNullOrEmpty(message))
            {
                this.txt_LockMessage.Text = message;
                this.txt_LockMessage.Visible = false;
                return;
            }

            this.txt_LockMessage.Text += (this.txt_LockMessage.Text.Length > 0 ? Environment.NewLine : string.Empty) + message;
            this.txt_LockMessage.Visible = true;
            if (backColor != null)
            {
                this.txt_LockMessage.BackColor = System.Drawing.Color.FromName(backColor);
            }
        }

        new public void RefreshControls()
       {
            base.load(false);

        }
        private void btn_check_update_Click(object sender, EventArgs e)
        {
            // ActionFired is invoked with no null check, so a handler must be attached before
            // either button is clicked.
            this.ActionFired(this, new ctrlMainArgs(ControlAction.update));
        }

        private void btn_Arresta_Avvia_Click(object sender, EventArgs e)
        {
            _stopService = !_stopService;
            btn_Arresta_Avvia.Text = _stopService ?  "Riavvia Invio pazienti su cloud" : "Arresta Invio pazienti su cloud";
            this.ActionFired(this, new ctrlMainArgs(_stopService ? ControlAction.disable : ControlAction.enable));
        }

        public void enableButton(bool value)
        {
            btn_Arresta_Avvia.Enabled = value;
            btn_check_update.Enabled = value;
        }
    }
    public class ctrlMainArgs : EventArgs
    {
        /// <summary>
        /// Keeps update when the parameterless constructor is used.
        /// </summary>
        ControlAction _operationType = ControlAction.update;

        public ctrlMainArgs() : base() { }

        public ctrlMainArgs(ControlAction operationType): base()
        {
            this._operationType = operationType;
        }

        public ControlAction OperationType
        {
            get { return this._operationType; }
            set { this._operationType = value; }
        }
    }

}
