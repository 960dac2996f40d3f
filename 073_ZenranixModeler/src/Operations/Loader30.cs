/*
 * Opens the database at a file path and loads its Project root, turning each outcome into a
 * LoadResult. A loaded project gives Success, a null project gives Cancelled, and any exception
 * gives Error with that exception. The debug log is read inside the Database.Do callback, while
 * the database is still open.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Operations
{
	internal static class Loader30
	{
		public static LoadResult DoLoad(IProgressInfo info, string filePath, bool debugLogEnabled = false)
		{
			LoadResult result;
			try
			{
				result = Database.Do<LoadResult>(filePath, false, delegate(IDatabase database)
				{
					database.Log.Enabled = debugLogEnabled;
					Project project = database.Load<Project>(info, new Dictionary<Guid, IStorageUnit>(), true);
					// A null project is reported as Cancelled, not as an error.
					if (project == null)
					{
						return new LoadResult(LoadResultStatus.Cancelled, null, null);
					}
					// The log is shown only when debug logging was enabled for this load.
					if (debugLogEnabled)
					{
						Loader30.ShowDatabaseLogBook(database.Log.ToString());
					}
					return new LoadResult(LoadResultStatus.Success, project, null);
				});
			}
			catch (Exception ex)
			{
				// A StorageLoadException carries a root unit, which is cast to Project and
				// returned with the error. Any other exception returns no project.
				StorageLoadException ex2 = ex as StorageLoadException;
				if (ex2 != null)
				{
					result = new LoadResult(LoadResultStatus.Error, (Project)ex2.RootUnit, ex);
				}
				else
				{
					result = new LoadResult(LoadResultStatus.Error, null, ex);
				}
			}
			return result;
		}

		private static void ShowDatabaseLogBook(string logBook)
		{
			// An empty log means nothing was recorded, so no dialog appears.
			if (logBook != "")
			{
				Utility.Dialogs.Info("There were problems while reading the database. The most likely reason for this is that the database has been created with a different version of Zenranix Studio Pro.", logBook);
			}
		}
	}
}
