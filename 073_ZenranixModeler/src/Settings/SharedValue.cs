/*
 * Holds a setting value kept in the model itself. GetValue and GetDisplayValue both return the
 * stored text and ignore the secret manager and key.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Settings
{
    [ModelClass("Settings", "SharedValue", SdkName = "Settings$SharedValue")]
    public sealed class SharedValue : SharedOrPrivateValue
    {
        public const string DEFAULT_VALUE = "";

        private readonly UndoAware<string> _value;

        public override string GetValue(ISecretManager secretManager, SecretManagerKey key) => Value;

        public override string GetDisplayValue(ISecretManager secretManager, SecretManagerKey key) => Value;

        public SharedValue (IDocumentObject container, string value) : base (container)
        {
            _value = new UndoAware<string>(this, value);
        }

        /// <summary>
        /// Builds an instance from only a container, starting from the empty DEFAULT_VALUE. Nothing
        /// in this code calls it directly.
        /// </summary>
        [UsedImplicitly]
        private SharedValue (IDocumentObject container)
            : this(container, DEFAULT_VALUE)
        {}

        [ModelProperty("Value", RetentionType.Always, SdkName = "value")]
        public string Value
        {
            get { return _value.Value; }
            set { _value.Value = value; }
        }
    }
}
