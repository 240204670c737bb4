/*
 * Holds a name, tick count, length and position as plain mutable fields, without logic.
 */
namespace Core
{
    internal class Record
    {
        internal string Name;
        internal long Ticks;
        internal int Length;
        internal int Position;
    }
}
