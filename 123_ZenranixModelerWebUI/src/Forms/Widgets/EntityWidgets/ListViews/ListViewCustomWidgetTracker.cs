/*
 * Works out which list views are driven by custom widgets and reports problems for list views that
 * use XPath variables while such widgets drive them. Check first drops pages that were deleted or
 * excluded. It then walks each page not yet visited, following form calls into the forms they
 * call, and pairs each controlling custom widget with the list views that share one of its
 * ancestors. Each visited page stores the set of documents reached from it. A non-visual change to
 * any of those documents evicts the page, and RemoveStaleEntries then drops that page's widget
 * pairs so the next Check walks it again.
 */
using Zenranix.Common;
using Zenranix.Common.Util;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Changes;
using Zenranix.Modeler.Projects.Checks;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews
{
    /// <summary>
    /// A service that tracks which list views are controlled by custom widgets.
    /// </summary>
    [Service]
    internal class ListViewCustomWidgetTracker : IListViewCustomWidgetTracker, IProjectCheck
    {
        private static readonly Regex WHITESPACE_REGEX = new Regex(@"\s+");

        /// <summary>
        /// Each entry pairs a widget id prefix with a selector that picks, from the candidate list
        /// views, the ones the widget controls. VisitPage uses the first entry whose prefix
        /// matches, so entry order matters if prefixes overlap.
        /// </summary>
        private static readonly IEnumerable<(string, Func<CustomWidget, IEnumerable<ListView>, IEnumerable<ListView>>)> controllingWidgetTypes =
            new[] {
                ("com.zenranix.widget.custom.listviewcontrols.", (Func<CustomWidget, IEnumerable<ListView>, IEnumerable<ListView>>)CheckListViewControls),
                ("AutoLoadMore.widget.AutoLoadMore", CheckAutoLoadMore),
                ("GridSearch.widget.", CheckGridSearch)
            };

        /// <summary>
        /// Used during the page walk to decide which custom widgets are kept at all.
        /// </summary>
        private static readonly IEnumerable<string> controllingWidgetTypePrefixes = controllingWidgetTypes.Select(t => t.Item1).ToArray();

        public int Weight => 1;

        /// <summary>
        /// A list view in a form called from several pages gets one (page, widget) pair per page.
        /// </summary>
        private readonly IDictionary<ListView, ConcurrentBag<(Page, CustomWidget)>> controllingCustomWidgets =
            new ConcurrentDictionary<ListView, ConcurrentBag<(Page, CustomWidget)>>();

        /// <summary>
        /// A key here marks a page as visited. Its value holds every document reached from that
        /// page, the page itself included, and ClearCache uses it to find the pages to evict.
        /// </summary>
        private readonly IDictionary<Page, ISet<IFormBase>> visitedPageDependencies =
            new ConcurrentDictionary<Page, ISet<IFormBase>>();

        public ListViewCustomWidgetTracker(IProjectManager projectManager)
        {
            // Visual-only edits keep the cached results.
            projectManager.ProjectDocumentContentsChanged += (args) =>
            {
                var doc = args.Document as IFormBase;

                if (doc != null && !args.OnlyVisualChanges)
                {
                    ClearCache(doc);
                }
            };
        }

        public IEnumerable<CustomWidget> GetControllingWidgets(ListView listView)
        {
            // Gives an empty sequence for an untracked list view, never null.
            return controllingCustomWidgets.GetOrDefault(listView)?.Select(t => t.Item2) ?? Array.Empty<CustomWidget>();
        }

        public void Check(IProject project, ProjectChanges changes, Zenranix.Modeler.Common.IProblems problems, CancellationToken cancellationToken)
        {
            // Excluded pages are handled the same as deleted ones.
            var pages = project.GetDocuments<Page>().Where(p => !p.Excluded).ToSet();

            // Dropping removed pages first lets RemoveStaleEntries also discard the widget pairs
            // those pages contributed.
            visitedPageDependencies.Keys.Where(v => !pages.Contains(v)).ForEach(v => visitedPageDependencies.Remove(v));
            // Only new pages, or pages evicted by ClearCache, are walked again.
            pages.Where(p => !visitedPageDependencies.ContainsKey(p)).ForEach(VisitPage);
            RemoveStaleEntries();

            // The XPath check gets every widget controlling the list view, across all pages.
            controllingCustomWidgets.Where(kvp => kvp.Key.UsesXPathVariables()).ForEach(kvp => kvp.Key.ReportXPathVariablesNotAllowed(kvp.Value.Select(t => t.Item2), problems));
        }

        public void OnProjectClosed()
        {
            controllingCustomWidgets.Clear();
            visitedPageDependencies.Clear();
        }

        public void ClearCache(IFormBase form)
        {
            // If pages A and B both call snippet S and S changes, both A and B are evicted.
            // ToArray collects the keys before removal starts.
            visitedPageDependencies.Where(kvp => kvp.Value.Contains(form)).Select(kvp => kvp.Key).ToArray().ForEach(p => visitedPageDependencies.Remove(p));
            RemoveStaleEntries();
        }

        /// <summary>
        /// Go through controllingCustomWidgets, remove tuples of (Page, CustomWidget) where page is not visited,
        /// and remove entries where all page/widget pairs have been removed.
        /// </summary>
        private void RemoveStaleEntries()
        {
            controllingCustomWidgets.ForEach(kvp =>
            {
                var bag = kvp.Value;
                // Keeps only pairs whose page is still marked as visited.
                var filteredValues = bag.Where(t => visitedPageDependencies.ContainsKey(t.Item1)).ToArray();

                if (filteredValues.Length != bag.Count)
                {
                    if (filteredValues.Length > 0)
                    {
                        // The surviving pairs go back into the same bag object, so the dictionary
                        // entry is not replaced.
                        ReplaceElements(bag, filteredValues);
                    } else
                    {
                        // This is safe; other threads can still enter through. This function is the only one removing from the map.
                        controllingCustomWidgets.Remove(kvp.Key);
                    }
                }
            });
        }

        private static void ReplaceElements<T>(ConcurrentBag<T> bag, IEnumerable<T> elements)
        {
            // Drains the bag completely before re-adding the kept elements.
            while (bag.TryTake(out _)) { }
            elements.ForEach(e => bag.Add(e));
        }

        private void VisitPage(Page page)
        {
            // Keeps list views and controlling custom widgets, each with the chain of form calls
            // through which it was reached.
            var (widgets, transitiveDependencies) = FindWidgets(page, (w) => w is ListView || IsControllingCustomWidget(w));

            visitedPageDependencies[page] = transitiveDependencies;

            var controllingWidgets = Filter<CustomWidget>(widgets);
            var listViews = Filter<ListView>(widgets);

            controllingWidgets.ForEach(w =>
            {
                CustomWidget customWidget = w.Item1;
                // Candidate list views are those under any ancestor of the widget. An ancestor can
                // be a form call on the widget's trace, so a list view inside a called form can
                // match. The widget's own containers come before those of its trace calls,
                // innermost call first. Distinct keeps first appearances, so a selector using
                // Take(1) favours list views found through earlier ancestors.
                var singletonListViews = controllingWidgetTypes
                    .First(t => customWidget.Type.WidgetId.StartsWith(t.Item1)).Item2
                    .Invoke(customWidget, GetAllAncestors(w)
                        .SelectMany(container => listViews
                            .Where((lv) => GetAllAncestors(lv).Contains(container))
                            .Select(lv => lv.Item1))
                        .Distinct());

                singletonListViews.ForEach(lv =>
                {
                    // A list view chosen by several widgets on the page collects one pair per
                    // widget.
                    controllingCustomWidgets.GetOrCreate(lv, () => new ConcurrentBag<(Page, CustomWidget)>()).Add((page, customWidget));
                });
            });
        }

        private static ((Widget, IFormCall[])[], ISet<IFormBase>) FindWidgets(
            IFormBase form,
            Func<Widget, bool> predicate
        )
        {
            var visitedDocuments = new HashSet<IFormBase>();
            // ToArray forces the lazy walk to finish, so visitedDocuments is filled before it is
            // returned.
            return (FindWidgets(form, predicate, Array.Empty<IFormCall>(), visitedDocuments).ToArray(), visitedDocuments);
        }

        private static IEnumerable<(Widget, IFormCall[])> FindWidgets(
            IFormBase form,
            Func<Widget, bool> predicate,
            IFormCall[] trace,
            ISet<IFormBase> visitedDocuments
        )
        {
            // Every document reached is recorded here. Recursion is limited by the trace check,
            // not by this set.
            visitedDocuments.Add(form);

            var none = Array.Empty<(Widget, IFormCall[])>();
            return form.GetAllStorageObjects<IDocumentObject>().SelectMany(obj =>
            {
                switch (obj)
                {
                    case IFormCall fc:
                        var calledForm = fc.Form;
                        // A form already called on the current chain is not entered again. For
                        // example, a snippet that calls itself is walked once.
                        if (calledForm == null || trace.Any(f => f.FormId == calledForm.Identifier))
                        {
                            return none;
                        }
                        // A form reached through two different call chains is walked once per
                        // chain, each time with its own trace.
                        return FindWidgets(calledForm, predicate, trace.Append(fc).ToArray(), visitedDocuments);
                    case Widget w when predicate(w):
                        return new[] { (w, trace) };
                    default:
                        return none;
                }
            });
        }

        private static IEnumerable<(T, IFormCall[])> Filter<T>(IEnumerable<(Widget, IFormCall[])> source) where T : Widget
        {
            return source.Where(w => w.Item1 is T).Select(w => ((T)w.Item1, w.Item2));
        }

        private static IEnumerable<IDocumentObject> GetAllAncestors((Widget, IFormCall[]) widgetTrace)
        {
            // When a list view is embedded inside a callback (even multiple callbacks deep), it is supported by the listview custom widget.
            return widgetTrace.Item2.Append<IDocumentObject>(widgetTrace.Item1).Reverse().SelectMany(obj => obj.FindAllContaining<IDocumentObject>());
        }

        private static bool IsControllingCustomWidget(Widget w)
        {
            // A custom widget with no type counts as not controlling.
            return w is CustomWidget c && controllingWidgetTypePrefixes.Any(p => c.Type?.WidgetId.StartsWith(p) ?? false);
        }

        private static IEnumerable<ListView> CheckListViewControls(CustomWidget customWidget, IEnumerable<ListView> listViews)
        {
            // The last dot-separated segment of the widget id chooses the behavior. For example,
            // "com.zenranix.widget.custom.listviewcontrols.Pagination" gives "Pagination".
            switch (customWidget.Type.WidgetId.Split('.').Last())
            {
                case "CheckBoxFilter":
                    // CheckBoxFilter reads its entity from "listViewEntity", unlike the other
                    // filters. It controls at most the first candidate with that entity.
                    return listViews.Where(lv => MatchesEntity(lv, GetEntityValue(customWidget, "listViewEntity"))).Take(1);
                case "DropDownFilter":
                case "DropDownSort":
                case "HeaderSort":
                case "TextBoxSearch":
                    return listViews.Where(lv => MatchesEntity(lv, GetEntityValue(customWidget, "entity"))).Take(1);
                case "Pagination":
                    return listViews.Take(1);
                default:
                    // Any other listview controls are considered not controlling.
                    return listViews.Take(0);
            }
        }

        private static bool MatchesEntity(ListView listView, EntityIdentifier entityId)
        {
            return listView.EntityId?.Equals(entityId) ?? false;
        }


        private static IEnumerable<ListView> CheckAutoLoadMore(CustomWidget customWidget, IEnumerable<ListView> listViews)
        {
            // Matches by the list view's name and controls at most one list view.
            return listViews.Where(lv => lv.Name == GetStringValue(customWidget, "targetName")).Take(1);
        }

        private static IEnumerable<ListView> CheckGridSearch(CustomWidget customWidget, IEnumerable<ListView> listViews)
        {
            // Check based on gridclass config
            string gridClassValue = GetStringValue(customWidget, "targetGridClass");
            // When targetGridClass is set, targetGridName is ignored. Unlike the other selectors,
            // this one can return several list views.
            if (gridClassValue != null)
            {
                IEnumerable<string> gridClasses = SplitClass(gridClassValue);
                // For example, "grid main" matches a list view whose classes include both "grid"
                // and "main", plus any others.
                return listViews.Where(lv => GetClasses(lv).IsSupersetOf(gridClasses));
            }

            // Check based on gridname config (last, since config also exists for gridname)
            return listViews.Where(lv => lv.Name == GetStringValue(customWidget, "targetGridName"));
        }

        // Returns null if the widget value was not set
        [CanBeNull]
        private static string GetStringValue(CustomWidget customWidget, string propertyName)
        {
            // Gives the raw primitive value, or null when the property or its value is missing.
            return GetWidgetValue(customWidget, propertyName)?.PrimitiveValue;
        }

        // Returns null if an invalid entity path is set
        [CanBeNull]
        private static EntityIdentifier GetEntityValue(CustomWidget customWidget, string propertyName)
        {
            return GetWidgetValue(customWidget, propertyName)?.EntityPath?.EndPointId;
        }

        // Returns null if the widget value was not set
        [CanBeNull]
        private static WidgetValue GetWidgetValue(CustomWidget customWidget, string propertyName)
        {
            // Returns null when the property cannot be resolved.
            return customWidget.Object.ResolveProperty(propertyName)?.Value;
        }

        private static ISet<string> GetClasses(Widget widget)
        {
            // The added "mx-name-" class lets a class-based GridSearch target a list view by name.
            // For example, listView1 gets "mx-name-listView1".
            return SplitClass(widget.Appearance.GetResultingClassNames(true))
                .Append("mx-name-" + widget.Name).ToSet();
        }

        private static IEnumerable<string> SplitClass(string className)
        {
            // Trimming first keeps leading or trailing whitespace from producing empty class
            // names.
            return WHITESPACE_REGEX.Split(className.Trim());
        }

    }
}
