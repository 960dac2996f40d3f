/*
 * Describes one suppression: an optional module ID, document ID and error-code filter, all
 * serialized with Json.NET. A null field means that filter matches everything, as the FilterAll
 * flags report.
 */
using Newtonsoft.Json;
using System;

namespace Zenranix.Modeler.Suppressions
{
    public class Suppression
    {
        [JsonProperty]
        public Guid? ModuleID { get; set; }

        [JsonProperty]
        public Guid? DocumentID { get; set; }

        [JsonProperty]
        public string ErrorCodeFilter { get; set; }

        [JsonIgnore]
        public bool FilterAllDocuments => DocumentID == null;

        [JsonIgnore]
        public bool FilterAllModules => ModuleID == null;

        [JsonIgnore]
        public bool FilterAllErrorCodes => ErrorCodeFilter == null;
    }
}
