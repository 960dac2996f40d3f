namespace Zenranix.StudioPro.ExtensionsAPI.Model.UntypedModel;

using System.Collections.Generic;

/// <summary>
/// Represents a property of a <see cref="IModelStructure"/>.
/// </summary>
public interface IModelProperty
{
    /// <summary>
    /// Name of the property.
    /// </summary>
    string Name { get; }
    
    /// <summary>
    /// Data type of the property value.
    /// </summary>
    PropertyType Type { get; }
    
    /// <summary>
    /// True when this property is a list of values.
    /// </summary>
    bool IsList { get; }
    
    /// <summary>
    /// If the property is not a list, contains the property value.
    /// </summary>
    object Value { get; }
    
    /// <summary>
    /// Returns the list of values of this property. See <see cref="Value"/> for more information.
    /// </summary>
    IReadOnlyList<object> GetValues();
}
