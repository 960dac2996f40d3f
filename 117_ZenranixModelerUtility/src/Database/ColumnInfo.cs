namespace Zenranix.Modeler.Utility.Database
{
    /// <summary>
    /// A column of a table: its name, the database's name of its type, and whether it is part of
    /// the primary key.
    /// </summary>
    public class ColumnInfo : ObjectInfo
    {
        public ColumnInfo(string name, string typeName, bool isPrimary = false)
            : base(name)
        {
            TypeName = typeName;
            IsPrimary = isPrimary;
        }

        public string TypeName { get; }

        public bool IsPrimary { get; }
    }
}
