/*
 * Immutable description of one association read from a Data Hub service: its remote name, an
 * optional local name and the entity it links to. Whether it is supported is judged through the
 * optional PlatformSupport.
 */
using Zenranix.Common;
using Zenranix.Modeler.Integration.DataContract.Schema;

namespace Zenranix.Modeler.Integration.DataHub
{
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
        /// Missing platform data counts as supported, so objects built with the two-argument
        /// constructor always report true.
        /// </summary>
        public bool IsSupported => PlatformSupport == null || PlatformSupport.IsSupported;

        public DataHubAssociationData(string remoteName, [NotNull] string associatedEntityName)
        {
            RemoteName = remoteName;
            AssociatedEntityName = associatedEntityName;
        }

        public DataHubAssociationData(string remoteName, [NotNull] string associatedEntityName, [CanBeNull] string localName, [NotNull] PlatformSupport platformSupport)
            : this(remoteName, associatedEntityName)
        {
            LocalName = localName;
            PlatformSupport = platformSupport;
        }
    }
}
