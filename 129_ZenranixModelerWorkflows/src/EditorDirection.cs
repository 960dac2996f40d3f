/*
 * A two-valued direction, before or after, for use by editor code.
 */
namespace Zenranix.Modeler.Workflows
{
    public enum EditorDirection
    {
        Before,
        After,
    }
}
