/*
 * Maps each kind of attribute type between a contract property (a PropertyModel with a type, an
 * optional format, a max length or an enum list) and a Studio Pro IAttributeType. Every subclass
 * has two constructors: one reads a contract property and one reads an existing attribute type.
 * CreateAttributeType builds the model-side type, and CreateContractModel builds the contract-side
 * property. The generic base creates a fresh T through model.Create, and the subclasses override
 * it where settings must be applied. EnumerationTypeModel holds state: on its first
 * CreateAttributeType it may create an enumeration document in the given module, then remembers
 * and reuses it. UnsupportedTypeModel reports itself as unsupported and throws when asked to
 * create a model type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.Enumerations;
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.Model.Texts;

namespace Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing.AttributeTypeModels;

/// <summary>
/// Description comes from the contract property when built from one. Otherwise it stays null until
/// a caller assigns it.
/// </summary>
public abstract class AttributeTypeModel
{
    public string? Description { get; set; }
    public abstract string DisplayName { get; }
    public virtual string DisplayNameBasic => DisplayName;
    /// <summary>
    /// Empty unless overridden. Boolean returns "false", and decimal, integer and long return "0".
    /// </summary>
    public virtual string DefaultValue => string.Empty;
    public virtual bool IsSupportedForBusinessEvents => true;
    
    public abstract IAttributeType CreateAttributeType(IModel model, IModule? module, AttributeDefinitionModel attribute);
    public abstract PropertyModel CreateContractModel();

    public AttributeTypeModel(PropertyModel property)
    {
        Description = property.Description;
    }
    /// <summary>
    /// Reads nothing from the attribute type. Subclasses that need its settings read them in their
    /// own constructors.
    /// </summary>
    public AttributeTypeModel(IAttributeType attributeType) { }

    /// <summary>
    /// Null here. The generic subclass returns typeof(T), so only UnsupportedTypeModel yields null.
    /// </summary>
    public virtual Type? Type => null;
}

public abstract class AttributeTypeModel<T> : AttributeTypeModel
    where T : class, IAttributeType
{
    public override IAttributeType CreateAttributeType(IModel model, IModule? module, AttributeDefinitionModel attribute)
    {
        // Returns a new attribute type with default settings. Subclasses that need extra settings
        // override this method or post-process its result.
        return model.Create<T>();
    }

    public override Type Type => typeof(T);
    public AttributeTypeModel(PropertyModel property) : base(property) { }
    public AttributeTypeModel(IAttributeType attributeType) : base(attributeType) { }
}

public class BinaryTypeModel : AttributeTypeModel<IBinaryAttributeType>
{
    public override string DisplayName => "Binary";
    public BinaryTypeModel(PropertyModel property) : base(property) { }
    public BinaryTypeModel(IAttributeType attributeType) : base(attributeType) { }

    public override PropertyModel CreateContractModel()
    {
        // Binary data is described in the contract as a string with format "binary".
        return new PropertyModel("string", Description) { Format = "binary" };
    }
}

public class BooleanTypeModel : AttributeTypeModel<IBooleanAttributeType>
{
    public override string DisplayName => "Boolean";
    public override string DefaultValue => "false";
    public BooleanTypeModel(PropertyModel property) : base(property) { }
    public BooleanTypeModel(IAttributeType attributeType) : base(attributeType) { } 

    public override PropertyModel CreateContractModel()
    {
        return new PropertyModel("boolean", Description);
    }
}

public class DateTimeTypeModel : AttributeTypeModel<IDateTimeAttributeType>
{
    public override string DisplayName => "Date and time";

    public DateTimeTypeModel(PropertyModel property) : base(property) { }
    public DateTimeTypeModel(IAttributeType attributeType) : base(attributeType) { }

    public override IAttributeType CreateAttributeType(IModel model, IModule? module, AttributeDefinitionModel attribute)
    {
        var result = model.Create<IDateTimeAttributeType>();
        // Every date-time attribute type created from a contract has date localization switched
        // off.
        result.LocalizeDate = false;
        return result;
    }

    public override PropertyModel CreateContractModel()
    {
        // Date-time values appear in the contract as strings with format "date-time".
        return new PropertyModel("string", Description) { Format = "date-time" };
    }
}

public class DecimalTypeModel : AttributeTypeModel<IDecimalAttributeType>
{
    public override string DisplayName => "Decimal";
    public override string DefaultValue => "0";
    public DecimalTypeModel(PropertyModel property) : base(property) { }
    public DecimalTypeModel(IAttributeType attributeType) : base(attributeType) { }

    public override PropertyModel CreateContractModel()
    {
        return new PropertyModel("number", Description);
    }
}

public class EnumerationTypeModel : AttributeTypeModel<IEnumerationAttributeType>
{
    /// <summary>
    /// Set by the attribute-type constructor, or assigned by CreateAttributeType after it creates a
    /// new enumeration document.
    /// </summary>
    public IQualifiedName<IEnumeration>? EnumerationDocument { get; set; }
    /// <summary>
    /// Filled only by the contract-property constructor. It stays null for instances built from an
    /// existing attribute type.
    /// </summary>
    private List<string>? enumValues;
    public IEnumerable<string>? EnumValues
    {
        get
        {
            // Contract values take precedence. Without them, the names are read from the resolved
            // enumeration document, and the result is null if the document does not resolve.
            if (enumValues != null)
            {
                return enumValues;
            }
            else
            {
                var theEnum = this.EnumerationDocument.Resolve();
                return theEnum?.GetValues().Select(i => i.Name);
            }
        }
    }

    public override string DisplayNameBasic => "Enumeration";

    /// <summary>
    /// For a document named Colors this yields "Enumeration 'Colors'". Without a document it falls
    /// back to the plain label.
    /// </summary>
    public override string DisplayName {
        get
        {
            if (EnumerationDocument is not null)
            {
                return "Enumeration '" + EnumerationDocument.Name + "'";
            }
            else
            {
                return "Enumeration";
            }
        }
    }

    public EnumerationTypeModel(PropertyModel property) : base(property)
    {
        enumValues = property.Enum;
    }
    public EnumerationTypeModel(IAttributeType attributeType) : base(attributeType)
    {
        EnumerationDocument = ((IEnumerationAttributeType)attributeType).Enumeration;
    }
    
    /// <summary>
    /// Each value gets a caption text whose en_US translation equals the value name. If the
    /// document does not resolve, the values are created but not added.
    /// </summary>
    public void AddEnumValuesToEnumDocument(IModel model, IEnumerable<string> values)
    {
        var theEnum = EnumerationDocument.Resolve();
        foreach (var enumValue in values)
        {
            var ev = model.Create<IEnumerationValue>();
            ev.Name = enumValue;
            var text = model.Create<IText>();
            text.AddOrUpdateTranslation("en_US", enumValue);
            ev.Caption = text;
            theEnum?.AddValue(ev);
        }
    }

    /// <summary>
    /// Removes the first document value whose name matches each given name. Names not present are
    /// skipped.
    /// </summary>
    public void RemoveEnumValuesFromEnumDocument(IEnumerable<string> values)
    {
        var theEnum = EnumerationDocument.Resolve();
        foreach (var enumValue in values)
        {
            var ev = theEnum?.GetValues().FirstOrDefault(i => i.Name == enumValue);
            if (ev != null)
                theEnum!.RemoveValue(ev);
        }
    }

    /// <summary>
    /// Three cases. With an existing document, the attribute type references it. Without a document
    /// or contract values, the enumeration type is left unlinked. Otherwise a new document is
    /// created and filled.
    /// </summary>
    public override IAttributeType CreateAttributeType(IModel model, IModule? module, AttributeDefinitionModel attribute)
    {
        var result = model.Create<IEnumerationAttributeType>();
        if (EnumerationDocument is not null)
        {
            result.Enumeration = EnumerationDocument;
            return result;
        }

        if (enumValues is null)
        {
            return result;
        }

        var theEnum = model.Create<IEnumeration>();
        // For an attribute named Status the requested name is "StatusEnum", and it is passed
        // through GetUniqueDocumentName against the model root before use.
        var wishName = attribute.Name + "Enum";
        theEnum.Name = ModelGenerator.GetUniqueDocumentName(wishName, model.Root);
        module.AddDocument(theEnum);
        // Storing the qualified name means later calls take the first branch and reuse this
        // document. It also lets AddEnumValuesToEnumDocument resolve the document.
        result.Enumeration = EnumerationDocument = theEnum.QualifiedName;

        // enumValues is non-null at this point, so EnumValues returns the contract list rather
        // than reading the new document.
        AddEnumValuesToEnumDocument(model, EnumValues);
          
        return result;
    }

    public override PropertyModel CreateContractModel()
    {
        // Enumerations travel in the contract as strings restricted to the listed value names.
        return new PropertyModel("string", Description) { Enum = EnumValues.ToList() };
    }
}

public class IntegerTypeModel : AttributeTypeModel<IIntegerAttributeType>
{
    public override string DisplayName => "Integer";
    public override string DefaultValue => "0";

    public IntegerTypeModel(PropertyModel property) : base(property) { }
    public IntegerTypeModel(IAttributeType attributeType) : base(attributeType) { }

    public override PropertyModel CreateContractModel()
    {
        // Integer and long both use the contract type "integer" and are told apart only by format:
        // int32 here, int64 for long.
        return new PropertyModel("integer", Description) { Format = "int32" };
    }
}

public class LongTypeModel : AttributeTypeModel<ILongAttributeType>
{
    public override string DisplayName => "Long";
    public override string DefaultValue => "0";
    public LongTypeModel(PropertyModel property) : base(property) { }
    public LongTypeModel(IAttributeType attributeType) : base(attributeType) { }

    public override PropertyModel CreateContractModel()
    {
        return new PropertyModel("integer", Description) { Format = "int64" };
    }
}

public class StringTypeModel : AttributeTypeModel<IStringAttributeType>
{
    /// <summary>
    /// Null means unlimited. The model stores unlimited as length 0.
    /// </summary>
    public int? MaxLength { get; set; }
    /// <summary>
    /// A length of 200 gives "200", so DisplayName becomes "String (200)". Null or 0 gives "String
    /// (unlimited)".
    /// </summary>
    public string MaxLengthDescription => MaxLength is > 0 ? MaxLength.ToString() : "unlimited";

    public override string DisplayNameBasic => "String";
    public override string DisplayName => "String (" + MaxLengthDescription + ")";

    public StringTypeModel(PropertyModel property) : base(property)
    {
        MaxLength = property.MaxLength;
    }
    public StringTypeModel(IAttributeType attributeType) : base(attributeType)
    {
        // A model length of 0 becomes null, so both the model and the contract side express
        // unlimited the same way.
        MaxLength = ((IStringAttributeType)attributeType).Length == 0 ? null : ((IStringAttributeType)attributeType).Length;
    }

    public override IAttributeType CreateAttributeType(IModel model, IModule? module, AttributeDefinitionModel attribute)
    {
        // The generic base creates the IStringAttributeType, so the cast matches T. Only the
        // length is set here.
        var result = (IStringAttributeType) base.CreateAttributeType(model, module, attribute);
        // Null, meaning unlimited, is written back as 0.
        result.Length = MaxLength ?? 0;
        return result;
    }

    public override PropertyModel CreateContractModel()
    {
        return new PropertyModel("string", Description) { MaxLength = MaxLength };
    }
}

public class UnsupportedTypeModel : AttributeTypeModel
{
    [CanBeNull] private readonly string displayName;
    /// <summary>
    /// Falls back to "Unknown" when built from an attribute type, because that constructor never
    /// sets displayName.
    /// </summary>
    public override string DisplayName => displayName ?? "Unknown";
    /// <summary>
    /// Lets callers detect beforehand that CreateAttributeType will throw for this type.
    /// </summary>
    public override bool IsSupportedForBusinessEvents => false;

    /// <summary>
    /// The base constructor needs a PropertyModel, so an empty one is supplied.
    /// </summary>
    public UnsupportedTypeModel(string displayName) : base(new PropertyModel())
    {
        this.displayName = displayName;
    }

    public UnsupportedTypeModel(IAttributeType attributeType) : base(attributeType) { }

    public override IAttributeType CreateAttributeType(IModel model, IModule module, AttributeDefinitionModel attribute)
    {
        // Unsupported types cannot be created in the model, whatever module or attribute is
        // passed.
        throw new NotSupportedException();
    }

    public override PropertyModel CreateContractModel()
    {
        // Even unsupported types still produce a plain string property for the contract.
        return new PropertyModel("string", Description);
    }
}
