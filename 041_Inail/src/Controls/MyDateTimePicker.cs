/*
 * A DateTimePicker that, where visual styles are available, paints itself: it fills the client
 * area with BackColor, writes the current Text in ForeColor, and draws a combo-box style drop-down
 * button at the right edge. The constructor sets the paint style before building an inner
 * short-format picker.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Inail.Controls
{
    public class MyDateTimePicker : DateTimePicker
    {
        #region Instance attribute
        private DateTimePicker dtpDateTime;
        public Color MyBackColor = Color.Red;
        public Color MyForeColor = Color.Black;
        #endregion

        #region constructor
        public MyDateTimePicker()
        {
            // UserPaint is turned on only when visual styles are supported, so elsewhere the
            // control keeps its default drawing.
            if (VisualStyleRenderer.IsSupported)
            {
                this.SetStyle(ControlStyles.UserPaint, true);
            }
            InitializeComponent();
            dtpDateTime.Format = DateTimePickerFormat.Short;
        }
        #endregion

        /// <summary>
        /// Browsable(true) lists the overridden colour properties in the designer's property grid,
        /// since OnPaint uses both.
        /// </summary>
        [Browsable(true)]
        public override Color BackColor { get => base.BackColor; set => base.BackColor = value; }
        [Browsable(true)]
        public override Color ForeColor { get => base.ForeColor; set => base.ForeColor = value; }

        #region CreateComponents
        /// <summary>
        /// Create new control
        /// </summary>
        private void InitializeComponent()
        {
            this.dtpDateTime = new DateTimePicker();
            this.SuspendLayout();

            this.dtpDateTime.Format = DateTimePickerFormat.Short;
            this.dtpDateTime.Location = new Point(0, 0);
            this.dtpDateTime.Name = "dtpDateTime";
            this.dtpDateTime.Size = new Size(200, 20); //Set size
            this.dtpDateTime.TabIndex = 0;

            this.ResumeLayout(false);
        }
        #endregion

        #region Event
        /// <summary>
        /// Draw my controlbox
        /// </summary>
        /// <param name="e">PaintEventArgs</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                Graphics g = this.CreateGraphics();

                // The drop-down button sits 17 pixels wide against the right edge; with a
                // 200-pixel client width it spans x 183 to 200, y 1 to 19.
                Rectangle combobox = new Rectangle(this.ClientRectangle.Width - 17, 1, 17, 18);
                Brush MyBrush = new SolidBrush(this.BackColor);
                ComboBoxState MyState = ComboBoxState.Normal;

                g.FillRectangle(MyBrush, 0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height);
                // Text starts at the left edge, 3 pixels down.
                g.DrawString(this.Text, this.Font, new SolidBrush(this.ForeColor), 0, 3);

                ComboBoxRenderer.DrawDropDownButton(g, combobox, MyState);
                g.Dispose();
                MyBrush.Dispose();
            }
            catch { }
        }
        #endregion

    }
}
