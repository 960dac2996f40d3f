namespace Zenranix.Modeler.Core.State
{
    /// <summary>
    /// One property of the root context as the project context grid shows it: its name and its
    /// value, both as text.
    /// </summary>
    public class ProjectContextProperty
    {
        public ProjectContextProperty(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public string Value { get; }
    }
}
