/*
 * Describes one column of a schema by name, nullability, data type name and length. Every value is
 * freely settable.
 */
namespace Beans
{
    public class SchemaField
    {
        public string Name { get; set; }
        public bool Nullable { get; set; }
        public string DataType { get; set; }
        public int length { get; set; }
    }
}
