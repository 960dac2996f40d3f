/*
 * Data importer template document with a qualified name, template name, file name and contents
 * (such as CSV or Excel), plus a flag to use it as a mapping source.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model.Mappings;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter
{
    public interface ITemplate : IMappingSourceDocument
    {
        IQualifiedName<ITemplate> QualifiedName { get; }
        string TemplateName { get; set; }
        ITemplateContents Contents { get; set; }
        string FileName { get; set; }
        bool UseAsMappingSource { get; set; }

    }
}
