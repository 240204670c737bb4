/*
 * Lists two kinds of update: Prontuario and Tabelle.
 */
namespace ControlManager
{
    public enum TipoAggiornamento
    {
        Prontuario,
        Tabelle
    }
}
