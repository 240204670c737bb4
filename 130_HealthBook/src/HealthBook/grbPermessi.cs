/*
 * User control with five permission checkboxes. SetDefaultSettings loads them from a Permesso
 * list, GetSettings turns the ticked boxes back into a new list, and any checkbox change raises
 * OnUserControl_ControlChanged. Ticking documents also ticks messages, unticking messages clears
 * documents, and focusing a box shows its description panel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MyHealthBook.Web.Api.Dto;
using HealthBook.Utility;

namespace HealthBook
{
    public partial class grbPermessi : System.Windows.Forms.UserControl
    {
        public grbPermessi()
        {

            InitializeComponent();
            // Only direct children of grpb_permessi_default are hooked; the description GroupBox
            // matches none of the handled types. This runs after InitializeComponent, so the
            // designer-wired CheckedChanged handlers fire before c_ControlChanged.
            foreach (Control c in grpb_permessi_default.Controls)
                _set_changed_event(c);
        }

        #region Impostazione default

        /// <summary>
        /// Setting Checked fires CheckedChanged, so loading raises OnUserControl_ControlChanged for
        /// each box whose state changes. Messages are set before documents. With DOCUMENTI granted
        /// and MESSAGGI not, messages is first cleared, then ticking documents ticks it again, so
        /// GetSettings reports both.
        /// </summary>
        public void SetDefaultSettings(List<Permesso> permessi, string nominativo)
        {
            this.chk_invio_messaggi.Checked = GenericUtility.PermessoConcesso(permessi, "MESSAGGI");
            this.chk_richieste_appuntamenti.Checked = GenericUtility.PermessoConcesso(permessi, "APPUNTAMENTI");
            this.chk_richieste_prescrizioni.Checked = GenericUtility.PermessoConcesso(permessi, "RICETTE");
            this.chk_documenti.Checked = GenericUtility.PermessoConcesso(permessi, "DOCUMENTI");
            this.chk_autorilevamento_misure.Checked = GenericUtility.PermessoConcesso(permessi, "MISURE");
            // Hides the description panel until a box gets focus again.
            grbDescrizionePermesso.Visible = false;
            // A null or empty name gives "Permessi default"; name "X" gives "Permessi default:X",
            // with no space.
            grpb_permessi_default.Text = (String.IsNullOrEmpty(nominativo)) ? "Permessi default" : "Permessi default:" + nominativo;
        }

        /// <summary>
        /// Returns a new list, empty when nothing is ticked, in the order RICETTE, MESSAGGI,
        /// APPUNTAMENTI, DOCUMENTI, MISURE.
        /// </summary>
        public List<Permesso> GetSettings()
        {
            List<Permesso> permessi = new List<Permesso>();
            if (chk_richieste_prescrizioni.Checked)
            {
                permessi.Add(new Permesso("RICETTE"));
            }
            if (chk_invio_messaggi.Checked)
            {
                permessi.Add(new Permesso("MESSAGGI"));
            }
            if (chk_richieste_appuntamenti.Checked)
            {
                permessi.Add(new Permesso("APPUNTAMENTI"));
            }
            if (chk_documenti.Checked)
            {
                permessi.Add(new Permesso("DOCUMENTI"));
            }
            if (chk_autorilevamento_misure.Checked)
            {
                permessi.Add(new Permesso("MISURE"));
            }
            return permessi;
        }
        #endregion Impostazione default

        #region Evendo per l'aggiornamento dei dati MW

        public delegate void ControlChangedEventHandler(object sender, EventArgs e);

        public event ControlChangedEventHandler OnUserControl_ControlChanged;

        /// <summary>
        /// Subscribes c_ControlChanged to the change event of CheckBox, RadioButton and
        /// NumericUpDown controls; any other control type is ignored.
        /// </summary>
        private void _set_changed_event(Control c)
        {
            if (c is CheckBox)
                ((CheckBox)c).CheckedChanged += new EventHandler(c_ControlChanged);
            if (c is RadioButton)
                ((RadioButton)c).CheckedChanged += new EventHandler(c_ControlChanged);
            if (c is NumericUpDown)
                ((NumericUpDown)c).ValueChanged += new EventHandler(c_ControlChanged);
        }

        /// <summary>
        /// Re-raises the change with this control as sender, so subscribers cannot tell which box
        /// changed, and the null check covers having no subscribers. Ticking documents while
        /// messages is off raises it twice: once for the forced messages change and once for
        /// documents.
        /// </summary>
        public void c_ControlChanged(object sender, EventArgs e)
        {
            if (OnUserControl_ControlChanged != null)
                this.OnUserControl_ControlChanged(this, e);
        }

        private void chk_autorilevamento_misure_CheckedChanged(object sender, EventArgs e)
        {

        }
        #endregion Evendo per l'aggiornamento dei dati MW

        public void LockDisabledAppSettings(List<Permesso> permessiMedico)
        {

        }

        /// <summary>
        /// Each Enter handler replaces the description text and shows the panel; only
        /// SetDefaultSettings hides it again.
        /// </summary>
        private void chk_richieste_prescrizioni_Enter(object sender, EventArgs e)
        {
            lblInfoPermesso.Text = "Attivando questo permesso consentirai al tuo assistito di " +
                  "utilizzare questa funzionalità per la richiesta di prescrizioni.";
            grbDescrizionePermesso.Visible = true;
        }

        private void chk_autorilevamento_misure_Enter(object sender, EventArgs e)
        {
            lblInfoPermesso.Text = "Attivando questo permesso consentirai al tuo assistito di " +
                  "utilizzare questa funzionalità per inviare le seguenti misurazioni: " + Environment.NewLine + 
                  " - Frequenza cardiaca " + Environment.NewLine + " - INR " + Environment.NewLine + " - Glicemia " + Environment.NewLine + 
                  " - Pressione Arteriosa " + Environment.NewLine + " - Peso Altezza e BMI" ;
            grbDescrizionePermesso.Visible = true;
        }

        private void chk_richieste_appuntamenti_Enter(object sender, EventArgs e)
        {
            lblInfoPermesso.Text = "Attivando questo permesso consentirai al tuo assistito di " +
                "inviarti un messaggio di richiesta di appuntamento o di prenotare in autonomia " +
                "un appuntamento se hai attivato il servizio agenda cloud.";
            grbDescrizionePermesso.Visible = true;
        }

        private void chk_invio_messaggi_Enter(object sender, EventArgs e)
        {
            lblInfoPermesso.Text = "Attivando questo permesso consentirai al tuo assistito di " +
                  "utilizzare questa funzionalità per inviarti un messaggio. Se attivi il permesso Allegati" +
                  " il tuo assistito potrà allegare dei documenti al messaggio.";
            grbDescrizionePermesso.Visible = true;
        }

        private void chk_documenti_Enter(object sender, EventArgs e)
        {
            lblInfoPermesso.Text = "Attivando questo permesso consentirai al tuo assistito di " +
                    "utilizzare questa funzionalità per inviarti un messaggio. Se attivi il permesso Allegati" +
                    " il tuo assistito potrà allegare dei documenti al messaggio.";
            grbDescrizionePermesso.Visible = true;
        }

        /// <summary>
        /// Ticking documents forces messages on, which in turn runs the messages box's own
        /// handlers.
        /// </summary>
        private void chk_documenti_CheckedChanged(object sender, EventArgs e)
        {
            if (chk_documenti.Checked)
                chk_invio_messaggi.Checked = true;
        }

        /// <summary>
        /// Unticking messages clears documents. Together with the handler above, the boxes can
        /// never end up with documents ticked and messages not.
        /// </summary>
        private void chk_invio_messaggi_CheckedChanged(object sender, EventArgs e)
        {
            if(!chk_invio_messaggi.Checked)
                chk_documenti.Checked = false;
        }

    }
}
