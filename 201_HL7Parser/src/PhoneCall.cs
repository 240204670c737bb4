/*
 * A read-only text panel paired with an SI/NO choice. The constructor shows the given string, and
 * GetStatus reports which button is selected. Both radio buttons sit in the same group box, so
 * selecting one clears the other.
 */
using System.Drawing;
using System.Windows.Forms;

namespace HL7Parser
{
    public class PhoneCall : UserControl
    {
        private System.ComponentModel.IContainer components;
        private TextBox textBox;
        private GroupBox groupBox1;
        private RadioButton radioButton2;
        private RadioButton radioButton1;

        public PhoneCall(string str)
        {
            InitializeComponent();
            textBox.Text = str;
        }


        /// <summary>
        /// Get the selected status
        /// </summary>
        /// <returns>True if "SI" is selected</returns>
        public bool GetStatus()
        {
            bool val = false;
            // radioButton1 is SI and starts checked, so the result is true until the user picks
            // NO.
            if (radioButton1.Checked)
            {
                val = true;
            }
            return val;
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
            this.textBox = new TextBox();
            this.groupBox1 = new GroupBox();
            this.radioButton2 = new RadioButton();
            this.radioButton1 = new RadioButton();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBox
            // 
            this.textBox.Location = new Point(13, 12);
            this.textBox.MaximumSize = new Size(427, 230);
            this.textBox.MinimumSize = new Size(427, 96);
            this.textBox.Multiline = true;
            this.textBox.Name = "textBox";
            this.textBox.ReadOnly = true;
            this.textBox.ScrollBars = ScrollBars.Vertical;
            this.textBox.Size = new Size(427, 230);
            this.textBox.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButton2);
            this.groupBox1.Controls.Add(this.radioButton1);
            this.groupBox1.Location = new Point(13, 249);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(427, 39);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.radioButton2.Location = new Point(254, 9);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new Size(47, 24);
            this.radioButton2.TabIndex = 1;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = "NO";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Checked = true;
            this.radioButton1.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.radioButton1.Location = new Point(112, 9);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new Size(55, 24);
            this.radioButton1.TabIndex = 0;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "SI";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // PhoneCall
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ControlLight;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.textBox);
            this.MaximumSize = new Size(455, 304);
            this.MinimumSize = new Size(455, 165);
            this.Name = "PhoneCall";
            this.Size = new Size(455, 304);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
