/*
 * Describes a remote attribute by its remote name, with an optional local name, type and platform
 * support. The constructors chain, so the remote name is checked first, then the platform support.
 */
namespace Zenranix.Modeler.DataHub.Catalog
{
    using System;
    using Zenranix.Common;
    using Integration.DataContract.Schema;

    /// <summary>
    /// The <see cref="DataHubAttributeData"/> contains metadata about an attribute in a remote service.
    /// </summary>
    public class DataHubAttributeData
    {
        public string RemoteName { get; }

        [CanBeNull]
        public string LocalName { get; }

        [CanBeNull]
        public string Type { get; }

        [CanBeNull]
        public PlatformSupport PlatformSupport { get; }

        public DataHubAttributeData([NotNull] string remoteName)
        {
            // A null remote name throws ArgumentNullException, and every constructor passes
            // through here.
            RemoteName = remoteName ?? throw new ArgumentNullException(nameof(remoteName));
        }

        /// <summary>
        /// Platform support is required here and a null value throws, unlike the one-argument
        /// constructor, which leaves it null.
        /// </summary>
        public DataHubAttributeData([NotNull] string remoteName, [CanBeNull] string type, [NotNull] PlatformSupport platformSupport)
            : this(remoteName)
        {
            Type = type;
            PlatformSupport = platformSupport ?? throw new ArgumentNullException(nameof(platformSupport));
        }

        /// <summary>
        /// Adds the local name only after the three-argument constructor has validated the remote
        /// name and the platform support.
        /// </summary>
        public DataHubAttributeData([NotNull] string remoteName, [CanBeNull] string localName, [CanBeNull] string type, [NotNull] PlatformSupport platformSupport)
            : this(remoteName, type, platformSupport)
        {
            LocalName = localName;
        }
    }
}
