/*
 * Turns a parsed enumeration column into model objects. ToZenranixType first builds a new
 * enumeration document in the module with a deduplicated name and one value per entry, then
 * returns an attribute type that refers to it by qualified name.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.Enumerations;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.Model.Texts;

namespace Zenranix.Modeler.StartFromSpreadsheet.Model;


public class EnumerationType : IAttributeType
{
    readonly string _name;

    public EnumerationType(string name, IEnumerable<EnumerationValue> values)
    {
        _name = name;
        Values = values;
    }

    public IEnumerable<EnumerationValue> Values { get; }

    public Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels.IAttributeType ToZenranixType(IModel model, IModule module, UniqueNamesFinder uniqueNamesFinder)
    {
        var enumeration = CreateEnumeration(model, module, uniqueNamesFinder);

        var enumType = model.Create<IEnumerationAttributeType>();
        // The attribute type stores only the qualified name, so the enumeration has to be added to
        // the module first.
        enumType.Enumeration = enumeration.QualifiedName;
        return enumType;
    }

    IEnumeration CreateEnumeration(IModel model, IModule module, UniqueNamesFinder uniqueNamesFinder)
    {
        var enumeration = model.Create<IEnumeration>();

        // The shared finder adds a suffix when the name is already taken and records the name, so
        // the next enumeration cannot receive it.
        enumeration.Name = uniqueNamesFinder.GetUniqueName(_name);

        module.AddDocument(enumeration);
        // The values are listed once, so the sequence is enumerated a single time.
        var enumValues = Values.ToList();
        foreach (var value in enumValues)
        {
            var enumValue = CreateEnumerationValue(model, value);
            enumeration.AddValue(enumValue);
        }

        return enumeration;
    }

    static IEnumerationValue CreateEnumerationValue(IModel model, EnumerationValue value)
    {
        var enumValue = model.Create<IEnumerationValue>();

        enumValue.Name = value.Name;

        var text = model.Create<IText>();
        // Only an en_US translation is set, and it uses the value's caption.
        text.AddOrUpdateTranslation("en_US", value.Caption);
        enumValue.Caption = text;
        return enumValue;
    }
}
