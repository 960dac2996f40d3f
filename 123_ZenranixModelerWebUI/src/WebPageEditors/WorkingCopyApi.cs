/*
 * Builds the JSON that ModelServer returns for the bare working-copy resource. GetWorkingCopyJson
 * serializes a WorkingCopy object graph with camel-cased property names, taking the project name
 * from the project and the version fields from the database.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.WebPageEditors {
    internal static class WorkingCopyApi {
        private static readonly DefaultContractResolver defaultContractResolver = new DefaultContractResolver {
            NamingStrategy = new CamelCaseNamingStrategy() {ProcessDictionaryKeys = true}
        };

        private static readonly JsonSerializerSettings jsonSerializerSettings = new JsonSerializerSettings {
            ContractResolver = defaultContractResolver
        };

        public static string GetWorkingCopyJson(IProject project) =>
            JsonConvert.SerializeObject(new WorkingCopy(project), jsonSerializerSettings);
    }

    internal class WorkingCopy {
        public WorkingCopy(IProject project) {
            // A fixed ID that matches the workingCopyId segment of the API prefix; the members
            // list is always empty.
            Id = "workingCopyId";
            Members = new string[0];
            MetaData = new WorkingCopyMetaData(project);
            MprMetaData = new MprMetaData();
        }

        [UsedImplicitly] public string Id { get; }
        [UsedImplicitly] public string[] Members { get; }
        /// <summary>
        /// Never assigned, so it serializes as null.
        /// </summary>
        [UsedImplicitly] public object MergeData { get; }
        [UsedImplicitly] public WorkingCopyMetaData MetaData { get; }
        /// <summary>
        /// The file name and upload time are fixed values, not read from the project.
        /// </summary>
        [UsedImplicitly] public string MprFileName => "project.mpr";
        [UsedImplicitly] public MprMetaData MprMetaData { get; }
        [UsedImplicitly] public long UploadDateTime => 0;
    }

    internal class WorkingCopyMetaData {
        private readonly IProject project;

        public WorkingCopyMetaData(IProject project) {
            this.project = project;
        }

        [UsedImplicitly] public string AvatarUrl => null;
        [UsedImplicitly] public string Description => "";
        [UsedImplicitly] public string MetaModelVersion => Database.BuildVersion;
        [UsedImplicitly] public string Name => project.Name;
        [UsedImplicitly] public string ProjectId => null;
    }

    internal class MprMetaData {
        /// <summary>
        /// These JsonProperty names keep their leading underscore and capital, because the
        /// camel-case strategy leaves specified names alone by default.
        /// </summary>
        [UsedImplicitly, JsonProperty("_BuildVersion")] public string BuildVersion => Database.BuildVersion;
        [UsedImplicitly, JsonProperty("_ProductVersion")] public string ProductVersion => Database.ProductVersion;
        [UsedImplicitly, JsonProperty("_SchemaHash")] public string SchemaHash => Database.SchemaHash;
    }
}
