namespace Zenranix.DatabaseConnector.Library.DTO
{
    /// <summary>
    /// An entity name split from its module name.
    /// </summary>
    public class EntityModuleDto
    {
        public string EntityName { get; set; }

        public string ModuleName { get; set; }
    }
}
