/*
 * Builds the resource manager for localized text from the saved Language setting and syncs a
 * language combo box with it; the static constructor creates the shared Instance, after which
 * LoadResources and SelectLanguage read the same setting.
 */
using System.Resources;
using System.Windows.Forms;
using S4qRxPxgiE9vRRKqnWi;

namespace DataGridViewAutoFilter.Localization
{
    internal class LanguageResources
	{
		internal static string CultureSuffix;

		internal static ComboBox LanguageComboBox;

		internal static ResourceManager ResourceManager;

		internal static LanguageResources Instance;

		static LanguageResources()
		{
            vqFYByHpro0mOleVs5M.Ew8U9HH0WdwjVf25tkd.KVvod9bfg5();
            Instance = new LanguageResources();
        }

		private LanguageResources()
		{
            vqFYByHpro0mOleVs5M.Ew8U9HH0WdwjVf25tkd.KVvod9bfg5();
        }

        internal void LoadResources()
		{
			if (DataGridViewAutoFilter.Properties.Settings.Default.Language == TsKdFbx695PVO88LRgg.YfSxyW7MK2(1508163828 ^ 1508164368))
			{
				CultureSuffix = TsKdFbx695PVO88LRgg.YfSxyW7MK2(2096085496 ^ 2096085532);
			}
			// When the setting does not match, CultureSuffix stays null and concatenation leaves
			// the bare base name.
			ResourceManager = new ResourceManager(TsKdFbx695PVO88LRgg.YfSxyW7MK2(1813632996 << 3 ^ 1624160234) + CultureSuffix, System.Reflection.Assembly.GetExecutingAssembly());
		}

		internal void SelectLanguage()
		{
			if (DataGridViewAutoFilter.Properties.Settings.Default.Language == TsKdFbx695PVO88LRgg.YfSxyW7MK2(2022652720 << 5 ^ 300377572))
			{
				// LanguageComboBox must be assigned before this runs.
				LanguageComboBox.SelectedIndex = 0;
			}
		}
    }
}
