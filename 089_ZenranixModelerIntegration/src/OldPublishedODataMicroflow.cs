/*
 * Holds the stored record of a microflow exposed by an old published OData service. It keeps the
 * exposed name, the microflow identifier, the return type in DataTypeStorage form, a summary, a
 * description and a parameter list. Every property is a plain auto-property.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
	[ModelClass("Rest", "PublishedODataMicroflow")]
	public sealed class OldPublishedODataMicroflow : DocumentObject<OldPublishedODataService>
	{
		public OldPublishedODataMicroflow(OldPublishedODataService container) : base(container) { }

		[ModelProperty("ExposedName", RetentionType.Model)]
		public string OldExposedName { get; set; }

		[ModelProperty("Microflow", RetentionType.Model)]
		public MicroflowIdentifier OldMicroflowId { get; set; }

		/// <summary>
		/// The return type is kept as DataTypeStorage, not as a resolved type.
		/// </summary>
		[ModelProperty("ReturnType", RetentionType.Model)]
		public DataTypeStorage OldReturnTypeStorage { get; set; }

		[ModelProperty("Summary", RetentionType.Model)]
		public string OldSummary { get; set; }

		[ModelProperty("Description", RetentionType.Model)]
		public string OldDescription { get; set; }

		/// <summary>
		/// Starts empty, so a microflow with no stored parameters has an empty list instead of
		/// null.
		/// </summary>
		[ModelProperty("Parameters", RetentionType.Model)]
		public IList<OldPublishedODataMicroflowParameter> OldParametersStorage { get; set; } = new List<OldPublishedODataMicroflowParameter>();
	}
}
