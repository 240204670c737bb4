/*
 * A selectable row that shows text beside a checkbox and carries one SQR_S25_RESOURCES built in
 * code. AddCredentials sets its ID and proposal code, and AddService adds a service and its
 * location under their own IDs. GetResource hands back the accumulated object. Ticking the
 * checkbox turns the row green; unticking restores the caption colour.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using HL7Parser.Data;

namespace HL7Parser
{
    public class Slot : UserControl
    {
        public int SlotId;

        public TextBox textSlot;
        private SQR_S25_RESOURCES res;
        private System.ComponentModel.IContainer components;
        public CheckBox checkBox1;

        public Slot(int id)
        {
            InitializeComponent();
            SlotId = id;

            res = new SQR_S25_RESOURCES();
        }

        public void AddCredentials(string id, string code)
        {
            res.ID = id;
            res.codiceProposta = code;
        }

        /// <summary>
        /// Each entry is keyed by its own ID, and both arguments are dereferenced, so neither may
        /// be null.
        /// </summary>
        public void AddService(SQR_S25_SERVICE s, SQR_S25_LOCATION_RESOURCE l)
        {
            res.SERVICES.Add(s.ID, s);
            res.LOCATIONS.Add(l.ID, l);
        }

        /// <summary>
        /// This is the instance the control holds, so entries added later through AddService also
        /// appear in it.
        /// </summary>
        public SQR_S25_RESOURCES GetResource()
        {
            return res;
        }


        private void checkBox1_CheckStateChanged(object sender, EventArgs e)
        {
            if (checkBox1.Checked)
            {
                this.BackColor = Color.Green;
            }
            else
            {
                this.BackColor = SystemColors.ActiveCaption;
            }
        }

        /// <summary> 
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">vero se le risorse gestite devono essere eliminate, falso in caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione componenti

        /// <summary> 
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare 
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            this.textSlot = new TextBox();
            this.checkBox1 = new CheckBox();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textSlot.Location = new Point(24, 1);
            this.textSlot.Multiline = true;
            this.textSlot.Name = "textBox1";
            this.textSlot.ReadOnly = true;
            this.textSlot.Size = new Size(411, 71);
            this.textSlot.TabIndex = 0;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new Point(5, 30);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new Size(15, 14);
            this.checkBox1.TabIndex = 1;
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckStateChanged += new EventHandler(this.checkBox1_CheckStateChanged);
            // 
            // Slot
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ActiveCaption;
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.textSlot);
            this.Name = "Slot";
            this.Size = new Size(438, 75);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
