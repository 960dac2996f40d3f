/*
 * Serializable header of a service description: the service's name, version, GUIDs, protocols,
 * authentication setting, publish time and list of microflows. MsdBuilder.BuildMetadata builds it,
 * and FromJsonString reads it back.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.AppServices
{
    public class MsdMetadata
    {
        [UsedImplicitly]
        public string Name { get; set; }

        [UsedImplicitly]
        public string Documentation { get; set; }

        /// <summary>
        /// The service's own version number, not the package format version stored in version.json.
        /// </summary>
        [UsedImplicitly]
        public int Version { get; set; }

        [UsedImplicitly]
        public string PublishDateTime { get; set; }

        [UsedImplicitly]
        public string ServiceGuid { get; set; }

        [UsedImplicitly]
        public string VersionGuid { get; set; }

        /// <summary>
        /// MsdBuilder sets this to an empty string.
        /// </summary>
        [UsedImplicitly]
        public string InstanceGuid { get; set; }

        [UsedImplicitly]
        public IEnumerable<string> SupportedProtocols { get; set; }

        [UsedImplicitly]
        public string HeaderAuthentication { get; set; }

        [UsedImplicitly]
        public IEnumerable<MsdMicroflow> Microflows { get; set; }

        [UsedImplicitly]
        public string Caption { get; set; }

        [UsedImplicitly]
        public string ImageBase64 { get; set; }

        [UsedImplicitly]
        public string Description { get; set; }

        /// <summary>
        /// Parses the metadata.json text; both package versions the parser accepts call it.
        /// </summary>
        public static MsdMetadata FromJsonString(string jsonString)
        {
            return SerializationHelper.Deserialize<MsdMetadata>(jsonString);
        }
    }
}
