/*
 * A monitoring window that re-reads a queue table through QueueConsumerDao, on a 10-second timer
 * and whenever a filter checkbox changes, and binds the rows to queueEntryBindingSource so the
 * grid and the send/response text boxes show them. The type and status checkboxes become lists of
 * code letters passed to dao.Get. The results are then re-sorted by DateUpd, newest first. Load
 * sets up logging and the Millewin layer and may ask for a login. Closing the form stops the timer
 * and disconnects Millewin.
 */
using DAO.Millewin;
using System.Windows.Forms;
using System;
using Beans;
using Beans.Commons;
using MilleBridge.Queue;
using System.Collections.Generic;
using Utility;
using Elvetia.Millewin.Contract;
using System.IO;
using log4net;
using log4net.Config;
using System.IO.Pipes;
using log4net.Core;

namespace QueueMonitor
{
    public partial class QueueActivity : Form, IDisposable
    {
        /// <summary>
        /// Assigned only in InitLog, which runs on Load, so it is null while the constructor runs.
        /// </summary>
        private log4net.ILog Logger;
        /// <summary>
        /// Connection parameters built once in the constructor and reused for every
        /// QueueConsumerDao and for the ResponseHistory dialog.
        /// </summary>
        private DBConnectionParams _dbCnnParam;

        Timer _TIMER_QUEUE = new Timer();

        public QueueActivity()
        {
            _TIMER_QUEUE.Interval = 10000;
            _TIMER_QUEUE.Tick += OnTimerEvent;

            InitializeComponent();

            // Must be set before the checkQueue call below, which opens a DAO with these
            // parameters; this first query runs before Load, so before logging, Millewin setup and
            // login.
            this._dbCnnParam = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());

            checkQueue();

            _TIMER_QUEUE.Enabled = true;
        }


        private void OnTimerEvent(Object sender, EventArgs e)
        {
            try
            {
                // Paused while the query runs and restarted in finally, so the interval counts
                // from the end of each refresh and polling resumes even if checkQueue throws.
                _TIMER_QUEUE.Enabled = false;

                checkQueue();
            }
            finally
            {
                _TIMER_QUEUE.Enabled = true;
            }
        }


        /// <summary>
        /// Maps the type boxes to codes: chk_INPS adds "C" and chk_MELSARIX adds "R" and "X". With
        /// both boxes unchecked the list is empty.
        /// </summary>
        private List<string> _type_condition()
        {
            List<string> ret = new List<string>();

            if (this.chk_INPS.Checked)
                ret.Add("C");

            if (this.chk_MELSARIX.Checked)
            {
                ret.Add("R");
                ret.Add("X");
            }

            return ret; 
        }

        private List<string> _status_condition()
        {
            List<string> ret = new List<string>();

            // "All" returns an empty list at once, so the other status boxes are not read.
            if (this.chk_Send_All.Checked)
                return ret;

            if (this.chk_Send_New.Checked)
                ret.Add("N");

            // "Sent" matches two codes, "S" and "C".
            if (this.chk_Send_Sended.Checked)
            {
                ret.Add("S");
                ret.Add("C");
            }

            if (this.chk_Send_Warning.Checked)
                ret.Add("W");

            if (this.chk_Send_Error.Checked)
                ret.Add("E");

            return ret;
        }

        /// <summary>
        /// Returns nothing when chk_MELSARIX is unchecked, otherwise three fixed project names.
        /// </summary>
        private List<string> _project_condition()
        {
            List<string> ret = new List<string>();

            if (!this.chk_MELSARIX.Checked)
                return ret;

            ret.Add("ABRUZZO");
            ret.Add("DOGE");
            ret.Add("X1V1");

            return ret;
        }

        private void checkQueue()
        {
            using (QueueConsumerDao dao = new QueueConsumerDao(this._dbCnnParam))
            {
                List<string> types = _type_condition();
                List<string> status = _status_condition();
                List<string> orderby = new List<string>();
                orderby.Add("date_send DESC");
        
                List<QueueEntry> result = dao.Get(
                    null,
                    status,
                    types,
                    null,
                    null,
                    orderby,
                    null,
                    null); 
                
                // Entries whose DateUpd is missing on either side compare equal. The result is
                // negated to give descending order: if p1 is later, CompareTo gives 1 and -1 puts
                // p1 first. List.Sort is not stable, so the date_send order of tied rows may not
                // survive.
                result.Sort(delegate (QueueEntry p1, QueueEntry p2)
                {
                    int retValSort = 0;
                    if (p1.DateUpd.HasValue)
                        if (p2.DateUpd.HasValue)
                            retValSort = p1.DateUpd.Value.CompareTo(p2.DateUpd.Value);

                    return -retValSort;
                });

              

                // Replacing the DataSource rebinds the grid and both text boxes.
                queueEntryBindingSource.DataSource = result;


            }
        }

