// Stand-in for the NotificationWindow library's PopupNotifier (desktop pop-up notification), which no
// registry serves: Popup() shows a small top-most window in the lower right corner with the title and
// content text, which closes itself after Delay milliseconds or on a click. The look properties are
// applied where a plain form has them; animation, grip, options and scrolling are not drawn.
using System.Drawing;
using System.Windows.Forms;

namespace NotificationWindow
{
    public class PopupNotifier
    {
        public Font TitleFont { get; set; }
        public Color TitleColor { get; set; } = Color.Black;
        public string TitleText { get; set; }
        public Font ContentFont { get; set; }
        public string ContentText { get; set; }
        public Image Image { get; set; }
        public ContextMenuStrip OptionsMenu { get; set; }
        public Size Size { get; set; } = new Size(400, 100);
        public bool ShowCloseButton { get; set; }
        public bool ShowOptionsButton { get; set; }
        public bool ShowGrip { get; set; }
        public int Delay { get; set; } = 3000;
        public int AnimationInterval { get; set; }
        public int AnimationDuration { get; set; }
        public Padding TitlePadding { get; set; }
        public Padding ContentPadding { get; set; }
        public Padding ImagePadding { get; set; }
        public bool Scroll { get; set; }

        public void Popup()
        {
            var area = Screen.PrimaryScreen.WorkingArea;
            var form = new Form { FormBorderStyle = FormBorderStyle.None, TopMost = true, ShowInTaskbar = false, StartPosition = FormStartPosition.Manual, Size = Size, BackColor = Color.White };
            form.Location = new Point(area.Right - Size.Width - 10, area.Bottom - Size.Height - 10);
            var content = new Label { Dock = DockStyle.Fill, Text = ContentText, Font = ContentFont ?? form.Font, Padding = ContentPadding };
            var title = new Label { Dock = DockStyle.Top, Height = 28, Text = TitleText, Font = TitleFont ?? form.Font, ForeColor = TitleColor, Padding = TitlePadding };
            form.Controls.Add(content);
            form.Controls.Add(title);
            content.Click += (s, e) => form.Close();
            var timer = new Timer { Interval = Delay > 0 ? Delay : 3000 };
            timer.Tick += (s, e) => { timer.Dispose(); form.Close(); };
            timer.Start();
            form.Show();
        }
    }
}
