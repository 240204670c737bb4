/*
 * Lists four page navigation moves: first, previous, next and last.
 */
namespace GestioneAllegati
{
    public enum PagePosition
    {
        First,
        Prev,
        Next,
        Last
    }
}
