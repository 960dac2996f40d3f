namespace Zenranix.Modeler.Utility.Database
{
    /// <summary>
    /// A named database object (schema collection, schema, table or column) as read from a
    /// database's catalogue; Checked marks the ones the user picked.
    /// </summary>
    public abstract class ObjectInfo
    {
        protected ObjectInfo(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public bool Checked { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
