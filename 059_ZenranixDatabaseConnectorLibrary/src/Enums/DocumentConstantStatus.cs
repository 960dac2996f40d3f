/*
 * NotFound equals Unchanged and Updated equals Modified, so values cannot tell the paired names
 * apart.
 */
namespace Zenranix.DatabaseConnector.Library.Enums
{
    public enum DocumentConstantStatus
    {
        Unchanged,
        Created,
        Modified,

        NotFound = Unchanged,
        Updated = Modified
    }
}
