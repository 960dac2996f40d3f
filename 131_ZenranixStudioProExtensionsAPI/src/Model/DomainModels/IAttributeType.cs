using Zenranix.StudioPro.ExtensionsAPI.Model.Enumerations;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;

/// <summary>
/// The type of an attribute; each kind has its own interface.
/// </summary>
public interface IAttributeType : IElement
{
}

public interface IAutoNumberAttributeType : IAttributeType { }

public interface IBinaryAttributeType : IAttributeType { }

public interface IBooleanAttributeType : IAttributeType { }

public interface IDateTimeAttributeType : IAttributeType
{
    bool LocalizeDate { get; set; }
}

public interface IDecimalAttributeType : IAttributeType { }

public interface IEnumerationAttributeType : IAttributeType
{
    IQualifiedName<IEnumeration> Enumeration { get; set; }
}

public interface IHashedStringAttributeType : IAttributeType { }

public interface IIntegerAttributeType : IAttributeType { }

public interface ILongAttributeType : IAttributeType { }

public interface IStringAttributeType : IAttributeType
{
    /// <summary>
    /// The maximum length; 0 means unlimited.
    /// </summary>
    int Length { get; set; }
}
