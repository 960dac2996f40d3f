/*
 * Describes a connection through separate parts (host, port and database name) as one kind of
 * ConnectionInput. Each part lives in an undo-aware field that starts from its default constant,
 * so changes join the undo history.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DatabaseConnector
{
    [
        ModelClass("DatabaseConnector", "ConnectionParts", SdkName = "DatabaseConnector$ConnectionParts")
    ]
    public sealed class ConnectionParts : ConnectionInput
    {
        public const string DEFAULT_HOST = "";
        /// <summary>
        /// Port starts at zero. Nothing in this class checks its range, so any int can be stored,
        /// including zero or negative numbers.
        /// </summary>
        public const int DEFAULT_PORT = 0;
        public const string DEFAULT_DATABASE_NAME = "";
        
        private readonly UndoAware<string> _host;
        private readonly UndoAware<int> _port;
        private readonly UndoAware<string> _databaseName;

        public ConnectionParts (DatabaseConnection container) : base(container)
        {
            _host = new UndoAware<string>(this, DEFAULT_HOST);
            _port = new UndoAware<int>(this, DEFAULT_PORT);
            _databaseName = new UndoAware<string>(this, DEFAULT_DATABASE_NAME);
        }

        [
            ModelProperty("Host", RetentionType.Persistable, SdkName = "host")
        ]
        public string Host
        {
            get => _host.Value;
            set => _host.Value = value;
        }

        [
            ModelProperty("Port", RetentionType.Persistable, SdkName = "port")
        ]
        public int Port
        {
            get => _port.Value;
            // The setter stores whatever it receives, without validation or normalisation.
            set => _port.Value = value;
        }

        [
            ModelProperty("DatabaseName", RetentionType.Persistable, SdkName = "databaseName")
        ]
        public string DatabaseName
        {
            get => _databaseName.Value;
            set => _databaseName.Value = value;
        }
    }
}
