using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.DependencyManagement;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Native.Navigation;
using Zenranix.Modeler.WebUI.Projects;
using Zenranix.Modeler.WebUI.Visitors;
using JetBrains.Annotations;
using Zenranix.Common;
using static MoreLinq.Extensions.PartitionExtension;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.JavaScriptActions;
using Zenranix.Modeler.JavaScriptActions.CallActions;

namespace Zenranix.Modeler.WebUI.Export.Native;

/// <summary>
/// Collects native dependencies from a project
/// </summary>
public static class NativeDependenciesCollector
{
    /// <summary>
    /// Partitions enumerable by predicate
    /// </summary>
    /// <param name="source">The source <see cref="IEnumerable{T}"/></param>
    /// <param name="predicate"><see cref="Func{T, TResult}"/> to test for</param>
    /// <typeparam name="T">Element type</typeparam>
    /// <returns>Partition array</returns>
    private static (T[] TrueArr, T[] FalseArr) PartitionArray<T>(this IEnumerable<T> source, Func<T, bool> predicate)
    {
        // Materialising both halves lets callers enumerate them more than once without re-running
        // the predicate or re-reading the source.
        var (trueEnum, falseEnum) = source.Partition(predicate);
        return (trueEnum.ToArray(), falseEnum.ToArray());
    }
    
    /// <summary>
    /// Create a dependency list from a list of dependents
    /// </summary>
    private static IList<Dependency> CreateDependencyList(IEnumerable<DependencySource> dependents)
    {
        // Keyed by dependency name only. Two sources naming the same library with different
        // versions land in the same Dependency, and that is how conflicts become visible through
        // HasConflicts.
        var dic = new Dictionary<string, Dependency>();
        dependents
            .Where(ds => !ds.HasError && ds.HasNativeDependencies)
            .ForEach(dependencySource =>
            {
                // Sources with HasError are skipped above, so broken definitions never feed
                // versions into the result. They are reported separately as broken sources.
                dependencySource.NativeDependencies.ForEach(d =>
                {
                    // The first source seen for a name creates the entry, and later sources only
                    // append (version, source) pairs to UsedBy. No pair is ever dropped, even when
                    // versions repeat.
                    dic.GetOrCreate(d.Name, () => new Dependency(d.Name))
                        .UsedBy.Add((d.Version, dependencySource));
                });
            });
        return dic.Values.ToList();
    }
    
    private static ((CustomWidget Widget, CustomWidgetType? WidgetType)[] PresentWidgets, CustomWidget[] MissingWidgets, CustomWidget[] OutOfDateWidgets) ProcessWidgets(IEnumerable<CustomWidget> widgets)
    {
        // Widgets whose declared type cannot be found go to the missing list and contribute no
        // dependencies. The null-forgiving use of WidgetType further down relies on this split.
        var (presentWidgets, missingWidgets) = widgets
            .Select(wi => (Widget: wi, WidgetType: wi.FindDeclaredWidgetType()))
            .PartitionArray(w => w.WidgetType is not null);

        // Only widgets with a resolved type are checked for being out of date. An out-of-date
        // widget still stays in the present set and still contributes its dependencies.
        var outOfDateWidgets = presentWidgets.Where(w => !w.Widget.IsWidgetUpToDate(w.WidgetType!));
        
        return (
            presentWidgets, 
            missingWidgets.Select(wt => wt.Widget).ToArray(),
            outOfDateWidgets.Select(wt => wt.Widget).ToArray()
        );
    }

    /// <summary>
    /// PresentActions pairs each call with its resolved action. JsActions holds only the calls
    /// whose action could not be resolved.
    /// </summary>
    private record ProcessActionsResult(
        (JavaScriptActionCallAction CallAction, JavaScriptAction Action)[] PresentActions,
        JavaScriptActionCallAction[] JsActions);

    private static ProcessActionsResult ProcessActions(IEnumerable<JavaScriptActionCallAction> actions)
    {
        // Call actions whose Action is null are reported as missing. They are excluded before
        // grouping, because a DependencySource is built only from a resolved action.
        var (presentActions, missingActions) = actions
            .Select(ac => (CallAction: ac, Action: ac.Action))
            .PartitionArray(t => t.Action is not null);

        return new ProcessActionsResult(presentActions, missingActions.Select(aca => aca.CallAction).ToArray());
    }

    /// <summary>
    /// Result of collecting native dependencies from a project
    /// </summary>
    public class Result
    {
        /// <summary>
        /// All elements and its native dependencies parts that are conflicting with another document from accumulated set
        /// Conflicting means that element has an dependency from element X with version N but another element has
        /// dependency with same element X but different version Y
        /// </summary>
        public (IDocumentObject Document, DependencySource DependencySource)[] Conflicting { get; internal set; }
        
