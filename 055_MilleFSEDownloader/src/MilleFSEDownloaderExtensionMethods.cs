/*
 * Widens a ComboBox to fit its widest item text, measured in the combo's own font, plus a vertical
 * scrollbar width and 15 pixels of margin. An empty list leaves the width unchanged.
 */
using System.Drawing;
using System.Windows.Forms;


namespace MilleFSEDownloader
{
    public static class MilleFSEDownloaderExtensionMethods
    {
        public static void AutoSize(this ComboBox comboBox)
        {
            if (comboBox.Items.Count == 0)
                return;

            using (var g = comboBox.CreateGraphics())
            {
                int maxWidth = 0;
                foreach (var item in comboBox.Items)
                {
                    var text = item.ToString();
                    var size = g.MeasureString(text, comboBox.Font);
                    // Widths are truncated, so an item measuring 87.6 counts as 87.
                    if (size.Width > maxWidth) maxWidth = (int)size.Width;
                }

                comboBox.Width = maxWidth + SystemInformation.VerticalScrollBarWidth + 15;
            }
        }
    }
}
