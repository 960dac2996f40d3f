/*
 * Turns a type known only by its name into a newly created attribute type in the given model. The
 * name set at construction is the only thing that decides which kind of type is created.
 */
using System;
using EnumerationValue = System.Tuple<string, string>;

namespace Zenranix.Modeler.StartFromSpreadsheet.Model
{
    public class SimpleType : IAttributeType
    {
        public SimpleType(string name) { Name = name; }
        public string Name { get; }

        public Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels.IAttributeType ToZenranixType(StudioPro.ExtensionsAPI.Model.IModel model, StudioPro.ExtensionsAPI.Model.Projects.IModule _module, UniqueNamesFinder _uniqueNamesFinder)
        {
            // Names are matched exactly and case-sensitively. For example, "decimal" or "DateTime"
            // falls to the last arm and yields a Boolean type, as does any unlisted or null name.
            return Name switch
            {
                "Decimal" => model.Create<Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels.IDecimalAttributeType>(),
                "Integer" => model.Create<Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels.IIntegerAttributeType>(),
                "Boolean" => model.Create<Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels.IBooleanAttributeType>(),
                "Date and Time" => model.Create<Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels.IDateTimeAttributeType>(),
                "String" => model.Create<Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels.IStringAttributeType>(),
                _ => model.Create<Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels.IBooleanAttributeType>(),
            };
        }
    }
}
