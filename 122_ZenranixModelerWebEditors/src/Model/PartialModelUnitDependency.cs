/*
 * Represents a dependency on selected objects of a storage unit, held in a set that MatchObject
 * checks. Widening to all objects turns it into a ModelUnitDependency.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebEditors.Model;

internal record PartialModelUnitDependency(IStorageUnit Unit, bool OnlyPublic, HashSet<IStorageObject> IncludedObjects) : ModelDependency(Unit, OnlyPublic)
{
    public override bool MatchObject(IStorageObject storageObject) => IncludedObjects.Contains(storageObject);

    /// <summary>
    /// The copy gets a set built from the current objects followed by the given ones.
    /// </summary>
    public override ModelDependency WithObjects(IEnumerable<IStorageObject> storageObjects) => this with { IncludedObjects = IncludedObjects.Concat(storageObjects).ToSet() };

    public override ModelDependency WithAllObjects() => new ModelUnitDependency(Unit, OnlyPublic);

    public override ModelDependency WithAllProperties() => this with { OnlyPublic = false };

    private IEnumerable<Guid> IncludedObjectIds => IncludedObjects.Select(o => o.ID);

    /// <summary>
    /// Compares the included objects by ID, ignoring order, rather than by the set reference that
    /// generated record equality would use.
    /// </summary>
    public virtual bool Equals(PartialModelUnitDependency? other) => other is not null &&
        base.Equals(other) &&
        other.IncludedObjectIds.UnorderedEquals(IncludedObjectIds);

    /// <summary>
    /// The hash leaves out the objects, so records that are equal by ID still hash alike.
    /// </summary>
    public override int GetHashCode() => base.GetHashCode();
}
