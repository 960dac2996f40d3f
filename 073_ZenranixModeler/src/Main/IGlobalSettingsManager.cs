/*
 * Loads and saves GlobalSettings through a database connector that is supplied on each call.
 */
using Zenranix.Modeler.Storage.DbConnectors;

namespace Zenranix.Modeler.Main
{
    internal interface IGlobalSettingsManager
    {
        GlobalSettings Load(IDbConnector db);

        void SaveGlobalSettings(IDbConnector db, GlobalSettings globalSettings);
    }
}
