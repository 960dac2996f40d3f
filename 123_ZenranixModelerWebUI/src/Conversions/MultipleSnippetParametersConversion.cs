/*
 * Turns a snippet's old entity id into an explicit snippet parameter and rewires the snippet to
 * it. Data view sources with a steps path and no enclosing entity context are pointed at the
 * parameter; expressions and XPath constraints have currentObject or snippetEntity renamed to its
 * name. Page variables on mappings, attribute widgets and widget values are then redirected to it
 * before IDs are fixed. Snippets without an old entity id are skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI;
using Zenranix.Modeler.WebUI.Forms;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.XPath;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.Modeler.WebUI.Util;
using Zenranix.Modeler.XPathConstraints;

namespace Zenranix.Modeler.WebUI.Conversions
{
	public class MultipleSnippetParametersConversion : OneTimeConversionBase
	{
		public override string Name => "MultipleSnippetParametersConversion";

		public override void Convert(IProject project)
		{
			project.GetAllStorageObjects<Snippet>().ForEach(delegate(Snippet snippet)
			{
				EntityIdentifier oldEntityId = snippet.OldEntityId;
				if (oldEntityId == null)
				{
					return;
				}
				// Must be added before the helper calls, whose Single() lookup expects the snippet
				// to hold exactly one parameter.
				SnippetParameter parameter = (SnippetParameter)snippet.AddParameterFor(oldEntityId);
				((IEnumerable<DataViewSource>)snippet.GetAllStorageObjects<DataViewSource>()).Where((DataViewSource d) => d.EntityPath is StepsEntityPath && d.Container.FindEntityContext() == null).ForEach(delegate(DataViewSource s)
				{
					s.SetSnippetParameter(parameter);
				});
				snippet.GetAllExpressions().ForEach<(IDocumentObject, MicroflowExpression, Action<MicroflowExpression>)>(delegate((IDocumentObject Container, MicroflowExpression Expression, Action<MicroflowExpression> set) e)
				{
					(IDocumentObject item3, MicroflowExpression item, Action<MicroflowExpression> item2) = e;
					bool flag = item.GetReferredVariables().Contains("currentObject") && FindExpressionContext(item3) == null;
					// Only one name changes per expression: if currentObject is referenced outside
					// any entity context it is renamed, otherwise snippetEntity is. An expression
					// using both therefore keeps $snippetEntity in the first case.
					item2(item.RenameVariable(flag ? "currentObject" : "snippetEntity", parameter.Name));
				});
				snippet.GetAllXPathConstraints().ForEach<(IDocumentObject, XPathConstraint, Action<XPathConstraint>)>(delegate((IDocumentObject Container, XPathConstraint Constraint, Action<XPathConstraint> set) e)
				{
					(IDocumentObject item3, XPathConstraint item, Action<XPathConstraint> item2) = e;
					// Same rule as for expressions, but currentObject counts as the snippet object
					// only in constraints held by XPath or selector database sources that have no
					// enclosing entity context.
					bool flag = item.GetReferredVariables().Contains("currentObject") && (item3 is XPathSourceBase || item3 is SelectorDatabaseSource) && FindXPathContext(item3) == null;
					item2(item.RenameVariable(flag ? "currentObject" : "snippetEntity", parameter.Name));
				});
				UpdatePageVariablesWithImplicitSnippetParameter<IPageVariableMapping>(snippet, (IPageVariableMapping m) => m.Variable, delegate(IPageVariableMapping m, PageVariable v)
				{
					m.Variable = v;
				});
				UpdatePageVariablesWithImplicitSnippetParameter<AttributeWidget>(snippet, (AttributeWidget m) => m.SourceVariable, delegate(AttributeWidget m, PageVariable v)
				{
					m.SourceVariable = v;
				});
				UpdatePageVariablesWithImplicitSnippetParameter<WidgetValue>(snippet, (WidgetValue m) => m.SourceVariable, delegate(WidgetValue m, PageVariable v)
				{
					m.SourceVariable = v;
				});
				FixIDs(snippet);
			});
		}

		private static IEntityContext FindExpressionContext(IDocumentObject parent)
		{
			return DataContainerUtil.GetExpressionScope(parent).FindEntityContext();
		}

		private static IEntityContext FindXPathContext(IDocumentObject parent)
		{
			if (!(parent is XPathSourceBase) && !(parent is SelectorDatabaseSource))
			{
				return null;
			}
			return FindExpressionContext(parent);
		}

		/// <summary>
		/// Redirects the page variable of every T in the snippet to the snippet parameter, with no
		/// widget id. Objects outside any entity context are always set, even if they held no
		/// variable; inside a context, only a non-null, non-default variable without a widget id is
		/// replaced.
		/// </summary>
		private static void UpdatePageVariablesWithImplicitSnippetParameter<T>(Snippet snippet, Func<T, PageVariable> get, Action<T, PageVariable> set) where T : class, IStorageObject, IPageVariableContainer
		{
			LocalIdentifier<SnippetParameter> snippetParameterId = new LocalIdentifier<SnippetParameter>(snippet, snippet.Parameters.Single().Name);
			((IEnumerable<T>)snippet.GetAllStorageObjects<T>()).ForEach(delegate(T e)
			{
				(e as IPostprocess)?.Postprocess();
				if (e.FindEntityContext() != null)
				{
					PageVariable pageVariable = get(e);
					if (pageVariable == null)
					{
						return;
					}
					if (pageVariable.IsDefault || pageVariable.WidgetId != null)
					{
						return;
					}
				}
				set(e, PageVariable.FromSnippetParameter(e, snippetParameterId, null));
			});
		}
	}
}
