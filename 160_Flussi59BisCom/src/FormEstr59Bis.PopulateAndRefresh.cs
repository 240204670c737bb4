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
        /// Loads the associates of the logged-in user and preselects the one whose IdEsa matches
        /// it. If there is no match, the selection is null.
        /// </summary>
        private void RefreshListUtenti()
        {
            Qr5ebjLJIm.Items.Clear();
            List<User> uts = mpBtwGJ4sl.GetListaAssocianti(mpBtwGJ4sl.User.IdMw);

            User currentUser = null;
            foreach (User u in uts)
            {
                if (u.IdMw.IdEsa.Equals(mpBtwGJ4sl.User.IdMw.IdEsa))
                {
                    currentUser = u;
                }
                Qr5ebjLJIm.Items.Add(u);
            }
            Qr5ebjLJIm.SelectedItem = currentUser;
        }
        #endregion

        #region Eventos

        /// <summary>
        /// Checks the inputs, clears the previous results and starts the background extraction. At
        /// least one of the two doctor options must be checked, and a user must be selected.
        /// </summary>
        private void BtnX5OK_Click(object sender, EventArgs e)
        {
            bool a = Gr3eZLyqJc.Checked;
            bool b = APtehe96Ol.Checked;
            if (!a && !b)
            {
                MessageBox.Show("Selezionare un CURANTE!",
                    "Curanti", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            
            // The combo can have no selection when the current user is not among the associates
            // returned.
            if (Qr5ebjLJIm.SelectedItem == null)
			{
				MessageBox.Show("Nessun utente associato da estrarre",
                                    "Nessun associato", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

            this.y9YtEg1eI4 = SCBeNOFIPQ.Value;
            this.FO6t4ulDd1 = g9DemLeo8X.Value;

            try
            {
                this.DtetVSW62O = (User)Qr5ebjLJIm.SelectedItem;
            }
            catch { }

            if (this.DtetVSW62O == null && this.mpBtwGJ4sl != null)
            {
                this.DtetVSW62O = mpBtwGJ4sl.User;
            }

            // The date order is checked only when y08tBFAbEq is set.
            if (y08tBFAbEq)
            {
                if (y9YtEg1eI4 > FO6t4ulDd1)
                {
                    MessageBox.Show("Le date non sono coerenti");
                    return;
                }
            }
            // The filter box is reset before the lists are cleared, so a new run starts
            // unfiltered.
            wiG7olHcDM.Checked = false;
            // The clearing block only runs when LYdthLiNMG already exists, which is not the case
            // before the first extraction. The lists are cleared in place, so bindings that share
            // them see them empty once each CurrencyManager is refreshed.
            if (this.LYdthLiNMG != null)
            {
                this.LYdthLiNMG?.Clear();
                this.H5sty05CnS?.Clear();
                this.H37tGwLa9g?.Clear();
                this.j8ttb4a4fe?.Clear();
                this.pyftssT3tK?.Clear();
                this.WUotSwnJge?.Clear();

                oPgeskxgqh.CurrencyManager.Refresh();
                UPttuw2QJu.CurrencyManager.Refresh();
                iuAtAOuE9X.CurrencyManager.Refresh();
                P0lexho5o4.CurrencyManager.Refresh();
                chOtx7NAqO.CurrencyManager.Refresh();
                ojaeKUXbdZ.CurrencyManager.Refresh();

                if (c5stfwC93N == "X5" && y08tBFAbEq)
                {
                    this.aH9t3koU3t?.Clear();
                    if (Q0btnbKmEA != null)
                    {
                        this.Q0btnbKmEA?.Clear();
                    }
                    CexH3PZU3b.CurrencyManager.Refresh();
                    // These grids are bound to derived sources that are not cleared here, so they
                    // are unbound instead.
                    HKkHrNyclP.DataSource = null;
                    HKkHrNyclP.CurrencyManager.Refresh();
                    H2CHooV4S9.DataSource = null;
                    H2CHooV4S9.CurrencyManager.Refresh();
                    HNkJVkaAx0.DataSource = null;
                    HNkJVkaAx0.CurrencyManager.Refresh();
                    QubJQE9I5R.DataSource = null;
                    QubJQE9I5R.CurrencyManager.Refresh();
                }
                else if (c5stfwC93N == "X3" || c5stfwC93N == "X3X" || c5stfwC93N == "X3A")
                {
                    if (y08tBFAbEq)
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

            // A click while the worker is still running is ignored, but by this point the lists
            // have already been cleared.
            if (!BLOt0oVf2n.IsBusy)
            {
                Cursor = Cursors.WaitCursor;
                Qj6vNDpkYZ4mmkFqj1Z workerArguments = new Qj6vNDpkYZ4mmkFqj1Z();
                workerArguments.G89p4pyohJ((User)Qr5ebjLJIm.SelectedItem);
                workerArguments.nnCpw2gMoW(b);
                // The pathway tab's presence is passed to the worker. ShowCfg uses the same test
                // to decide whether to show the pathway count.
                workerArguments.VlvpUHuVKl(DIBtgU3xMY.TabPages.Contains(qmOtokDNPG));
                BLOt0oVf2n.RunWorkerAsync(workerArguments);
            }
        }

        /// <summary>
        /// Fills the grids from the lists the background worker built. Off the UI thread it only
        /// queues a delegate through BeginInvoke and returns without waiting, so nothing here may
        /// assume the grids are filled when the call returns.
        /// </summary>
        private void Populate()
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(jketOvmLq7));
            }
            else
            {
                bool noAssistitiEA = false;

                try
                {
                    if (LYdthLiNMG != null)
                    {
                        if (!y08tBFAbEq)
                        {
                            if (LYdthLiNMG.Count > 0)
                            {
                                LYdthLiNMG.Sort((a, b) => string.Compare(a.Cognome, b.Cognome));
                            }
                            oPgeskxgqh.DataSource = TXKYjA9AJJ(LYdthLiNMG);

                            // Iterates the list now bound to the main grid, which is the output of
                            // TXKYjA9AJJ. The per-category lists are therefore built from that
                            // result and can differ from LYdthLiNMG.
                            foreach (Assistito59Bis assistito in (List<Assistito59Bis>)oPgeskxgqh.DataSource)
                            {
                                // The region decides the split. Obdalin gets every admission and
                                // every visit, provisional ones included, and no provisional list.
                                // Toscana gets no admissions and no definitive visits, only
                                // provisional ones. Any other region puts definitive visits in one
                                // list and provisional visits in the other.
                                if (CODICE_REGIONE.OBDALIN.Equals(((INorvatecUser)mpBtwGJ4sl.User).CodiceRegione))
                                {
                                    H5sty05CnS.AddRange(assistito.Ricoveri);
                                    H37tGwLa9g.AddRange(assistito.Visite);
                                }
                                else
                                {
                                    if (!CODICE_REGIONE.TOSCANA.Equals(((INorvatecUser)mpBtwGJ4sl.User).CodiceRegione))
                                    {
                                        H5sty05CnS.AddRange(assistito.Ricoveri);
                                        H37tGwLa9g.AddRange(assistito.Visite.FindAll(v => !v.Provvisoria));
                                    }
                                    j8ttb4a4fe.AddRange(assistito.Visite.FindAll(v => v.Provvisoria));
                                }
                                pyftssT3tK?.AddRange(assistito.Ppips);
                                // A care pathway is kept only when it carries a patient code, so a
                                // patient without one adds nothing to the pathway count.
                                if (assistito.PDTA != null && assistito.PDTA.CodicePaziente != null)
                                {
                                    WUotSwnJge.Add(assistito.PDTA);
                                }
                            }

                            UPttuw2QJu.DataSource = H5sty05CnS;
                            UPttuw2QJu.CurrencyManager.Refresh();
                            iuAtAOuE9X.DataSource = H37tGwLa9g;
                            iuAtAOuE9X.CurrencyManager.Refresh();
                            P0lexho5o4.DataSource = j8ttb4a4fe;
                            P0lexho5o4.CurrencyManager.Refresh();
                            chOtx7NAqO.DataSource = pyftssT3tK;
                            chOtx7NAqO.CurrencyManager.Refresh();
                            ojaeKUXbdZ.DataSource = WUotSwnJge;
                            ojaeKUXbdZ.CurrencyManager.Refresh();
                            TNptlR35X5.DataSource = oPgeskxgqh;
                            oPgeskxgqh.CurrencyManager.Refresh();
                            CHjYhijpJ3();
                            // Lets the grids repaint before the buttons are enabled below.
                            Application.DoEvents();

                            jNU7LwUKQS.Enabled = LYdthLiNMG.Count > 0;
                            // A patient flagged "X" counts as already exported. When any is
                            // present, VaGeJWEq0g stays disabled and the filter box wiG7olHcDM is
                            // shown, and the finally block then warns that the totals may include
                            // exported items.
                            if (LYdthLiNMG.Exists(o => o.IsDeceduto == "X"))
                            {
                                VaGeJWEq0g.Enabled = false;
                                wiG7olHcDM.Visible = true;
                                noAssistitiEA = true;
                            }
                            else
                            {
                                wiG7olHcDM.Visible = false;
                                VaGeJWEq0g.Enabled = LYdthLiNMG.Count > 0;
                            }

                            ShowCfg();
                        }

                        else
                        {
                            if (LYdthLiNMG.Count > 0)
                            {
                                LYdthLiNMG.Sort((a, b) => string.Compare(a.Cognome, b.Cognome));
                            }
                            if ("X5".Equals(c5stfwC93N))
                            {
                                oPgeskxgqh.DataSource = LYdthLiNMG;
                                oPgeskxgqh.CurrencyManager.Refresh();

                                CexH3PZU3b.DataSource = aH9t3koU3t;
                                CexH3PZU3b.CurrencyManager.Refresh();

                                jNU7LwUKQS.Enabled = LYdthLiNMG.Count > 0;
                            }
                            else if ("X3".Equals(c5stfwC93N) || "X3X".Equals(c5stfwC93N) || "X3A".Equals(c5stfwC93N))
                            {
                                oPgeskxgqh.DataSource = LYdthLiNMG;
                                oPgeskxgqh.CurrencyManager.Refresh();

                                oypHvArELM.DataSource = UPgtvDFqxs;
                                oypHvArELM.CurrencyManager.Refresh();

                                jNU7LwUKQS.Enabled = LYdthLiNMG.Count > 0;
                            }

                            ACfet65bNH.Enabled = true;
                        }
                    }
                    return;
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message, "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    eTZtZsBJoG.Error(e);
                    return;
                }
                finally
                {
                    // Runs on every path, including errors. An empty result is reported even when
                    // no grid was filled. The already-exported warning appears only when the list
                    // is not empty.
                    RefreshWindow();
                    Cursor.Current = Cursors.Default;
                    if (LYdthLiNMG != null && LYdthLiNMG.Count == 0)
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
        /// Brings the form to the front after the extraction. TopMost is switched on only for the
        /// moment needed to raise the window above others, then switched back off so the form does
        /// not stay pinned on top.
        /// </summary>
        private void RefreshWindow()
        {
            if(this.InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(mNyt1NxGIM));
            }
            else
            {
                WindowState = FormWindowState.Normal;

                Activate();
                TopMost = true;
                BringToFront();

                Application.DoEvents();

                TopMost = false;
            }
        }

        /// <summary>
        /// Builds the summary line. Each count is shown only for the regions whose lists were
        /// filled in Populate. For example, Toscana shows patients, provisional visits and ppip,
        /// plus pathways when that tab is present.
        /// </summary>
        private void ShowCfg()
        {
            pkNHfnNRC5.Text = "";
            pkNHfnNRC5.Text += "Tot. assistiti " + oPgeskxgqh.Count.ToString();
            if (!CODICE_REGIONE.TOSCANA.Equals(((INorvatecUser)mpBtwGJ4sl.User).CodiceRegione))
            {
                pkNHfnNRC5.Text += " ricoveri " + H5sty05CnS.Count.ToString();
            }
            if (!CODICE_REGIONE.TOSCANA.Equals(((INorvatecUser)mpBtwGJ4sl.User).CodiceRegione))
            {
                pkNHfnNRC5.Text += " amb. spec. " + H37tGwLa9g.Count.ToString();
            }
            if (!CODICE_REGIONE.OBDALIN.Equals(((INorvatecUser)mpBtwGJ4sl.User).CodiceRegione))
            {
                pkNHfnNRC5.Text += " amb. prov. " + j8ttb4a4fe.Count.ToString();
            }
            // With a null pyftssT3tK this appends only the label and no number.
            pkNHfnNRC5.Text += " ppip " + pyftssT3tK?.Count.ToString();
            if (DIBtgU3xMY.TabPages.Contains(qmOtokDNPG))
            {
                pkNHfnNRC5.Text += " pdta " + WUotSwnJge.Count.ToString();
            }
            if (!CODICE_REGIONE.TOSCANA.Equals(((INorvatecUser)mpBtwGJ4sl.User).CodiceRegione) && !CODICE_REGIONE.OBDALIN.Equals(((INorvatecUser)mpBtwGJ4sl.User).CodiceRegione))
            {
                // Only regions other than Toscana and Obdalin show the count of patients flagged
                // "X".
                pkNHfnNRC5.Text += " esportati " + LYdthLiNMG.FindAll(o => o.IsDeceduto == "X").Count.ToString();
            }
            pkNHfnNRC5.Visible = true;
        }

        /// <summary>
        /// Determines whether the ppip data is required. Toscana and Obdalin each use their own
        /// rule. Any other region asks the XML manager for its send mode, and when no manager is
        /// returned BkptkVUJie keeps its previous value.
        /// </summary>
        private void RequiredPpipFromAssistito()
        {
            if (CODICE_REGIONE.TOSCANA.Equals(((INorvatecUser)mpBtwGJ4sl.User).CodiceRegione))
            {
                BkptkVUJie = fPRYqO2nTU();
                return;
            }
            if (CODICE_REGIONE.OBDALIN.Equals(((INorvatecUser)mpBtwGJ4sl.User).CodiceRegione))
            {
                BkptkVUJie = DZIYZDZu6u();
                return;
            }

            using (Estrazione59BisManager em = new Estrazione59BisManager(mpBtwGJ4sl, c5stfwC93N))
            {
                LACN.IXmlManager xm = null;
                xm = em.GetXmlManager(c5stfwC93N, em.GetSendMode());
                if (xm != null)
                {
                    BkptkVUJie = xm.RequiredPpip();
                }
            }
        }
        #endregion
    }
}
