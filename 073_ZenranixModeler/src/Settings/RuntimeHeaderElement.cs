/*
 * Holds a plain mutable name and value pair with no checks.
 */
namespace Zenranix.Modeler.Settings
{
    public class RuntimeHeaderElement
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
