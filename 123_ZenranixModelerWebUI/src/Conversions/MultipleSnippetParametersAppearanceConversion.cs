/*
 * Renames variables in expressions held by Appearance objects so that they refer to the single
 * parameter of their snippet. Snippets with zero or several parameters are left unchanged.
 */
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI.Conversions
{
	public class MultipleSnippetParametersAppearanceConversion : OneTimeConversionBase
	{
		public override string Name => "MultipleSnippetParametersAppearanceConversion";

		public override void Convert(IProject project)
		{
			project.GetAllStorageObjects<Snippet>().ForEach(delegate(Snippet snippet)
			{
				if (snippet.Parameters.Count == 1)
				{
					string parameterName = snippet.Parameters.Single().Name;
					((System.Collections.Generic.IEnumerable<(IDocumentObject, MicroflowExpression, System.Action<MicroflowExpression>)>)snippet.GetAllExpressions()).Where(((IDocumentObject Container, MicroflowExpression Expression, System.Action<MicroflowExpression> set) a) => a.Container is Appearance).ForEach<(IDocumentObject, MicroflowExpression, System.Action<MicroflowExpression>)>(delegate((IDocumentObject Container, MicroflowExpression Expression, System.Action<MicroflowExpression> set) e)
					{
						(IDocumentObject item3, MicroflowExpression item, System.Action<MicroflowExpression> item2) = e;
						// Only one name changes per expression: currentObject when it is
						// referenced and the appearance's scope is the snippet itself, otherwise
						// snippetEntity. With a parameter named Order, $currentObject/Name at
						// snippet level becomes $Order/Name.
						bool whichVariable = item.GetReferredVariables().Contains("currentObject") && GetExpressionScope(item3) is Snippet;
						item2(item.RenameVariable(whichVariable ? "currentObject" : "snippetEntity", parameterName));
					});
				}
			});
		}

		/// <summary>
		/// The search for an entity context starts from the given object's container, not from the
		/// object itself.
		/// </summary>
		internal static IEntityContext GetExpressionScope(IDocumentObject parent)
		{
			return parent.GetUntypedContainer().FindEntityContext();
		}
	}
}
