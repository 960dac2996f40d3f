/*
 * Reads a map from unit ID to stored contents hash for a project by running a query through the
 * database manager; the result stays null unless the callback runs.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Storage.Operations
{
    [Zenranix.Modeler.Utility.Service]
    internal class UnitHashRetriever : IUnitHashRetriever
    {
        private readonly IDatabaseManager databaseManager;

        public UnitHashRetriever(IDatabaseManager databaseManager)
        {
            this.databaseManager = databaseManager;
        }

        public Dictionary<Guid, string> RetrieveUnitHashes(string projectFilePath)
        {
            Dictionary<Guid, string> result = null;
            databaseManager.Do(projectFilePath, db => result = db.RetrieveUnitHashes());
            return result;
        }
    }
}
