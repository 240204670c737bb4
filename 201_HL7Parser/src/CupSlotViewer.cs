/*
 * A WinForms dialog that shows either a booking response or a phone-call request, and lets the
 * user pick one resource or confirm the call. setData fills the header boxes, stacks one Slot
 * control per resource in panelData and wires each slot's checkbox to CheckedCallback.
 * CheckedCallback keeps at most one slot checked and copies its text into the detail box.
 * SetPhoneInfo instead adds a PhoneCall control and lists text found in an XML document. Clicking
 * Accetta runs CoreDishClick, which stores the checked resource or the call status for callers to
 * read through Resources and callResponse.
 */
using HL7Parser.Data;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace HL7Parser
{
  public class CupSlotViewer : Form, IDisposable
  {
    // Dati della visualizzazione CUP
    private HL7Parser.Data.SQR_S25_HEADER Head;
    // Risorsa prescelta
    private HL7Parser.Data.SQR_S25_RESOURCES SelectedResource;
    /// <summary>
    /// Intestazione delle risorse
    /// </summary>
    public HL7Parser.Data.SQR_S25_HEADER Head25
    {
      get { return Head; }
    }
    /// <summary>
    /// La risorsa sanitaria (es. amb) scelta dall'utente
    /// </summary>
    public HL7Parser.Data.SQR_S25_RESOURCES Resources
    {
      get { return SelectedResource; }
    }
    /// <summary>
    /// Indica di quale tipo di chiamata si tratta (se è una telechiamata)
    /// </summary>
    public bool callResponse;

    private System.ComponentModel.IContainer components;
    private GroupBox groupBoxHeader;
    private Label labelNre;
    private Label labelTelefono;
    private Label labelCodice;
    private Label labelDescrizione;
    private TextBox textBoxDescrizione;
    private TextBox textBoxCodice;
    private TextBox textBoxTelRiferim;
    private TextBox textBoxEURegion;
    private Button BtnAccetta;
    private Panel panelData;
    private Panel panelButtons;
    private Panel panelLeft;
    private TextBox textBoxSlotView;
    private GroupBox groupBoxSlotView;
    /// <summary>
    /// Starts enabled at a 1 ms interval; each tick runs shown, which raises the interval to 1000
    /// ms and brings the form back to the front.
    /// </summary>
    private Timer timer1;

    public CupSlotViewer()
    {
      InitializeComponent();
      this.WindowState = System.Windows.Forms.FormWindowState.Normal;
      panelData.AutoScroll = true;
      callResponse = false;
      Head = new HL7Parser.Data.SQR_S25_HEADER();
    }

    /// <summary>
    /// This public Dispose hides the inherited one and forwards to it, so Dispose(bool) releases the
    /// components.
    /// </summary>
    public void Dispose()
    {
      // Component.Dispose calls Dispose(true), which releases components before the base form
      // cleanup.
      base.Dispose();
    }

    /// <summary>
    /// Visualizza la risposta del CUP
    /// </summary>
    public void setData(SQR_S25_SCHEDULE sql7response)
    {

      Head = sql7response.Header;
      textBoxCodice.Text = sql7response.Header.DisponibilitaCodice;
      textBoxDescrizione.Text = sql7response.Header.DisponibilitaDescrizione;
      textBoxEURegion.Text = sql7response.Header.Nre;
      textBoxTelRiferim.Text = sql7response.Header.RiferimentoTelefonico;
      // Serves as both the slot's id and its row index; with slots of height 40, the third
      // resource (counter 2) is placed at y = 80.
      int counter = 0;
      foreach (HL7Parser.Data.SQR_S25_RESOURCES res in sql7response.RESOURCES)
      {
        string resourceText = @"ID            : " + res.ID + Environment.NewLine;
        resourceText += Environment.NewLine;
        Slot s = new Slot(counter);

        s.AddCredentials(res.ID, res.codiceProposta);
        foreach (string key in res.SERVICES.Keys)
        {
          HL7Parser.Data.SQR_S25_LOCATION_RESOURCE location;
          // When the key has no location, location is left null and AddService receives null.
          if (res.LOCATIONS.TryGetValue(key, out location))
          {
            resourceText += @"Data SLOT   : " + res.SERVICES[key].PRESTAZIONE_DATA.ToString() + Environment.NewLine;
            resourceText += @"Presidio    : " + location.PRESIDIO_DESCRIZIONE + Environment.NewLine;

            resourceText += @"Prestazione : " + res.SERVICES[key].CVPdescription + @" ( " + res.SERVICES[key].CVPcode + Environment.NewLine;
            resourceText += Environment.NewLine;
          }
          else
          {
            resourceText += @"Data SLOT     : " + res.SERVICES[key].PRESTAZIONE_DATA.ToString() + Environment.NewLine;
            resourceText += @"Presidio      : " + Environment.NewLine;
            resourceText += @"Prestazione   : " + res.SERVICES[key].CVPdescription + @" ( " + res.SERVICES[key].CVPcode + Environment.NewLine;
            resourceText += Environment.NewLine;
            // Shown once for every service without a location, so several gaps give several
            // prompts in a row.
            MessageBox.Show("COD001");
          }

          s.AddService(res.SERVICES[key], location);
        }
        s.textSlot.Text = resourceText;
        s.Visible = true;
        s.textSlot.Visible = true;
        // Slightly narrower than the panel so the slot fits inside its client area.
        s.Width = panelData.Width - 1;
        this.panelData.Controls.Add(s);
        s.Location = new Point(0, counter * s.Height);
        counter++;
      }
      // Done in a second pass so that every Slot in the panel is subscribed.
      foreach (Control c in this.panelData.Controls)
      {
        if (c is Slot)
        {
          (c as Slot).checkBox1.CheckStateChanged += new EventHandler(this.CheckedCallback);
        }
      }

      this.BringToFront();
    }
    /// <summary>
    /// Visualizza la richiesta per il CUP
    /// </summary>
    public void SetPhoneInfo(HL7Parser.Data.SQR_S25_HEADER head, string testo, string impegnativa)
    {
      textBoxCodice.Text = head.DisponibilitaCodice;
      textBoxDescrizione.Text = head.DisponibilitaDescrizione;
      textBoxEURegion.Text = head.Nre;
      textBoxTelRiferim.Text = head.RiferimentoTelefonico;

      PhoneCall pc = new PhoneCall(testo);
      this.panelData.Controls.Add(pc);

      var creds = new List<string>();

      XmlDocument doc = new XmlDocument();
      // The string must be well-formed XML whose root element is named impegnativa; otherwise
      // LoadXml throws, or ChildNodes is read from a null node.
      doc.LoadXml(impegnativa);
      XmlNodeList xnl = doc.SelectSingleNode("impegnativa").ChildNodes;
      for (int i = 0; i < xnl.Count; i++)
      {
        XmlNode xn = xnl[i];
        string result = string.Empty;
        // Each child contributes the first non-empty text of a "text" element under it; children
        // without one are skipped.
        if (!string.IsNullOrEmpty(result = GetNodeText(xn, "text")))
        {
          creds.Add(result);
        }
      }

      foreach (string s in creds)
      {
        // Each entry is appended after a newline, so earlier content in the box is kept.
        this.textBoxSlotView.Text += Environment.NewLine;
        this.textBoxSlotView.Text += s;

      }
      // Enabled directly because a phone request has no slot to choose.
      this.BtnAccetta.Enabled = true;
      this.BringToFront();
    }
    internal static string GetNodeText(XmlNode xn, string value)
    {
      string result = string.Empty;
      // The pattern starts with ".//", so it searches only under xn: each child node finds its own
      // first match.
      string pattern = @".//" + value.ToLower() + @"/text()";
      XmlNode retNode = null;
      XmlNode check = xn.SelectSingleNode(pattern);
      retNode = check;
      // Returns string.Empty when nothing matches; the name is lowercased, so only lowercase
      // element names can match, and for <x><text>abc</text></x> with "Text" the result is "abc".
      if (check != null && !string.IsNullOrEmpty(retNode.InnerText))
      {
        result = retNode.InnerText;
      }
      return result;
    }
    /// <summary>
    /// Gestisce l'evento di check di una risorsa
    /// </summary>
    private void CheckedCallback(object sender, EventArgs e)
    {
      // Cleared first so the box stays empty if the loop finds no other checked slot.
      textBoxSlotView.Text = string.Empty;
      CheckBox chk = sender as CheckBox;
      if (chk.Checked)
      {
        Slot parent = (chk.Parent as Slot);
        foreach (Control c in this.panelData.Controls)
        {
          if (c is Slot)
          {
            Slot s = (c as Slot);
            // Unchecking another slot raises CheckStateChanged again and runs the else branch. For
            // example, if slot 0 is checked and the user checks slot 2, the nested call still
            // finds slot 2 checked and shows its text.
            if (s.SlotId != parent.SlotId && s.checkBox1.Checked == true)
            {
              s.checkBox1.Checked = false;
            }
            else if (s.checkBox1.Checked == true)
            {
              this.textBoxSlotView.Text = s.textSlot.Text;
            }
          }
        }
        BtnAccetta.Enabled = true;
      }
      else
      {
        // Set to true when a checked slot is still present, and only then does Accetta stay
        // enabled.
        bool notFound = false;
        foreach (Control c in this.panelData.Controls)
        {
          if (c is Slot)
          {
            Slot s = (c as Slot);
            if (s.checkBox1.Checked == true)
            {
              notFound = true;
              this.textBoxSlotView.Text = s.textSlot.Text;
              break;
            }
          }
        }
        if (!notFound)
        {
          BtnAccetta.Enabled = false;
        }
      }
    }

    /// <summary>
    /// Permette la scelta della risorsa
    /// </summary>
    private void CoreDishClick(object sender, EventArgs e)
    {
      bool found = false;
      bool pannelloCreato = false;
      // Reset so that it stays false when the panel holds no PhoneCall.
      callResponse = false;
      foreach (Control c in this.panelData.Controls)
      {
        if (c is Slot)
        {
          pannelloCreato = true;
          Slot s = (c as Slot);
          if (s.checkBox1.Checked == true)
          {
            found = true;
            HL7Parser.Data.SQR_S25_RESOURCES res = s.GetResource();
            this.SelectedResource = res;
          }
        }
        else if (c is PhoneCall)
        {
          PhoneCall p = (c as PhoneCall);
          callResponse = p.GetStatus();
          // Stops at the first PhoneCall, so controls after it are not examined.
          break;
        }
      }
      // The warning appears only when slots exist and none is checked.
      if (pannelloCreato && !found)
      {
        MessageBox.Show("ER002", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
    }

    private void SLOTPAINT(object sender, PaintEventArgs e)
    {
    }

    private void CupLoad(object sender, EventArgs e)
    {
    }

    private void OnCupLoad(object sender, EventArgs e)
    {
      this.WindowState = System.Windows.Forms.FormWindowState.Normal;
    }

    private void cupActivated(object sender, EventArgs e)
    {
      // Processes pending messages before the form takes focus and the timer resumes.
      Application.DoEvents();
      this.Focus();
      timer1.Enabled = true;
    }

    private void shown(object sender, EventArgs e)
    {
      this.BringToFront();
      this.TopMost = true;
      this.Focus();
      timer1.Interval = 1000;
      Application.DoEvents();
    }

    /// <summary>
    /// components owns timer1, so disposing the form also disposes the timer.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout: a left panel with the header group above the scrolling panelData, a
    /// detail box filling the right, and the Accetta strip at the bottom. Shown is wired to the
    /// empty CupLoad and Load to OnCupLoad.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.groupBoxHeader = new GroupBox();
      this.textBoxDescrizione = new TextBox();
      this.textBoxCodice = new TextBox();
      this.textBoxTelRiferim = new TextBox();
      this.textBoxEURegion = new TextBox();
      this.labelDescrizione = new Label();
      this.labelCodice = new Label();
      this.labelTelefono = new Label();
      this.labelNre = new Label();
      this.BtnAccetta = new Button();
      this.panelData = new Panel();
      this.panelButtons = new Panel();
      this.panelLeft = new Panel();
      this.textBoxSlotView = new TextBox();
      this.groupBoxSlotView = new GroupBox();
      this.timer1 = new Timer(this.components);
      this.groupBoxHeader.SuspendLayout();
      this.panelButtons.SuspendLayout();
      this.panelLeft.SuspendLayout();
      this.groupBoxSlotView.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupBoxHeader
      // 
      this.groupBoxHeader.Controls.Add(this.textBoxDescrizione);
      this.groupBoxHeader.Controls.Add(this.textBoxCodice);
      this.groupBoxHeader.Controls.Add(this.textBoxTelRiferim);
      this.groupBoxHeader.Controls.Add(this.textBoxEURegion);
      this.groupBoxHeader.Controls.Add(this.labelDescrizione);
      this.groupBoxHeader.Controls.Add(this.labelCodice);
      this.groupBoxHeader.Controls.Add(this.labelTelefono);
      this.groupBoxHeader.Controls.Add(this.labelNre);
      this.groupBoxHeader.Dock = DockStyle.Top;
      this.groupBoxHeader.Location = new Point(0, 0);
      this.groupBoxHeader.Name = "groupBoxHeader";
      this.groupBoxHeader.Size = new Size(470, 120);
      this.groupBoxHeader.TabIndex = 1;
      this.groupBoxHeader.TabStop = false;
      this.groupBoxHeader.Text = "Disponibilità";
      // 
      // textBoxDescrizione
      // 
      this.textBoxDescrizione.BackColor = SystemColors.ControlLightLight;
      this.textBoxDescrizione.Location = new Point(130, 84);
      this.textBoxDescrizione.Name = "textBoxDescrizione";
      this.textBoxDescrizione.ReadOnly = true;
      this.textBoxDescrizione.Size = new Size(313, 20);
      this.textBoxDescrizione.TabIndex = 7;
      // 
      // textBoxCodice
      // 
      this.textBoxCodice.BackColor = SystemColors.ControlLightLight;
      this.textBoxCodice.Location = new Point(130, 57);
      this.textBoxCodice.Name = "textBoxCodice";
      this.textBoxCodice.ReadOnly = true;
      this.textBoxCodice.Size = new Size(313, 20);
      this.textBoxCodice.TabIndex = 6;
      // 
      // textBoxTelRiferim
      // 
      this.textBoxTelRiferim.BackColor = SystemColors.ControlLightLight;
      this.textBoxTelRiferim.Location = new Point(130, 34);
      this.textBoxTelRiferim.Name = "textBoxTelRiferim";
      this.textBoxTelRiferim.ReadOnly = true;
      this.textBoxTelRiferim.Size = new Size(313, 20);
      this.textBoxTelRiferim.TabIndex = 5;
      // 
      // textBoxEURegion
      // 
      this.textBoxEURegion.BackColor = SystemColors.ControlLightLight;
      this.textBoxEURegion.Location = new Point(130, 12);
      this.textBoxEURegion.Name = "textBoxEURegion";
      this.textBoxEURegion.ReadOnly = true;
      this.textBoxEURegion.Size = new Size(313, 20);
      this.textBoxEURegion.TabIndex = 4;
      // 
      // labelDescrizione
      // 
      this.labelDescrizione.AutoSize = true;
      this.labelDescrizione.Location = new Point(7, 89);
      this.labelDescrizione.Name = "labelDescrizione";
      this.labelDescrizione.Size = new Size(62, 13);
      this.labelDescrizione.TabIndex = 3;
      this.labelDescrizione.Text = "Descrizione";
      // 
      // labelCodice
      // 
      this.labelCodice.AutoSize = true;
      this.labelCodice.Location = new Point(7, 65);
      this.labelCodice.Name = "labelCodice";
      this.labelCodice.Size = new Size(99, 13);
      this.labelCodice.TabIndex = 2;
      this.labelCodice.Text = "Codice disponibilità";
      // 
      // labelTelefono
      // 
      this.labelTelefono.AutoSize = true;
      this.labelTelefono.Location = new Point(6, 42);
      this.labelTelefono.Name = "labelTelefono";
      this.labelTelefono.Size = new Size(49, 13);
      this.labelTelefono.TabIndex = 1;
      this.labelTelefono.Text = "Telefono";
      // 
      // labelNre
      // 
      this.labelNre.AutoSize = true;
      this.labelNre.Location = new Point(7, 20);
      this.labelNre.Name = "labelNre";
      this.labelNre.Size = new Size(30, 13);
      this.labelNre.TabIndex = 0;
      this.labelNre.Text = "NRE";
      // 
      // BtnAccetta
      // 
      this.BtnAccetta.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.BtnAccetta.DialogResult = DialogResult.OK;
      this.BtnAccetta.Enabled = false;
      this.BtnAccetta.Location = new Point(921, 2);
      this.BtnAccetta.Name = "BtnAccetta";
      this.BtnAccetta.Size = new Size(75, 23);
      this.BtnAccetta.TabIndex = 2;
      this.BtnAccetta.Text = "Accetta";
      this.BtnAccetta.UseVisualStyleBackColor = true;
      this.BtnAccetta.Click += new EventHandler(this.CoreDishClick);
      // 
      // panelData
      // 
      this.panelData.Dock = DockStyle.Fill;
      this.panelData.Location = new Point(0, 120);
      this.panelData.Name = "panelData";
      this.panelData.Size = new Size(470, 334);
      this.panelData.TabIndex = 3;
      this.panelData.Paint += new PaintEventHandler(this.SLOTPAINT);
      // 
      // panelButtons
      // 
      this.panelButtons.Controls.Add(this.BtnAccetta);
      this.panelButtons.Dock = DockStyle.Bottom;
      this.panelButtons.Location = new Point(0, 454);
      this.panelButtons.Name = "panelButtons";
      this.panelButtons.Size = new Size(1008, 28);
      this.panelButtons.TabIndex = 4;
      // 
      // panelLeft
      // 
      this.panelLeft.Controls.Add(this.panelData);
      this.panelLeft.Controls.Add(this.groupBoxHeader);
      this.panelLeft.Dock = DockStyle.Left;
      this.panelLeft.Location = new Point(0, 0);
      this.panelLeft.Name = "panelLeft";
      this.panelLeft.Size = new Size(470, 454);
      this.panelLeft.TabIndex = 5;
      // 
      // textBoxSlotView
      // 
      this.textBoxSlotView.BackColor = SystemColors.ControlLightLight;
      this.textBoxSlotView.Dock = DockStyle.Fill;
      this.textBoxSlotView.Location = new Point(3, 16);
      this.textBoxSlotView.Multiline = true;
      this.textBoxSlotView.Name = "textBoxSlotView";
      this.textBoxSlotView.ReadOnly = true;
      this.textBoxSlotView.ScrollBars = ScrollBars.Vertical;
      this.textBoxSlotView.Size = new Size(532, 435);
      this.textBoxSlotView.TabIndex = 6;
      // 
      // groupBoxSlotView
      // 
      this.groupBoxSlotView.Controls.Add(this.textBoxSlotView);
      this.groupBoxSlotView.Dock = DockStyle.Fill;
      this.groupBoxSlotView.Location = new Point(470, 0);
      this.groupBoxSlotView.Name = "groupBoxSlotView";
      this.groupBoxSlotView.Size = new Size(538, 454);
      this.groupBoxSlotView.TabIndex = 6;
      this.groupBoxSlotView.TabStop = false;
      this.groupBoxSlotView.Text = "Dettaglio slot";
      // 
      // timer1
      // 
      this.timer1.Enabled = true;
      this.timer1.Interval = 1;
      this.timer1.Tick += new EventHandler(this.shown);
      // 
      // CupSlotViewer
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(1008, 482);
      this.Controls.Add(this.groupBoxSlotView);
      this.Controls.Add(this.panelLeft);
      this.Controls.Add(this.panelButtons);
      this.FormBorderStyle = FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.Name = "CupSlotViewer";
      this.ShowIcon = false;
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "Disponibilità CUP";
      this.TopMost = true;
      this.Activated += new EventHandler(this.cupActivated);
      this.Load += new EventHandler(this.OnCupLoad);
      this.Shown += new EventHandler(this.CupLoad);
      this.groupBoxHeader.ResumeLayout(false);
      this.groupBoxHeader.PerformLayout();
      this.panelButtons.ResumeLayout(false);
      this.panelLeft.ResumeLayout(false);
      this.groupBoxSlotView.ResumeLayout(false);
      this.groupBoxSlotView.PerformLayout();
      this.ResumeLayout(false);
    }
  }
}
