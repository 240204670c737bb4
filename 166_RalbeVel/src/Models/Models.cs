// Added: the namespace RalbeVel.Models is named by a using in Algorithms/Appropriatezza.cs,
// which uses no type from it; the declaration alone lets that line compile.
namespace RalbeVel.Models
{
}
