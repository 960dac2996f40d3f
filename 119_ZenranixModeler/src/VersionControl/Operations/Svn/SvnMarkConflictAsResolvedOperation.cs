/*
 * Marks a conflicted path in the local working copy as resolved, using a short-lived local SVN
 * client. Any exception is wrapped in a failed Result, so callers see success only when the
 * resolve call returned normally.
 */
using System;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Svn;

namespace Zenranix.Modeler.VersionControl.Operations.Svn
{
    [Utility.Service]
    internal class SvnMarkConflictAsResolvedOperation : ISvnMarkConflictAsResolvedOperation
    {
        private readonly ISvnLocalClientFactory svnLocalClientFactory;

        /// <summary>
        /// The signature names IMarkConflictAsResolvedOperation, not the SVN-specific interface
        /// that the class implements.
        /// </summary>
        public (Type Interface, VersionControlSystem VersionControlSystem) Signature => (typeof(IMarkConflictAsResolvedOperation), VersionControlSystem.Svn);

        public SvnMarkConflictAsResolvedOperation(ISvnLocalClientFactory svnLocalClientFactory)
        {
            this.svnLocalClientFactory = svnLocalClientFactory;
        }

        public Result Execute(string projectFilePath)
        {
            try
            {
                using var svnClient = svnLocalClientFactory.CreateLocalClient();
                svnClient.Resolved(projectFilePath);
                return Result.Success();
            }
            catch (Exception ex)
            {
                return Result.Failure(ex);
            }
        }
    }
}
