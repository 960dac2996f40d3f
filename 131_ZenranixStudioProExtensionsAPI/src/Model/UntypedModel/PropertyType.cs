namespace Zenranix.StudioPro.ExtensionsAPI.Model.UntypedModel;

/// <summary>
/// The data type of a model property.
/// </summary>
public enum PropertyType
{
    /// <see cref="bool"/>
    Boolean,

    /// <see cref="long"/>
    Integer,
    
    /// <see cref="double"/>
    Double,
    
    /// <see cref="System.DateTime"/>
    DateTime,
    
    /// <see cref="string"/>
    String,
    
    /// <summary>
    /// Unique model element identifier.
    /// </summary>
    Guid,
    
    /// <summary>
    /// Location, Dimensions and Color have no documented CLR type here.
    /// </summary>
    Location,
    
    Dimensions,
    
    Color,
    
    /// <summary>
    /// Binary large object, which holds an array of bytes.
    /// </summary>
    Blob,
    
    /// <summary>
    /// The Element kinds describe different ways of referring to another element.
    /// </summary>
    Element,
    
    ElementByName,
    
    ElementLocalByName,
    
    /// <summary>
    /// ElementByID refers by identifier, while ElementByName and ElementLocalByName refer by name.
    /// </summary>
    ElementByID,
    
    /// <summary>
    /// An enumeration value identifier.
    /// </summary>
    Enumeration,
}
