/*
 * Shows a progress bar and a text log while a DownloadManager runs a three-stage pipeline on
 * separate threads. On load, the form first gives the manager callbacks for the bar, the log and
 * completion, and then starts the download, decrypt and confirm threads. Download fills
 * queue_messages_1, decrypt moves items from it into queue_messages_2, and confirm reads from
 * that. The callbacks can arrive from worker threads, so each one switches to the UI thread before
 * it touches a control.
 */
using log4net;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace GestoreRicezioneXDE
{
    /// <summary>
    /// Downloader must be set before the form loads, because the load handler uses it straight
    /// away.
    /// </summary>
    public class FormDownload : Form
    {


        #region Properties
        private Thread thrd;
        private Thread thrd2;
        private Thread thrd3;
        String _tipojob;
        public string tipojob
        {
            get { return _tipojob; }
            set { _tipojob = value; }
        }

        DownloadManager _odm;
        public DownloadManager Downloader
        {
            get { return _odm; }
            set { _odm = value; }
        }
        #endregion


        /// <summary>
        /// These queues are static, so every FormDownload instance shares them, along with any
        /// messages left in them.
        /// </summary>
        static Queue<QueueMessage> queue_messages_1 = new Queue<QueueMessage>();
        static Queue<QueueMessage> queue_messages_2 = new Queue<QueueMessage>();

        private IContainer components = null;
        private ProgressBar pb1;
        private RichTextBox rtDettaglioFile;


        public FormDownload()
        {
            InitializeComponent();
        }

        #region GestioneThread

        /// <summary>
        /// This handler is attached to the Load event. setDelegate runs first so that the callbacks
        /// exist before any worker thread can report progress or completion.
        /// </summary>
        private void Form1_Shown(object sender, EventArgs e)
        {
            setDelegate();
            Download_file();
            Decrypt_file();
            Confirm_file();
        }

        private void Download_file()
        {
            thrd = new Thread(downloadThreadFunction);
            thrd.Name = "DownloadFilePath";
            thrd.SetApartmentState(ApartmentState.STA);
            thrd.Start();
        }
        private void Decrypt_file()
        {
            thrd2 = new Thread(decryptThreadFunction);
            thrd2.Name = "DecryptFilePath";
            thrd2.SetApartmentState(ApartmentState.STA);
            thrd2.Start();
        }
        private void Confirm_file()
        {
            thrd3 = new Thread(confirmThreadFunction);
            thrd3.Name = "ConfirmFilePath";
            thrd3.SetApartmentState(ApartmentState.STA);
            thrd3.Start();
        }
        private void downloadThreadFunction()
        {
            Downloader.download_files(queue_messages_1);
        }

        private void decryptThreadFunction()
        {
            Downloader.decrypt_files(queue_messages_1, queue_messages_2);
        }
        private void confirmThreadFunction()
        {
            Downloader.confirm_files(queue_messages_2);
        }



        #endregion



        /// <summary>
        /// A worker thread may call any callback assigned here, so each target method moves its
        /// work onto the UI thread.
        /// </summary>
        public void setDelegate()
        {
            Downloader.maxValueProgressBar = new
                ProgressBarIncrementFunc(setmaxbar);

            Downloader.valueProgressBar = new
                ProgressBarIncrementFunc(setbarvalue);
            Downloader.writeRtTesto = new
                WriteRtTesto(rtboxSetText);

            Downloader.setFinehead = new setFineThread(setFineThread);
        }

        /// <summary>
        /// BeginInvoke queues the append and returns, so the calling worker does not wait. A
        /// newline follows each message.
        /// </summary>
        private void rtboxSetText(string txt)
        {
            if (rtDettaglioFile.InvokeRequired)
            {
                rtDettaglioFile.BeginInvoke((MethodInvoker)delegate { this.rtDettaglioFile.AppendText(txt + Environment.NewLine); });
            }
            else
            {
                rtDettaglioFile.AppendText(txt + Environment.NewLine);
            }
        }

        /// <summary>
        /// Off the UI thread, the method posts itself with BeginInvoke and returns at once. The
        /// real update then runs on the UI thread.
        /// </summary>
        private void setbarvalue(int val)
        {
            if (pb1.InvokeRequired)
            {
                pb1.BeginInvoke((MethodInvoker)delegate
                {
                    setbarvalue(val);
                });
            }
            else
            {
                int perc = (int)(((double)pb1.Value / (double)pb1.Maximum) * 100.0);

                pb1.Invalidate();
                // val must lie between the bar's Minimum and Maximum, or the ProgressBar setter
                // throws. For this reason setmaxbar has to run first.
                pb1.Value = val;
                perc = (int)(((double)pb1.Value / (double)pb1.Maximum) * 100.0);

                // Example: a Value of 25 with a Maximum of 200 gives 12, which is drawn in black.
                // From 50 percent upward the text is drawn in white.
                Brush brush = perc < 50 ? Brushes.Black : Brushes.White;
                pb1.CreateGraphics().DrawString(perc.ToString() + "%",
                     new Font("verdana", 8.25f, FontStyle.Regular),
                     brush, new PointF(pb1.Width / 2 - 10, pb1.Height / 2 - 7));
                // This processes pending window messages, so the bar and its text repaint while
                // updates keep arriving.
                Application.DoEvents();
            }

        }

        private void setmaxbar(int val)
        {
            if (pb1.InvokeRequired)
            {
                pb1.BeginInvoke((MethodInvoker)delegate
                {
                    setmaxbar(val);
                });
            }
            else
            {
                pb1.Maximum = val;
            }
        }



        private void setText(string text)
        {
            if (InvokeRequired)
            {
                SetTitleDelegate del = new SetTitleDelegate(setText);
                this.Invoke(del, new object[] { text });
            }
            else
            {
                this.Text = text;
            }
        }

        /// <summary>
        /// Invoke blocks, so the worker that reports completion waits until the message box is
        /// dismissed.
        /// </summary>
        public void setFineThread()
        {
            if (InvokeRequired)
            {
                FinishDelegate fine_file = new FinishDelegate(setFineThread);
                this.Invoke(fine_file);
            }
            else
            {
                System.Threading.Thread.Sleep(1000);
                this.Close();
                if (Downloader.listaErrori.Count > 0)
                {
                    String message = null;
                    // Each error is followed by a newline. Starting from null works because
                    // concatenating null with a string yields that string.
                    foreach (String err in Downloader.listaErrori)
                    {
                        message += err + Environment.NewLine;
                    }
                    MessageBox.Show(message, "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("Processo di scarico terminato");
                }
                System.Threading.Thread.Sleep(1000);
                this.Close();
            }
        }

        /*delegati*/
        private delegate void SetTitleDelegate(string text);
        private delegate void FinishDelegate();

        /// <summary>
        /// Unlike rtboxSetText, this blocks the caller with Invoke and appends the text without a
        /// newline.
        /// </summary>
        public void ThreadSafeSetText(string text)
        {
            if (rtDettaglioFile.InvokeRequired)
            {
                SetTitleDelegate del = new SetTitleDelegate(ThreadSafeSetText);
                this.Invoke(del, new object[] { text });
            }
            else
            {
                rtDettaglioFile.AppendText(text);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The fill-docked log is added before the top-docked bar, so the bar takes the top 30
        /// pixels and the log fills the rest. The load handler that starts the pipeline is attached
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            this.pb1 = new ProgressBar();
            this.rtDettaglioFile = new RichTextBox();
            this.SuspendLayout();
            // 
            // pb1
            // 
            this.pb1.Dock = DockStyle.Top;
            this.pb1.Location = new Point(0, 0);
            this.pb1.Name = "pb1";
            this.pb1.Size = new Size(752, 30);
            this.pb1.Style = ProgressBarStyle.Continuous;
            this.pb1.TabIndex = 1;
            // 
            // rtDettaglioFile
            // 
            this.rtDettaglioFile.Dock = DockStyle.Fill;
            this.rtDettaglioFile.Font = new Font("Microsoft Sans Serif", 9.267326f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.rtDettaglioFile.HideSelection = false;
            this.rtDettaglioFile.Location = new Point(0, 30);
            this.rtDettaglioFile.Name = "rtDettaglioFile";
            this.rtDettaglioFile.Size = new Size(752, 358);
            this.rtDettaglioFile.TabIndex = 2;
            this.rtDettaglioFile.Text = "";
            // 
            // FormDownload
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(752, 388);
            this.ControlBox = false;
            this.Controls.Add(this.rtDettaglioFile);
            this.Controls.Add(this.pb1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDownload";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Download";
            this.Load += new EventHandler(this.Form1_Shown);
            this.ResumeLayout(false);
        }

    }
}
