/*
 * Holds a manifest section whose name is fixed at construction and whose value starts null and can
 * be set only within this assembly.
 */
namespace Zenranix.Modeler.Governance.Java.Jar
{
    public class ManifestSection
    {
        public string Name { get; }

        public string Value { get; internal set; }

        public ManifestSection(string name)
        {
            this.Name = name;
        }
    }
}
