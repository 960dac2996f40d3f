namespace Zenranix.DataImporter.Implementations.DTO
{
    /// <summary>
    /// Settings of an "Import data from file" action; Template holds the template as JSON when
    /// read, and its qualified name when saved.
    /// </summary>
    public class ImportExcelDataActionDto
    {
        public string FileVariableName { get; set; }
        public string OutputVariableName { get; set; }
        public string Template { get; set; }
    }
}
