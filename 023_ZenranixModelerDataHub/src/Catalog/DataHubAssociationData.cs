/*
 * Carries a remote association's remote name, the entity it links to, an optional local name and
 * optional platform support, all set once through the constructors.
 */
namespace Zenranix.Modeler.DataHub.Catalog
{
    using Zenranix.Common;
    using Integration.DataContract.Schema;

    /// <summary>
    /// The <see cref="DataHubAssociationData"/> contains metadata about an association in a remote service.
    /// </summary>
    public class DataHubAssociationData
    {
        public string RemoteName { get; }

        [CanBeNull]
        public string LocalName { get; }

        [NotNull]
        public string AssociatedEntityName { get; }

        [CanBeNull]
        public PlatformSupport PlatformSupport { get; }

        /// <summary>
        /// Missing platform support counts as supported; only a PlatformSupport whose IsSupported
        /// is false marks the association unsupported.
        /// </summary>
        public bool IsSupported => PlatformSupport == null || PlatformSupport.IsSupported;

        /// <summary>
        /// Leaves LocalName and PlatformSupport null, so IsSupported is true for objects built this
        /// way.
        /// </summary>
        public DataHubAssociationData(string remoteName, [NotNull] string associatedEntityName)
        {
            RemoteName = remoteName;
            AssociatedEntityName = associatedEntityName;
        }

        public DataHubAssociationData(string remoteName, [NotNull] string associatedEntityName, [CanBeNull] string localName, PlatformSupport platformSupport = null)
            : this(remoteName, associatedEntityName)
        {
            LocalName = localName;
            PlatformSupport = platformSupport;
        }
    }
}
