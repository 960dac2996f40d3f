/*
 * Loads a project from a database file and reports the outcome as a LoadResult instead of
 * throwing. A loaded project gives Success, a null project gives Cancelled, and an exception gives
 * Error along with the exception. With debug logging on, the database log is shown after a
 * successful load.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Operations
{
    [Service]
    internal class ProjectFileLoader : IProjectFileLoader
    {
        public LoadResult Load(IProgressInfo info, string filePath, bool debugLogEnabled = false)
        {
            try
            {
                return Database.Do(filePath, false, database =>
                {
                    database.Log.Enabled = debugLogEnabled;
                    // The project is loaded in read-only mode, and a new empty dictionary is
                    // passed in for each load.
                    var project = database.Load<Projects.Project>(info, new Dictionary<Guid,IStorageUnit>(), inReadOnlyMode: true);
                    // A null project is reported as Cancelled rather than as an error.
                    if (project == null)
                    {
                        return new LoadResult(LoadResultStatus.Cancelled, null, null);
                    }
                    if (debugLogEnabled)
                    {
                        ShowDatabaseLogBook(database.Log.ToString());
                    }
                    return new LoadResult(LoadResultStatus.Success, project, null);
                });
            }
            catch (Exception e)
            {
                // A storage load failure still hands back its root unit as the project, so callers
                // get that unit along with the error.
                if (e is Storage.Exceptions.StorageLoadException exception)
                {
                    return new LoadResult(LoadResultStatus.Error, (Projects.Project)exception.RootUnit, e);
                }
                return new LoadResult(LoadResultStatus.Error, null, e);
            }
        }

        private static void ShowDatabaseLogBook(string logBook)
        {
            // An empty log means there is nothing to report, so no dialog is shown.
            if (logBook != "")
            {
                Dialogs.Info("There were problems while reading the database. The most likely reason for this is that the database has been created with a different version of Zenranix Studio Pro.", logBook);
            }
        }
    }
}
