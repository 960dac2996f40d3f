/*
 * A URL segment that names a microflow parameter, of a primitive type by its name, through a local
 * reference. The reference starts as null, its setter rejects null, and it is reported as a local
 * usage.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Url;



namespace Zenranix.Modeler.Microflows {
	[ModelClass("Microflows", "MicroflowPrimitiveParameterUrlSegment", SdkName = "Microflows$MicroflowPrimitiveParameterUrlSegment")]
	public sealed class MicroflowPrimitiveParameterUrlSegment : UrlSegment, IHasLocalUsages {
		private LocalIdentifier<MicroflowParameter>? microflowParameterId;

		public MicroflowPrimitiveParameterUrlSegment(IDocumentObject container)
			: base(container) {
			this.microflowParameterId = null;
		}

		[ModelProperty("MicroflowParameter")]
		public LocalIdentifier<MicroflowParameter>? MicroflowParameterId {
			get => this.microflowParameterId;
			set => this.microflowParameterId = value ?? throw new ArgumentNullException(nameof(value));
		}

		/// <summary>
		/// Uses the same label as the attribute segment, so both kinds of segment show up alike in
		/// local usage lists.
		/// </summary>
		public void CollectLocalUsages(LocalUsages localUsages) {
			localUsages.Add(this, "Microflow parameter", this.MicroflowParameterId);
		}
	}
}
