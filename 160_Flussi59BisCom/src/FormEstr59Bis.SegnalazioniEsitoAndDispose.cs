/*
 * Handles three concerns of the form. Clicking a button cell in the reports grid shows a count per
 * report type. The outcome button builds a sender object through reflection and opens its outcome
 * view. Disposal releases the designer's components.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Utility;
using System.Reflection;
using LACN;

namespace Flussi59BisCom
{
    public partial class FormEstr59Bis : Form
    {
        private void dgvSegnalazioni_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            // Header clicks give negative indices, so they and clicks in columns that are not
            // button columns show nothing.
            if (e.ColumnIndex>=0 && e.RowIndex>=0 && dgv.Columns[e.ColumnIndex] is DataGridViewButtonColumn)
            {
                try
                {
                    // A null value, or one that is not a Dictionary<string, int>, becomes null
                    // here, so the loop throws and the catch logs it instead of showing a box.
                    var segnalazioni = dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Value as Dictionary<string, int>;
                    string message = "";
                    foreach (var kvp in segnalazioni)
                    {
                        // For example, {"A": 2} adds "Segnalazione A: 2" and a newline.
                        message += "Segnalazione " + kvp.Key + ": " + kvp.Value.ToString() + System.Environment.NewLine;
                    }
                    if (string.IsNullOrEmpty(message))
                    {
                        // An empty dictionary leaves the message empty, so this fallback text is
                        // shown.
                        message = "Nessuna segnalazione";
                    }
                    MessageBox.Show(message, "Flussi 59 bis");
                }
                catch(Exception ex)
                {
                    log.Error(this, ex);
                }
            }
        }

        private void btnEsitoFlussi_Click(object sender, EventArgs e)
        {
            string percorso = "LACN.I59BisNORLEBEXSender";
            // The sender is loaded by assembly name at run time and cast to I59BisNORLEBEXSender.
            Assembly a = System.Reflection.Assembly.Load("I59BisNORLEBEXLibrary");
            Type t = a.GetType(percorso);
            I59BisNORLEBEXSender cntSender = (I59BisNORLEBEXSender)Activator.CreateInstance(t);
            // There is no try block here, so a failed load, lookup or cast throws out of the click
            // handler.
            cntSender.ShowEsitoFlussi59Bis(millewin, dbconnparams);
        }

        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on explicit disposal, not on the finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
