/*
 * A contract entry as a type string paired with a value string.
 */
namespace Zenranix.Modeler.DataHub.Dependencies
{
    public class DependencyContract
    {
        public string Type { get; set; }

        public string Value { get; set; }
    }
}
