namespace Zenranix.StudioPro.ExtensionsAPI.Model.UntypedModel;

using System;
using System.Collections.Generic;

/// <summary>
/// Represents a model structure, which is a representation of a unit (<see cref="IModelUnit"/> interface)
/// or an element (type <see cref="IModelElement"/>).
/// </summary>
public interface IModelStructure
{
    /// <summary>
    /// The unique identifier of this unit/element.
    /// </summary>
    Guid ID { get; }
    
    /// <summary>
    /// The unit/element type.
    /// </summary>
    string Type { get; }
    
    /// <summary>
    /// The name of this unit/element.
    /// </summary>
    string Name { get; }
    
    /// <summary>
    /// The qualified name of this unit/element.
    /// </summary>
    string QualifiedName { get; }
    
    /// <summary>
    /// Returns a list of all properties of the unit/element.
    /// </summary>
    IReadOnlyList<IModelProperty> GetProperties();
    
    /// <summary>
    /// Returns the property of given name.
    /// </summary>
    IModelProperty GetProperty(string name);
    
    /// <summary>
    /// Returns a list of all elements of this structure.
    /// </summary>
    IReadOnlyList<IModelElement> GetElements();
    
    /// <summary>
    /// Returns a list of all elements of this structure and having given type. See GetElements() for
    /// more information. 
    /// </summary>
    IReadOnlyList<IModelElement> GetElementsOfType(string elementType);
}
