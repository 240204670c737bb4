/*
 * A modal dialog that collects a clinic's name, address, hours, phone and fax, and on confirmation
 * exposes them as a MilleLocation through Ambulatorio, closing with DialogResult.OK. The hours box
 * shows a gray example as a placeholder, and its foreground color, not its text, tells whether
 * real content was typed. So the Enter, Leave and add handlers must keep color and text in step.
 * Cancel closes with DialogResult.Cancel without touching Ambulatorio.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace HealthBook.Forms
{
    public class frmAggiungiAmbulatorio : Form
    {
        private IContainer components = null;
        private Button btnAnnulla;
        private Button btnAggiungi;
        private TextBox txtFaxAmb;
        private TextBox txtTelAmb;
        private TextBox txtOrariAmb;
        private TextBox txtAmbulatorio;
        private PictureBox pictureBox4;
        private Label label3;
        private Label label1;
        private TextBox txtIndirizzo;
        private Label label2;
        private Label label4;
        private Label label5;

        /// <summary>
        /// Assigned only by a successful add, so after Cancel it keeps its previous value, null by
        /// default.
        /// </summary>
        public MilleLocation Ambulatorio { get; set; }

        public frmAggiungiAmbulatorio()
        {
            InitializeComponent();
        }

        private void btnAggiungi_Click(object sender, EventArgs e)
        {
            // Only name and address are required; whitespace-only text still passes this check.
            if (string.IsNullOrEmpty(txtAmbulatorio.Text) || string.IsNullOrEmpty(txtIndirizzo.Text))
            {
                MessageBox.Show("Inserire descrizione e indirizzo dell'ambulatorio", SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Ambulatorio = new MilleLocation();
            Ambulatorio.name = txtAmbulatorio.Text;
            Ambulatorio.address = txtIndirizzo.Text;
            // Gray means the placeholder is still showing, so an untouched hours box yields an
            // empty description instead of the example string.
            Ambulatorio.description = (txtOrariAmb.ForeColor == Color.Black) ? txtOrariAmb.Text : string.Empty;
            Ambulatorio.telephone = txtTelAmb.Text;
            Ambulatorio.fax = txtFaxAmb.Text;

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnAnnulla_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void txtOrariAmb_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        private void txtOrariAmb_Enter(object sender, EventArgs e)
        {
            // Testing the color rather than the text means typed text that happens to equal the
            // example is kept.
            if (txtOrariAmb.ForeColor != Color.Black)
            {
                txtOrariAmb.Text = string.Empty;
                txtOrariAmb.ForeColor = Color.Black;
            }
        }

        private void txtOrariAmb_Leave(object sender, EventArgs e)
        {
            // Refills the placeholder and grays it whenever the box is left empty, restoring the
            // "no value" marker.
            if (string.IsNullOrEmpty(txtOrariAmb.Text))
            {
                txtOrariAmb.Text = "Es: lun-mar 10-12 / mer-gio 15-18";
                txtOrariAmb.ForeColor = Color.DarkGray;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmAggiungiAmbulatorio));
            this.btnAnnulla = new Button();
            this.btnAggiungi = new Button();
            this.txtFaxAmb = new TextBox();
            this.txtTelAmb = new TextBox();
            this.txtOrariAmb = new TextBox();
            this.txtAmbulatorio = new TextBox();
            this.pictureBox4 = new PictureBox();
            this.label3 = new Label();
            this.label1 = new Label();
            this.txtIndirizzo = new TextBox();
            this.label2 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            ((ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.SuspendLayout();
            // 
            // btnAnnulla
            // 
            this.btnAnnulla.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnAnnulla.Image = ((Image)(resources.GetObject("btnAnnulla.Image")));
            this.btnAnnulla.Location = new Point(460, 136);
            this.btnAnnulla.Name = "btnAnnulla";
            this.btnAnnulla.Size = new Size(73, 42);
            this.btnAnnulla.TabIndex = 6;
            this.btnAnnulla.UseVisualStyleBackColor = true;
            this.btnAnnulla.Click += new EventHandler(this.btnAnnulla_Click);
            // 
            // btnAggiungi
            // 
            this.btnAggiungi.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnAggiungi.Image = ((Image)(resources.GetObject("btnAggiungi.Image")));
            this.btnAggiungi.Location = new Point(381, 136);
            this.btnAggiungi.Name = "btnAggiungi";
            this.btnAggiungi.Size = new Size(73, 42);
            this.btnAggiungi.TabIndex = 5;
            this.btnAggiungi.UseVisualStyleBackColor = true;
            this.btnAggiungi.Click += new EventHandler(this.btnAggiungi_Click);
            // 
            // txtFaxAmb
            // 
            this.txtFaxAmb.Location = new Point(351, 99);
            this.txtFaxAmb.MaxLength = 20;
            this.txtFaxAmb.Name = "txtFaxAmb";
            this.txtFaxAmb.Size = new Size(182, 20);
            this.txtFaxAmb.TabIndex = 4;
            // 
            // txtTelAmb
            // 
            this.txtTelAmb.Location = new Point(128, 99);
            this.txtTelAmb.MaxLength = 20;
            this.txtTelAmb.Name = "txtTelAmb";
            this.txtTelAmb.Size = new Size(182, 20);
            this.txtTelAmb.TabIndex = 3;
            // 
            // txtOrariAmb
            // 
            this.txtOrariAmb.ForeColor = Color.DarkGray;
            this.txtOrariAmb.Location = new Point(128, 74);
            this.txtOrariAmb.MaxLength = 100;
            this.txtOrariAmb.Name = "txtOrariAmb";
            this.txtOrariAmb.Size = new Size(405, 20);
            this.txtOrariAmb.TabIndex = 2;
            this.txtOrariAmb.Text = "Es: lun-mar 10-12 / mer-gio 15-18";
            this.txtOrariAmb.Enter += new EventHandler(this.txtOrariAmb_Enter);
            this.txtOrariAmb.KeyPress += new KeyPressEventHandler(this.txtOrariAmb_KeyPress);
            this.txtOrariAmb.Leave += new EventHandler(this.txtOrariAmb_Leave);
            // 
            // txtAmbulatorio
            // 
            this.txtAmbulatorio.Location = new Point(128, 24);
            this.txtAmbulatorio.MaxLength = 50;
            this.txtAmbulatorio.Name = "txtAmbulatorio";
            this.txtAmbulatorio.Size = new Size(405, 20);
            this.txtAmbulatorio.TabIndex = 0;
            // 
            // pictureBox4
            // 
            this.pictureBox4.Image = ((Image)(resources.GetObject("pictureBox4.Image")));
            this.pictureBox4.Location = new Point(12, 22);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new Size(29, 29);
            this.pictureBox4.TabIndex = 47;
            this.pictureBox4.TabStop = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(59, 28);
            this.label3.Name = "label3";
            this.label3.Size = new Size(65, 13);
            this.label3.TabIndex = 48;
            this.label3.Text = "Descrizione:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(76, 52);
            this.label1.Name = "label1";
            this.label1.Size = new Size(48, 13);
            this.label1.TabIndex = 50;
            this.label1.Text = "Indirizzo:";
            // 
            // txtIndirizzo
            // 
            this.txtIndirizzo.Location = new Point(128, 49);
            this.txtIndirizzo.MaxLength = 50;
            this.txtIndirizzo.Name = "txtIndirizzo";
            this.txtIndirizzo.Size = new Size(405, 20);
            this.txtIndirizzo.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(86, 76);
            this.label2.Name = "label2";
            this.label2.Size = new Size(38, 13);
            this.label2.TabIndex = 51;
            this.label2.Text = "Orario:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(72, 100);
            this.label4.Name = "label4";
            this.label4.Size = new Size(52, 13);
            this.label4.TabIndex = 52;
            this.label4.Text = "Telefono:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(318, 100);
            this.label5.Name = "label5";
            this.label5.Size = new Size(27, 13);
            this.label5.TabIndex = 53;
            this.label5.Text = "Fax:";
            // 
            // frmAggiungiAmbulatorio
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(545, 190);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtIndirizzo);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.pictureBox4);
            this.Controls.Add(this.txtFaxAmb);
            this.Controls.Add(this.txtTelAmb);
            this.Controls.Add(this.txtOrariAmb);
            this.Controls.Add(this.txtAmbulatorio);
            this.Controls.Add(this.btnAnnulla);
            this.Controls.Add(this.btnAggiungi);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAggiungiAmbulatorio";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Aggiungi Ambulatorio";
            ((ISupportInitialize)(this.pictureBox4)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
