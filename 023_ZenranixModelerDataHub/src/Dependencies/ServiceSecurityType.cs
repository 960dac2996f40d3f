/*
 * Describes one security type for a service. The enum is serialized by name, and the package id
 * and version guid are written under authenticationModuleId and authenticationModuleVersionId only
 * for a Custom type that comes from the app store. FromAppStore itself is never serialized;
 * Json.NET's ShouldSerialize methods make these choices.
 */
using Zenranix.Modeler.Projects.ProjectExplorers;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.DataHub.Dependencies
{
    public class ServiceSecurityType
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public SecurityType Type { get; set; }

        [JsonProperty("authenticationModuleId")]
        public int AppStorePackageId { get; set; }

        [JsonProperty("authenticationModuleVersionId")]
        public string AppStoreVersionGuid { get; set; }

        public bool FromAppStore { get; set; }

        public bool ShouldSerializeFromAppStore() => false;

        public bool ShouldSerializeAppStorePackageId()
        {
            return FromAppStore && Type == SecurityType.Custom;
        }

        public bool ShouldSerializeAppStoreVersionGuid()
        {
            return FromAppStore && Type == SecurityType.Custom;
        }

        /// <summary>
        /// Used for a type not from the app store: package id -1 and a null guid, neither of which
        /// gets serialized.
        /// </summary>
        public static ServiceSecurityType Create(SecurityType securityType)
        {
            return new ServiceSecurityType
            {
                Type = securityType,
                FromAppStore = false,
                AppStoreVersionGuid = null,
                AppStorePackageId = -1,
            };
        }

        /// <summary>
        /// Copies the app store fields from the module; for example, a Custom type whose module has
        /// FromAppStore true writes both authentication module properties.
        /// </summary>
        public static ServiceSecurityType Create(SecurityType securityType, IFromAppStore module)
        {
            return new ServiceSecurityType
            {
                Type = securityType,
                FromAppStore = module.FromAppStore,
                AppStoreVersionGuid = module.AppStoreVersionGuid,
                AppStorePackageId = module.AppStorePackageId
            };
        }
    }
}
