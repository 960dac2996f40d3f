/*
 * Read-mode variant of an old published OData resource that refers to a microflow by identifier.
 * The identifier is stored under "Microflow" as a plain auto-property.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
	[ModelClass("Rest", "CallMicroflowToRead", IndependentProperties = true)]
	public sealed class OldCallMicroflowToRead : OldReadMode
	{
		public OldCallMicroflowToRead(OldPublishedODataResource container) : base(container) { }

		[ModelProperty("Microflow", RetentionType.Model)]
		public MicroflowIdentifier OldMicroflowId { get; set; }
	}
}
