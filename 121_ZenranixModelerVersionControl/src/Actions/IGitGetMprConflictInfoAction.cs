/*
 * Looks up conflict information for a project file. It returns an Option, so the result may be
 * absent rather than an error.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.Actions
{
    internal interface IGitGetMprConflictInfoAction
    {
        Option<MprConflictInfo> Execute(string projectFilePath);
    }
}
