// Written for this build: the schema model CheckER reads from PostgreSQL, saves/loads as JSON
// and compares (members as CheckER.cs uses them).
using System.Collections.Generic;

namespace CheckER
{
    public class DatabaseSchema
    {
        public Dictionary<string, TableSchema> Tables { get; set; } = new Dictionary<string, TableSchema>();
        public Dictionary<string, FunctionSchema> Functions { get; set; } = new Dictionary<string, FunctionSchema>();
        public Dictionary<string, string> Parameters { get; set; } = new Dictionary<string, string>();
    }

    public class TableSchema
    {
        public string TableName { get; set; }
        public List<ColumnSchema> Columns { get; set; } = new List<ColumnSchema>();
        public List<string> PrimaryKeys { get; set; } = new List<string>();
        public List<ForeignKeySchema> ForeignKeys { get; set; } = new List<ForeignKeySchema>();
        public List<IndexSchema> Indexes { get; set; } = new List<IndexSchema>();
        public string CreateTableSql { get; set; }
        public string CreateTempTableSql { get; set; }
    }

    public class ColumnSchema
    {
        public string ColumnName { get; set; }
        public string DataType { get; set; }
    }

    public class PrimaryKeySchema
    {
        public string TableName { get; set; }
        public string ColumnName { get; set; }
    }

    public class ForeignKeySchema
    {
        public string TableName { get; set; }
        public string ColumnName { get; set; }
        public string ForeignTableName { get; set; }
        public string ForeignColumnName { get; set; }
    }

    public class IndexSchema
    {
        public string TableName { get; set; }
        public string IndexName { get; set; }
        public string CreateIndex { get; set; }
        public List<string> ColumnNames { get; set; } = new List<string>();
    }

    public class FunctionSchema
    {
        public string FunctionName { get; set; }
        public string FunctionDefinition { get; set; }
    }
}
