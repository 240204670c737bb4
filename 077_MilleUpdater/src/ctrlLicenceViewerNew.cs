/*
 * A user control that shows a user's name and one list row per licensed project, with expiry dates
 * and status colours. Setting User fills the label style and the list. Selection changes and
 * clicks report the chosen project through ProjectSelected, and the Check menu item raises
 * CheckLicense. List rows are matched back to ProjectInfo by their description text, and the
 * "Millewin" placeholder row maps to no project.
 */
using LicenseManager;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MilleUpdater
{
	public partial class ctrlLicenceViewerNew : UserControl
	{
		public delegate void CheckLicenseEventHandler(object sender, LicenseNewEventArgs e);
		public event CheckLicenseEventHandler CheckLicense;
		/// <summary>
		/// Raised with a null ProjectName when nothing is selected or the row has no matching
		/// project.
		/// </summary>
		public event CheckLicenseEventHandler ProjectSelected;

		protected virtual void OnCheckLicense(LicenseNewEventArgs args)
		{
			if(CheckLicense != null)
				CheckLicense(this, args);
		}

		protected virtual void OnProjectSelected(LicenseNewEventArgs args)
		{
			if(ProjectSelected != null)
				ProjectSelected(this, args);
		}

		//Data
		User _current_user = null;

		public ctrlLicenceViewerNew()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The "Millewin" placeholder returns null without a search. Any other text returns the
		/// first ProjectInfo with an equal Description, or null if none matches. User must be set
		/// before this runs.
		/// </summary>
		private ProjectInfo _project_get(string projectDex )
		{
			if("Millewin".Equals(projectDex))
			{
				return null;
			}

			ProjectInfo pi = _current_user.ProgettiInfo.Find(
					//Identify the project info cliked
					delegate(ProjectInfo p) { return p.Description == projectDex; }
				);

			return pi;
		}

		public LicenseManager.User User { get { return getUser(); } set { setUser(value); } }

		private User getUser() { return _current_user; }
		/// <summary>
		/// Exactly one style applies: neither flag gives Regular, both give Italic, InBlackList
		/// alone gives Bold, and ExMillewin alone gives Strikeout. Rows are added to whatever the
		/// list already holds.
		/// </summary>
		private void setUser(LicenseManager.User user)
		{
			_current_user = user;
			if (!user.InBlackList && !user.ExMillewin)
				lbl_user_name.Font = new Font(lbl_user_name.Font, FontStyle.Regular);
			if (user.InBlackList && user.ExMillewin)
				lbl_user_name.Font = new Font(lbl_user_name.Font, FontStyle.Italic);
			if (user.InBlackList && !user.ExMillewin)
				lbl_user_name.Font = new Font(lbl_user_name.Font, FontStyle.Bold);
			if (!user.InBlackList && user.ExMillewin)
				lbl_user_name.Font = new Font(lbl_user_name.Font, FontStyle.Strikeout);

			lbl_user_name.Text = _current_user.Cognome + " " + _current_user.Nome;

			// With no projects, one green "Millewin" row with a blank date is shown and the
			// control height becomes the label height plus 50.
			if (_current_user.ProgettiInfo.Count == 0)
			{
				this.Height = lbl_user_name.Height + 50;
				listView_projects.Items.Add(new ListViewItem(new string[]{
						"Millewin",
						""
					}));
				listView_projects.Items[listView_projects.Items.Count - 1].ForeColor = Color.Green;
			}
			else
			{
				foreach (ProjectInfo pi in _current_user.ProgettiInfo)
				{
					// The date column is left blank when the lower-cased description contains
					// either of the two substrings tested here; otherwise it shows ExpiredDate as
					// dd/MM/yy.
					listView_projects.Items.Add(new ListViewItem(new string[]{
						pi.Description,
					    (pi.Description.ToLower().Contains("thales") || pi.Description.ToLower().Contains("sole"))?string.Empty:pi.ExpiredDate.ToString("dd/MM/yy")
					    // DATEFROM in questo caso visualizza la data di scadenza!
					}));


					// Any other status keeps the list's default green text.
					switch (pi.Status)
					{
						case ProjectStatus.Active:
							listView_projects.Items[listView_projects.Items.Count - 1].ForeColor = Color.Green;
							break;
						case ProjectStatus.Due:
							listView_projects.Items[listView_projects.Items.Count - 1].ForeColor = Color.Orange;
							break;
						case ProjectStatus.Expired:
							listView_projects.Items[listView_projects.Items.Count - 1].ForeColor = Color.Red;
							break;
					}

					// The Activate item is enabled once any project is Expired or Due, and nothing
					// here disables it again.
					if (pi.Status == ProjectStatus.Expired || pi.Status == ProjectStatus.Due)
						activateToolStripMenuItem.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Only warns when no row is selected; with a selection the handler does nothing else.
		/// </summary>
		private void activateToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (listView_projects.SelectedItems.Count <= 0)
				MessageBox.Show("Selezionare un progetto.", "MilleLiveUpdate", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// Selecting the first row raises SelectedIndexChanged, so ProjectSelected fires for it.
		/// </summary>
		public void Higlight()
		{
			if (listView_projects.Items.Count < 0) return;
			if (listView_projects.Items.Count > 0)
				listView_projects.Items[0].Selected = true;
		}

		private void listView_projects_SelectedIndexChanged(object sender, EventArgs e)
		{
			CheckProjSelEvents();
		}

		/// <summary>
		/// A mouse click can raise ProjectSelected twice, once through SelectedIndexChanged and
		/// once here.
		/// </summary>
		private void listView_projects_Click(object sender, EventArgs e)
		{
			CheckProjSelEvents();
		}

		/// <summary>
		/// No CheckLicense event fires for the "Millewin" row or a description with no matching
		/// project.
		/// </summary>
		private void checkLicenzeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (listView_projects.SelectedItems.Count > 0)
			{
				string test = listView_projects.SelectedItems[0].Text;

				ProjectInfo pi = _project_get(test);

				if (pi != null)
					OnCheckLicense(new LicenseNewEventArgs(pi.Name, _current_user.CodiceFiscale));
				// per Millewin nessun check!
			}
		}

		private void CheckProjSelEvents()
		{
			if (listView_projects.SelectedItems.Count > 0)
			{
				String test = listView_projects.SelectedItems[0].Text;

				ProjectInfo pi = _project_get(test);

				if (pi != null)
					OnProjectSelected(new LicenseNewEventArgs(pi.Name, _current_user.CodiceFiscale));
				else
					OnProjectSelected(new LicenseNewEventArgs(null, _current_user.CodiceFiscale));
			}
			else
				OnProjectSelected(new LicenseNewEventArgs(null, _current_user.CodiceFiscale));
		}

		private void ctrlLicenceViewerNew_SizeChanged(object sender, EventArgs e)
		{
			// The 30 pixels are kept free for a scroll bar. For example, a 232-pixel-wide list
			// with a 68-pixel date column makes the name column 134 pixels wide.
			column_project.Width = listView_projects.Width - column_exired_date.Width - 30; // 30 no visible-bar
		}

		private void lbl_user_name_Click(object sender, EventArgs e)
		{
			CheckProjSelEvents();
		}

	}

	/// <summary>
	/// gestore check licenzze
	/// </summary>
	public class LicenseNewEventArgs : EventArgs
	{
		/// <summary>
		/// These start empty, but the two-argument constructor can set them to null, as
		/// CheckProjSelEvents does for the project name.
		/// </summary>
		string _project_name = String.Empty;
		string _codice_fiscale = String.Empty;

		public LicenseNewEventArgs()
		{ }
		/// <summary>
		/// gestore check licenzze
		/// </summary>
		public LicenseNewEventArgs(String project_name, String codice_fiscale)
		{
			_project_name = project_name;
			_codice_fiscale = codice_fiscale;
		}

		public String ProjectName
		{
			get { return _project_name; }
			set { _project_name = value; }
		}
		public String CodiceFiscale
		{
			get { return _codice_fiscale; }
			set { _codice_fiscale = value; }
		}

	}

}
