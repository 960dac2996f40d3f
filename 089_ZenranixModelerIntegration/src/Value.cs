/*
 * Abstract base for REST test values; each subclass yields its content as a string through
 * GetValue, which ValueTemplate.ResolvedValue substitutes into templates.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration
{
	[SelectableElement]
	[ModelClass("Rest", "Value", SdkName = "Rest$Value")]
	public abstract class Value : DocumentObject<IDocumentObject>
	{
		public abstract string GetValue();

		protected Value(IDocumentObject container) : base(container)
		{
		}

		public override string GetHelpPageName()
		{
			return "consumed-rest-service";
		}
	}
}
