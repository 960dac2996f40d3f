/*
 * Describes a connection through a single connection string, the alternative to ConnectionParts as
 * a ConnectionInput. The text is kept in an undo-aware field that starts from DEFAULT_VALUE.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DatabaseConnector
{
    [
        ModelClass("DatabaseConnector", "ConnectionString", SdkName = "DatabaseConnector$ConnectionString")
    ]
    public sealed class ConnectionString : ConnectionInput
    {
        public const string DEFAULT_VALUE = "";
        
        private readonly UndoAware<string> _value;

        public ConnectionString (DatabaseConnection container) : base(container)
        {
            _value = new UndoAware<string>(this, DEFAULT_VALUE);
        }

        [
            ModelProperty("Value", RetentionType.Persistable, SdkName = "value")
        ]
        public string Value
        {
            get => _value.Value;
            // Stores the text exactly as given, with no parsing or validation.
            set => _value.Value = value;
        }
    }
}
