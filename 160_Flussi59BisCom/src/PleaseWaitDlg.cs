/*
 * Shows a small borderless dialog whose progress bar advances on a 120 ms Windows Forms timer and
 * wraps back to the minimum on reaching the maximum. Another thread asks it to close by setting
 * ShouldCloseNow. The tick handler checks that flag on the UI thread and closes the form there.
 */
using System;
using System.Windows.Forms;

namespace Flussi59BisCom
{
	public class PleaseWaitDlg : System.Windows.Forms.Form    
	{
        private System.Windows.Forms.Timer _timer;

        /// <summary>
        /// Volatile so that a write from another thread is seen by the tick handler. Closing waits
        /// for the next tick, at most one interval later.
        /// </summary>
        public volatile Boolean ShouldCloseNow;

		public PleaseWaitDlg()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            _timer = new System.Windows.Forms.Timer();

        }

		#region Windows Form Designer generated code

		private void PleaseWaitDlg_Load(object sender, System.EventArgs e)
		{
            

            // The timer starts on Load, so no tick and no close check happens before the form is
            // shown.
            _timer.Interval = 120;
            _timer.Tick += new EventHandler(TimerEventProcessor);
            _timer.Start();
            
		}
      
        private void TimerEventProcessor(Object myObject, EventArgs myEventArgs)
        {
            if (this.ShouldCloseNow) 
            {
                this.Close();
                return;
            }
            pbMainPleaseWait.PerformStep();
            // PerformStep stops at Maximum, so resetting to Minimum makes the bar cycle for as
            // long as the dialog is open.
            if(pbMainPleaseWait.Value==pbMainPleaseWait.Maximum)
                pbMainPleaseWait.Value=pbMainPleaseWait.Minimum;
        }


        private void PleaseWaitDlg_Closing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
            // Stopping here prevents further ticks from touching the progress bar of a closing
            // form.
            _timer.Stop();
        
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pbMainPleaseWait = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // pbMainPleaseWait
            // 
            this.pbMainPleaseWait.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbMainPleaseWait.Location = new System.Drawing.Point(12, 12);
            this.pbMainPleaseWait.Name = "pbMainPleaseWait";
            this.pbMainPleaseWait.Size = new System.Drawing.Size(310, 23);
            this.pbMainPleaseWait.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.pbMainPleaseWait.TabIndex = 0;
            // 
            // PleaseWaitDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(334, 47);
            this.ControlBox = false;
            this.Controls.Add(this.pbMainPleaseWait);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PleaseWaitDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Procedura in corso...";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PleaseWaitDlg_Closing);
            this.Load += new System.EventHandler(this.PleaseWaitDlg_Load);
            this.ResumeLayout(false);

		}
		#endregion
        private System.ComponentModel.IContainer components = null;
        private ProgressBar pbMainPleaseWait;
    }
}
