/*
 * Fills the associated-user combo box, starts an extraction from the OK button, and binds the
 * extraction results to the form's grids. The OK handler checks the choices, empties the
 * previously bound lists in place, refreshes their grids, and hands the selected user and options
 * to the worker bw through an EstrazioneArgs. Populate moves itself onto the UI thread and sorts
 * the patients by surname. It then either splits their admissions, visits, ppip and PDTA into
 * per-category lists by region, or, when m_CalledByStoricizzazioneDati is set, binds the lists
 * picked by m_AslVenetoPreAccorpamento. Finally it brings the window forward and reports an empty
 * result or patients flagged "X". ShowCfg builds the summary label from those same lists, and
 * RequiredPpipFromAssistito sets ListaCodici according to the region.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Elvetia.Millewin.Contract;
using log4net;
using LACN;
using System.Linq;
using Utility;
using System.Runtime.CompilerServices;
using System.Windows.Forms.VisualStyles;

using Beans;

using Newtonsoft.Json;
using MilleBridge;

namespace Flussi59BisCom
{
	public partial class FormEstr59Bis : Form
	{
        #region refresh_combobox
        /// <summary>
        /// Rebuilds the combo from GetListaAssocianti for the logged-in user and selects the entry
        /// whose IdMw.IdEsa matches that user. If no entry matches, SelectedItem ends up null, and
        /// if several match, the last one is selected.
        /// </summary>
        private void RefreshListUtenti()
        {
            // Clearing first keeps repeated calls from adding each user twice.
            Qr5ebjLJIm.Items.Clear();
            List<User> uts = m_millewin.GetListaAssocianti(m_millewin.User.IdMw);

            User currentUser = null;
            foreach (User u in uts)
            {
                if (u.IdMw.IdEsa.Equals(m_millewin.User.IdMw.IdEsa))
                {
                    currentUser = u;
                }
                Qr5ebjLJIm.Items.Add(u);
            }
            Qr5ebjLJIm.SelectedItem = currentUser;
        }
        #endregion

        #region Eventos

        private void BtnX5OK_Click(object sender, EventArgs e)
        {
            bool a = Gr3eZLyqJc.Checked;
            bool b = APtehe96Ol.Checked;
            // At least one of the two check boxes must be checked. Only b is passed on, as
            // ConIdentificazione, so checking a alone runs the extraction without it.
            if (!a && !b)
            {
                MessageBox.Show("Selezionare un CURANTE!",
                    "Curanti", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            
            // An empty combo, for example when GetListaAssocianti returned no users, stops the
            // extraction here before any list is touched.
            if (Qr5ebjLJIm.SelectedItem == null)
			{
				MessageBox.Show("Nessun utente associato da estrarre",
                                    "Nessun associato", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

            this.extractStartDate = SCBeNOFIPQ.Value;
            this.extractEndDate = g9DemLeo8X.Value;

            try
            {
                // SelectedItem is known to be non-null here. If it is not a User, the cast
                // exception is swallowed and this.utente keeps whatever value it had before.
                this.utente = (User)Qr5ebjLJIm.SelectedItem;
            }
            catch { }

            // Falls back to the logged-in user only when no user could be taken from the combo and
            // none was set before.
            if (this.utente == null && this.m_millewin != null)
            {
                this.utente = m_millewin.User;
            }

            // The date order is checked only when m_CalledByStoricizzazioneDati is set.
            if (m_CalledByStoricizzazioneDati)
            {
                if (extractStartDate > extractEndDate)
                {
                    MessageBox.Show("Le date non sono coerenti");
                    return;
                }
            }
            // Unchecked for every new run. Populate makes this box visible again only when the new
            // result holds patients flagged "X".
            wiG7olHcDM.Checked = false;
            // The clearing block only runs when Assistiti already exists, which is not the case
            // before the first extraction. The lists are cleared in place, so bindings that share
            // them see them empty once each CurrencyManager is refreshed.
            if (this.Assistiti != null)
            {
                this.Assistiti?.Clear();
                this.Ricoveri?.Clear();
                this.Visita?.Clear();
                this.Visita2?.Clear();
                this.PPIP?.Clear();
                this.PDTA?.Clear();

                oPgeskxgqh.CurrencyManager.Refresh();
                UPttuw2QJu.CurrencyManager.Refresh();
                iuAtAOuE9X.CurrencyManager.Refresh();
                P0lexho5o4.CurrencyManager.Refresh();
                chOtx7NAqO.CurrencyManager.Refresh();
                ojaeKUXbdZ.CurrencyManager.Refresh();

                // For X5 during storicizzazione, two lists are emptied in place, while the other
                // four grids are unbound by setting DataSource to null and then refreshed.
                if (m_AslVenetoPreAccorpamento == "X5" && m_CalledByStoricizzazioneDati)
                {
                    this.aH9t3koU3t?.Clear();
                    if (Q0btnbKmEA != null)
                    {
                        this.Q0btnbKmEA?.Clear();
                    }
                    CexH3PZU3b.CurrencyManager.Refresh();
                    HKkHrNyclP.DataSource = null;
                    HKkHrNyclP.CurrencyManager.Refresh();
                    H2CHooV4S9.DataSource = null;
                    H2CHooV4S9.CurrencyManager.Refresh();
                    HNkJVkaAx0.DataSource = null;
                    HNkJVkaAx0.CurrencyManager.Refresh();
                    QubJQE9I5R.DataSource = null;
                    QubJQE9I5R.CurrencyManager.Refresh();
                }
                else if (m_AslVenetoPreAccorpamento == "X3" || m_AslVenetoPreAccorpamento == "X3X" || m_AslVenetoPreAccorpamento == "X3A")
                {
                    // For X3, X3X and X3A the same pattern applies to their own lists and grids,
                    // but only when m_CalledByStoricizzazioneDati is set. Any other code clears
                    // nothing beyond the six common lists.
                    if (m_CalledByStoricizzazioneDati)
                    {
                        this.UPgtvDFqxs.Clear();
                        if (vh7tQiOM3m != null)
                        {
                            this.vh7tQiOM3m.Clear();
                        }
                        oypHvArELM.CurrencyManager.Refresh();
                        iEhHaDbmWU.DataSource = null;
                        iEhHaDbmWU.CurrencyManager.Refresh();
                        sfKJccGpYl.DataSource = null;
                        sfKJccGpYl.CurrencyManager.Refresh();
                        JTYJFQM5ZZ.DataSource = null;
                        JTYJFQM5ZZ.CurrencyManager.Refresh();
                        TW3JrLgbPT.DataSource = null;
                        TW3JrLgbPT.CurrencyManager.Refresh();
                    }
                }
            }

            // When bw is already running, no new run starts and the cursor is left as it is. The
            // lists cleared above stay empty.
            if (!bw.IsBusy)
            {
                Cursor = Cursors.WaitCursor;
                EstrazioneArgs workerArguments = new EstrazioneArgs();
                workerArguments.SetUser((User)Qr5ebjLJIm.SelectedItem);
                workerArguments.SetConIdentificazione(b);
                // ElaboraAssistiti is true only while the tab qmOtokDNPG is part of DIBtgU3xMY,
                // which is the same test ShowCfg uses to decide whether to show the pdta count.
                workerArguments.SetElaboraAssistiti(DIBtgU3xMY.TabPages.Contains(qmOtokDNPG));
                bw.RunWorkerAsync(workerArguments);
            }
        }

        private void Populate()
        {
            // Called off the UI thread, Populate re-posts itself with BeginInvoke and returns at
            // once, so the caller does not wait for the grids to be bound.
            if (this.InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(Populate));
            }
            else
            {
                // Set when any patient is flagged "X". The finally block reads it to decide
                // whether to show the already-exported warning.
                bool noAssistitiEA = false;

                try
                {
                    if (Assistiti != null)
                    {
                        if (!m_CalledByStoricizzazioneDati)
                        {
                            if (Assistiti.Count > 0)
                            {
                                // Sorts Assistiti in place by Cognome with a culture-aware
                                // string.Compare. The sort is skipped for an empty list.
                                Assistiti.Sort((a, b) => string.Compare(a.Cognome, b.Cognome));
                            }
                            oPgeskxgqh.DataSource = FiltraEsportati(Assistiti);

                            // Iterates the list now bound to the main grid, which is the output of
                            // FiltraEsportati. The per-category lists are therefore built from that
                            // result and can differ from Assistiti.
                            foreach (Assistito59Bis assistito in (List<Assistito59Bis>)oPgeskxgqh.DataSource)
                            {
                                // The region decides the split. Obdalin gets every admission and
                                // every visit, provisional ones included, and no provisional list.
                                // Toscana gets no admissions and no definitive visits, only
                                // provisional ones. Any other region puts definitive visits in one
                                // list and provisional visits in the other.
                                if (CODICE_REGIONE.OBDALIN.Equals(((INorvatecUser)m_millewin.User).CodiceRegione))
                                {
                                    Ricoveri.AddRange(assistito.Ricoveri);
                                    Visita.AddRange(assistito.Visite);
                                }
                                else
                                {
                                    if (!CODICE_REGIONE.TOSCANA.Equals(((INorvatecUser)m_millewin.User).CodiceRegione))
                                    {
                                        Ricoveri.AddRange(assistito.Ricoveri);
                                        Visita.AddRange(assistito.Visite.FindAll(v => !v.Provvisoria));
                                    }
                                    Visita2.AddRange(assistito.Visite.FindAll(v => v.Provvisoria));
                                }
                                // PPIP may be null, and then nothing is added. A PDTA is added
                                // only when it exists and has a CodicePaziente, whereas PDTA
                                // itself is used without a null check.
                                PPIP?.AddRange(assistito.Ppips);
                                if (assistito.PDTA != null && assistito.PDTA.CodicePaziente != null)
                                {
                                    PDTA.Add(assistito.PDTA);
                                }
                            }

                            // Each grid is bound to its list and then refreshed, so rows added to
                            // a list that was already bound become visible.
                            UPttuw2QJu.DataSource = Ricoveri;
                            UPttuw2QJu.CurrencyManager.Refresh();
                            iuAtAOuE9X.DataSource = Visita;
                            iuAtAOuE9X.CurrencyManager.Refresh();
                            P0lexho5o4.DataSource = Visita2;
                            P0lexho5o4.CurrencyManager.Refresh();
                            chOtx7NAqO.DataSource = PPIP;
                            chOtx7NAqO.CurrencyManager.Refresh();
                            ojaeKUXbdZ.DataSource = PDTA;
                            ojaeKUXbdZ.CurrencyManager.Refresh();
                            // TNptlR35X5 takes the main grid oPgeskxgqh itself as its source, not
                            // a list.
                            TNptlR35X5.DataSource = oPgeskxgqh;
                            oPgeskxgqh.CurrencyManager.Refresh();
                            OrdinaListePerAssistito();
                            Application.DoEvents();

                            // The enable state follows the unfiltered Assistiti count, not the
                            // rows that FiltraEsportati left in the grid.
                            jNU7LwUKQS.Enabled = Assistiti.Count > 0;
                            // A single flagged patient is enough to disable VaGeJWEq0g, show the
                            // filter box wiG7olHcDM, and trigger the warning in finally.
                            if (Assistiti.Exists(o => o.IsDeceduto == "X"))
                            {
                                VaGeJWEq0g.Enabled = false;
                                wiG7olHcDM.Visible = true;
                                noAssistitiEA = true;
                            }
                            else
                            {
                                wiG7olHcDM.Visible = false;
                                VaGeJWEq0g.Enabled = Assistiti.Count > 0;
                            }

                            ShowCfg();
                        }

                        else
                        {
                            // During storicizzazione the main grid shows the whole sorted
                            // Assistiti list, without FiltraEsportati. For codes other than X5,
                            // X3, X3X and X3A no grid is bound, but ACfet65bNH is still enabled.
                            if (Assistiti.Count > 0)
                            {
                                Assistiti.Sort((a, b) => string.Compare(a.Cognome, b.Cognome));
                            }
                            if ("X5".Equals(m_AslVenetoPreAccorpamento))
                            {
                                oPgeskxgqh.DataSource = Assistiti;
                                oPgeskxgqh.CurrencyManager.Refresh();

                                CexH3PZU3b.DataSource = aH9t3koU3t;
                                CexH3PZU3b.CurrencyManager.Refresh();

                                jNU7LwUKQS.Enabled = Assistiti.Count > 0;
                            }
                            else if ("X3".Equals(m_AslVenetoPreAccorpamento) || "X3X".Equals(m_AslVenetoPreAccorpamento) || "X3A".Equals(m_AslVenetoPreAccorpamento))
                            {
                                oPgeskxgqh.DataSource = Assistiti;
                                oPgeskxgqh.CurrencyManager.Refresh();

                                oypHvArELM.DataSource = UPgtvDFqxs;
                                oypHvArELM.CurrencyManager.Refresh();

                                jNU7LwUKQS.Enabled = Assistiti.Count > 0;
                            }

                            ACfet65bNH.Enabled = true;
                        }
                    }
                    // The finally block below still runs after this return, and also after the
                    // catch, so the window is brought forward and the cursor reset even when
                    // binding fails.
                    return;
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message, "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    m_logger.Error(e);
                    return;
                }
                finally
                {
                    RefreshWindow();
                    Cursor.Current = Cursors.Default;
                    // A null Assistiti shows no message at all. The empty-result message and the
                    // flagged warning cannot both appear. Along the storicizzazione path
                    // noAssistitiEA stays false, so only the empty-result message can show there.
                    if (Assistiti != null && Assistiti.Count == 0)
                    {
                        MessageBox.Show("Non ci sono assistiti associati da estrarre!",
                            "Nessun assititio trovato", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else if (noAssistitiEA)
                    {
                        MessageBox.Show("Ci sono assistiti già esportati, i numeri mostrati possono non corrispondere!"
                        + Environment.NewLine
                        + "Per rimuovere gli elementi già esportati cliccare sulla casella di testo accanto all'etichetta: 'Filtra esportati'"
                        + Environment.NewLine
                        + "Se la casella è disponibile visualizzerà i soli elementi non esportati.",
                        "Presenza di assititi già esportati", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
        }

        /// <summary>
        /// Like Populate, RefreshWindow posts itself to the UI thread when needed.
        /// </summary>
        private void RefreshWindow()
        {
            if(this.InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(RefreshWindow));
            }
            else
            {
                WindowState = FormWindowState.Normal;

                Activate();
                // TopMost is set to force the window in front. DoEvents lets that change be
                // processed before TopMost is turned off again, so the form does not stay above
                // other windows.
                TopMost = true;
                BringToFront();

                Application.DoEvents();

                TopMost = false;
            }
        }

        /// <summary>
        /// Builds the summary from the current lists. For example, for Toscana with 3 rows in the
        /// main grid, 2 provisional visits and 0 ppip, and no PDTA tab, the label reads "Tot.
        /// assistiti 3 amb. prov. 2 ppip 0". Obdalin drops the provisional count and keeps
        /// admissions and definitive visits. Other regions show every count, plus the number of
        /// flagged patients.
        /// </summary>
        private void ShowCfg()
        {
            // Reset before appending, so repeated calls do not stack older counts in the label.
            pkNHfnNRC5.Text = "";
            // The total is the main grid's Count, so after FiltraEsportati it can be smaller than
            // Assistiti.Count, which the "esportati" count below is taken from.
            pkNHfnNRC5.Text += "Tot. assistiti " + oPgeskxgqh.Count.ToString();
            if (!CODICE_REGIONE.TOSCANA.Equals(((INorvatecUser)m_millewin.User).CodiceRegione))
            {
                pkNHfnNRC5.Text += " ricoveri " + Ricoveri.Count.ToString();
            }
            if (!CODICE_REGIONE.TOSCANA.Equals(((INorvatecUser)m_millewin.User).CodiceRegione))
            {
                pkNHfnNRC5.Text += " amb. spec. " + Visita.Count.ToString();
            }
            if (!CODICE_REGIONE.OBDALIN.Equals(((INorvatecUser)m_millewin.User).CodiceRegione))
            {
                pkNHfnNRC5.Text += " amb. prov. " + Visita2.Count.ToString();
            }
            // With a null PPIP this appends only the label and no number.
            pkNHfnNRC5.Text += " ppip " + PPIP?.Count.ToString();
            // PDTA is shown only when its tab is present, the same condition that made the worker
            // process it.
            if (DIBtgU3xMY.TabPages.Contains(qmOtokDNPG))
            {
                pkNHfnNRC5.Text += " pdta " + PDTA.Count.ToString();
            }
            if (!CODICE_REGIONE.TOSCANA.Equals(((INorvatecUser)m_millewin.User).CodiceRegione) && !CODICE_REGIONE.OBDALIN.Equals(((INorvatecUser)m_millewin.User).CodiceRegione))
            {
                // Only regions other than Toscana and Obdalin show the count of patients flagged
                // "X".
                pkNHfnNRC5.Text += " esportati " + Assistiti.FindAll(o => o.IsDeceduto == "X").Count.ToString();
            }
            pkNHfnNRC5.Visible = true;
        }

        /// <summary>
        /// Determines whether the ppip data is required. Toscana and Obdalin each use their own
        /// rule. Any other region asks the XML manager for its send mode, and when no manager is
        /// returned ListaCodici keeps its previous value.
        /// </summary>
        private void RequiredPpipFromAssistito()
        {
            if (CODICE_REGIONE.TOSCANA.Equals(((INorvatecUser)m_millewin.User).CodiceRegione))
            {
                ListaCodici = GetCodRegMV();
                return;
            }
            if (CODICE_REGIONE.OBDALIN.Equals(((INorvatecUser)m_millewin.User).CodiceRegione))
            {
                ListaCodici = GetCodRegAltri();
                return;
            }

            // The manager is disposed once the codes are read. GetSendMode picks which XML manager
            // GetXmlManager returns for the current m_AslVenetoPreAccorpamento.
            using (Estrazione59BisManager em = new Estrazione59BisManager(m_millewin, m_AslVenetoPreAccorpamento))
            {
                LACN.IXmlManager xm = null;
                xm = em.GetXmlManager(m_AslVenetoPreAccorpamento, em.GetSendMode());
                if (xm != null)
                {
                    ListaCodici = xm.RequiredPpip();
                }
            }
        }
        #endregion
    }
}
