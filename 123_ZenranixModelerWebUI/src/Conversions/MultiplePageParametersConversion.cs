/*
 * Gives each page with no parameters an explicit page parameter when its root-path data view
 * sources resolve to a single entity, then rewires those sources, the page's expressions and its
 * page variables to that parameter before fixing IDs. All pages are handled before any show-page
 * action, so actions that still carry an old form object variable can map it onto parameters added
 * in this same run. Pages that already have parameters are left unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets;
using Zenranix.Modeler.WebUI.MicroflowActions;
using Zenranix.Modeler.WebUI.MicroflowActions.ShowPageActions;
using Zenranix.Modeler.WebUI.Pages;

namespace Zenranix.Modeler.WebUI.Conversions
{
	internal class MultiplePageParametersConversion : OneTimeConversionBase
	{
		public override string Name => "MultiplePageParametersConversion";

		public override void Convert(IProject project)
		{
			project.GetAllStorageObjects<Page>().ForEach(delegate(Page page)
			{
				if (page.Parameters.Any())
				{
					return;
				}
				DataViewSource[] array = ((IEnumerable<DataViewSource>)page.GetAllStorageObjects<DataViewSource>()).Where((DataViewSource d) => d.EntityPath is RootEntityPath).ToArray();
				// Distinct collapses sources that point at the same entity, so two data views on
				// one entity give one candidate; when the call yields null the page is skipped.
				EntityIdentifier entityIdentifier = ((IEnumerable<DataViewSource>)array).Select((DataViewSource d) => (d.EntityPath as RootEntityPath)?.EndPointId).Distinct().SingleOrDefaultSafe();
				if (entityIdentifier == null)
				{
					return;
				}
				// Added before any rewiring, so the helper's Single() lookup finds exactly this
				// one parameter on a page that had none.
				PageParameter parameter = (PageParameter)page.AddParameterFor(entityIdentifier);
				((IEnumerable<DataViewSource>)array).ForEach(delegate(DataViewSource s)
				{
					s.SetPageParameter(parameter);
				});
				page.GetAllExpressions().ForEach<(IDocumentObject, MicroflowExpression, Action<MicroflowExpression>)>(delegate((IDocumentObject Container, MicroflowExpression Expression, Action<MicroflowExpression> set) e)
				{
					(IDocumentObject item3, MicroflowExpression item, Action<MicroflowExpression> item2) = e;
					// A reference to currentObject outside any entity context meant the page
					// object, so it is renamed; every expression has its old
					// pageParameter variable renamed.
					bool flag = item.GetReferredVariables().Contains("currentObject") && item3.FindEntityContext() == null;
					// Example with a parameter named Order: outside any entity context,
					// $pageParameter/Total and $currentObject/Total both become $Order/Total;
					// where an entity context exists, only the first is changed.
					MicroflowExpression renamed = item.RenameVariable("pageParameter", parameter.Name);
					item2(flag ? renamed.RenameVariable("currentObject", parameter.Name) : renamed);
				});
				// Names of the data views that own the converted sources; the helper uses them to
				// decide which widget-bound variables now belong to the parameter.
				HashSet<string> dataViews = ((IEnumerable<DataViewSource>)array).Select((DataViewSource s) => ((DataView)(object)s.Container).Name).ToSet();
				UpdatePageVariablesWithImplicitPageParameter<IFlowParameterMapping>(page, dataViews, delegate(IFlowParameterMapping m)
				{
					return m.Variable;
				}, delegate(IFlowParameterMapping m, PageVariable v)
				{
					m.Variable = v;
				});
				UpdatePageVariablesWithImplicitPageParameter<AttributeWidget>(page, dataViews, (AttributeWidget m) => m.SourceVariable, delegate(AttributeWidget m, PageVariable v)
				{
					m.SourceVariable = v;
				});
				UpdatePageVariablesWithImplicitPageParameter<WidgetValue>(page, dataViews, (WidgetValue m) => m.SourceVariable, delegate(WidgetValue m, PageVariable v)
				{
					m.SourceVariable = v;
				});
				FixIDs(page);
			});
			((IEnumerable<ShowPageAction>)project.GetAllStorageObjects<ShowPageAction>()).Where((ShowPageAction a) => !string.IsNullOrEmpty(a.OldFormObjectVariable)).ForEach((Action<ShowPageAction>)delegate(ShowPageAction action)
			{
				// Only actions with an old form object variable reach here; that variable becomes
				// the argument for the target page's first parameter, so a variable named Customer
				// yields the expression $Customer.
				PageSettings pageSettings = action.PageSettings;
				// Actions whose settings name no page, or whose page's first parameter is missing
				// or not a PageParameter, get no mapping and no ID fix.
				if (pageSettings.Page?.Parameters.FirstOrDefault() is PageParameter pageParameter)
				{
					MicroflowExpression whichExpression = MicroflowExpression.FromString("$" + action.OldFormObjectVariable);
					PageParameterMapping item = new PageParameterMapping(pageSettings, pageParameter.Identifier)
					{
						Argument = whichExpression
					};
					pageSettings.ParameterMappings.Add(item);
					FixIDs(action);
				}
			});
		}

		/// <summary>
		/// Sets the page variable of every T on the page to one read from the page's only
		/// parameter, keeping its widget id. Null variables, and variables bound to widgets other
		/// than the converted data views, stay as they are.
		/// </summary>
		private static void UpdatePageVariablesWithImplicitPageParameter<T>(Page page, ISet<string> dataViews, Func<T, PageVariable> get, Action<T, PageVariable> set) where T : class, IStorageObject, IPageVariableContainer
		{
			LocalIdentifier<PageParameter> pageParameterId = new LocalIdentifier<PageParameter>(page, page.Parameters.Single().Name);
			((IEnumerable<T>)page.GetAllStorageObjects<T>()).ForEach(delegate(T e)
			{
				(e as IPostprocess)?.Postprocess();
				PageVariable pageVariable = get(e);
				if (pageVariable == null)
				{
					return;
				}
				LocalIdentifier<Widget> widgetId = pageVariable.WidgetId;
				// A null widget id passes this test, so such variables are redirected too.
				if (widgetId != null && !dataViews.Contains(widgetId.Name))
				{
					return;
				}
				set(e, PageVariable.FromPageParameter(e, pageParameterId, widgetId));
			});
		}
	}
}
