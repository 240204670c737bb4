namespace GestioneAllegati
{
    partial class ctrlUnknownType
    {
        /// <summary> 
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Liberare le risorse in uso.
        /// </summary>
        /// <param name="disposing">true se le risorse gestite devono essere eliminate; in caso contrario, false.</param>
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
            this.labelUnknFile = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelUnknFile
            // 
            this.labelUnknFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelUnknFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelUnknFile.Location = new System.Drawing.Point(0, 0);
            this.labelUnknFile.Name = "labelUnknFile";
            this.labelUnknFile.Size = new System.Drawing.Size(974, 648);
            this.labelUnknFile.TabIndex = 0;
            this.labelUnknFile.Text = "ATTENZIONE: Impossibile visualizzare l\'anteprima del file. \r\n\r\nProvare ad aprire " +
    "l\'allegato dal bottone \"Apri esternamente\"\r\n\r\no ad esportarlo dal bottone \"Espor" +
    "ta allegato\"";
            this.labelUnknFile.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ctrlUnknownType
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelUnknFile);
            this.Name = "ctrlUnknownType";
            this.Size = new System.Drawing.Size(974, 648);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labelUnknFile;
    }
}
