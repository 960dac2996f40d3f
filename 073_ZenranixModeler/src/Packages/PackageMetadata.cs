/*
 * Immutable descriptive data of a package (id, name, version, description), with a shared empty
 * instance for packages that carry no metadata.
 */
namespace Zenranix.Modeler.Packages
{
    public class PackageMetadata
    {
        private static readonly PackageMetadata _empty = new PackageMetadata("", "", "", "");

        public string Id { get; private set; }

        public string Name { get; private set; }

        public string Version { get; private set; }

        public string Description { get; private set; }

        /// <summary>
        /// Emptiness is judged by the id alone, so a null or "" id counts as empty even if other
        /// fields are set.
        /// </summary>
        public bool IsEmpty => string.IsNullOrEmpty(Id);

        public static PackageMetadata Empty => _empty;

        public PackageMetadata(string id, string name, string version, string description)
        {
            Id = id;
            Name = name;
            Version = version;
            Description = description;
        }
    }
}
