/*
 * Holds the localization state in static fields and exposes it through one shared instance.
 * InitializeResources picks a culture suffix from the saved Language setting and builds a
 * ResourceManager over the executing assembly, while SelectDefaultLanguage updates the language
 * combo box from that same setting.
 */
using System.Windows.Forms;

namespace Localization
{
	internal class LocalizationManager
	{
		private LocalizationManager()
		{
			EADq68ogl3R7xdK4WPK.Bootstrapper.MPJ9WIg0tf();
		}

		internal void InitializeResources()
		{
			if (FwPCAdBn1l4vuKx0aJq.StringResources.OAVBbV1rJD(733886966 >> 2 ^ 183471513) == DataGridViewAutoFilter.Properties.Settings.Default.Language)
			{
				LocalizationManager.CultureSuffix = FwPCAdBn1l4vuKx0aJq.StringResources.OAVBbV1rJD(865738860 ^ 865739656);
			}
			// If the setting did not match, CultureSuffix stays null and concatenating null yields
			// the base name alone.
			LocalizationManager.Resources = new global::System.Resources.ResourceManager(FwPCAdBn1l4vuKx0aJq.StringResources.OAVBbV1rJD(-2011450267 << 1 ^ 272064512) + LocalizationManager.CultureSuffix, global::System.Reflection.Assembly.GetExecutingAssembly());
		}

		internal void SelectDefaultLanguage()
		{
			if (FwPCAdBn1l4vuKx0aJq.StringResources.OAVBbV1rJD(unchecked(-1218583921 - -68592927) ^ -1149991862) == DataGridViewAutoFilter.Properties.Settings.Default.Language)
			{
				// LanguageComboBox must be assigned before this call, or this line throws.
				LocalizationManager.LanguageComboBox.SelectedIndex = 0;
			}
		}

		static LocalizationManager()
		{
			EADq68ogl3R7xdK4WPK.Bootstrapper.MPJ9WIg0tf();
			// The static constructor runs once, on first use of the type, so Instance is created
			// exactly once.
			LocalizationManager.Instance = new LocalizationManager();
		}

		internal static LocalizationManager Instance;

		internal static ComboBox LanguageComboBox;

		internal static string CultureSuffix;

		internal static global::System.Resources.ResourceManager Resources;
	}
}