        /// <summary>
        /// Returns elements that are depending on same dependency name, but on different type
        /// (e.g. npm predecessor vs maven predecessor)
        /// </summary>
        public IDictionary<DependencySource, IEnumerable<Dependency>> TypeConflicts { get; internal set; }
        
        /// <summary>
        /// All elements that failed to parse into expected structure of native dependencies
        /// </summary>
        public DependencySource[] BrokenDependencySources { get; internal set; }
        
        /// <summary>
        /// Collected dependencies from a project
        /// </summary>
        public IDictionary<string, string> Dependencies { get; internal set; }
        
        public CustomWidget[] MissingWidgets { get; internal set; }
        
        public CustomWidget[] OutOfDateWidgets { get; internal set; }

        public JavaScriptActionCallAction[] MissingActions { get; internal set; }
    }
    
    /// <summary>
    /// Collects native dependencies from a project
    /// </summary>
    /// <param name="project"><see cref="IProject"/> to collect dependencies for</param>
    /// <returns>Collected dependencies</returns>
    public static Result Collect([NotNull] IProject project)
    {
        var visitor = new NativeFormsVisitor();
        // Only native navigation profiles are visited, so forms and nanoflows reachable from other
        // profiles are not scanned.
        EnumerableUtil.ForEach(project.GetNavigation().NativeProfiles, (NativeNavigationProfile profile) =>
        {
            visitor.VisitNavigationProfile(project, profile);
        });

        return Collect(
            visitor.AllForms.SelectMany(f => f.GetAllStorageObjects<CustomWidget>()),
            visitor.Nanoflows
        );
    }
    
    /// <summary>
    /// Both inputs are enumerated exactly once each, through ProcessWidgets and ProcessActions.
    /// Empty inputs give empty arrays and an empty Dependencies map.
    /// </summary>
    public static Result Collect(IEnumerable<CustomWidget> widgets, IEnumerable<Nanoflow> nanoflows)
    {
        var (presentWidgets, missingWidgets, outOfDateWidgets) = ProcessWidgets(widgets);
        var (presentActions, missingActions) = ProcessActions(
            nanoflows.SelectMany(n => n.GetAllStorageObjects<JavaScriptActionCallAction>())
        );
        
        // Collecting by document type
        IEnumerable<(DependencySource NativeDependencySource, IEnumerable<IDocumentObject> Documents)> ac = presentWidgets
            .GroupBy(i => i.WidgetType!).Select(g => (
                new DependencySource(g.Key),
                g.Select(v => (IDocumentObject)v.Widget)));
            
        // Grouping by the JavaScriptAction makes every call of the same action share one
        // DependencySource. Conflicts are then reported once per action and listed against each
        // call that uses it.
        IEnumerable<(DependencySource NativeDependencySource, IEnumerable<IDocumentObject> Documents)> jsActions = presentActions
            .GroupBy(i => i.Action).Select(g => (
                new DependencySource(g.Key),
                g.Select(v => (IDocumentObject)v.CallAction)));

        // Transforming to list
        var ds = ac.Concat(jsActions).ToList();
        
        // Collecting elements by their dependency, with types information
        var dependencyPredecessors = CreateDependencyList(ds.Select(d => d.NativeDependencySource));

        // Extracting predecessor types which have broken conflicts
        var typeConflicts = dependencyPredecessors
            .Where(di => di.HasConflicts)
            .SelectMany(di => di.UsedBy.Select(u => (u.DependencySource, di)))
            .GroupBy(d => d.DependencySource)
            .ToDictionary(g => g.Key, g => g.Select(d => d.di));

        // Extracting all conflicting elements
        (IDocumentObject Document, DependencySource DependencySource)[] conflicting = ds
            .Where(wg => typeConflicts.Keys.Contains(wg.NativeDependencySource))
            .SelectMany(i => i.Documents.Select(i1 => (i1, i.NativeDependencySource)))
            .ToArray();

        // Extracting broken dependency sources
        var broken = ds.Select(d => d.NativeDependencySource).Where(d => d.HasError);
            
        // Dependencies is null whenever any conflicting document exists, so callers must check
        // Conflicting before reading it. When nothing conflicts, each name maps to the single
        // version all its users agree on.
        return new Result
        {
            Conflicting = conflicting,
            TypeConflicts = typeConflicts,
            BrokenDependencySources = broken.ToArray(),
            Dependencies = conflicting.Any() ? null : dependencyPredecessors.ToDictionary(item => item.Name, item => item.GetSingleVersion()),
            MissingWidgets = missingWidgets,
            OutOfDateWidgets = outOfDateWidgets,
            MissingActions = missingActions
        };
    }
}
