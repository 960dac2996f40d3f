/*
 * Describes one security type of a service for JSON output; Json.NET calls the ShouldSerialize
 * methods to decide which properties are written.
 */
using Zenranix.Modeler.Projects.ProjectExplorers;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.Integration.Dependencies
{
    public class ServiceSecurityType
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public SecurityType Type { get; set; }

        [JsonProperty("authenticationModuleId")]
        public string AppStorePackageId { get; set; }

        [JsonProperty("authenticationModuleVersionId")]
        public string AppStoreVersionGuid { get; set; }

        public bool FromAppStore { get; set; }

        /// <summary>
        /// FromAppStore itself is never written; it only decides whether the two module fields
        /// below are.
        /// </summary>
        public bool ShouldSerializeFromAppStore()
        {
            return false;
        }

        /// <summary>
        /// Module id and version appear, under their JsonProperty names, only for Custom from an
        /// app store module; any other case writes Type alone.
        /// </summary>
        public bool ShouldSerializeAppStorePackageId()
        {
            return FromAppStore && Type == SecurityType.Custom;
        }

        public bool ShouldSerializeAppStoreVersionGuid()
        {
            return FromAppStore && Type == SecurityType.Custom;
        }

        /// <summary>
        /// For security without a module: the app store flag is false and both fields are null.
        /// </summary>
        public static ServiceSecurityType Create(SecurityType securityType)
        {
            return new ServiceSecurityType { Type = securityType, FromAppStore = false, AppStoreVersionGuid = null, AppStorePackageId = null };
        }

        /// <summary>
        /// Copies the module's fields; they still serialize only when securityType is Custom.
        /// </summary>
        public static ServiceSecurityType Create(SecurityType securityType, IFromAppStore module)
        {
            return new ServiceSecurityType { Type = securityType, FromAppStore = module.FromAppStore, AppStoreVersionGuid = module.AppStoreVersionGuid, AppStorePackageId = module.AppStorePackageId };
        }
    }
}
