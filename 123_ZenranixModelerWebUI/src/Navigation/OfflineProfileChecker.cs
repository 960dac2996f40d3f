/*
 * Checks the hybrid tablet and phone navigation profiles for page content that offline apps can't
 * use. For each profile that is enabled and has offline turned on, it collects the distinct home
 * pages of all user roles and walks each page with one OfflinePageVisitor. A microflow used as a
 * home page is reported instead of walked. The visitor looks at every document object it is handed
 * and records an error for widgets, data sources and paths that aren't allowed. It then either
 * returns early or passes the object on to the base ProjectVisitor. Each error carries the trace
 * from the profile down to the offending object.
 */
using System.ComponentModel.Composition;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.WebUI.Projects;
using Zenranix.Modeler.Localization;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Visitors;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ColumnGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;
using System.Linq;
using Zenranix.Modeler.WebUI.Forms.Widgets.FileManagers;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.DeleteButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.EditButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SortBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Util;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;

namespace Zenranix.Modeler.WebUI.Navigation
{
    /// <summary>
    /// The MEF Export attribute publishes this class under the IProjectCheck contract, so it is
    /// composed together with the other project checks.
    /// </summary>
    [Export(typeof(IProjectCheck))]
    internal class OfflineProfileChecker : IProjectCheck
    {
        public void Check(IProject project, IProblems problems)
        {
            // The two profiles are checked one after the other, and both add their errors to the
            // same problems collection.
            CheckProfile(project, problems, project.GetNavigation().HybridTabletProfile6);
            CheckProfile(project, problems, project.GetNavigation().HybridPhoneProfile6);
        }

        private static void CheckProfile(IProject project, IProblems problems, NavigationProfile profile)
        {
            // A profile that is disabled or not offline-enabled needs no checking, so it produces
            // no errors at all.
            if (!profile.Enabled || !profile.OfflineEnabled6)
            {
                return;
            }

            // One visitor serves every home page of this profile, and each page adds its errors to
            // the same problems collection.
            var visitor = new OfflinePageVisitor(problems);
            // SelectNotNull drops roles whose home page has no document, and Distinct makes a page
            // shared by several roles get walked once, so its errors appear once instead of once
            // per role.
            project.Security.UserRoles
                .SelectNotNull(role => profile.GetHomePage(role).Document)
                .Distinct()
                .ForEach(homepage =>
                {
                    if (homepage is Microflow)
                    {
                        // The error is attached to the profile itself, because no page is walked
                        // in this case.
                        problems.AddError("Using a microflow as a home page is not supported for offline apps.").At(profile);
                    }
                    else
                    {
                        // The trace is seeded with the profile; RecordError later turns the
                        // trace's document objects into the "Path to page" details.
                        visitor.Visit(homepage, new ObjectVisitor.Trace().With(profile));
                    }
                });
        }

        public CheckOrder CheckOrder
        {
            get { return CheckOrder.Security; }
        }

        public float Weight
        {
            get { return 0f; }
        }

        private class OfflinePageVisitor : ProjectVisitor
        {
            /// <summary>
            /// Used by CheckListView and CheckGrid; its {0} is filled with OFFLINE_PAGE_TEXT.
            /// </summary>
            private const string ONLY_DATABASE_SOURCE_IS_ALLOWED = "Only the database data source is allowed {0}.";
            /// <summary>
            /// Fills the trailing placeholder of every message, so a message reads, for example,
            /// "Editable columns cannot be used on pages that are accessible through the offline
            /// profile."
            /// </summary>
            private const string OFFLINE_PAGE_TEXT = "on pages that are accessible through the offline profile";

            private readonly IProblems problems;

            public OfflinePageVisitor(IProblems problems)
            {
                this.problems = problems;
            }

