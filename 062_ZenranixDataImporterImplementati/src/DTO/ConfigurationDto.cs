namespace Zenranix.DataImporter.Implementations.DTO
{
    /// <summary>
    /// Configuration file of the extension, as read by JsonUtils.
    /// </summary>
    public class ConfigurationDto
    {
    }
}
