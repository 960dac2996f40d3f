/*
 * Older route to the same rows: it builds a typed base dictionary, runs a StatusDiffer over both
 * units, and maps each status entry to a row carrying its object, new status and property items.
 */
using Zenranix.Modeler.DiffLib.Status;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.VersionControl.Status;
using System.Collections.Generic;

namespace Zenranix.Modeler.DiffLib;

public class LegacyDifferencesRenderer : IDifferencesRenderer
{
    readonly IStorageUnit container;
    readonly MprUnit baseMprUnit;
    readonly MprUnit newMprUnit;
    public LegacyDifferencesRenderer(MprUnit baseMprUnit, MprUnit newMprUnit, IStorageUnit container)
    {
        this.baseMprUnit = baseMprUnit;
        this.newMprUnit = newMprUnit;
        this.container = container;
    }
    public IReadOnlyList<ModificationRow> GetModificationRows()
    {
        var baseTypedDict = baseMprUnit.ToTypedDict(container);
        var compareOutput =
            new StatusDiffer(baseMprUnit, baseTypedDict, newMprUnit, container).Run();
        // Only the first element of the differ's output tuple is used here.
        var objectStatusItems = compareOutput.Item1;
        return objectStatusItems.ConvertAll(ldsi => new ModificationRow(ldsi.Object, ldsi.NewStatus, ldsi.ObjectStatusItems));
    }
}
