using System;
using System.Drawing;

namespace Plugin_PridaDex
{
    /// <summary>
    /// The plug-in's panel (not in the part; written from Plugin's calls): a status colour, a message log,
    /// and ActionFired asking the plug-in to upload (start) or download.
    /// </summary>
    public class ctrlMain : Beans.Controls.ctrl_basePlugin
    {
        public delegate void controActionEventHandler(object sender, ctrlMainArgs e);

        public event controActionEventHandler ActionFired;

        public ctrlMain()
        {
            chk_LockServices.Visible = false;
            RefreshControls();
        }

        public void SetStatus(Color color)
        {
            lbl_Status.BackColor = color;
        }

        /// <summary>Appends the message on its own line.</summary>
        public void write_message(string message)
        {
            txt_LockMessage.Visible = true;
            txt_LockMessage.Text = txt_LockMessage.Text.Length > 0 ? txt_LockMessage.Text + Environment.NewLine + message : message;
        }

        public new void RefreshControls()
        {
            load(false);
        }

        protected void OnActionFired(PluginOperation operation)
        {
            ActionFired?.Invoke(this, new ctrlMainArgs(operation));
        }
    }

    public enum PluginOperation
    {
        UPLOAD,
        DOWNLOAD
    }

    public class ctrlMainArgs : EventArgs
    {
        public ctrlMainArgs(PluginOperation operationType)
        {
            OperationType = operationType;
        }

        public PluginOperation OperationType { get; set; }
    }
}
