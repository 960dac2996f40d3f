/*
 * Stores one key/value entry attached to a database connection, keeping both the key and the value
 * in undo-aware fields so edits can be undone. The value is an abstract object, and assigning it
 * also points that value's Container back at this entry, so the property that holds a value also
 * owns it.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DatabaseConnector
{
    [
        ModelClass("DatabaseConnector", "AdditionalProperty", SdkName = "DatabaseConnector$AdditionalProperty")
    ]
    public sealed class AdditionalProperty : DocumentObject<DatabaseConnection>
    {
        public const string DEFAULT_KEY = "";

        private readonly UndoAware<string> _key;
        private readonly UndoAware<AdditionalPropertyValue> _value;

        public AdditionalProperty (DatabaseConnection container) : base(container)
        {
            _key = new UndoAware<string>(this, DEFAULT_KEY);
            _value = new UndoAware<AdditionalPropertyValue>(this);
        }

        [
            ModelProperty("Key", RetentionType.Persistable, SdkName = "key")
        ]
        public string Key
        {
            get => _key.Value;
            set => _key.Value = value;
        }

        [
            ModelProperty("Value", RetentionType.Persistable, SdkName = "value", Optional = true)
        ]
        public AdditionalPropertyValue? Value
        {
            get => _value.Value;
            set
            {
                _value.Value = value;
                // A null value is stored as is, and only a non-null value gets its Container
                // reassigned.
                if (value != null)
                    value.Container = this;
            }
        }
    }
}
