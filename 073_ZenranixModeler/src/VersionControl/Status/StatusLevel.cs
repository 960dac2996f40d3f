/*
 * Levels of detail for status: project, document or single object.
 */
namespace Zenranix.Modeler.VersionControl.Status
{
    public enum StatusLevel
    {
        Project,
        Document,
        Object
    }
}
