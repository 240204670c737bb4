/*
 * A Windows Forms dialog where the user types four page margins and picks portrait or landscape
 * orientation. Each margin box checks its text on every change and shows a warning if non-empty
 * text is not an integer. The radio buttons write the chosen orientation into a string field,
 * which starts as "Portrait". The Save button combines a name with the user's Personal folder
 * path, then closes the form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace MilleBrowser
{
    public class PageSetupForm : Form
    {
        private int topMargin;
        private int leftMargin;
        private int rightMargin;
        private int bottomMargin;
        private System.ComponentModel.IContainer components = null;
        private Label lblRightMargin;
        private Label lblBottomMargin;
        private Label lblLeftMargin;
        private Label lblTopMargin;
        private TextBox txtTopMargin;
        private TextBox txtBottomMargin;
        private TextBox txtLeftMargin;
        private TextBox txtRightMargin;
        private Button btnSave;
        private RadioButton rdbtnPortrait;
        private RadioButton rdbtnLandscape;
        /// <summary>
        /// Holds "Portrait" until the Landscape button is checked, because neither radio button
        /// starts checked.
        /// </summary>
        private string pageOrientation = "Portrait";

        public PageSetupForm()
        {
            // Must run first, because it creates the controls and attaches all the handlers below.
            InitializeComponent();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // SpecialFolder.Personal resolves to the current user's documents folder.
            string folderPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string filePath = "TODO";
            string path = Path.Combine(folderPath, filePath);

            this.Close();
        }

        private void txtTopMargin_TextChanged(object sender, EventArgs e)
        {
            int enteredValue;
            // Runs on every keystroke, so a partly typed box shows the warning too.
            // Int32.TryParse uses the current culture and accepts signs and surrounding spaces.
            // The parsed value is discarded.
            if (txtTopMargin.Text.Length > 0 && !Int32.TryParse(txtTopMargin.Text, out enteredValue))
            {
                MessageBox.Show("Valore non valido per Top Margin, inserire un numero.", "MilleBrowser", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// This works like the top margin check: an empty box, as after clearing it, passes with no
        /// warning.
        /// </summary>
        private void txtBottomMargin_TextChanged(object sender, EventArgs e)
        {
            int enteredValue;
            if (txtBottomMargin.Text.Length > 0 && !Int32.TryParse(txtBottomMargin.Text, out enteredValue))
            {
                MessageBox.Show("Valore non valido per Bottom Margin, inserire un numero.", "MilleBrowser", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void txtLeftMargin_TextChanged(object sender, EventArgs e)
        {
            int enteredValue;
            if (txtLeftMargin.Text.Length > 0 && !Int32.TryParse(txtLeftMargin.Text, out enteredValue))
            {
                MessageBox.Show("Valore non valido per Left Margin, inserire un numero.", "MilleBrowser", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }           
        }

        private void txtRightMargin_TextChanged(object sender, EventArgs e)
        {
            int enteredValue;
            if (txtRightMargin.Text.Length > 0 && !Int32.TryParse(txtRightMargin.Text, out enteredValue))
            {
                MessageBox.Show("Valore non valido per Right Margin, inserire un numero.", "MilleBrowser", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void rdbtnPortrait_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires both when a button gains and when it loses the check, so this
            // test stops the handler from writing anything when Portrait is cleared.
            if (rdbtnPortrait.Checked)
            {
                pageOrientation = "Portrait";
            }
        }

        private void rdbtnLandscape_CheckedChanged(object sender, EventArgs e)
        {
            if (rdbtnLandscape.Checked)
            {
                pageOrientation = "Landscape";
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The null test lets disposal proceed when no component container was ever created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// TabIndex 4 to 7 makes the Tab key move through the boxes in the order top, left, right,
        /// bottom, then Portrait (8), Save (9), and Landscape (10).
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTopMargin = new System.Windows.Forms.Label();
            this.lblLeftMargin = new System.Windows.Forms.Label();
            this.lblRightMargin = new System.Windows.Forms.Label();
            this.lblBottomMargin = new System.Windows.Forms.Label();
            this.txtBottomMargin = new System.Windows.Forms.TextBox();
            this.txtLeftMargin = new System.Windows.Forms.TextBox();
            this.txtRightMargin = new System.Windows.Forms.TextBox();
            this.txtTopMargin = new System.Windows.Forms.TextBox();
            this.rdbtnPortrait = new System.Windows.Forms.RadioButton();
            this.btnSave = new System.Windows.Forms.Button();
            this.rdbtnLandscape = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // lblTopMargin
            // 
            this.lblTopMargin.Location = new System.Drawing.Point(47, 55);
            this.lblTopMargin.Name = "lblTopMargin";
            this.lblTopMargin.Size = new System.Drawing.Size(100, 20);
            this.lblTopMargin.TabIndex = 0;
            this.lblTopMargin.Text = "Top Margin:";
            // 
            // lblLeftMargin
            // 
            this.lblLeftMargin.Location = new System.Drawing.Point(47, 85);
            this.lblLeftMargin.Name = "lblLeftMargin";
            this.lblLeftMargin.Size = new System.Drawing.Size(100, 20);
            this.lblLeftMargin.TabIndex = 1;
            this.lblLeftMargin.Text = "Left Margin:";
            // 
            // lblRightMargin
            // 
            this.lblRightMargin.Location = new System.Drawing.Point(47, 115);
            this.lblRightMargin.Name = "lblRightMargin";
            this.lblRightMargin.Size = new System.Drawing.Size(100, 20);
            this.lblRightMargin.TabIndex = 2;
            this.lblRightMargin.Text = "Right Margin:";
            // 
            // lblBottomMargin
            // 
            this.lblBottomMargin.Location = new System.Drawing.Point(47, 145);
            this.lblBottomMargin.Name = "lblBottomMargin";
            this.lblBottomMargin.Size = new System.Drawing.Size(100, 20);
            this.lblBottomMargin.TabIndex = 3;
            this.lblBottomMargin.Text = "Bottom Margin:";
            // 
            // txtBottomMargin
            // 
            this.txtBottomMargin.Location = new System.Drawing.Point(171, 145);
            this.txtBottomMargin.Name = "txtBottomMargin";
            this.txtBottomMargin.Size = new System.Drawing.Size(100, 22);
            this.txtBottomMargin.TabIndex = 7;
            this.txtBottomMargin.TextChanged += new System.EventHandler(this.txtBottomMargin_TextChanged);
            // 
            // txtLeftMargin
            // 
            this.txtLeftMargin.Location = new System.Drawing.Point(171, 85);
            this.txtLeftMargin.Name = "txtLeftMargin";
            this.txtLeftMargin.Size = new System.Drawing.Size(100, 22);
            this.txtLeftMargin.TabIndex = 5;
            this.txtLeftMargin.TextChanged += new System.EventHandler(this.txtLeftMargin_TextChanged);
            // 
            // txtRightMargin
            // 
            this.txtRightMargin.Location = new System.Drawing.Point(171, 115);
            this.txtRightMargin.Name = "txtRightMargin";
            this.txtRightMargin.Size = new System.Drawing.Size(100, 22);
            this.txtRightMargin.TabIndex = 6;
            this.txtRightMargin.TextChanged += new System.EventHandler(this.txtRightMargin_TextChanged);
            // 
            // txtTopMargin
            // 
            this.txtTopMargin.Location = new System.Drawing.Point(171, 55);
            this.txtTopMargin.Name = "txtTopMargin";
            this.txtTopMargin.Size = new System.Drawing.Size(100, 22);
            this.txtTopMargin.TabIndex = 4;
            this.txtTopMargin.TextChanged += new System.EventHandler(this.txtTopMargin_TextChanged);
            // 
            // rdbtnPortrait
            // 
            this.rdbtnPortrait.Location = new System.Drawing.Point(59, 204);
            this.rdbtnPortrait.Name = "rbtnPortrait";
            this.rdbtnPortrait.Size = new System.Drawing.Size(100, 20);
            this.rdbtnPortrait.TabIndex = 8;
            this.rdbtnPortrait.Text = "Portrait";
            this.rdbtnPortrait.CheckedChanged += new System.EventHandler(this.rdbtnPortrait_CheckedChanged);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(98, 281);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(122, 23);
            this.btnSave.TabIndex = 9;
            this.btnSave.Text = "Salva";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // rdbtnLandscape
            // 
            this.rdbtnLandscape.Location = new System.Drawing.Point(165, 204);
            this.rdbtnLandscape.Name = "rdbtnLandscape";
            this.rdbtnLandscape.Size = new System.Drawing.Size(100, 20);
            this.rdbtnLandscape.TabIndex = 10;
            this.rdbtnLandscape.Text = "Landscape";
            this.rdbtnLandscape.CheckedChanged += new System.EventHandler(this.rdbtnLandscape_CheckedChanged);
            // 
            // PageSetupForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(333, 334);
            this.Controls.Add(this.rdbtnLandscape);
            this.Controls.Add(this.lblTopMargin);
            this.Controls.Add(this.lblLeftMargin);
            this.Controls.Add(this.lblRightMargin);
            this.Controls.Add(this.lblBottomMargin);
            this.Controls.Add(this.txtTopMargin);
            this.Controls.Add(this.txtBottomMargin);
            this.Controls.Add(this.txtLeftMargin);
            this.Controls.Add(this.txtRightMargin);
            this.Controls.Add(this.rdbtnPortrait);
            this.Controls.Add(this.btnSave);
            this.Name = "PageSetupForm";
            this.Text = "Imposta Pagina";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
