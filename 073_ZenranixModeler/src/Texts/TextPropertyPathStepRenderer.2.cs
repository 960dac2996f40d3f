/*
 * Service that claims property-path steps into a Text's Items storage property and renders them as
 * Option.None.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Diffing;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Texts
{
	[Service]
	internal class TextPropertyPathStepRenderer : IPropertyPathStepRenderer
	{
		public bool IsApplicable(System.Type type, string storagePropertyName, Option<System.Type> nextStepType)
		{
			return type == typeof(Text) && storagePropertyName == "Items";
		}

		public Option<string> Render(IPropertyPathStep step)
		{
			return Option.None;
		}
	}
}
