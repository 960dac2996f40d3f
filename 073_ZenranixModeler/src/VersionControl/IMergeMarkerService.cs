/*
 * Declares creating, deleting and checking for a merge marker, each addressed either by a project
 * or by a directory path.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl
{
    public interface IMergeMarkerService
    {
        void Create(IProject project);
        void Create(string projectDir);
        void Delete(IProject project);
        void Delete(string projectDirectory);
        bool MarkerExists(IProject project);
        bool MarkerExists(string projectDirectory);
    }
}
