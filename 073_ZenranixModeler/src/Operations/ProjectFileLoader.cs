/*
 * Loads a project from a file through the database manager and reports the outcome as a LoadResult
 * instead of throwing. A cancelled load gives Cancelled with no project. A successful load gets
 * the file path set and returns Success. Any exception gives Error. A StorageLoadException also
 * carries the partly loaded root project, and when debug logging is on, a non-empty database log
 * is shown in an info dialog.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Operations
{
    [Service]
    internal class ProjectFileLoader : IProjectFileLoader
    {
        private readonly IDatabaseManager databaseManager;
        private readonly IDialogs dialogs;

        public ProjectFileLoader(IDatabaseManager databaseManager, IDialogs dialogs)
        {
            this.databaseManager = databaseManager;
            this.dialogs = dialogs;
        }

        public LoadResult Load(IProgressInfo info, string filePath, bool debugLogEnabled = false)
        {
            try
            {
                return databaseManager.Do(filePath, database =>
                {
                    database.Log.Enabled = debugLogEnabled;
                    // A fresh dictionary is passed on each load.
                    var project = database.Load<Project>(info, new Dictionary<Guid, IStorageUnit>());

                    if (project == null) // Load was cancelled
                        return new LoadResult(LoadResultStatus.Cancelled, null, null);

                    // The log dialog appears only on a successful, uncancelled load.
                    if (debugLogEnabled)
                        ShowDatabaseLogBook(database.Log.ToString());

                    // The path is set only after loading, so a cancelled or failed load never gets
                    // one.
                    project.FilePath = filePath;

                    return new LoadResult(LoadResultStatus.Success, project, null);
                });
            }
            catch (Exception e)
            {
                // The root unit read before the failure is cast to Project, so callers can still
                // inspect it next to the exception.
                if (e is StorageLoadException loadException)
                    return new LoadResult(LoadResultStatus.Error, (Project)loadException.RootUnit, e);

                return new LoadResult(LoadResultStatus.Error, null, e);
            }
        }

        private void ShowDatabaseLogBook(string logBook)
        {
            // An empty log means nothing went wrong, so no dialog opens.
            if (logBook != "")
                dialogs.Info("There were problems while reading the database. The most likely reason for this is that the database has been created with a different version of Zenranix Studio Pro.", Localizations.NotI18n(logBook));
        }
    }
}
