/*
 * Shrinks a versioned project file when enough of it is free space. Vacuum logs an error and
 * returns for a missing file, and throws for a file that is not version controlled. It then
 * measures free space with GetUnusedSpace and calls the repository's vacuum only at or above the
 * threshold. The vacuum runs inside an analytics scope that records success or the error.
 */
using System;
using System.IO;
using Zenranix.Modeler.Analytics.Scoped;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope.Abstract;
using Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope;
using ILogger = Zenranix.Modeler.Utility.Logging.ILogger;
using LogLevel = Zenranix.Modeler.Utility.Logging.LogLevel;

namespace Zenranix.Modeler.Storage.Operations
{
    [Service]
    internal class VacuumService : IVacuumService
    {
        /// <summary>
        /// 5 * 1024 * 1024 = 5,242,880 bytes.
        /// </summary>
        private const long UNUSED_SPACE_THRESHOLD = 5242880; //5MB

        private readonly IMprRepository mprRepository;
        private readonly ILogManager logManager;
        private readonly IGitVersionControlAnalyticsScopeFactory gitVersionControlAnalyticsScopeFactory;
        private readonly OnlineServices.IOnlineServicesManager onlineServicesManager;
        /// <summary>
        /// Fetches the logger from the log manager on each access instead of caching it.
        /// </summary>
        private ILogger Logger => logManager.GetCurrentClassLogger();

        public VacuumService(
            IMprRepository mprRepository,
            ILogManager logManager,
            IGitVersionControlAnalyticsScopeFactory gitVersionControlAnalyticsScopeFactory,
            OnlineServices.IOnlineServicesManager onlineServicesManager
        )
        {
            this.mprRepository = mprRepository;
            this.logManager = logManager;
            this.gitVersionControlAnalyticsScopeFactory = gitVersionControlAnalyticsScopeFactory;
            this.onlineServicesManager = onlineServicesManager;
        }

        public void Vacuum(string filePath)
        {
            if (!File.Exists(filePath))
            {
                LoggerUtil.Error(Logger, $"Cannot perform vaccum on non exisiting file: [{filePath}]");
                return;
            }

            if (!onlineServicesManager.IsVersionControlled(filePath))
            {
                throw new InvalidOperationException("Vacuum is not enabled on non versioned controlled applications.");
            }

            var unusedSpace = GetUnusedSpace(filePath);

            // Exactly 5,242,880 unused bytes still runs the vacuum; only a strictly smaller amount
            // returns.
            if (UNUSED_SPACE_THRESHOLD > unusedSpace)
            {
                return;
            }

            Logger.Log(LogLevel.Info, "Vacuum required, found ({unusedSpaceBefore}) bytes of unused space in the project");

            var vacuumScope = gitVersionControlAnalyticsScopeFactory.OpenVacuumOperationScope(unusedSpace);
            try
            {
                mprRepository.Vacuum(filePath);
                vacuumScope.AcceptSuccess();
            }
            catch (Exception ex)
            {
                // Failures are recorded on the scope and logged but not rethrown, so callers see
                // Vacuum return normally.
                vacuumScope.AcceptError(new VersionControlError(ex));
                LoggerUtil.ErrorException(Logger, "An exception occured while trying to vacuum a project.", ex);
            }
        }

        private long GetUnusedSpace(string filePath)
        {
            var freelist = Convert.ToInt64(mprRepository.ReadPragma(filePath, PragmaStatements.FreeListCount));
            var pageSize = Convert.ToInt64(mprRepository.ReadPragma(filePath, PragmaStatements.PageSize));
            // Multiplies free pages by page size. For example, 2,000 free pages of 4,096 bytes
            // give 8,192,000 bytes, above the threshold, while 1,000 pages give 4,096,000 bytes
            // and skip the vacuum.
            return freelist * pageSize;
        }
    }
}
