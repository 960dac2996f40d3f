/*
 * Produces the modification rows between a base and a new version of a storage unit.
 * GetModificationRows unifies object identifiers in the new contents against the base dictionary,
 * builds typed lookups for both versions, computes and flattens the raw differences, and hands all
 * of it to the injected pipeline, whose rows it returns unchanged.
 */
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Storage;
using System.Linq;
using System.Collections.Generic;
using Zenranix.Modeler.DiffLib.Status;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences;
namespace Zenranix.Modeler.DiffLib;

public class DifferencesRenderer : IDifferencesRenderer
{
    readonly IDifferencesRendererPipeline pipeline;
    readonly IStorageUnit container;
    readonly MprUnit baseMprUnit;
    readonly MprUnit newMprUnit;
    public DifferencesRenderer(IDifferencesRendererPipeline pipeline, MprUnit baseMprUnit, MprUnit newMprUnit, IStorageUnit container)
    {
        this.baseMprUnit = baseMprUnit;
        this.newMprUnit = newMprUnit;
        this.container = container;
        this.pipeline = pipeline;
    }
    public IReadOnlyList<ModificationRow> GetModificationRows()
    {
        var baseContents = baseMprUnit.Contents;
        var baseDict = baseContents.CreateDictionary();
        var newContents = newMprUnit.Contents;
        // Unification runs before the difference computation, so the computer compares the base
        // dictionary with newContents as it stands after GuidUnifier has worked on it.
        new GuidUnifier(baseDict, newContents).Unify();
        var baseTypedDict = baseMprUnit.ToTypedDict(container);
        var newTypedDict = newMprUnit.ToTypedDict(container);
        // ComputeDifferences yields buckets; each bucket is cast and flattened, so the grouping is
        // lost and the pipeline sees one deferred sequence.
        var differences =
            new DifferenceComputer(baseDict, newContents)
                .ComputeDifferences()
                .SelectMany(bucket => (IEnumerable<IDifference>) bucket);
        var differenceRows = pipeline.Process(baseContents, baseTypedDict, newContents, newTypedDict, differences);
        return differenceRows;
    }
}
