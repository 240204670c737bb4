/*
 * A plugin user control that turns button clicks into ControlAction requests, raised through the
 * ActionFired event and wrapped in a ctrlMainArgs. The constructor builds the layout and reloads
 * the inherited controls through load(false). It shows the stop/restart button only in debug mode.
 * write_message lets the host append status lines to the inherited message box, or clear and hide
 * it. enableButton turns both buttons on or off together.
 */
using Beans.Controls;
using DAO.Millewin;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Plugin_SyncPortable
{   
    /// <summary>
    /// Carries the requested ControlAction to ActionFired subscribers. The parameterless
    /// constructor leaves it at the enum's default value.
    /// </summary>
    public class ctrlMainArgs : EventArgs
    {
        private ControlAction _operationType;

        public ctrlMainArgs() { }
        public ctrlMainArgs(ControlAction operationType)
        {
            this._operationType = operationType;
        }

        public ControlAction OperationType
        {
            get
            {
                return _operationType;
            }
            set
            {
                _operationType = value;
            }
        }
    }

    public partial class ctrlMain : ctrl_basePlugin
    {
        public delegate void controActionEventHandler(object sender, ctrlMainArgs e);

        private System.ComponentModel.IContainer components = null;
        public ctrlMain()
        {
            InitializeComponent();
            RefreshControls();
            var debug = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "debug");
            // The button shows only when the "debug" resource under "mw_gate" is "yes" in any
            // letter case. A null or empty value hides it.
            btn_Arresta_Avvia.Visible = !string.IsNullOrEmpty(debug) && debug.ToLower().Equals("yes");
        }


        /// <summary>
        /// A null or empty message clears the box and hides it. Otherwise the message is appended
        /// on its own line, so text "a" plus message "b" becomes "a", a newline, then "b".
        /// backColor is a color name read by Color.FromName.
        /// </summary>
        public void write_message(string message, string backColor = null)
        {
            if (string.IsNullOrEmpty(message))
            {
                txt_LockMessage.Text = message;
                txt_LockMessage.Visible = false;
                return;
            }
            txt_LockMessage.Text += (((txt_LockMessage.Text.Length > 0) ? Environment.NewLine : string.Empty) + message);
            txt_LockMessage.Visible = true;
            if (backColor != null)
            {
                txt_LockMessage.BackColor = Color.FromName(backColor);
            }
        }

        public void RefreshControls()
        {
            load(false);
        }

        #region evt event
        private void btn_check_update_Click(object sender, EventArgs e)
        {
            ActionFired.Invoke(this, new ctrlMainArgs(ControlAction.update));
        }

        private void btn_primo_invio_Click(object sender, EventArgs e)
        {
            ActionFired.Invoke(this, new ctrlMainArgs(ControlAction.force));
        }

        private bool _stopService = false;

        /// <summary>
        /// Toggles the sending: the first click stops it (disable), the next starts it again (enable).
        /// </summary>
        private void btn_Arresta_Avvia_Click(object sender, EventArgs e)
        {
            // The flag starts false, so the first click requests disable and relabels the button
            // for restart. The second click requests enable.
            _stopService = !_stopService;
            btn_Arresta_Avvia.Text = _stopService ? "Riavvia Invio pazienti su cloud" : "Arresta Invio pazienti su cloud";
            ActionFired.Invoke(this, new ctrlMainArgs(_stopService ? ControlAction.disable : ControlAction.enable));
        }

        public void enableButton(bool value)
        {
            btn_Arresta_Avvia.Enabled = value;
            btn_check_update.Enabled = value;
        }

        #endregion
        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        public event controActionEventHandler ActionFired;
        private Button btn_check_update;
        private Button btn_Arresta_Avvia;
        /// <summary>
        /// Each SetChildIndex(..., 0) moves that control to the front, so btn_Arresta_Avvia, set
        /// last, ends on top.
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_check_update = new System.Windows.Forms.Button();
            this.btn_Arresta_Avvia = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_Status
            // 
            this.lbl_Status.Size = new System.Drawing.Size(50, 52);
            // 
            // txt_LockMessage
            // 
            this.txt_LockMessage.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_LockMessage.Location = new System.Drawing.Point(-1, 60);
            this.txt_LockMessage.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txt_LockMessage.Size = new System.Drawing.Size(226, 132);
            // 
            // btn_check_update
            // 
            this.btn_check_update.Location = new System.Drawing.Point(3, 5);
            this.btn_check_update.Name = "btn_check_update";
            this.btn_check_update.Size = new System.Drawing.Size(162, 23);
            this.btn_check_update.TabIndex = 13;
            this.btn_check_update.Text = "Controlla aggiornamenti";
            this.btn_check_update.UseVisualStyleBackColor = true;
            this.btn_check_update.Click += new System.EventHandler(this.btn_check_update_Click);
            // 
            // btn_Arresta_Avvia
            // 
            this.btn_Arresta_Avvia.Location = new System.Drawing.Point(3, 31);
            this.btn_Arresta_Avvia.Name = "btn_Arresta_Avvia";
            this.btn_Arresta_Avvia.Size = new System.Drawing.Size(162, 23);
            this.btn_Arresta_Avvia.TabIndex = 15;
            this.btn_Arresta_Avvia.Text = "Arresta Invio pazienti su cloud";
            this.btn_Arresta_Avvia.UseVisualStyleBackColor = true;
            this.btn_Arresta_Avvia.Click += new System.EventHandler(this.btn_Arresta_Avvia_Click);
            // 
            // ctrlMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btn_Arresta_Avvia);
            this.Controls.Add(this.btn_check_update);
            this.Name = "ctrlMain";
            this.Controls.SetChildIndex(this.chk_LockServices, 0);
            this.Controls.SetChildIndex(this.txt_LockMessage, 0);
            this.Controls.SetChildIndex(this.lbl_Status, 0);
            this.Controls.SetChildIndex(this.btn_check_update, 0);
            this.Controls.SetChildIndex(this.btn_Arresta_Avvia, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
