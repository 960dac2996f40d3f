using Zenranix.DataImporter.Extension.Configurations;

namespace Zenranix.DataImporter.Implementations.DTO
{
    /// <summary>
    /// A template as exchanged with the web editors.
    /// </summary>
    public class TemplateDto : Template
    {
    }
}
