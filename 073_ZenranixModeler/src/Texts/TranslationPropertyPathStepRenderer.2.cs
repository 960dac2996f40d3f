/*
 * Property path step renderer that applies only to the Text property of Translation and returns
 * Option.None for every step.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Diffing;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Texts
{
	[Service]
	public class TranslationPropertyPathStepRenderer : IPropertyPathStepRenderer
	{
		public bool IsApplicable(Type type, string storagePropertyName, Option<Type> nextStepType)
		{
			return type == typeof(Translation) && storagePropertyName == nameof(Translation.Text);
		}

		public Option<string> Render(IPropertyPathStep a)
		{
			return Option.None;
		}
	}
}
