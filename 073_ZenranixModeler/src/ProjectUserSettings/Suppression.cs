/*
 * One JSON-persisted suppression rule that matches on module, document and error code.
 */
using System;
using Newtonsoft.Json;

namespace Zenranix.Modeler.ProjectUserSettings
{
	public class Suppression
	{
		[JsonProperty]
		public Guid? ModuleID { get; set; }
		[JsonProperty]
		public Guid? DocumentID { get; set; }
		[JsonProperty]
		public string ErrorCodeFilter { get; set; }

		/// <summary>
		/// A null field acts as a wildcard, so a rule with all three fields null matches every
		/// error.
		/// </summary>
		[JsonIgnore]
		public bool FilterAllDocuments => !DocumentID.HasValue;
		[JsonIgnore]
		public bool FilterAllModules => !ModuleID.HasValue;
		[JsonIgnore]
		public bool FilterAllErrorCodes => ErrorCodeFilter == null;
	}
}
