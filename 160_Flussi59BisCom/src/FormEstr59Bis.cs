/*
 * Drives a Windows Forms dialog that extracts per-patient data for a chosen period and then sends
 * or saves it. Two BackgroundWorkers split the work: bw runs Estrai, which fills Assistiti through
 * an Estrazione59BisManager, and bw2 runs InvioFlusso, whose InvioResult is shown on the UI thread
 * when the worker completes. Each worker reports progress 1 when it starts and 0 when it ends, and
 * the progress handlers turn these into disabling and re-enabling the buttons. Both constructors
 * end in InitializeComponentParameters, which stores the connection and wires the workers. The
 * Load handler then tailors dates, tabs and checkboxes to the user's region code and to
 * m_AslVenetoPreAccorpamento.
 */
using LACN;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Flussi59BisCom
{
  public partial class FormEstr59Bis : Form
  {
    /// <summary>
    /// Write-only: callers can set the log directory but cannot read it back through this property.
    /// </summary>
    public string LogDir
    {
      set
      {
        this.m_LogDir = value;
      }
    }

    /// <summary>
    /// For three fixed values of _AslVenetoPreAccorpamento, the form opens its own Millewin session
    /// using the caller's username and password. For any other value it reuses _millewin as given.
    /// This constructor sets m_CalledByStoricizzazioneDati to true, which steers Estrai toward its
    /// import branches.
    /// </summary>
    public FormEstr59Bis(Elvetia.Millewin.Contract.IMillewin _millewin, string _AslVenetoPreAccorpamento, bool external, bool slowMode = false)
    {
        // The result lists start empty; Estrai clears them rather than recreating them on each
        // run.
        this.Ricoveri = new List<Beans.Ricovero>();
        this.PPIP = new List<Beans.PPIP>();
        this.Visita = new List<Beans.Visita>();
        this.Visita2 = new List<Beans.Visita>();
        this.PDTA = new List<Beans.PDTA>();
        this.m_toskip = new List<string>();
        this.bw = new BackgroundWorker();
        this.bw2 = new BackgroundWorker();
        // These two fixed codes are compared with the user's CodiceAsl in FormEstr59Bis_Load to
        // decide whether chN59Bis and chPrelieviEsterni are visible for one region.
        this.considerDateRange = new List<string>()
        {
          EncodedStrings.Get(793460110 ^ 793457270),
          EncodedStrings.Get(-2085110407 ^ -2085114501)
        };
        this.m_logger = LogManager.GetLogger(typeof (FormEstr59Bis));
        this.InitializeComponent();
        this.m_CalledByStoricizzazioneDati = true;
        // The comparisons use string ==, so they are exact, ordinal and case-sensitive; a null
        // value matches none of them and keeps _millewin.
        if (!(_AslVenetoPreAccorpamento == EncodedStrings.Get(~-1063518230 ^ 1063522285)) && !(_AslVenetoPreAccorpamento == EncodedStrings.Get(-281836796 ^ -281832696)) && !(_AslVenetoPreAccorpamento == EncodedStrings.Get(1727797737 ^ 1727793663)))
        {
          this.m_millewin = _millewin;
        }
        else
        {
          try
          {
            // The connection parameters are parsed from the Mille DSN connection string and kept
            // in m_availableConnParams for the new session.
            this.m_availableConnParams = Utility.GenericUtils.GetParamsFromMillePs_dsn(Utility.GenericUtils.MilleDbCnnString());
            this.m_millewin = (Elvetia.Millewin.Contract.IMillewin) new DAO.Millewin.Millewin();
            // The casts to INorvatecUser throw InvalidCastException if the user object does not
            // implement that interface; the catch below handles that like any connection error.
            this.m_millewin.Connetti(EncodedStrings.Get(1554570422 >> 3 ^ 194317238), string.Empty, ((Beans.INorvatecUser) _millewin.User).Username, ((Beans.INorvatecUser) _millewin.User).Password, this.m_availableConnParams);
          }
          catch (Exception ex)
          {
            // The failure is shown and logged, but construction continues, so the form still opens
            // with whatever m_millewin holds at this point.
            int num = (int) MessageBox.Show(ex.Message, EncodedStrings.Get(1056390521 ^ 1056386365), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            this.m_logger.Error((object) ex);
          }
        }
        this.InitializeComponentParameters(this.m_millewin, _AslVenetoPreAccorpamento);
        this.m_logger = LogManager.GetLogger(typeof (FormEstr59Bis));
    }

    /// <summary>
    /// This constructor takes ready-made connection parameters instead of reading them and always
    /// reuses _millewin. It does not set m_CalledByStoricizzazioneDati. Logging goes to a logger
    /// fetched by a fixed repository and name, not to the one named after this type.
    /// </summary>
    public FormEstr59Bis(Elvetia.Millewin.Contract.IMillewin _millewin, string _AslVenetoPreAccorpamento, Utility.DBConnectionParams _connectionParams)
    {
        this.Ricoveri = new List<Beans.Ricovero>();
        this.PPIP = new List<Beans.PPIP>();
        this.Visita = new List<Beans.Visita>();
        this.Visita2 = new List<Beans.Visita>();
        this.PDTA = new List<Beans.PDTA>();
        this.m_toskip = new List<string>();
        this.bw = new BackgroundWorker();
        this.bw2 = new BackgroundWorker();
        this.considerDateRange = new List<string>()
        {
          EncodedStrings.Get(~669234814 ^ -669235591),
          EncodedStrings.Get(unchecked(-(311601919)) ^ -311606013)
        };
        // The log path is built from the application base directory plus two fixed segments, so it
        // does not depend on the current working directory.
        string path = System.IO.Path.Combine(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, EncodedStrings.Get(unchecked(1534462187 + -1202885459) ^ 331576738)), EncodedStrings.Get(-1771318133 >> 4 ^ -110707454));
        Elvetia.Log.LoggerManager.AddToLogger(EncodedStrings.Get(-951734627 ^ -951734543), new FileInfo(path));
        // This uses log4net's GetLogger(repository, name) overload, so output follows however that
        // named logger is configured.
        this.m_logger = LogManager.GetLogger(EncodedStrings.Get(unchecked(250690516 - -1895126346) ^ 2145816946), EncodedStrings.Get(1630615002 ^ 1630614966));
        this.InitializeComponent();
        this.m_availableConnParams = _connectionParams;
        this.InitializeComponentParameters(_millewin, _AslVenetoPreAccorpamento);
    }

    /// <summary>
    /// This is the shared tail of both constructors: it stores the connection, runs the
    /// parameterless overload, then subscribes the worker handlers. It must run only once per
    /// instance; a second call would subscribe every handler twice, so each event would run its
    /// handler twice.
    /// </summary>
    private void InitializeComponentParameters(Elvetia.Millewin.Contract.IMillewin millewin, string aslVenetoPreAccorpamento)
    {
      this.m_millewin = millewin;
      this.InitializeComponentParameters();
      this.bw.DoWork += new DoWorkEventHandler(this.Bw_DoWork);
      this.bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.Bw_RunWorkerCompleted);
      this.bw.ProgressChanged += new ProgressChangedEventHandler(this.Bw_ProgressChanged);
      // ReportProgress throws InvalidOperationException unless WorkerReportsProgress is true, and
      // both DoWork handlers call it.
      this.bw.WorkerReportsProgress = true;
      this.bw2.DoWork += new DoWorkEventHandler(this.Bw2_DoWork);
      this.bw2.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.Bw2_RunWorkerCompleted);
      this.bw2.ProgressChanged += new ProgressChangedEventHandler(this.Bw2_ProgressChanged);
      this.bw2.WorkerReportsProgress = true;
      // Estrai and FormEstr59Bis_Load both branch on this value.
      this.m_AslVenetoPreAccorpamento = aslVenetoPreAccorpamento;
    }

    /// <summary>
    /// Runs on a pool thread; e.Argument must be an EstrazioneArgs or the cast throws. Estrai
    /// catches its own exceptions, so the closing ReportProgress(0) is reached even when extraction
    /// fails, and the buttons come back.
    /// </summary>
    private void Bw_DoWork(object sender, DoWorkEventArgs e)
    {
      this.bw.ReportProgress(1);
      FormEstr59Bis.EstrazioneArgs args = (FormEstr59Bis.EstrazioneArgs) e.Argument;
      this.Estrai(args.GetUser(), args.GetConIdentificazione(), args.GetElaboraAssistiti());
      this.bw.ReportProgress(0);
    }

    /// <summary>
    /// Runs after DoWork finishes and hands control to FineEstrazione.
    /// </summary>
    private void Bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      this.FineEstrazione();
    }

    /// <summary>
    /// ProgressPercentage is used as a flag, not a percentage: 0 means idle and enables the
    /// controls, and any other value means busy. The InvokeRequired branch moves the update onto
    /// the UI thread if the event arrives on another thread.
    /// </summary>
    private void Bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
        if (this.InvokeRequired)
        {
            this.BeginInvoke((Delegate)new MethodInvoker(() => this.EnableDisableControls(e.ProgressPercentage == 0)));
        }
        else
        {
            this.EnableDisableControls(e.ProgressPercentage == 0);
        }
    }

    /// <summary>
    /// Rebuilds Assistiti for the selected period. The five lists are cleared first, so a second
    /// run does not mix its rows with the previous run's.
    /// </summary>
    private void Estrai(Beans.User user, bool conIdentificazione, bool elaboraAssistiti)
    {
      try
      {
        List<Beans.Ricovero> ricoveri = this.Ricoveri;
        if (ricoveri != null)
          ricoveri.Clear();
        List<Beans.Visita> visita = this.Visita;
        if (visita != null)
          visita.Clear();
        List<Beans.Visita> visita2 = this.Visita2;
        if (visita2 != null)
          visita2.Clear();
        List<Beans.PPIP> ppip = this.PPIP;
        if (ppip != null)
          ppip.Clear();
        List<Beans.PDTA> pdta = this.PDTA;
        if (pdta != null)
          pdta.Clear();
        using (Estrazione59BisManager estrazione59BisManager = new Estrazione59BisManager(this.m_millewin, this.m_AslVenetoPreAccorpamento))
        {
          // Anonymous is the default. Identification is chosen only when the caller asked for it
          // and the user's region is not the one fixed code tested here. For example,
          // conIdentificazione = true together with that region still gives Anonymous.
          PrivacyType privacyType = PrivacyType.Anonymous;
          if (!EncodedStrings.Get(unchecked(697417021 - -623226614) ^ 1320647787).Equals((object) user.CodiceRegione) && conIdentificazione)
            privacyType = PrivacyType.Identification;
          // The interactive extraction runs only when m_CalledByStoricizzazioneDati is false.
          // Otherwise one fixed ASL value calls Import, and three other values call
          // ImportTrasferiti. Those tests sit in the else of the flag check, so the flag is
          // already true there. An ASL value matching none of them does nothing.
          if (!this.m_CalledByStoricizzazioneDati)
          {
            // For one region, the longer GetAssistiti overload is called with explicit flags, and
            // external samples are loaded for each patient when chPrelieviEsterni is ticked. Every
            // other region uses the short overload.
            if (EncodedStrings.Get(-1172871182 ^ -1172867184).Equals((object) ((Beans.INorvatecUser) this.m_millewin.User).CodiceRegione))
            {
              this.Assistiti = estrazione59BisManager.GetAssistiti(this.extractStartDate.Value, this.extractEndDate.Value, privacyType, user, false, true, false);
              if (this.chPrelieviEsterni.Checked)
              {
                List<Beans.Assistito59Bis> assistiti = this.Assistiti;
                if (assistiti != null)
                  assistiti.ForEach(new System.Action<Beans.Assistito59Bis>(this.CaricaPrelieviEsterni));
              }
            }
            else
              this.Assistiti = estrazione59BisManager.GetAssistiti(this.extractStartDate.Value, this.extractEndDate.Value, privacyType, user);
            // Every patient goes through PreparaAssistito before the optional processing and HdC
            // steps below.
            this.Assistiti.ForEach(new System.Action<Beans.Assistito59Bis>(FormEstr59Bis.PreparaAssistito));
            if (elaboraAssistiti)
              this.ElaboraAssistiti(this.Assistiti, user);
            // HdC handling applies only to one fixed ASL value and runs after any ElaboraAssistiti
            // pass.
            if (EncodedStrings.Get(unchecked(-(-1163121958)) ^ 1163117898).Equals((object) this.m_AslVenetoPreAccorpamento))
              this.GestisciHdC(this.Assistiti, user);
          }
          else if (this.m_CalledByStoricizzazioneDati && EncodedStrings.Get(-617353308 ^ -617357220).Equals((object) this.m_AslVenetoPreAccorpamento))
            this.Import(user, conIdentificazione);
          else if (this.m_CalledByStoricizzazioneDati && EncodedStrings.Get(-933236464 ^ -933240548).Equals((object) this.m_AslVenetoPreAccorpamento) || EncodedStrings.Get(-172469068 ^ -172473150).Equals((object) this.m_AslVenetoPreAccorpamento) || EncodedStrings.Get(-951734627 ^ -951730549).Equals((object) this.m_AslVenetoPreAccorpamento))
            this.ImportTrasferiti(user, conIdentificazione);
        }
      }
      catch (Exception ex)
      {
        // Any failure, including one while creating the manager, is shown and logged. The lists
        // stay cleared, and Assistiti keeps whatever value it held when the failure happened.
        int num = (int) MessageBox.Show(ex.Message, EncodedStrings.Get(1117102930 ^ 1117103024), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        this.m_logger.Error((object) ex);
      }
    }

    /// <summary>
    /// Uses the same busy/idle bracket as Bw_DoWork; the InvioResult goes to Bw2_RunWorkerCompleted
    /// through e.Result. e.Argument must be an InvioArgs.
    /// </summary>
    private void Bw2_DoWork(object sender, DoWorkEventArgs e)
    {
      this.bw2.ReportProgress(1);
      FormEstr59Bis.InvioArgs invioArgs = (FormEstr59Bis.InvioArgs) e.Argument;
      FormEstr59Bis.InvioResult invioResult = this.InvioFlusso(invioArgs.GetSendMode(), invioArgs.GetAssistiti(), invioArgs.GetUsername(), invioArgs.GetPassword(), invioArgs.GetFilePath(), invioArgs.GetUser());
      e.Result = (object) invioResult;
      this.bw2.ReportProgress(0);
    }

    /// <summary>
    /// Mirrors Bw_ProgressChanged for the send worker.
    /// </summary>
    private void Bw2_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
        if (this.InvokeRequired)
        {
            this.BeginInvoke((Delegate)new MethodInvoker(() => this.EnableDisableControls(e.ProgressPercentage == 0)));
        }
        else
        {
            this.EnableDisableControls(e.ProgressPercentage == 0);
        }
    }

    /// <summary>
    /// Restores the form first, then reports the outcome. The Hand icon marks a failure, and the
    /// form stays open so the user can try again. On success DialogResult becomes OK, and Close is
    /// called for every region except one fixed code.
    /// </summary>
    private void Bw2_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      this.RestoreForm();
      if (e.Result == null)
        return;
      FormEstr59Bis.InvioResult invioResult = (FormEstr59Bis.InvioResult) e.Result;
      int num1 = (int) Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show(invioResult.GetMessage(), invioResult.GetCaption(), MessageBoxButtons.OK, invioResult.GetIcon());
      // Lets pending UI messages run after the top-most box closes and before the form's state
      // changes.
      Application.DoEvents();
      if (invioResult.GetIcon() == MessageBoxIcon.Hand)
        return;
      this.DialogResult = DialogResult.OK;
      if (EncodedStrings.Get(-666195239 >> 3 ^ -83278589).Equals((object) ((Beans.INorvatecUser) this.m_millewin.User).CodiceRegione))
        return;
      this.Close();
    }

    /// <summary>
    /// Picks the output channel from sendMode.Type and records the outcome in an InvioResult
    /// holding a message, caption and icon, which the UI thread shows later. Each case catches its
    /// own exceptions, logs them and sets the Hand icon that Bw2_RunWorkerCompleted reads as
    /// failure. A Type not listed leaves the result as constructed.
    /// </summary>
    private FormEstr59Bis.InvioResult InvioFlusso(LACN.SendMode sendMode, List<Beans.Assistito59Bis> assistiti, string username, string password, string filePath, Beans.User user)
    {
        FormEstr59Bis.InvioResult invioResult = new FormEstr59Bis.InvioResult();
        using (Estrazione59BisManager estrazione59BisManager = new Estrazione59BisManager(this.m_millewin, this.m_AslVenetoPreAccorpamento))
        {
          switch (sendMode.Type)
          {
            // Both file modes write to filePath; username and password are not passed on this
            // path.
            case SendModeType.SaveAsFile:
            case SendModeType.File:
              try
              {
                estrazione59BisManager.EstraiFlussi59Bis(assistiti, this.extractStartDate.Value, this.extractEndDate.Value, filePath, user, sendMode);
                invioResult.SetMessage(EncodedStrings.Get(~-1088138451 ^ 1088142418));
                invioResult.SetCaption(EncodedStrings.Get(-1463923046 ^ -1463922748));
                invioResult.SetIcon(MessageBoxIcon.Asterisk);
                break;
              }
              catch (Exception ex)
              {
                invioResult.SetMessage(EncodedStrings.Get(unchecked(-1622153506 - 866645903) ^ 1806172037) + ex.Message);
                invioResult.SetCaption(EncodedStrings.Get(-466622395 << 3 ^ 561988588));
                invioResult.SetIcon(MessageBoxIcon.Hand);
                this.m_logger.Error((object) ex);
                break;
              }
            // Four remote modes share this path. For one fixed region the manager returns an
            // outcome message, which is shown as it is; every other region gets a fixed success
            // text.
            case SendModeType.SendToBackend:
            case SendModeType.WebService:
            case SendModeType.X1V1:
            case SendModeType.Soap:
              try
              {
                if (EncodedStrings.Get(-1508813144 >> 1 ^ -754402548).Equals((object) user.CodiceRegione))
                {
                  string message = estrazione59BisManager.EstraiFlussi59BisConEsito(assistiti, this.extractStartDate.Value, this.extractEndDate.Value, username, password, user, sendMode);
                  invioResult.SetMessage(message);
                  invioResult.SetCaption(EncodedStrings.Get(unchecked(-(1565714924)) ^ -1565714614));
                  invioResult.SetIcon(MessageBoxIcon.Asterisk);
                }
                else
                {
                  estrazione59BisManager.EstraiFlussi59Bis(assistiti, this.extractStartDate.Value, this.extractEndDate.Value, username, password, user, sendMode);
                  invioResult.SetMessage(EncodedStrings.Get(1093193448 >> 4 ^ 68324814));
                  invioResult.SetCaption(EncodedStrings.Get(498640732 ^ 498640386));
                  invioResult.SetIcon(MessageBoxIcon.Asterisk);
                }
                break;
              }
              catch (Exception ex)
              {
                invioResult.SetMessage(EncodedStrings.Get(-1529046203 ^ -1529050519) + ex.Message);
                invioResult.SetCaption(EncodedStrings.Get(1333694061 ^ 1333694377));
                invioResult.SetIcon(MessageBoxIcon.Hand);
                this.m_logger.Error((object) ex);
                break;
              }
            // Queue mode saves the flow through SaveFlussi59BisToQueue instead of sending it.
            case SendModeType.SendToQueue:
              try
              {
                estrazione59BisManager.SaveFlussi59BisToQueue(assistiti, this.extractStartDate.Value, this.extractEndDate.Value, username, password, user, sendMode);
                invioResult.SetMessage(EncodedStrings.Get(1666275602 >> 6 ^ 26039526));
                invioResult.SetCaption(EncodedStrings.Get(48304605 ^ 48304259));
                invioResult.SetIcon(MessageBoxIcon.Asterisk);
                break;
              }
              catch (Exception ex)
              {
                // Unlike the other cases, a queue failure also shows a message box at once, in
                // addition to the returned error result.
                int num = (int) MessageBox.Show(ex.Message, EncodedStrings.Get(unchecked(584778607 - 497187635) ^ 87591134), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                invioResult.SetMessage(EncodedStrings.Get(unchecked(-545763098 - 1776512496) ^ 1972695818) + ex.Message);
                invioResult.SetCaption(EncodedStrings.Get(-1273114646 >> 5 ^ -39784517));
                invioResult.SetIcon(MessageBoxIcon.Hand);
                this.m_logger.Error((object) ex);
                break;
              }
          }
        }
        return invioResult;
    }

    /// <summary>
    /// Shows a wait cursor while busy. Only the Annulla and Extract buttons are toggled; other
    /// controls keep their state.
    /// </summary>
    private void EnableDisableControls(bool enabled)
    {
      this.Cursor = enabled ? Cursors.Default : Cursors.WaitCursor;
      this.AnnullaButton.Enabled = enabled;
      this.ExtractButton.Enabled = enabled;
    }

    /// <summary>
    /// Sets up dates, tab pages and option visibility from the user's region and
    /// m_AslVenetoPreAccorpamento. Tabs are removed rather than hidden, so later code cannot assume
    /// a page is still in tabControl1.
    /// </summary>
    private void FormEstr59Bis_Load(object sender, EventArgs e)
    {
      // Subtracting today's day number lands on the last day of the previous month, and adding one
      // gives the 1st of this month. The start is then the 1st of the previous month, and the end
      // is the day before this month's 1st. Run on the 15th, the range covers the whole previous
      // calendar month.
      DateTime date = DateTime.Today.AddDays(-(double) DateTime.Today.Day).AddDays(1.0);
      DateTime today = date.AddMonths(-1);
      date = today.AddMonths(1);
      DateTime dateTime = date.AddDays(-1.0);
      this.dTStartExtraction.Value = today;
      this.dTEndExtraction.Value = dateTime;
      this.ExtractButton.Enabled = false;
      // Extract starts disabled. It is enabled only when a machine-wide HKLM registry value,
      // lowercased, equals a fixed string; only then are extractStartDate and extractEndDate
      // copied from the pickers.
      if (Utility.Tools.RegistryGet(Utility.Tools.HKLM(), EncodedStrings.Get(1308572678 ^ 1308569190), EncodedStrings.Get(-172469068 ^ -172472804)).ToLower().Equals(EncodedStrings.Get(-1696723058 ^ -1696719508)))
      {
        this.ExtractButton.Enabled = true;
        this.extractStartDate = new DateTime?(this.dTStartExtraction.Value);
        this.extractEndDate = new DateTime?(this.dTEndExtraction.Value);
      }
      // chN59Bis is never enabled here. For one region, both checkboxes are visible only when the
      // user's CodiceAsl is in considerDateRange; other regions keep the designer visibility.
      this.chN59Bis.Enabled = false;
      if (EncodedStrings.Get(2042705690 ^ 2042701688).Equals((object) ((Beans.INorvatecUser) this.m_millewin.User).CodiceRegione))
        this.chN59Bis.Visible = this.considerDateRange.Contains(((Beans.INorvatecUser) this.m_millewin.User).CodiceAsl);
      if (EncodedStrings.Get(-1926895166 ^ -1926891104).Equals((object) ((Beans.INorvatecUser) this.m_millewin.User).CodiceRegione))
        this.chPrelieviEsterni.Visible = this.considerDateRange.Contains(((Beans.INorvatecUser) this.m_millewin.User).CodiceAsl);
      // External samples are ticked by default exactly when that option is visible.
      this.chPrelieviEsterni.Checked = this.chPrelieviEsterni.Visible;
      this.chSoloDaTrasferire.Checked = false;
      this.chSoloDaTrasferire.Visible = false;
      this.SetPrelieviEsterniHelpText();
      this.SetLabelN59Bis();
      // Three variants require m_CalledByStoricizzazioneDati together with a fixed ASL value. Each
      // strips the extraction tabs, hides and disables Extract, relabels and locks daDate, and
      // fixes the period to January of the previous year.
      if (EncodedStrings.Get(-617353308 ^ -617349208).Equals((object) this.m_AslVenetoPreAccorpamento) && this.m_CalledByStoricizzazioneDati)
      {
        this.tabControl1.TabPages.Remove(this.tabPrelievi59Bis);
        this.tabControl1.TabPages.Remove(this.tabPDTA59Bis);
        this.tabControl1.TabPages.Remove(this.tabPrelievi59Bis2);
        this.tabControl1.TabPages.Remove(this.tabPPIP);
        this.tabControl1.TabPages.Remove(this.tabIntegrazioni);
        this.tabControl1.TabPages.Remove(this.tabCestinati59Bis);
        this.tabTrasInvio.Text = EncodedStrings.Get(1333694061 ^ 1333697665);
        this.ExtractButton.Enabled = false;
        this.ExtractButton.Visible = false;
        this.daDate.Text = EncodedStrings.Get(-2085110407 ^ -2085110611);
        // Example: run in any month of year Y, the range is 1 to 31 January of Y-1. The end is set
        // before the start.
        this.dTEndExtraction.Value = new DateTime(DateTime.Now.Year - 1, 1, 31);
        this.dTStartExtraction.Value = new DateTime(DateTime.Now.Year - 1, 1, 1);
        this.daDate.Enabled = false;
      }
      else if (EncodedStrings.Get(-1396394187 ^ -1396393779).Equals((object) this.m_AslVenetoPreAccorpamento) && this.m_CalledByStoricizzazioneDati)
      {
        this.tabControl1.TabPages.Remove(this.tabPrelievi59Bis);
        this.tabControl1.TabPages.Remove(this.tabPDTA59Bis);
        this.tabControl1.TabPages.Remove(this.tabPrelievi59Bis2);
        this.tabControl1.TabPages.Remove(this.tabPPIP);
        this.tabControl1.TabPages.Remove(this.tabIntegrazioni);
        // Unlike the first variant, this one removes tabTrasInvio and keeps tabCestinati59Bis, and
        // it does not relabel any tab.
        this.tabControl1.TabPages.Remove(this.tabTrasInvio);
        this.ExtractButton.Enabled = false;
        this.ExtractButton.Visible = false;
        this.daDate.Text = EncodedStrings.Get(-666195239 >> 3 ^ -83274609);
        this.dTEndExtraction.Value = new DateTime(DateTime.Now.Year - 1, 1, 31);
        this.dTStartExtraction.Value = new DateTime(DateTime.Now.Year - 1, 1, 1);
        this.daDate.Enabled = false;
      }
      else if (EncodedStrings.Get(unchecked(-1622153506 - 866645903) ^ 1806171993).Equals((object) this.m_AslVenetoPreAccorpamento) && this.m_CalledByStoricizzazioneDati)
      {
        this.tabControl1.TabPages.Remove(this.tabPrelievi59Bis);
        this.tabControl1.TabPages.Remove(this.tabPDTA59Bis);
        this.tabControl1.TabPages.Remove(this.tabPrelievi59Bis2);
        this.tabControl1.TabPages.Remove(this.tabPPIP);
        this.tabControl1.TabPages.Remove(this.tabIntegrazioni);
        this.tabControl1.TabPages.Remove(this.tabCestinati59Bis);
        this.tabTrasInvio.Text = EncodedStrings.Get(unchecked(-(-207023452)) ^ 207027798);
        this.ExtractButton.Enabled = false;
        this.ExtractButton.Visible = false;
        this.daDate.Text = EncodedStrings.Get(~-572971043 ^ 572971510);
        this.dTEndExtraction.Value = new DateTime(DateTime.Now.Year - 1, 1, 31);
        this.dTStartExtraction.Value = new DateTime(DateTime.Now.Year - 1, 1, 1);
        this.daDate.Enabled = false;
      }
      else if (!EncodedStrings.Get(-1696723058 ^ -1696719706).Equals((object) this.m_AslVenetoPreAccorpamento) || Utility.Tools.RegistryGet(Utility.Tools.HKLM(), EncodedStrings.Get(419461544 ^ 419457992), EncodedStrings.Get(-1336924001 << 4 ^ 84056770)).ToLower().Equals(EncodedStrings.Get(unchecked(-(311601919)) ^ -311605673)))
      {
        // This branch is reached when the ASL value differs from one fixed value, or when a second
        // HKLM registry value matches. It removes tabIntegrazioni, tabCestinati59Bis and
        // tabTrasInvio; the else branch below keeps tabIntegrazioni.
        this.tabControl1.TabPages.Remove(this.tabIntegrazioni);
        this.tabControl1.TabPages.Remove(this.tabCestinati59Bis);
        this.tabControl1.TabPages.Remove(this.tabTrasInvio);
      }
      else
      {
        this.tabControl1.TabPages.Remove(this.tabCestinati59Bis);
        this.tabControl1.TabPages.Remove(this.tabTrasInvio);
      }
      // The export checkboxes depend on fixed ASL values or region codes; checkCestinati appears
      // for one region only.
      this.chkExportMiWe.Visible = EncodedStrings.Get(-1926895166 ^ -1926890774).Equals((object) this.m_AslVenetoPreAccorpamento) || EncodedStrings.Get(~-703829067 ^ 703824914).Equals((object) ((Beans.INorvatecUser) this.m_millewin.User).CodiceRegione);
      this.checkExportMonitoring.Visible = EncodedStrings.Get(unchecked(1534462187 + -1202885459) ^ 331572912).Equals((object) this.m_AslVenetoPreAccorpamento);
      this.checkCestinati.Visible = EncodedStrings.Get(600444325 ^ 600448509).Equals((object) ((Beans.INorvatecUser) this.m_millewin.User).CodiceRegione);
      // Region-based tab trimming runs after the ASL-based trimming above. For one region the two
      // sample tabs and the integrations tab go and tabPPIP is relabelled; for another, the PPIP
      // and integrations tabs go.
      if (EncodedStrings.Get(2042705690 ^ 2042701688).Equals((object) ((Beans.INorvatecUser) this.m_millewin.User).CodiceRegione))
      {
        this.tabControl1.TabPages.Remove(this.tabPrelievi59Bis);
        this.tabControl1.TabPages.Remove(this.tabPrelievi59Bis2);
        this.tabControl1.TabPages.Remove(this.tabIntegrazioni);
        this.tabPPIP.Text = EncodedStrings.Get(1333694061 ^ 1333697843);
      }
      else if (EncodedStrings.Get(2036995962 ^ 2036991778).Equals((object) ((Beans.INorvatecUser) this.m_millewin.User).CodiceRegione))
      {
        this.tabControl1.TabPages.Remove(this.tabPPIP);
        this.tabControl1.TabPages.Remove(this.tabIntegrazioni);
      }
      // infoBtnA's rows size to fit all cell content. infoBtnB is hidden, and
      // syntheticOutcomeButton is shown for every region except one fixed code.
      this.infoBtnA.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
      this.infoBtnB.Visible = false;
      this.syntheticOutcomeButton.Visible = !EncodedStrings.Get(-893659845 ^ -893663901).Equals((object) ((Beans.INorvatecUser) this.m_millewin.User).CodiceRegione);
    }
  }
}