        private void QueueActivity_FormClosing(object sender, FormClosingEventArgs e)
        {
            // _close_app returns true on every path, so the close goes ahead.
            e.Cancel = !this._close_app(true, true);

        }

        private void chk_Send_All_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking the other boxes fires their own handlers, and each of them runs
            // checkQueue. With two of them checked, one click on "All" runs three queries.
            if (this.chk_Send_All.Checked)
            {
                this.chk_Send_New.Checked = false;
                this.chk_Send_Sended.Checked = false;
                this.chk_Send_Warning.Checked = false;
                this.chk_Send_Error.Checked = false;
            }
            checkQueue();
        }

        private void chk_Send_New_CheckedChanged(object sender, EventArgs e)
        {
            // A specific status and "All" are kept mutually exclusive.
            if (this.chk_Send_New.Checked)
                this.chk_Send_All.Checked = false;
            checkQueue();
        }

        private void chk_Send_Sended_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chk_Send_Sended.Checked)
                this.chk_Send_All.Checked = false;
            checkQueue();
        }

        private void chk_Send_Warning_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chk_Send_Warning.Checked)
                this.chk_Send_All.Checked = false;
            checkQueue();
        }

        private void chk_Send_Error_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chk_Send_Error.Checked)
                this.chk_Send_All.Checked = false;
            checkQueue();
        }

        private void chk_INPS_CheckedChanged(object sender, EventArgs e)
        {
            checkQueue();
        }

        private void chk_MELSARIX_CheckedChanged(object sender, EventArgs e)
        {
            checkQueue();
        }

        private void chk_update_queue_CheckedChanged(object sender, EventArgs e)
        {
            // Turns only the timer on or off; filter changes still refresh at once.
            this._TIMER_QUEUE.Enabled = chk_update_queue.Checked;
        }

        private void QueueActivity_Load(object sender, EventArgs e)
        {
            InitLog();
            Elvetia.Millewin.Contract.Utils.Init(new DAO.Millewin.Millewin());
            DAO.Millewin.ManagerProxy.InitMW();


            if (Globals.MillewinInstalled)
            {
                // A cancelled login closes the form, which goes through FormClosing and
                // disconnects Millewin.
                if (!DisplayLoginScreen())
                {
                    this.Close();
                    return;
                }
                this.Text += " [" + ((Beans.User)Globals.User).Username + "]";
            }


        }

        private bool DisplayLoginScreen()
        {
            bool result = false;
            using (Login loginDlg = new Login())
            {
                loginDlg.Owner = this;
                // Only DialogResult.OK counts as success. The using block disposes the dialog on
                // both paths.
                if (loginDlg.ShowDialog() == DialogResult.OK)
                {
                    result = true;
                    return result;
                }
                else
                {
                    result = false;
                }
            }
            return result;
        }



        private void InitLog()
        {
            FileInfo finfo = new FileInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logCfg"), "queueconsumer.log.xml"));
            // Reads logCfg/queueconsumer.log.xml under the application folder and reloads it when
            // the file changes.
            XmlConfigurator.ConfigureAndWatch(finfo);
            Logger = log4net.LogManager.GetLogger(typeof(QueueActivity));
        }

        private bool _close_app(Boolean disconnect_db, Boolean dead_notification)
        {
            Boolean ret = true;


            if (true)
            {
                this._TIMER_QUEUE.Enabled = false;

                // Dropping the reference after disabling the timer means no later tick can restart
                // it.
                this._TIMER_QUEUE = null;


                if (disconnect_db)
                    this._disconnect();
            }
            return ret;
        }

        private void _disconnect()
        {
            Globals.Millewin.Disconnetti();
        }

        public new void Dispose()
        {
        }

        private void btn_ResponseHistoty_Show_Click(object sender, EventArgs e)
        {

            // Current follows the row selected in the grid, and its Id opens the history dialog
            // for that entry. Any exception from the cast or the dialog is caught and the click
            // does nothing.
            if (queueEntryBindingSource.Count > 0)
            {
                try
                {
                    QueueEntry qe = (QueueEntry)queueEntryBindingSource.Current;

                    using (ResponseHistory response_history = new ResponseHistory(this._dbCnnParam, qe.Id))
                        response_history.ShowDialog();
                }
                catch
                {

                }

            }

        }
    }
}
