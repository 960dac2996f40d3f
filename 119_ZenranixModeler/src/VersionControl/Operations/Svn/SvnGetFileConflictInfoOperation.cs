/*
 * Gets conflict information for a project file by passing its path to the injected action and
 * returning the action's result unchanged. No exceptions are handled here.
 */
using System;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Actions;

namespace Zenranix.Modeler.VersionControl.Operations.Svn;

[Service]
internal class SvnGetFileConflictInfoOperation : ISvnGetFileConflictInfoOperation
{
    private readonly ISvnGetFileConflictInfoAction svnGetFileConflictInfoAction;

    public SvnGetFileConflictInfoOperation(ISvnGetFileConflictInfoAction svnGetFileConflictInfoAction)
    {
        this.svnGetFileConflictInfoAction = svnGetFileConflictInfoAction;
    }

    /// <summary>
    /// The signature names the general IGetFileConflictInfoOperation interface with Svn, not the
    /// SVN-specific interface this class implements.
    /// </summary>
    public (Type, VersionControlSystem) Signature => (typeof(IGetFileConflictInfoOperation), VersionControlSystem.Svn);

    public Result<FileConflictInfo> Execute(string projectFilePath)
    {
        return svnGetFileConflictInfoAction.Execute(projectFilePath);
    }
}
