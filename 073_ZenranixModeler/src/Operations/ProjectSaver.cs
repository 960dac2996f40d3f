/*
 * Writes a project to a database file in the requested format, leaving out the units whose ids are
 * listed. Any exception during the write comes back as a failure Result with the exception
 * attached. The "metadata.DisableMPRV2AutoUpgrade" property in the root context, when present, is
 * passed to the database manager as a flag.
 */
using System;
using Zenranix.Modeler.Core.State;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Operations
{
    [Service]
    internal class ProjectSaver : IProjectSaver
    {
        private readonly IDatabaseManager databaseManager;
        private readonly ILogger logger;
        private readonly IRootContext rootContext;

        public ProjectSaver(IDatabaseManager databaseManager, ILogManager logManager, IRootContext rootContext)
        {
            this.databaseManager = databaseManager;
            this.logger = logManager.GetCurrentClassLogger();
            this.rootContext = rootContext;
        }

        public Result SaveProject(IProject project, string mprFilePath, DatabaseFormat databaseFormat, System.Collections.Generic.ISet<Guid> unitsToExclude, IProgressInfo info = null)
        {
            try
            {
                LoggerUtil.Info(logger, $"Saving the project with MPR format {databaseFormat}");

                // The flag stays false unless the property exists, so Get is never called for a
                // missing key.
                bool mprV2AutoUpgradeDisabled = false;
                if (rootContext.PropertyExists("metadata.DisableMPRV2AutoUpgrade"))
                {
                    mprV2AutoUpgradeDisabled = rootContext.Get<bool>("metadata.DisableMPRV2AutoUpgrade");
                }

                // A failure in Create throws, and the catch below turns it into a failure result.
                databaseManager.Create(mprFilePath, databaseFormat, project, unitsToExclude, info, mprV2AutoUpgradeDisabled);

                return Result.Success();
            }
            catch(Exception e)
            {
                // The failure message includes the exception text, and WithException keeps the
                // exception itself for callers.
                return Result.Failure("An error occurred while saving the project: {0}", e.Message).WithException(e);
            }
        }
    }
}
