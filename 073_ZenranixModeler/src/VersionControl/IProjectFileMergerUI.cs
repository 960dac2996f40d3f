/*
 * Checks whether the file of a given project is in conflict and returns a bool.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.VersionControl
{
    public interface IProjectFileMergerUI
    {
        bool CheckProjectFileConflicted(IProject project);
    }
}
