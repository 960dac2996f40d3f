using System.Collections.Generic;
using Zenranix.DataImporter.Implementations.DTO;
using Zenranix.DataImporter.Implementations.Enums;

namespace Zenranix.DataImporter.Extension.Configurations
{
    /// <summary>
    /// The mapping template as the runtime DataImporter module reads it: the build extension
    /// serializes it into the MappingTemplate/TemplateJSON parameter of the generated Java action
    /// call, and the editors exchange it as TemplateDto.
    /// </summary>
    public class Template
    {
        public string TemplateName { get; set; }
        public string FileName { get; set; }
        public FileTypeSupported FileType { get; set; }
        public bool UseAsMappingSource { get; set; }
        public List<EntityMappingDto> EntityMetaData { get; set; } = new List<EntityMappingDto>();
    }
}
