/*
 * Enumerates two access kinds, Adi and Adp, for entity data.
 */
namespace Freenet.Commons.Entities
{
    public enum TipoAccesso
    {
        Adi,
        Adp
    }
}
