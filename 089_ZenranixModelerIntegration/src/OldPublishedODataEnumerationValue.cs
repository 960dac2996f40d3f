/*
 * Holds the stored record of one enumeration value in an old published enumeration. It pairs an
 * exposed name with the modeler value identifier, plus a summary and a description. It is owned by
 * an OldPublishedODataEnumeration through that type's Values list.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
	[ModelClass("Rest", "PublishedODataEnumerationValue")]
	public sealed class OldPublishedODataEnumerationValue : DocumentObject<OldPublishedODataEnumeration>
	{
		public OldPublishedODataEnumerationValue(OldPublishedODataEnumeration container) : base(container) { }

		[ModelProperty("ExposedName", RetentionType.Model)]
		public string OldExposedName { get; set; }

		[ModelProperty("EnumerationValue", RetentionType.Model)]
		public EnumerationValueIdentifier OldEnumerationValueId { get; set; }

		[ModelProperty("Summary", RetentionType.Model)]
		public string OldSummary { get; set; }

		[ModelProperty("Description", RetentionType.Model)]
		public string OldDescription { get; set; }
	}
}
