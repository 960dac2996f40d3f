/*
 * Gets conflict information for a project file under SVN, returning a Result where the Git action
 * returns an Option.
 */
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;
using SharpSvn;

namespace Zenranix.Modeler.VersionControl.Actions
{
    internal interface ISvnGetFileConflictInfoAction
    {
        Result<FileConflictInfo> Execute(string projectFilePath);
    }
}
