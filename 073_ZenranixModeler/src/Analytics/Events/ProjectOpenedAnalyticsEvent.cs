/*
 * Payload describing a project at open time: version control kind, network-drive flag, storage
 * version, clone type and size in KB, all turned into strings.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Enumerations;

namespace Zenranix.Modeler.Analytics.Events
{
    public class ProjectOpenedAnalyticsEvent : IAnalyticsEvent
    {
        /// <summary>
        /// The only value exposed publicly; the others are kept private and surface only through
        /// ToDictionary.
        /// </summary>
        public VersionControlType VersionControlType { get; }
        private readonly string storageVersion;
        private readonly bool onNetworkDrive;
        private readonly string repositoryCloneType;
        private readonly long appSizeKB;

        public string EventType => "PROJECT_OPENED";

        public ProjectOpenedAnalyticsEvent(VersionControlType versionControlType, bool onNetworkDrive, string storageVersion, string repositoryCloneType, long appSizeKB)
        {
            VersionControlType = versionControlType;
            this.onNetworkDrive = onNetworkDrive;
            this.storageVersion = storageVersion;
            this.repositoryCloneType = repositoryCloneType;
            this.appSizeKB = appSizeKB;
        }

        public Dictionary<string, string> ToDictionary()
        {
            // Enum.GetName returns null for a value not defined in VersionControlType, and that
            // null then goes into the map.
            var versionControlTypeAsString = System.Enum.GetName(typeof(VersionControlType), VersionControlType);
            // storage_version and repository_clone_type are passed through unchanged, so null
            // inputs stay null in the map.
            return new Dictionary<string, string>
            {
                ["version_control_type"] = versionControlTypeAsString,
                ["on_network_drive"] = this.onNetworkDrive.ToString(),
                ["storage_version"] = this.storageVersion,
                ["repository_clone_type"] = this.repositoryCloneType,
                ["app_size_kb"] = this.appSizeKB.ToString()
            };
        }
    }
}
