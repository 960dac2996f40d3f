/*
 * Reverts a project through a single call that takes no parameters.
 */
namespace Zenranix.Modeler.VersionControl
{
    public interface IProjectReverter
    {
        void RevertProject();
    }
}
