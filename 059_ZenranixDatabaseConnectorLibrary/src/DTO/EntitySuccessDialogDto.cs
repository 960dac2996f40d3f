/*
 * Four names for an entity success dialog, each starting as an empty string rather than null.
 */
namespace Zenranix.DatabaseConnector.Library.DTO
{
    public class EntitySuccessDialogDto
    {
        public string EntityName { get; set; } = string.Empty;

        public string QueryName { get; set; } = string.Empty;

        public string ModuleName { get; set; } = string.Empty;

        public string DocumentName { get; set; } = string.Empty;
    }
}
