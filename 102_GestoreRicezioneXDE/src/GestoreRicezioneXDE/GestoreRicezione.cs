/*
 * A Windows Forms window that shows documents in two check-box tree views, scarico and ricezione,
 * and lets the user download the checked ones or confirm receipt of them. Settings.Instance is the
 * shared state: it supplies the document list that fills the trees and the current user, and it
 * receives the confirmation list before ConfermaForm is shown. Rebind runs when the form is first
 * shown, and again after the user picks an associate or confirms files; it shows a splash and
 * refills both trees. A click on a check box spreads the state down to all descendants or up to
 * the parent and grandparent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using log4net;

namespace GestoreRicezioneXDE
{
    public partial class GestoreRicezione : Form
    {
        /// <summary>
        /// Form size at the last resize; GestoreRicezione_Resize scales each control by the change
        /// from this size, then stores the new size.
        /// </summary>
        private int width;
        private int height;
        private int frmwidth;
        private int frmheight;
        private ILog logger;
        /// <summary>
        /// Holds designer-created components so that Dispose can release them with the form.
        /// </summary>
        private IContainer components = (IContainer)null;
        private Panel panel1;
        private Button btnchiudi;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage0;
        private TreeView ricezione;
        private TreeView scarico;
        private Button btnapri;
        private Button btnsfoglia;
        private Button btnassocia;
        private ImageList imageList1;

        public GestoreRicezione(ILog _logger)
        {
            this.logger = _logger;
            this.InitializeComponent();
            this.width = this.Width;
            this.height = this.Height;
            this.frmwidth = this.Width;
            this.frmheight = this.Height;
            // The button for choosing another associate is shown only when the settings hold at
            // least one associate; a null or empty list hides and disables it.
            if (Settings.Instance.list_associati != null && Settings.Instance.list_associati.Count > 0)
            {
                this.btnassocia.Enabled = true;
                this.btnassocia.Visible = true;
            }
            else
            {
                this.btnassocia.Enabled = false;
                this.btnassocia.Visible = false;
            }
        }

        private void GestoreRicezione_Resize(object sender, EventArgs e)
        {
            // Growth is relative to the previous size, so controls scale step by step. For
            // example, going from 800 to 1000 wide gives 0.25, so a control 200 wide at Left 40
            // becomes 250 wide at Left 50. Only the form's direct children are scaled, and each
            // step is truncated to an int.
            double widthGrowth = ((double)this.Width - (double)this.width) / (double)this.width;
            double heightGrowth = ((double)this.Height - (double)this.height) / (double)this.height;
            foreach (Control control in this.Controls)
            {
                control.Width += (int)((double)control.Width * widthGrowth);
                control.Height += (int)((double)control.Height * heightGrowth);
                control.Left += (int)((double)control.Left * widthGrowth);
                control.Top += (int)((double)control.Top * heightGrowth);
            }
            this.width = this.Width;
            this.height = this.Height;
        }

        private void GestoreRicezione_Load(object sender, EventArgs e)
        {
            this.frmwidth = this.Width;
            this.frmheight = this.Height;
        }

        private void Rebind()
        {
            this.logger.Debug(AppLogMessage.START_RICEZIONE_FILE);
            Cursor cursor = this.Cursor;
            this.Text = Strings.Title + Settings.Instance.utente_nominativo;
            this.Cursor = Cursors.WaitCursor;
            // The trees are filled only if the splash dialog returns OK. The cursor and the
            // closing log line are restored either way.
            if (new LoadingSplashForm((Form)this, this.logger).ShowDialog() == DialogResult.OK)
            {
                Settings.Instance.lista.FillTreeviewsRefactored(this.scarico, this.ricezione);
                // Every node in the download tree starts checked; nodes in the receive tree keep
                // whatever state FillTreeviewsRefactored gave them.
                GestoreRicezione.CheckAllNodes(this.scarico.Nodes);
                if (this.ricezione.Nodes.Count + this.scarico.Nodes.Count == 0)
                    MessageBox.Show(Strings.NoMessageAvailable);
                if (this.ricezione.Nodes.Count > 0)
                {
                    foreach (TreeNode node in this.ricezione.Nodes)
                        node.Expand();
                }
                if (this.scarico.Nodes.Count > 0)
                {
                    foreach (TreeNode node in this.scarico.Nodes)
                        node.Expand();
                }
            }
            this.Cursor = cursor;
            this.logger.Debug(AppLogMessage.END_RICEZIONE_FILE);
        }

        private static void _checkClick(TreeNodeMouseClickEventArgs e)
        {
            TreeNode node = e.Node;
            // A node with children pushes its new state to its whole subtree. A leaf instead
            // updates up to two levels above it. A leaf with no parent changes nothing else.
            if (node.Nodes.Count != 0)
            {
                if (node.Checked)
                    GestoreRicezione.CheckChildren(node, true);
                else
                    GestoreRicezione.CheckChildren(node, false);
            }
            else
            {
                int checkedSiblings = 0;
                int checkedParentSiblings = 0;
                if (node.Parent == null)
                    return;
                foreach (TreeNode node1 in node.Parent.Nodes)
                {
                    if (node1.Checked)
                        ++checkedSiblings;
                }
                // The count includes the clicked leaf itself, so checking a leaf always checks its
                // parent. The parent is then counted among the grandparent's children, so the
                // grandparent is checked as well.
                if (checkedSiblings > 0)
                {
                    node.Parent.Checked = true;
                    TreeNode parent = node.Parent;
                    if (parent.Parent == null)
                        return;
                    foreach (TreeNode node1 in parent.Parent.Nodes)
                    {
                        if (node1.Checked)
                            ++checkedParentSiblings;
                    }
                    if (checkedParentSiblings <= 0)
                        return;
                    parent.Parent.Checked = true;
                }
                else
                {
                    // Unchecking the last checked leaf unchecks the parent. The grandparent is
                    // unchecked only when none of its children remain checked.
                    node.Parent.Checked = false;
                    TreeNode parent = node.Parent;
                    if (parent.Parent == null)
                        return;
                    foreach (TreeNode node1 in parent.Parent.Nodes)
                    {
                        if (node1.Checked)
                            ++checkedParentSiblings;
                    }
                    if (checkedParentSiblings != 0)
                        return;
                    parent.Parent.Checked = false;
                }
            }
        }

        public static void CheckAllNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                node.Checked = true;
                GestoreRicezione.CheckChildren(node, true);
            }
        }

        public static void UncheckAllNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                node.Checked = false;
                GestoreRicezione.CheckChildren(node, false);
            }
        }

        /// <summary>
        /// Sets the state on every descendant at any depth. Each child's subtree is visited both
        /// before and after the child itself is set, and the end result is the same.
        /// </summary>
        public static void CheckChildren(TreeNode rootNode, bool isChecked)
        {
            foreach (TreeNode node in rootNode.Nodes)
            {
                GestoreRicezione.CheckChildren(node, isChecked);
                node.Checked = isChecked;
                GestoreRicezione.CheckSubChildren(node, isChecked);
            }
        }

        public static void CheckSubChildren(TreeNode childNode, bool isChecked)
        {
            foreach (TreeNode node in childNode.Nodes)
            {
                GestoreRicezione.CheckSubChildren(node, isChecked);
                node.Checked = isChecked;
            }
        }

        private void ricezione_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            GestoreRicezione._checkClick(e);
        }

        private void RetrieveCheckedItems(TreeView treeView, ref List<Structs> list)
        {
            // Reads only nodes at the third level (root, then child, then grandchild); nodes at
            // other depths are ignored. Each such node's Tag must be a Structs, or the cast
            // throws. Items are appended to the list the caller passes in.
            foreach (TreeNode node1 in treeView.Nodes)
            {
                foreach (TreeNode node2 in node1.Nodes)
                {
                    foreach (TreeNode node3 in node2.Nodes)
                    {
                        // In a tree whose Name equals Directions.OUT, every third-level node is
                        // taken whether checked or not. Other trees contribute only checked nodes.
                        if (treeView.Name.Equals(Directions.OUT))
                            list.Add((Structs)node3.Tag);
                        else if (node3.Checked)
                            list.Add((Structs)node3.Tag);
                    }
                }
            }
        }

        private void btnapri_Click(object sender, EventArgs e)
        {
            List<Structs> list = new List<Structs>();
            // Items from both trees go into one list. The window closes only after DownloadManager
            // has been built from a non-empty list.
            this.RetrieveCheckedItems(this.scarico, ref list);
            this.RetrieveCheckedItems(this.ricezione, ref list);
            if (list.Count == 0)
            {
                int num = (int)MessageBox.Show(Strings.NoFilesSelectedDownload);
            }
            else
            {
                new DownloadManager(list, this.logger);
                this.Close();
            }
        }

        private void btnassocia_Click(object sender, EventArgs e)
        {
            DlgAssociati dlgAssociati = new DlgAssociati(this.logger);
            if (((Form)dlgAssociati).ShowDialog() != DialogResult.OK)
                return;
            // The chosen associate's code and name replace the current user before Rebind. This
            // makes the title and both trees reflect the new user.
            Settings.Instance.utente_codicefiscale = dlgAssociati.codiceselezionato;
            Settings.Instance.utente_nominativo = dlgAssociati.nominativo;
            this.Rebind();
            this.btnassocia.Text = Strings.Change;
        }

        private void GestoreRicezione_Shown(object sender, EventArgs e)
        {
            // Loading happens on Shown, once the form is on screen, so the modal splash opens over
            // a visible owner.
            this.Rebind();
            if (Settings.Instance.lista.nobbl > 0)
                this.tabControl1.SelectedTab = this.tabControl1.TabPages[1];
            else
                this.tabControl1.SelectedTab = this.tabControl1.TabPages[1];
        }

        private void btnsfoglia_Click(object sender, EventArgs e)
        {
            List<Structs> list = new List<Structs>();
            // Only the receive tree is read here, so checked download items are not confirmed.
            this.RetrieveCheckedItems(this.ricezione, ref list);
            if (list.Count == 0)
            {
                int num1 = (int)MessageBox.Show(Strings.NoFilesSelectedConfirm);
            }
            else
            {
                if (MessageBox.Show(Strings.ConfirmReceivedFiles, Strings.Conferma, MessageBoxButtons.YesNo) != DialogResult.Yes)
                    return;
                // Each selected document becomes one confirmation entry, named after its id. For
                // example, id_documento "123" gives file "123.xml", with esito "1". The whole list
                // is stored in Settings before ConfermaForm opens, and Rebind refreshes the trees
                // once it closes.
                Settings.Instance.modalita = "2";
                List<ConfermaSlot> confermaSlotList = new List<ConfermaSlot>();
                foreach (Structs structs in list)
                {
                    ConfermaSlot confermaSlot = new ConfermaSlot();
                    confermaSlot.file = structs.id_documento + ".xml";
                    confermaSlot.esito = "1";
                    confermaSlotList.Add(confermaSlot);
                }
                Settings.Instance.listaconferme = confermaSlotList;
                int num2 = (int)new ConfermaForm(this.logger).ShowDialog();
                this.Rebind();
            }
        }

        private void ricezione_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            // Node.Checked still holds the old state here, so any attempt to uncheck a checked
            // node is cancelled. WinForms raises this event for changes made in code too, so
            // setting Checked to false in code is blocked as well on a tree using this handler.
            if (!e.Node.Checked)
                return;
            e.Cancel = true;
        }

        private void btnchiudi_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit dispose, not when called from a
            // finalizer.
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }
    }
}
