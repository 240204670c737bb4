/*
 * Provides the plugin's WinForms control and the event arguments it raises. The constructor lays
 * out the control, loads its contents through RefreshControls and hides the lock checkbox.
 * write_message appends text to the lock-message box, and ActionFired hands subscribers a
 * ctrlMainArgs carrying a ControlAction.
 */
using Beans.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Plugin_PAI
{
    public partial class ctrlMain : ctrl_basePlugin
    {
        public event controActionEventHandler ActionFired;

        public ctrlMain()
        {
            InitializeComponent();
            RefreshControls();
            chk_LockServices.Visible = false;
        }
        /// <summary>
        /// Adds each message on a new line, with no leading blank line when the box is empty.
        /// </summary>
        public void write_message(string message)
        {
            if (txt_LockMessage.Text.Length > 0)
                txt_LockMessage.Text = txt_LockMessage.Text + Environment.NewLine + message;
            else
                txt_LockMessage.Text = message;
        }

        public void RefreshControls()
        {
            load(false);
        }



        /// <summary>
        /// Disposes the designer components container before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.txt_LockMessage.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // ctrlMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ctrlMain";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public delegate void controActionEventHandler(object sender, ctrlMainArgs e);
    }

    public class ctrlMainArgs : EventArgs
    {
        private ControlAction _operationType;

        public ctrlMainArgs() { }

        public ctrlMainArgs(ControlAction operationType)
        {
            _operationType = operationType;
        }

        public ControlAction OperationType
        {
            get { return _operationType; }
            set { _operationType = value; }
        }
    }
}
