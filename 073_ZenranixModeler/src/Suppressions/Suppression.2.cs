/*
 * Describes one suppression rule. A null ModuleID, DocumentID or ErrorCodeFilter makes the rule
 * match any value, as the FilterAll properties report.
 */
using System;
using Newtonsoft.Json;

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
		public bool FilterAllDocuments => !this.DocumentID.HasValue;

		[JsonIgnore]
		public bool FilterAllModules => !this.ModuleID.HasValue;

		[JsonIgnore]
		public bool FilterAllErrorCodes => this.ErrorCodeFilter == null;
	}
}
