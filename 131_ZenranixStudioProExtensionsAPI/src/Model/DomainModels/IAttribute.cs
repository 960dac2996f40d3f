namespace Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;

public interface IAttribute : IElement, IReferableStructure
{
    IQualifiedName<IAttribute> QualifiedName { get; }
    string Name { get; set; }
    string Documentation { get; set; }
    IAttributeType Type { get; set; }
    IValueType Value { get; set; }
}

/// <summary>
/// How an attribute gets its value: stored (with a default) or calculated.
/// </summary>
public interface IValueType : IElement
{
}

public interface IStoredValue : IValueType
{
    string DefaultValue { get; set; }
}