            protected override void Process(IDocumentObject obj, ObjectVisitor.Trace trace)
            {
                // These four widget kinds are refused outright. The message takes the object's
                // type description followed by "s", and returning here skips base processing for
                // the object.
                if (obj is Forms.Widgets.EntityWidgets.Grids.ReferenceSetSelectors.ReferenceSetSelector ||
                    obj is InputReferenceSetSelector ||
                    obj is FileManager ||
                    obj is GridDeleteButton)
                {
                    RecordError(trace, "{0}s cannot be used {1}.", Description.Type(obj, false), OFFLINE_PAGE_TEXT).At(obj);
                    return;
                }

                // Selector microflow and selector database sources are reported with the same
                // message and skip base processing.
                if (obj is SelectorMicroflowSource || obj is SelectorDatabaseSource)
                {
                    RecordError(trace, "Only the database source is allowed {0}.", OFFLINE_PAGE_TEXT).At(obj);
                    return;
                }

                // A custom widget passes only when its type declares itself offline capable;
                // otherwise the widget type's name goes into the error and processing stops.
                var cw = obj as CustomWidget;
                if (cw != null && !cw.Type.OfflineCapable)
                {
                    RecordError(trace, "Custom widget '{0}' is not offline capable and cannot be used {1}.", cw.Type.Name, OFFLINE_PAGE_TEXT).At(cw);
                    return;
                }

                // The Check helpers below return false to end processing here, in most cases after
                // recording an error. They return true to let the remaining checks and
                // base.Process run.
                var value = obj as WidgetValue;
                if (value != null && !CheckWidgetValue(value, trace))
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

                // From here until the edit button check, errors are recorded without returning, so
                // one object can collect several errors and still reach base.Process. An entity
                // path with Steps.Count 2 is reported, while a count of 1 passes.
                var entityPathSource = obj as EntityPathSource;
                if (entityPathSource != null)
                {
                    if (entityPathSource.EntityPath.Apply(path => path.Steps.Count > 1, false))
                    {
                        RecordError(trace, "Entity paths with multiple steps cannot be used {0}.", OFFLINE_PAGE_TEXT).At(entityPathSource.Container);
                    }
                }

                // A column can fail both tests and get two errors, for example when it is editable
                // and its attribute path has steps.
                var gridColumn = obj as GridColumn;
                if (gridColumn != null)
                {
                    if (gridColumn.Editable)
                    {
                        RecordError(trace, "Editable columns cannot be used {0}.", OFFLINE_PAGE_TEXT).At(gridColumn);
                    }

                    if (gridColumn.AttributePath.Apply(path => path.HasSteps, false))
                    {
                        problems.AddError("Attribute paths in grid columns cannot be used {0}.", OFFLINE_PAGE_TEXT).At(gridColumn);
                    }
                }

                // A microflow set in microflow settings is reported at the property named by the
                // settings' config, not at the object as a whole.
                var settings = obj as MicroflowSettings;
                if (settings != null && settings.MicroflowId != null)
                {
                    RecordError(trace, "Microflows cannot be used {0}.", OFFLINE_PAGE_TEXT).AtProperty(settings, settings.GetConfig().PropertyName);
                }

                // Attribute paths may have at most one step, and sort items may have none. So a
                // sort item with one step passes the first test but fails the second.
                var hasAttributePath = obj as IHaveAttributePath;
                if (hasAttributePath != null && hasAttributePath.AttributePath != null)
                {
                    if (hasAttributePath.AttributePath.Steps.Count > 1)
                    {
                        RecordError(trace, "Attribute paths with multiple steps cannot be used {0}.", OFFLINE_PAGE_TEXT).At(hasAttributePath);
                    }

                    if (obj is GridSortItem && hasAttributePath.AttributePath.HasSteps)
                    {
                        RecordError(trace, "Attribute paths cannot be used for sorting {0}.", OFFLINE_PAGE_TEXT).At(hasAttributePath);
                    }

                    // The path is resolved relative to the object itself; when it resolves to
                    // null, the AutoNumber and calculated tests are both skipped.
                    var attr = hasAttributePath.AttributePath.Resolve(hasAttributePath);
                    if (attr != null && attr.Type is AutoNumberAttributeType)
                    {
                        RecordError(trace, "AutoNumber attributes cannot be used {0}.", OFFLINE_PAGE_TEXT).At(hasAttributePath);
                    }

                    if (attr != null && attr.IsCalculated)
                    {
                        RecordError(trace, "Calculated attributes cannot be used {0}.", OFFLINE_PAGE_TEXT).At(hasAttributePath);
                    }

                    // For reference selectors, the association of the first path step is resolved,
                    // and an association owned by both sides is refused.
                    if (obj is ReferenceSelector &&
                        hasAttributePath.AttributePath.Steps[0].AssociationId.Resolve(obj).Owner == AssociationOwner.Both)
                    {
                        RecordError(trace, "Associations with owner 'Both' cannot be used {0}.", OFFLINE_PAGE_TEXT).At(hasAttributePath);
                    }
                }

                // Edit buttons that define pages for specializations are refused, and processing
                // of the button stops.
                var editButton = obj as GridEditButton;
                if (editButton != null && editButton.FormsForSpecializations.Any())
                {
                    RecordError(trace, "Edit buttons with pages for specializations cannot be used {0}.", OFFLINE_PAGE_TEXT).At(editButton);
                    return;
                }

                // Only objects that got past every returning check above reach the base visitor.
                base.Process(obj, trace);
            }

