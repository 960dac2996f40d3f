/*
 * Reads a project's root unit ID by running a query through the database manager and capturing the
 * result in a local variable; the result stays None unless the callback runs.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Storage.Operations
{
    [Service]
    public class RootIdRetriever : IRootIdRetriever
    {
        private readonly IDatabaseManager databaseManager;

        public RootIdRetriever(IDatabaseManager databaseManager)
        {
            this.databaseManager = databaseManager;
        }

        public Option<Guid> GetRootId(string projectFilePath)
        {
            Option<Guid> result = Option.None;
            databaseManager.Do(projectFilePath, db => result = db.RetrieveRootId());
            return result;
        }
    }
}
