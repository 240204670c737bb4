namespace Plugin_SyncML
{
    partial class ctrlMain
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button btn_check_update;
        private System.Windows.Forms.Button btn_Arresta_Avvia;
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            btn_check_update = new System.Windows.Forms.Button();
            btn_Arresta_Avvia = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // lbl_Status
            // 
            lbl_Status.Size = new System.Drawing.Size(50, 52);
            // 
            // txt_LockMessage
            // 
            txt_LockMessage.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            txt_LockMessage.Location = new System.Drawing.Point(-1, 60);
            txt_LockMessage.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            txt_LockMessage.Size = new System.Drawing.Size(226, 132);
            // 
            // btn_check_update
            // 
            btn_check_update.Location = new System.Drawing.Point(3, 5);
            btn_check_update.Name = "btn_check_update";
            btn_check_update.Size = new System.Drawing.Size(162, 23);
            btn_check_update.TabIndex = 13;
            btn_check_update.Text = "Controlla aggiornamenti";
            btn_check_update.UseVisualStyleBackColor = true;
            btn_check_update.Click += btn_check_update_Click;
            // 
            // btn_Arresta_Avvia
            // 
            btn_Arresta_Avvia.Location = new System.Drawing.Point(3, 34);
            btn_Arresta_Avvia.Name = "btn_Arresta_Avvia";
            btn_Arresta_Avvia.Size = new System.Drawing.Size(162, 23);
            btn_Arresta_Avvia.TabIndex = 14;
            btn_Arresta_Avvia.Text = "Arresta Invio pazienti su cloud";
            btn_Arresta_Avvia.UseVisualStyleBackColor = true;
            btn_Arresta_Avvia.Click += btn_Arresta_Avvia_Click;
            // 
            // ctrlMain
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(btn_Arresta_Avvia);
            Controls.Add(btn_check_update);
            Name = "ctrlMain";
            Controls.SetChildIndex(chk_LockServices, 0);
            Controls.SetChildIndex(txt_LockMessage, 0);
            Controls.SetChildIndex(lbl_Status, 0);
            Controls.SetChildIndex(btn_check_update, 0);
            Controls.SetChildIndex(btn_Arresta_Avvia, 0);
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
