/*
 * Holds the stored query options of an old published OData resource as three flags: count, top and
 * skip support. Each flag defaults to false.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
	[ModelClass("Rest", "QueryOptions", IndependentProperties = true)]
	public sealed class OldQueryOptions : DocumentObject<OldPublishedODataResource>
	{
		public OldQueryOptions(OldPublishedODataResource container) : base(container) { }

		[ModelProperty("Countable", RetentionType.Model)]
		public bool OldCountable { get; set; }

		[ModelProperty("TopSupported", RetentionType.Model)]
		public bool OldTopSupported { get; set; }

		[ModelProperty("SkipSupported", RetentionType.Model)]
		public bool OldSkipSupported { get; set; }
	}
}
