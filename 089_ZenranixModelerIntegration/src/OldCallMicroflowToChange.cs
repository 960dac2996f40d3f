/*
 * Change-mode variant of an old published OData resource that refers to a microflow by identifier.
 * The identifier is stored under "Microflow" as a plain auto-property.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
	[ModelClass("Rest", "CallMicroflowToChange", IndependentProperties = true)]
	public sealed class OldCallMicroflowToChange : OldChangeMode
	{
		public OldCallMicroflowToChange(OldPublishedODataResource container) : base(container) { }

		[ModelProperty("Microflow", RetentionType.Model)]
		public MicroflowIdentifier OldMicroflowId { get; set; }
	}
}
