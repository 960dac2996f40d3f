/*
 * Checks every page reachable from a home page of a native or hybrid navigation profile against
 * offline restrictions and records an error for each violation. Check picks those profiles, and
 * CheckProfile gathers their distinct home pages across user roles and walks each one with
 * OfflinePageVisitor. The visitor's Process runs a chain of type tests on each visited object.
 * Some failures return before base.Process is called, which skips the remaining tests for that
 * object. Every error carries a "Path to page" detail built from the visitor trace.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Navigation;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Export.Visitors;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.Database;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ColumnGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.DeleteButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.EditButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SortBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ReferenceSetSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.FileManagers;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Navigation;
using Zenranix.Modeler.WebUI.Projects;
using Zenranix.Modeler.WebUI.Util;
using ProjectUtil = Zenranix.Modeler.WebUI.Projects.ProjectUtil;

namespace Zenranix.Modeler.WebUI.Export
{
	/// <summary>
	/// The MEF export lets this check be composed with the other IProjectCheck implementations.
	/// </summary>
	[Export(typeof(IProjectCheck))]
	internal class OfflineProfileChecker : IProjectCheck
	{
		public void Check(IProject project, IProblems problems)
		{
			// Only native and hybrid profiles are checked; other profile kinds produce no errors
			// here.
			ProjectUtil.GetNavigation(project)
				.GetProfiles(ProfileKind.NativeProfile, ProfileKind.HybridProfile)
				.ForEach(profile => CheckProfile(project, problems, profile));
		}

		private static void CheckProfile(IProject project, IProblems problems, NavigationProfile profile)
		{
			// One visitor is shared by all home pages of this profile, and it writes into the same
			// problems collection.
			var visitor = new OfflinePageVisitor(problems);
			// Roles without a home page document are dropped, and Distinct visits a shared page
			// once: three roles using pages A, A and B visit A and B.
			project.Security.UserRoles
				.SelectNotNull(role => profile.GetHomePage(role).Document)
				.Distinct()
				.ForEach(homepage =>
				{
					// A microflow home page is reported against the profile and is not visited.
					if (homepage is Microflow)
					{
						problems.AddError("Using a microflow as a home page is not supported for offline apps.").At(profile);
						return;
					}

					// The trace starts at the profile, so the path in each error detail begins
					// with it.
					visitor.Visit(homepage, new ObjectVisitor.Trace().With(profile));
				});
		}

		public CheckOrder CheckOrder => CheckOrder.CheckModel;
		public float Weight => 0;

		private class OfflinePageVisitor : ProjectVisitor
		{
			private const string ONLY_DATABASE_SOURCE_IS_ALLOWED = "Only the database data source is allowed {0}.";
			private const string ONLY_DATABASE_NANOFLOW_SOURCE_ARE_ALLOWED = "Only the database or nanoflow data sources are allowed {0}.";
			private const string REFERENCE_SETS_NOT_ALLOWED = "Reference sets cannot be used {0}.";
			private const string OFFLINE_PAGE_TEXT = "on pages that are accessible through the offline profile";

			private readonly IProblems problems;

			public OfflinePageVisitor(IProblems problems)
			{
				this.problems = problems;
			}

			/// <summary>
			/// Type tests run in a fixed order. A test that returns stops all later tests and
			/// base.Process for this object, while a test that only records an error lets the rest
			/// still run.
			/// </summary>
			protected override void Process(IDocumentObject obj, ObjectVisitor.Trace trace)
			{
				if (obj is ReferenceSetSelector
				    || obj is InputReferenceSetSelector
				    || obj is FileManager
				    || obj is GridDeleteButton)
				{
					// The "{0}s" pattern pluralises the type description by appending "s".
					RecordError(trace, "{0}s cannot be used {1}.", Description.Type(obj), OFFLINE_PAGE_TEXT)
						.At(obj);
					return;
				}

				if (obj is SelectorMicroflowSource || obj is SelectorDatabaseSource)
				{
					RecordError(trace, "Only the database source is allowed {0}.", OFFLINE_PAGE_TEXT).At(obj);
					return;
				}

				var customWidget = obj as CustomWidget;
				// A custom widget is rejected only when its type is not marked offline capable.
				if (customWidget != null && !customWidget.Type.OfflineCapable)
				{
					RecordError(trace, "Custom widget '{0}' is not offline capable and cannot be used {1}.", customWidget.Type.Name, OFFLINE_PAGE_TEXT).At(customWidget);
					return;
				}

				var widgetValue = obj as WidgetValue;
				// The Check helpers return false when processing of this object should stop, and
				// they may still record an error while returning true.
				if (widgetValue != null && !CheckWidgetValue(widgetValue, trace))
				{
					return;
				}

				var dataView = obj as DataView;
				if (dataView != null && !CheckDataView(dataView, trace))
				{
					return;
				}

				var listView = obj as ListView;
				if (listView != null && !CheckListView(listView, trace))
				{
					return;
				}

				var grid = obj as Grid;
				if (grid != null && !CheckGrid(grid, trace))
				{
					return;
				}

				var dataSource = obj as EntityPathSource;
				if (dataSource != null)
				{
					// A path of two or more steps is reported against the source's container
					// rather than the source itself, and checking continues.
					if (dataSource.EntityPath.Apply(path => path.Steps.Count > 1, false))
					{
						RecordError(trace, "Entity paths with multiple steps cannot be used {0}.", OFFLINE_PAGE_TEXT).At(dataSource.Container);
					}
				}

				var gridColumn = obj as GridColumn;
				// A null grid column or attribute path yields null, which is not true, so no error
				// is raised; any step at all is rejected.
				if (gridColumn?.AttributePath?.HasSteps == true)
				{
					RecordError(trace, "Attribute paths in grid columns cannot be used {0}.", OFFLINE_PAGE_TEXT).At(gridColumn);
				}

				var microflowSettings = obj as MicroflowSettings;
				// Only settings that actually name a microflow are flagged, and the error points
				// at the property named by the settings config.
				if (microflowSettings != null && microflowSettings.MicroflowId != null)
				{
					RecordError(trace, "Microflows cannot be used {0}.", OFFLINE_PAGE_TEXT).AtProperty(microflowSettings, microflowSettings.GetConfig().PropertyName);
				}

				var attributePathContainer = obj as IHaveAttributePath;
				if (attributePathContainer != null && attributePathContainer.AttributePath != null)
				{
					// General attribute paths may have one step, but more than one step is
					// rejected.
					if (attributePathContainer.AttributePath.Steps.Count > 1)
					{
						RecordError(trace, "Attribute paths with multiple steps cannot be used {0}.", OFFLINE_PAGE_TEXT)
							.At(attributePathContainer);
					}

					// Sort items are stricter and reject a path with even a single step.
					if (obj is GridSortItem && attributePathContainer.AttributePath.HasSteps)
					{
						RecordError(trace, "Attribute paths cannot be used for sorting {0}.", OFFLINE_PAGE_TEXT)
							.At(attributePathContainer);
					}

					// Resolve can yield null, so both attribute checks below test attr first.
					var attr = attributePathContainer.AttributePath.Resolve(attributePathContainer);
					if (attr != null && attr.Type is AutoNumberAttributeType)
					{
						RecordError(trace, "AutoNumber attributes cannot be used {0}.", OFFLINE_PAGE_TEXT)
							.At(attributePathContainer);
					}

					if (attr != null && attr.IsCalculated)
					{
						RecordError(trace, "Calculated attributes cannot be used {0}.", OFFLINE_PAGE_TEXT)
							.At(attributePathContainer);
					}

					// For reference selectors, the association of the first path step is resolved
					// and rejected when both sides own it.
					if (obj is ReferenceSelector && attributePathContainer.AttributePath.Steps[0].AssociationId.Resolve(obj).Owner == AssociationOwner.Both)
					{
						RecordError(trace, "Associations with owner 'Both' cannot be used {0}.", OFFLINE_PAGE_TEXT)
							.At(attributePathContainer);
					}
				}

				var gridEditButton = obj as GridEditButton;
				if (gridEditButton != null && gridEditButton.PagesForSpecializations.Any())
				{
					RecordError(trace, "Edit buttons with pages for specializations cannot be used {0}.", OFFLINE_PAGE_TEXT)
						.At(gridEditButton);
					return;
				}

				var changeAction = obj as ChangeItemsAction;
				if (changeAction != null)
				{
					// One error is recorded per offending item, so two owner-Both items give two
					// errors at the same action.
					changeAction.Items
						.Where(i => i.Association?.Owner == AssociationOwner.Both)
						.ForEach(_ => RecordError(trace, "Associations with owner 'Both' cannot be changed {0}.", OFFLINE_PAGE_TEXT)
							.At(changeAction));

					changeAction.Items
						.Where(i => i.Association?.Type == AssociationType.ReferenceSet)
						.ForEach(_ => RecordError(trace, REFERENCE_SETS_NOT_ALLOWED, OFFLINE_PAGE_TEXT)
							.At(changeAction));
				}

				var retrieveAction = obj as RetrieveAction;
				if (retrieveAction != null)
				{
					// Only association-based retrieves are checked; other retrieve sources make
					// the null-conditional chain fail the comparison.
					var retrieveAssociationSource = retrieveAction.RetrieveSource as AssociationRetrieveSource;
					if (retrieveAssociationSource?.AssociationId?.Resolve(obj).Type == AssociationType.ReferenceSet)
					{
						RecordError(trace, REFERENCE_SETS_NOT_ALLOWED, OFFLINE_PAGE_TEXT)
							.At(retrieveAssociationSource);
					}
				}

				var nanoflow = obj as Nanoflow;
				if (nanoflow != null)
				{
					// Variable expressions whose return type is a datatype of array type are
					// reported as reference-set use, located at the tuple's first element.
					nanoflow.GetAllExpressions<VariableExpr>()
						.Where(t => t.Item2.ExpressionReturnType?.OriginType != null && t.Item2.ExpressionReturnType.OriginType.Type ==
						            OriginType.Type.Datatype && t.Item2.ExpressionReturnType.OriginType.GetModelDataTypeString() ==
						            ModelDataTypes.ArrayType)
						.ForEach(t => RecordError(trace, REFERENCE_SETS_NOT_ALLOWED, OFFLINE_PAGE_TEXT)
							.At(t.Item1));
				}

				// This line is reached only when no earlier test returned.
				base.Process(obj, trace);
			}

			private bool CheckWidgetValue(WidgetValue widgetValue, ObjectVisitor.Trace trace)
			{
				// The container type's caption serves as the property name where the error is
				// shown.
				var customWidgetEditor = widgetValue.Container.Type.Caption;
				if (widgetValue.MicroflowId != null)
				{
					RecordError(trace, "Microflows cannot be used {0}.", OFFLINE_PAGE_TEXT)
						.AtProperty(widgetValue, customWidgetEditor);
					return false;
				}

				if (widgetValue.XPathConstraint != null)
				{
					RecordError(trace, "Entity constraints in custom widgets cannot be used {0}.", OFFLINE_PAGE_TEXT)
						.AtProperty(widgetValue, customWidgetEditor);
					return false;
				}

				return true;
			}

			private bool CheckDataView(DataView dataView, ObjectVisitor.Trace trace)
			{
				if (dataView.DataSource is MicroflowSource)
				{
					RecordError(trace, "Data views do not support microflow data sources {0}.", OFFLINE_PAGE_TEXT).At(dataView);
					return false;
				}

				return true;
			}

			/// <summary>
			/// The template error does not stop processing. A nanoflow source is accepted without
			/// further checks, and any source other than nanoflow or database is an error.
			/// </summary>
			private bool CheckListView(ListView listView, ObjectVisitor.Trace trace)
			{
				if (listView.Templates.Any())
				{
					RecordError(trace, "List views with templates are not supported {0}.", OFFLINE_PAGE_TEXT).At(listView);
				}

				if (listView.DataSource is NanoflowSource)
				{
					return true;
				}

				var source = listView.DataSource as ListViewDatabaseSource;
				if (source == null)
				{
					RecordError(trace, ONLY_DATABASE_NANOFLOW_SOURCE_ARE_ALLOWED, OFFLINE_PAGE_TEXT).At(listView);
					return false;
				}

				// A database source without an entity path stops processing without recording an
				// error.
				if (source.EntityPath == null)
				{
					return false;
				}

				// Only a single-step path is inspected, and it is rejected when that step follows
				// a reference set.
				if (source.EntityPath.Steps.Count == 1 && source.EntityPath.Steps[0].AssociationId.Resolve(listView)?.Type == AssociationType.ReferenceSet)
				{
					RecordError(trace, "List view cannot follow associations of type reference set {0}.", OFFLINE_PAGE_TEXT).At(listView);
					return false;
				}

				if (source.Search.SearchPaths.Any(path => path.HasSteps))
				{
					RecordError(trace, "List views with a search field containing steps are not supported {0}.", OFFLINE_PAGE_TEXT).At(listView);
				}

				// Each search path's attribute is resolved, and any numeric data type triggers the
				// error.
				if (source.Search.SearchPaths.Any(path => path.AttributeId.Resolve(listView).Type.GetDataType().IsNumeric))
				{
					RecordError(trace, "List views with a search field containing numeric attributes are not supported {0}.", OFFLINE_PAGE_TEXT).At(listView);
				}

				return true;
			}

			private bool CheckGrid(Grid grid, ObjectVisitor.Trace trace)
			{
				// Any data source other than the grid database source stops processing of the
				// grid.
				var source = grid.DataSource as GridDatabaseSource;
				if (source == null)
				{
					RecordError(trace, ONLY_DATABASE_SOURCE_IS_ALLOWED, OFFLINE_PAGE_TEXT).At(grid);
					return false;
				}

				if (source.EntityPath == null)
				{
					return false;
				}

				// Every search bar type except None is reported, but processing continues.
				if (source.Search.Type != SearchBarTypeEnum.None)
				{
					RecordError(trace, "Grids with a search bar are not supported {0}.", OFFLINE_PAGE_TEXT).At(grid);
				}

				return true;
			}

			[StringFormatMethod("error")]
			private IProblem RecordError(ObjectVisitor.Trace trace, string error, params object[] args)
			{
				// The detail joins the type and name of the focus object of each document object
				// in the trace with " > ", from the profile down to the current object.
				return problems.AddError(error, args)
					.Details("Path to page: "
					         + trace.Steps.OfType<IDocumentObject>()
					                .Select(s => Description.TypeAndName(s.GetFocusObject(), false, true))
					                .Separated(" > "));
			}
		}
	}
}
