/*
 * Returns whether the working copy in a project directory is unlocked.
 */
namespace Zenranix.Modeler.VersionControl
{
    public interface IWorkingCopyLockHandlerUI
    {
        bool EnsureWorkingCopyIsNotLocked(string projectDirectory);
    }
}
