/*
 * Abstract base for how a DatabaseConnection supplies its connection details, with ConnectionParts
 * and ConnectionString as the shown subclasses.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DatabaseConnector
{
    [
        ModelClass("DatabaseConnector", "ConnectionInput", SdkName = "DatabaseConnector$ConnectionInput")
    ]
    public abstract class ConnectionInput : DocumentObject<DatabaseConnection>
    {
        protected ConnectionInput (DatabaseConnection container) : base(container)
        {
        }
    }
}
