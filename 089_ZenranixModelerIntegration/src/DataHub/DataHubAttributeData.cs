/*
 * Immutable description of one attribute from a Data Hub service. The constructors chain from four
 * arguments down to one, so the null check on the remote name runs on every construction path.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Integration.DataContract.Schema;

namespace Zenranix.Modeler.Integration.DataHub
{
    public class DataHubAttributeData
    {
        public string RemoteName { get; }
        
        [CanBeNull]
        public string LocalName { get; }
        
        [CanBeNull]
        public string Type { get; }

        [CanBeNull]
        public PlatformSupport PlatformSupport { get;  }
        
        public DataHubAttributeData([NotNull] string remoteName)
        {
            // A null remote name throws ArgumentNullException. The one-argument constructor leaves
            // LocalName, Type and PlatformSupport null.
            RemoteName = remoteName ?? throw new ArgumentNullException(nameof(remoteName));
        }

        public DataHubAttributeData([NotNull] string remoteName, [CanBeNull] string type, [NotNull] PlatformSupport platformSupport)
            : this(remoteName)
        {
            Type = type;
            // Unlike the one-argument form, both larger constructors reject a null
            // PlatformSupport.
            PlatformSupport = platformSupport ?? throw new ArgumentNullException(nameof(platformSupport));
        }

        public DataHubAttributeData([NotNull] string remoteName, [CanBeNull] string localName, [CanBeNull] string type, [NotNull] PlatformSupport platformSupport)
            : this(remoteName, type, platformSupport)
        {
            LocalName = localName;
        }
    }
}
