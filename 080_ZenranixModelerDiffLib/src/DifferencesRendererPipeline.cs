/*
 * Turns a flat sequence of low-level differences into modification rows through fixed stages. It
 * collects container information for every object, drops object-use differences, removes redundant
 * list changes, wraps the rest as structured differences, lifts them to selectable elements, and
 * renders them into rows. Each stage consumes the previous stage's output, and the object
 * information is shared by the remover and the lifter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core.VersionControl.Diffing;
using Zenranix.Modeler.DiffLib.Status;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DiffLib;

[Service]
class DifferencesRendererPipeline : IDifferencesRendererPipeline
{

    readonly IRedundantListChangeRemover redundantListChangeRemover;
    readonly IObjectInformationCollector collector;
    readonly ISelectableElementLifter lifter;
    readonly IPropertyPathRenderer propertyPathRenderer;

    public DifferencesRendererPipeline(
        IRedundantListChangeRemover redundantListChangeRemover,
        IObjectInformationCollector collector,
        ISelectableElementLifter lifter,
        IPropertyPathRenderer propertyPathRenderer)
    {
        this.redundantListChangeRemover = redundantListChangeRemover;
        this.collector = collector;
        this.lifter = lifter;
        this.propertyPathRenderer = propertyPathRenderer;
    }

    public IReadOnlyList<ModificationRow> Process(MprObject baseContents,
        IReadOnlyDictionary<Guid, IStorageObject> baseTypedDict, MprObject newContents,
        IReadOnlyDictionary<Guid, IStorageObject> newTypedDict, IEnumerable<IDifference> differences)
    {
        // These dictionaries are rebuilt from the raw contents and reused by the collector, the
        // list-change remover and the row generator.
        var baseDict = baseContents.CreateDictionary();
        var newDict = newContents.CreateDictionary();

        var objectInfos = collector.GetObjectInformation(baseContents, baseDict, newContents, newDict);

        // ObjectUseDifference entries are filtered out before any later stage sees them, so they
        // never produce a row; Where and Select here only build deferred sequences.
        var withoutObjectUseDifferences = differences.Where(d => !(d is ObjectUseDifference));

        var removedListChanges = redundantListChangeRemover.Remove(objectInfos, baseDict, newDict, withoutObjectUseDifferences);

        var structuredDifferences = removedListChanges.Select(StructuredDifference.FromIDifference);

        var lifted = lifter.Lift(objectInfos, structuredDifferences);

        var docStatusItemGenerator = new DocumentStatusItemGenerator(propertyPathRenderer, baseDict, baseTypedDict,
            newDict, newTypedDict);

        var items = docStatusItemGenerator.GenerateItems(lifted);

        return items;
    }
}
