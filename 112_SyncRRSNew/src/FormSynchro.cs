/*
 * A progress window that another thread drives: count_records resets the bar and sets its maximum,
 * then next_record or set_value move it and rewrite the counter as "value/maximum", while
 * set_label_text, set_label_description and set_view_name change the texts. Each public setter,
 * when called off the UI thread, calls itself again through Invoke, so the change runs on the
 * thread that owns the controls. The form hides itself on load and, unless exitAllow is true,
 * turns a close into a hide, keeping the same instance alive.
 */
using System;
using System.Windows.Forms;

namespace SyncRRS_New
{
    using IMVC_Doctor;

    public partial class FormSynchro : Form, IView_Doctor
    {
        IControl_Doctor doctor;
        /// <summary>
        /// While false, closing the window only hides it; it must be set true before a real close
        /// can succeed.
        /// </summary>
        public bool exitAllow = false;
        public FormSynchro()
        {
            InitializeComponent();
        }

        void IView_Doctor.Show() { }
        void IView_Doctor.set_title_text(String text) { }
        void IView_Doctor.Close() { }
        public void set_label_description(string text)
        {
            // The test reads the progress bar, but InitializeComponent creates every control on
            // the form's thread, so the answer holds for label_description too.
            if (progressBar_records.InvokeRequired)
            {
                Action ac = new Action(() => { set_label_description(text); });
                label_description.Invoke(ac);
            }
            else
            {
                this.label_description.Text = text;
            }
        }
        private void FormSynchro_Load(object sender, EventArgs e)
        {
            // Hiding during Load keeps the window out of sight when it is first shown.
            this.Hide();
        }

        public void set_value(int value)
        {
            if (progressBar_records.InvokeRequired)
            {
                Action ac = new Action(() => { set_value(value); });
                progressBar_records.Invoke(ac);
            }
            else
            {
                progressBar_records.Value = value;
                label_count.Text = progressBar_records.Value.ToString() + "/" + progressBar_records.Maximum.ToString();
            }
        }
        public void next_record()
        {
            if (progressBar_records.InvokeRequired)
            {
                Action ac = new Action(() => { next_record(); });
                progressBar_records.Invoke(ac);
            }
            else
            {
                // A ProgressBar throws ArgumentOutOfRangeException when Value goes past Maximum:
                // after count_records(10), ten calls reach "10/10" and an eleventh would throw.
                progressBar_records.Value++;
                label_count.Text = progressBar_records.Value.ToString() + "/" + progressBar_records.Maximum.ToString();
            }
        }
        public void count_records(int count)
        {
            if (progressBar_records.InvokeRequired)
            {
                Action ac = new Action(() => { count_records(count); });
                progressBar_records.Invoke(ac);
            }
            else
            {
                // Restarting from zero makes the next step read "1/count"; until then the label
                // shows only the total, e.g. "25".
                progressBar_records.Value = 0;
                progressBar_records.Maximum = count;
                label_count.Text = count.ToString();
            }
        }

        public void set_view_name(string name)
        {
            if (progressBar_records.InvokeRequired)
            {
                Action ac = new Action(() => { set_view_name(name); });
                progressBar_records.Invoke(ac);
            }
            else
            {
                Text = name;
            }
        }


        public void set_label_text(string text)
        {
            if (label_text.InvokeRequired)
            {
                Action ac = new Action(() => { set_label_text(text); });
                label_text.Invoke(ac);
            }
            else
            {
                label_text.Text = text;
            }
        }

        public void set_control(IControl_Doctor _doctor)
        {
            this.doctor = _doctor;
        }

        private void label_text_Click(object sender, EventArgs e)
        {

        }

        private void FormSynchro_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!exitAllow)
            {
                if (this.InvokeRequired)
                {
                    // Invoke waits until the lambda has run, so e.Cancel is already set when this
                    // handler returns.
                    Action ac = new Action(() => { this.Hide(); e.Cancel = true; });
                    progressBar_records.Invoke(ac);
                }
                else
                {
                    this.Hide();
                    e.Cancel = true;
                }
            }
        }
    }
}
