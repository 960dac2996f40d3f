/*
 * Import mapping document that adds only a typed qualified name to IMappingDocument; its
 * CodeGeneration attribute excludes parameterType and useSubtransactionsForMicroflows.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model.Mappings;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.ImportMappings
{
    [CodeGeneration(ExcludeProperties = new string[] { "parameterType", "useSubtransactionsForMicroflows" })]
    public interface IImportMapping : IMappingDocument
    {
        IQualifiedName<IImportMapping> QualifiedName { get; }
    }
}
