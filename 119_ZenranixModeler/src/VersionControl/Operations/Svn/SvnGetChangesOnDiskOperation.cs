/*
 * Returns the file changes under a project directory. The work is done by the injected action, and
 * its result is returned as is. A VersionControlException becomes an error result through the
 * exception handler.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Actions;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.Operations.Svn;

[Service]
internal class SvnGetChangesOnDiskOperation : IGetChangesOnDiskOperation
{
    private readonly ISvnExceptionHandler svnExceptionHandler;
    private readonly ISvnGetChangesOnDiskAction svnGetChangesOnDiskAction;

    public SvnGetChangesOnDiskOperation(ISvnExceptionHandler svnExceptionHandler, ISvnGetChangesOnDiskAction svnGetChangesOnDiskAction)
    {
        this.svnExceptionHandler = svnExceptionHandler;
        this.svnGetChangesOnDiskAction = svnGetChangesOnDiskAction;
    }

    public (Type, VersionControlSystem) Signature => (typeof(IGetChangesOnDiskOperation), VersionControlSystem.Svn);

    public Result<IReadOnlyList<FileChange>, VersionControlError> Execute(string projectDir)
    {
        try
        {
            // Only a VersionControlException is caught; any other exception from the action
            // reaches the caller.
            return svnGetChangesOnDiskAction.Execute(projectDir);
        }
        catch (VersionControlException e)
        {
            return NewResult.Error(svnExceptionHandler.ConvertToVersionControlError(e));
        }
    }
}
