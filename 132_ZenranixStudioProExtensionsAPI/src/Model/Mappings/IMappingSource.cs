/*
 * Referable structure that can act as a mapping source, with a nullable Name and a parent document
 * id typed as a template qualified name.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.Mappings
{
    public interface IMappingSource : IElement, IStructure, IReferableStructure
    {
        IQualifiedName<ITemplate> ParentDocumentId { get; }
        string? Name { get; set; }
    }
}
