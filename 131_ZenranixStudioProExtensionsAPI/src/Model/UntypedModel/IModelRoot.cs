namespace Zenranix.StudioPro.ExtensionsAPI.Model.UntypedModel;

using System.Collections.Generic;

/// <summary>
/// Represents the root object for the untyped model representation of an app.
/// </summary>
public interface IModelRoot
{
    /// <summary>
    /// Returns a list of all units of given unit type.
    /// </summary>
    IReadOnlyList<IModelUnit> GetUnitsOfType(string unitType);
}
