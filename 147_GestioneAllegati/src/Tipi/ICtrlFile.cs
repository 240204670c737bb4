/*
 * Declares what a control showing an attachment file must expose: its type, attachment, checked
 * state, extended attachment and a way to unhighlight.
 */
using GestioneAllegatiLib.Tipi;

namespace GestioneAllegati.Tipi
{
    public interface ICtrlFile
    {
        TipiDiAllegato TipoAllegato
        {
            get;
        }
        Beans.Allegato Attachment
        {
            get;
        }
        bool IsChecked
        {
            get;
        }

        ExtendedAttachment AllegatoEsteso
        {
            get;
        }
        void UnHighlight();
    }
}