            /// <summary>
            /// Tests the microflow, then the XPath constraint, then the entity path, and reports
            /// only the first one that is set. A value with both a microflow and a constraint
            /// yields just the microflow error. The error sits on the property named by the
            /// container type's caption.
            /// </summary>
            private bool CheckWidgetValue(WidgetValue widgetValue, ObjectVisitor.Trace trace)
            {
                var propertyName = widgetValue.Container.Type.Caption;
                if (widgetValue.MicroflowId != null)
                {
                    RecordError(trace, "Microflows cannot be used {0}.", OFFLINE_PAGE_TEXT).AtProperty(widgetValue, propertyName);
                    return false;
                }

                if (widgetValue.XPathConstraint != null)
                {
                    RecordError(trace, "Entity constraints in custom widgets cannot be used {0}.", OFFLINE_PAGE_TEXT).AtProperty(widgetValue, propertyName);
                    return false;
                }

                if (widgetValue.EntityPath != null)
                {
                    RecordError(trace, "Entity paths in custom widgets cannot be used {0}.", OFFLINE_PAGE_TEXT).AtProperty(widgetValue, propertyName);
                    return false;
                }

                return true;
            }

            private bool CheckDataView(DataView dataView, ObjectVisitor.Trace trace)
            {
                // Only a microflow data source is refused here; any other data source lets the
                // data view go on.
                if (dataView.DataSource is MicroflowSource)
                {
                    RecordError(trace, "Data views do not support microflow data sources {0}.", OFFLINE_PAGE_TEXT).At(dataView);
                    return false;
                }

                return true;
            }

            private bool CheckListView(ListView listView, ObjectVisitor.Trace trace)
            {
                // Any data source other than a list view database source is reported, and
                // processing stops.
                var dataSource = listView.DataSource as Forms.Widgets.EntityWidgets.DataSources.Database.ListViewDatabaseSource;
                if (dataSource == null)
                {
                    RecordError(trace, ONLY_DATABASE_SOURCE_IS_ALLOWED, OFFLINE_PAGE_TEXT).At(listView);
                    return false;
                }

                // A database source with no entity path returns false without recording an error,
                // so processing of this list view ends with no message.
                if (dataSource.EntityPath == null)
                {
                    return false;
                }

                // Only single-step paths are tested for reference set associations; paths with any
                // other step count skip this test.
                if (dataSource.EntityPath.Steps.Count == 1)
                {
                    var association = dataSource.EntityPath.Steps[0].AssociationId.Resolve(listView);
                    if (association != null && association.Type == AssociationType.ReferenceSet)
                    {
                        RecordError(trace, "List view cannot follow associations of type reference set {0}.", OFFLINE_PAGE_TEXT).At(listView);
                        return false;
                    }
                }

                // Search fields, templates and editability are each reported without stopping, so
                // one list view can gather three errors and still return true.
                if (dataSource.Search.SearchPaths.Any())
                {
                    RecordError(trace, "List views with a search field are not supported {0}.", OFFLINE_PAGE_TEXT).At(listView);
                }

                if (listView.Templates.Any())
                {
                    RecordError(trace, "List views with templates are not supported {0}.", OFFLINE_PAGE_TEXT).At(listView);
                }

                if (listView.Editable)
                {
                    RecordError(trace, "Editable list views cannot be used {0}.", OFFLINE_PAGE_TEXT).At(listView);
                }

                return true;
            }

            private bool CheckGrid(Grid grid, ObjectVisitor.Trace trace)
            {
                // Grids follow the same database-source rule as list views; a search type other
                // than None is reported, but the grid is still processed.
                var dataSource = grid.DataSource as Forms.Widgets.EntityWidgets.DataSources.Database.GridDatabaseSource;
                if (dataSource == null)
                {
                    RecordError(trace, ONLY_DATABASE_SOURCE_IS_ALLOWED, OFFLINE_PAGE_TEXT).At(grid);
                    return false;
                }

                if (dataSource.EntityPath == null)
                {
                    return false;
                }

                if (dataSource.Search.Type != GridSearchType.None)
                {
                    RecordError(trace, "Grids with a search bar are not supported {0}.", OFFLINE_PAGE_TEXT).At(grid);
                }

                return true;
            }

            /// <summary>
            /// StringFormatMethod marks error as a format string for code analysis tools, with args
            /// filling its placeholders.
            /// </summary>
            [StringFormatMethod("error")]
            private IProblem RecordError(ObjectVisitor.Trace trace, string error, params object[] args)
            {
                // Adds the error, then a details line built from the trace's document objects.
                // Each object is described by the type and name of its focus object, and the
                // descriptions are joined with " > ", so steps A, B and C give "Path to page: A >
                // B > C".
                return problems.AddError(error, args)
                    .Details("Path to page: " +
                             trace.Steps.OfType<IDocumentObject>()
                                 .Select(s => Description.TypeAndName(s.GetFocusObject()))
                                 .Separated(" > "));
            }
        }

        
    }
}
