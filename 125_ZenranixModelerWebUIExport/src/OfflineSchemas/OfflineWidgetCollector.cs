/*
 * Walks a page for one user role and records a DataSourceInfo for each data-bearing element it
 * meets: entity widget data sources, editable selector database sources and widgets with a stepped
 * attribute path. Collect makes a fresh visitor per call, starts it at the page and returns the
 * list that visitor filled in visit order. Each record takes the innermost DataSourceInfo already
 * on the trace as its context, so a widget nested inside another entity widget links to that
 * widget's source. New buttons clear the trace, and page settings whose page has a form parameter
 * lead the walk into that page.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.Database;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.NewButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Util;
using Zenranix.Modeler.WebUI.Visitors;

namespace Zenranix.Modeler.WebUI.Export.OfflineSchemas
{
	[Service]
	internal class OfflineWidgetCollector : IOfflineWidgetCollector
	{
		public IEnumerable<DataSourceInfo> Collect(Page startingPoint, UserRoleIdentifier roleId)
		{
			var visitor = new OfflineWidgetVisitor(roleId);
			visitor.Visit(startingPoint, null);
			// The list is the visitor's own, so each call returns an independent result.
			return visitor.DataSourceInfos;
		}

		private class OfflineWidgetVisitor : UserScopedProjectVisitor
		{
			private readonly IList<DataSourceInfo> dataSourceInfos = new List<DataSourceInfo>();

			public OfflineWidgetVisitor(UserRoleIdentifier userRoleId) : base(userRoleId)
			{
			}

			public IEnumerable<DataSourceInfo> DataSourceInfos
			{
				get { return this.dataSourceInfos; }
			}

			protected override bool ShouldProcess(IDocumentObject obj)
			{
				if (!base.ShouldProcess(obj))
				{
					return false;
				}

				var widget = (obj as EntityWidget);
				// Widgets fed by a ListenTargetSource are skipped here; they are reached instead
				// from the widget they listen to, which supplies their context.
				return widget == null || !(widget.DataSource is ListenTargetSource);
			}
			protected override void Process(IDocumentObject obj, Trace trace)
			{
				// Null when no enclosing entity widget has been recorded on this trace yet.
				var context = trace.Steps.OfType<DataSourceInfo>().LastOrDefault();

				// data sources
				if (obj is EntityWidget)
				{
					var widget = (EntityWidget) obj;
					var dataSourceInfo = CreateDataSourceInfo(widget.DataSource, context);
					this.dataSourceInfos.Add(dataSourceInfo);
					// Children see this widget's info as the last DataSourceInfo on the trace, so
					// it becomes their context.
					base.Process(obj, trace.With(dataSourceInfo));

					// explore listening widgets using context
					var listenTarget = obj as EntityWidget;
					if (listenTarget != null)
					{
						// Listening widgets go straight to the base processing with this widget's
						// info on the trace, which is how the widgets filtered out by
						// ShouldProcess still get visited.
						listenTarget.ListeningWidgets.ForEach(dv => base.Process(dv, trace.With(dataSourceInfo)));
					}
					return;
				}

				// selector retrieval (only database retrieval can be detected)
				var selectorDS = obj as SelectorDatabaseSource;
				// Only selectors whose inherited editability isn't Never are recorded; the return
				// also stops the walk below the source.
				if (selectorDS != null && selectorDS.Container.EditableInherited != EditableEnum.Never)
				{
					// A selector's source is constrained by an XPath constraint, not by database
					// constraints, so it carries none here.
					this.dataSourceInfos.Add(new DataSourceInfo(
						new RootEntityPath(selectorDS.EntityId),
						new DatabaseConstraint[0],
						true,
						context));
					return;
				}

				// microflow and constant widget values (attribute path only)
				var widgetWithAttributePath = obj as IHaveAttributePath;
				if (widgetWithAttributePath != null && widgetWithAttributePath.AttributePath != null
					&& widgetWithAttributePath.AttributePath.HasSteps)
				{
					// The record uses the entity part of the attribute path and is flagged as not
					// coming from a database source.
					this.dataSourceInfos.Add(new DataSourceInfo(
						widgetWithAttributePath.AttributePath.EntityPath,
						new DatabaseConstraint[0],
						false,
						context));
					return;
				}

				// self-reference page parameter as widget value
				var pageSettings = obj as PageSettings;
				if (pageSettings != null)
				{
					// Without a form parameter the page isn't entered, and in neither case does
					// the base processing run for the settings.
					var hasFormParameter = ObjectUtil.Apply(pageSettings.Page, p => p.GetFormParameter());
					if (hasFormParameter != null)
					{
						VisitNode(pageSettings.Page, trace.With(pageSettings));
					}
					return;
				}

				// remove context for special widgets which open forms
				if (obj is GridNewButton || obj is Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.NewButtons.NewButton)
				{
					// A fresh trace drops all context, so anything beneath a new button gets a
					// null context.
					base.Process(obj, new Trace());
					return;
				}

				base.Process(obj, trace);
			}

			private static DataSourceInfo CreateDataSourceInfo(DataSource dataSource, DataSourceInfo context)
			{
				var entityPathDs = dataSource as EntityPathSource;
				// An entity path source keeps its own path; any other source is retrieved from the
				// root of its entity. Only DatabaseSourceBase sources contribute constraints and
				// set the database flag; the others get an empty constraint array.
				var retrieveByPath = entityPathDs != null ? entityPathDs.EntityPath : new RootEntityPath(dataSource.EntityId);
				var constraints = ObjectUtil.Apply(
					dataSource as DatabaseSourceBase,
					dsb => dsb.DatabaseConstraints,
					new DatabaseConstraint[0]);
				return new DataSourceInfo(retrieveByPath, constraints, dataSource is DatabaseSourceBase, context);
			}
		}
	}
}
