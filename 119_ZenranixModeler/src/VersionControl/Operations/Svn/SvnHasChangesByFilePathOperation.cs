/*
 * Reports whether a local file has pending SVN changes by asking a short-lived local client for
 * the path's status. Any exception, whether from creating the client or from the status call, is
 * returned as a failed Result with a fixed message instead of propagating.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Svn;

namespace Zenranix.Modeler.VersionControl.Operations.Svn
{
    [Utility.Service]
    internal class SvnHasChangesByFilePathOperation : IHasChangesByFilePathOperation
    {
        private readonly ISvnLocalClientFactory svnLocalClientFactory;

        public (Type Interface, VersionControlSystem VersionControlSystem) Signature => (typeof(IHasChangesByFilePathOperation), VersionControlSystem.Svn);

        public SvnHasChangesByFilePathOperation(ISvnLocalClientFactory svnLocalClientFactory)
        {
            this.svnLocalClientFactory = svnLocalClientFactory;
        }

        public Result<bool> Execute(string filePath)
        {
            try
            {
                using var svnClient = svnLocalClientFactory.CreateLocalClient();

                svnClient.GetStatus(filePath, out var statusEvents);

                // Any reported status entry counts as a change, and an empty collection gives
                // false.
                return Result.Success(statusEvents.Any());
            }
            catch (Exception ex)
            {
                return Result.Failure<bool>(ex, "An error occurred while getting changes.");
            }
        }
    }
}
