/*
 * A URL segment that points to one attribute of a microflow parameter. It holds a local reference
 * to the parameter and a reference to the attribute. Both start as null, but their setters reject
 * null. It reports the attribute as a usage and the parameter as a local usage, so usage searches
 * find this segment.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Url;

using System;



namespace Zenranix.Modeler.Microflows {
	[ModelClass("Microflows", "MicroflowParameterAttributeUrlSegment", SdkName = "Microflows$MicroflowParameterAttributeUrlSegment")]
	public sealed class MicroflowParameterAttributeUrlSegment : UrlSegment, IHasUsages, IHasLocalUsages {
		private LocalIdentifier<MicroflowParameter>? microflowParameterId;
		private AttributeIdentifier? attributeId;

		public MicroflowParameterAttributeUrlSegment(IDocumentObject container)
			: base(container) {
			this.microflowParameterId = null;
			this.attributeId = null;
		}

		[ModelProperty("MicroflowParameter")]
		public LocalIdentifier<MicroflowParameter>? MicroflowParameterId {
			get => this.microflowParameterId;
			// Once set, the reference cannot be cleared back to null through this property.
			set => this.microflowParameterId = value ?? throw new ArgumentNullException(nameof(value));
		}

		[ModelProperty("Attribute")]
		public AttributeIdentifier? AttributeId {
			get => this.attributeId;
			set => this.attributeId = value ?? throw new ArgumentNullException(nameof(value));
		}

		public void CollectUsages(AddUsageCallback addUsage) {
			// Reported under the label "Attribute"; the value is still null if it was never set.
			addUsage(this, this.AttributeId, "Attribute");
		}

		public void CollectLocalUsages(LocalUsages localUsages) {
			localUsages.Add(this, "Microflow parameter", this.MicroflowParameterId);
		}
	}
}
