namespace Zenranix.DataImporter.Implementations.DTO
{
    /// <summary>
    /// A file-document variable in scope: its name and its entity type.
    /// </summary>
    public class FileDocumentDto
    {
        public string Name { get; set; }
        public string EntityType { get; set; }
    }
}
