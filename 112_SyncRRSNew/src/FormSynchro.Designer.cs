using System.Windows.Forms;

namespace SyncRRS_New
{
    partial class FormSynchro
    {
        /// <summary>
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione Windows Form

        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSynchro));
            this.progressBar_records = new ProgressBar();
            this.label_count = new Label();
            this.label_text = new Label();
            this.label_description = new Label();
            this.SuspendLayout();
            // 
            // progressBar_records
            // 
            this.progressBar_records.Location = new System.Drawing.Point(12, 56);
            this.progressBar_records.Name = "progressBar_records";
            this.progressBar_records.Size = new System.Drawing.Size(776, 37);
            this.progressBar_records.TabIndex = 0;
            // 
            // label_count
            // 
            this.label_count.AutoSize = true;
            this.label_count.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_count.Location = new System.Drawing.Point(335, 14);
            this.label_count.Name = "label_count";
            this.label_count.Size = new System.Drawing.Size(0, 25);
            this.label_count.TabIndex = 1;
            // 
            // label_text
            // 
            this.label_text.AutoSize = true;
            this.label_text.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_text.Location = new System.Drawing.Point(46, 14);
            this.label_text.Name = "label_text";
            this.label_text.Size = new System.Drawing.Size(0, 25);
            this.label_text.TabIndex = 2;
            this.label_text.Click += new System.EventHandler(this.label_text_Click);
            // 
            // label_description
            // 
            this.label_description.AutoSize = true;
            this.label_description.Location = new System.Drawing.Point(12, 109);
            this.label_description.Name = "label_description";
            this.label_description.Size = new System.Drawing.Size(73, 13);
            this.label_description.TabIndex = 3;
            this.label_description.Text = "Operazione....";
            // 
            // FormSynchro
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 131);
            this.Controls.Add(this.label_description);
            this.Controls.Add(this.label_text);
            this.Controls.Add(this.label_count);
            this.Controls.Add(this.progressBar_records);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormSynchro";
            this.Text = "FormSynchro";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormSynchro_FormClosing);
            this.Load += new System.EventHandler(this.FormSynchro_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private ProgressBar progressBar_records;
        private Label label_count;
        private Label label_text;
        private Label label_description;
    }
}
