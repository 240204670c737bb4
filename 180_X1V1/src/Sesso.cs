/*
 * Declares an enumeration with exactly two members, Maschio and Femmina.
 */
namespace X1V1
{
    public enum Sesso
    {
        /// <summary>
        /// Has value 0, so unassigned fields default to Maschio.
        /// </summary>
        Maschio,
        Femmina,
    }
}
