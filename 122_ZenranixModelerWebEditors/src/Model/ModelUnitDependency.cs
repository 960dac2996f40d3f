/*
 * Represents a dependency on a whole storage unit, so it matches every object.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.WebEditors.Model;

internal record ModelUnitDependency(IStorageUnit Unit, bool OnlyPublic) : ModelDependency(Unit, OnlyPublic)
{
    public override bool MatchObject(IStorageObject storageObject) => true;

    /// <summary>
    /// Since every object already matches, adding objects or widening leaves this unchanged.
    /// </summary>
    public override ModelDependency WithObjects(IEnumerable<IStorageObject> storageObjects) => this;

    public override ModelDependency WithAllObjects() => this;

    /// <summary>
    /// Only the OnlyPublic flag can widen, and it is cleared here.
    /// </summary>
    public override ModelDependency WithAllProperties() => this with { OnlyPublic = false };
}
