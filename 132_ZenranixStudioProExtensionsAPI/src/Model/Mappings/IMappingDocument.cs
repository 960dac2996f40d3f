#pragma warning disable 1591
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.Mappings
{
    /// <summary>
    /// ExcludeInherited also keeps inherited members out of code generation.
    /// </summary>
    [CodeGeneration(ExcludeProperties = new string[] { "rootMappingElements", "xmlSchema", "jsonStructure", "rootElementName", "importedWebService", "serviceName", "operationName", "messageDefinition", "publicName" }, ExcludeInherited = true)]
    public interface IMappingDocument : IDocument
    {
        // Points at the sheet the mapping reads from.
        IMappingSourceReference MappingSourceReference { get; set; }

    }
}
