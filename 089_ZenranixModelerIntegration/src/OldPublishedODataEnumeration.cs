/*
 * Holds the stored record of one enumeration in an old published OData service. The record has an
 * exposed name, the modeler enumeration identifier, a summary, a description and a list of
 * per-value records. Every property is a plain auto-property with no undo tracking.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
	[ModelClass("Rest", "PublishedODataEnumeration")]
	public sealed class OldPublishedODataEnumeration : DocumentObject<OldPublishedODataService>
	{
		public OldPublishedODataEnumeration(OldPublishedODataService container) : base(container) { }

		[ModelProperty("ExposedName", RetentionType.Model)]
		public string OldExposedName { get; set; }

		[ModelProperty("Enumeration", RetentionType.Model)]
		public EnumerationIdentifier OldEnumerationId { get; set; }

		[ModelProperty("Summary", RetentionType.Model)]
		public string OldSummary { get; set; }

		[ModelProperty("Description", RetentionType.Model)]
		public string OldDescription { get; set; }

		/// <summary>
		/// Starts as an empty list, so a new instance has no values rather than a null list.
		/// </summary>
		[ModelProperty("Values", RetentionType.Model)]
		public IList<OldPublishedODataEnumerationValue> OldValues { get; set; } = new List<OldPublishedODataEnumerationValue>();
	}
}
