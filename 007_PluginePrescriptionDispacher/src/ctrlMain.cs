/*
 * A Windows Forms plugin panel that turns two button clicks into action requests for whatever code
 * subscribes to its ActionFired event. The check-update button sends the update action and the
 * first-send button sends the force action, each wrapped in a ctrlMainArgs. The first-send button
 * is enabled only when two registry flags both read "true". write_message appends text lines to
 * the inherited message box. Construction builds the controls first and then runs RefreshControls.
 */
using System;
using System.Drawing;
using System.ComponentModel;

using System.Windows.Forms;

using Beans;
using Beans.Controls;
using Microsoft.Win32;
using System.Net.NetworkInformation;

namespace Plugin_ePrescriptionDispacher
{
    /// <summary>
    /// Descrizione di riepilogo per ctrlMain.
    /// </summary>
    public partial class ctrlMain : ctrl_basePlugin
    {
        #region ActionFired
        /// <summary>
        /// delegato del controller associato alle azioni proveniente dal plugin e intercettato dal service
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void controActionEventHandler(object sender, ctrlMainArgs e);

        /// <summary>
        /// evento relativo alle azioni richieste dal plugin al service
        /// </summary>
        private controActionEventHandler ActionChanged;

        /// <summary>
        /// evento relativo alle azioni richieste dal plugin al service
        /// </summary>
        public event controActionEventHandler ActionFired
        {
            // Builds the combined delegate and swaps it in with Interlocked.CompareExchange. If
            // another thread changed ActionChanged in the meantime, the loop retries, so
            // concurrent subscriptions are not lost and no lock is taken.
            add
            {

                controActionEventHandler handler = ActionChanged;
                controActionEventHandler wasHandler;
                do
                {
                    wasHandler = handler;
                    controActionEventHandler newHandler = (controActionEventHandler)System.Delegate.Combine(wasHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange<controActionEventHandler>(ref ActionChanged, newHandler, wasHandler);
                } while (handler != wasHandler);
            }
            // Uses the same compare-and-retry loop with Delegate.Remove. Removing a handler that
            // was never added leaves the list as it was.
            remove
            {
                controActionEventHandler handler = ActionChanged;
                controActionEventHandler wasHandler;
                do
                {
                    wasHandler = handler;
                    controActionEventHandler newHandler = (controActionEventHandler)System.Delegate.Remove(wasHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange<controActionEventHandler>(ref ActionChanged, newHandler, wasHandler);
                } while (handler != wasHandler);
            }
        }
        #endregion ActionFired
        /// <summary>
        /// Disposed in Dispose only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public ctrlMain()
        {
            // Creates the two buttons and lays out the inherited controls before RefreshControls
            // calls the base load with false.
            InitializeComponent();

            RefreshControls();

        }

        #region workers
        public void write_message(string message)
        {
            // When the box already has text, the message goes on a new line. When it is empty, the
            // message replaces it, so the text never starts with a blank line.
            if (txt_LockMessage.Text.Length > 0)  txt_LockMessage.Text = txt_LockMessage.Text + Environment.NewLine + message;
            else txt_LockMessage.Text = message;
        }

        public void RefreshControls()
        {
            load(false);
        }

        /// <summary>
        /// The result is read once, when InitializeComponent sets the force button's Enabled.
        /// </summary>
        private static bool isPossiblePrimoInvio()
        {
            RegistryKey local_machine = Registry.LocalMachine;
            try
            {
                RegistryKey parent = local_machine.OpenSubKey("SOFTWARE\\Elvetia-Teltaza");
                // Both values are compared in lower case, so "True" also passes. A missing key or
                // value makes a call on null throw, and the empty catch turns that into false.
                if ("true".Equals(parent.GetValue("primo_invio_enabled").ToString().ToLower()) && "true".Equals(parent.GetValue("SYNC_Enabled").ToString().ToLower())) return true;
            }
            catch { }
            return false;
        }

        private void btn_check_update_Click(object sender, EventArgs e)
        {
            // Invokes ActionChanged directly. Every handler added through ActionFired runs in the
            // order it subscribed.
            ActionChanged(this, new ctrlMainArgs(ControlAction.update));
        }

        private void btn_primo_invio_Click(object sender, EventArgs e)
        {
            // Follows the same path as the update button but asks for the force action.
            ActionChanged(this, new ctrlMainArgs(ControlAction.force));
        }
        #endregion workers

        #region Dispose
        /// <summary>
        /// Pulire le risorse in uso.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is released only on an explicit dispose, not from a finalizer, and
            // before the base class releases its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Dispose
        #region Codice generato da Progettazione componenti
        private Button btn_check_update;
        private Button btn_primo_invio;

        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_check_update = new System.Windows.Forms.Button();
            this.btn_primo_invio = new System.Windows.Forms.Button();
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
            // btn_primo_invio
            // 
            this.btn_primo_invio.Location = new System.Drawing.Point(3, 34);
            this.btn_primo_invio.Name = "btn_primo_invio";
            this.btn_primo_invio.Size = new System.Drawing.Size(162, 23);
            this.btn_primo_invio.TabIndex = 14;
            this.btn_primo_invio.Text = "Forza primo invio";
            this.btn_primo_invio.UseVisualStyleBackColor = true;
            this.btn_primo_invio.Enabled = isPossiblePrimoInvio();
            this.btn_primo_invio.Click += new System.EventHandler(this.btn_primo_invio_Click);
            // 
            // ctrlMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(btn_primo_invio);
            this.Controls.Add(btn_check_update);
            this.Name = "ctrlMain";
            this.Controls.SetChildIndex(this.chk_LockServices, 0);
            this.Controls.SetChildIndex(this.txt_LockMessage, 0);
            this.Controls.SetChildIndex(this.lbl_Status, 0);
            this.Controls.SetChildIndex(this.btn_check_update, 0);
            this.Controls.SetChildIndex(this.btn_primo_invio, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion Codice generato da Progettazione componenti
    }
    #region ActionArgs
    /// <summary>
    /// tipi di azioni proveniente dal plugin e intercettabile dal service
    /// </summary>
    public enum ControlAction
    {
        /// <summary>
        /// richiesta di controllo aggiornamenti
        /// </summary>
        update,
        /// <summary>
        /// richiesta di forzatura del primo invio
        /// </summary>
        force
    }
    public class ctrlMainArgs : System.EventArgs
    {
        /// <summary>
        /// Leaves OperationType at the enum default of zero, which is update.
        /// </summary>
        public ctrlMainArgs()
        {
        }
        /// <summary>
        /// The button handlers use this constructor so each event carries the requested action.
        /// </summary>
        public ctrlMainArgs(ControlAction operationType)
        {
            _operationType = operationType;
        }

        private ControlAction _operationType;
        /// <summary>
        /// tipo di evento scatenato
        /// </summary>
        public ControlAction OperationType
        {
            get { return _operationType; }
            set { _operationType = value; }
        }

    }

    #endregion ActionArgs
}
