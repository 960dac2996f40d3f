// An npm package a widget package depends on; written from its caller, 088's WidgetScanner.
namespace Zenranix.Modeler.WebUI.WidgetPackages
{
    /// <summary>
    /// An npm package (name and version) that a widget package's widgets depend on.
    /// </summary>
    public sealed class WidgetDependency
    {
        public WidgetDependency(string name, string version)
        {
            Name = name;
            Version = version;
        }

        public string Name { get; }

        public string Version { get; }
    }
}
