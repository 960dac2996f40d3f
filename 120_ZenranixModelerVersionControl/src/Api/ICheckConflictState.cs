/*
 * Conflict state that also holds the project directory and file path, with setters for the
 * revision, the project-file conflict and the conflicted paths.
 */
namespace Zenranix.Modeler.VersionControl.Api
{
    public interface ICheckConflictState : IConflictState
    {
        string ProjectDirectory { get; }

        string ProjectFilePath { get; }
        
        void SetRevision(Revision revision);

        void SetIsProjectFileConflicted(bool conflicted);

        void SetConflictedFilePaths(MprConflictInfo fileConflictInfo);
    }
}
