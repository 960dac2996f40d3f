namespace Zenranix.StudioPro.ExtensionsAPI.Model.UntypedModel;

using System.Collections.Generic;

/// <summary>
/// An extension of <see cref="IModelStructure"/> interface which is also capable of being a unit
/// providing two additional method calls which allow getting a list of the sub-units of this unit.
/// </summary>
public interface IModelUnit : IModelStructure
{
    /// <summary>
    /// Returns a list of this unit's sub-units.
    /// </summary>
    IReadOnlyList<IModelUnit> GetUnits();
    
    /// <summary>
    /// Returns a list of this unit's sub-units of given unit type.
    /// </summary>
    IReadOnlyList<IModelUnit> GetUnitsOfType(string unitType);
}
