/*
 * Links a column, found through an IReference such as an index or name reference, to an entity
 * attribute.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter
{
    public interface IColumnAttributeMapping: IElement, IStructure
    {
        IReference Reference { get; set; }
        IQualifiedName<IAttribute> Attribute { get; set; }
    }
}
