using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI.Forms
{
    /// <summary>
    /// The value an element gives one design property of the theme (by the property's name, the
    /// key): an option, a toggle, a custom value or a group of values.
    /// </summary>
    [ModelClass("Forms", "DesignPropertyValue", SdkName = "Pages$DesignPropertyValue")]
    public sealed class DesignPropertyValue : DocumentObject<IDocumentObject>
    {
        private readonly UndoAware<string> _key;
        private readonly UndoAware<AbstractDesignPropertyValue> _value;
        private readonly UndoAware<string> _stringValue;
        private readonly UndoAware<bool> _booleanValue;

        public DesignPropertyValue(IDocumentObject container) : base(container)
        {
            _key = new UndoAware<string>(this, "");
            _value = new UndoAware<AbstractDesignPropertyValue>(this, null);
            _stringValue = new UndoAware<string>(this, "");
            _booleanValue = new UndoAware<bool>(this, false);
        }

        public DesignPropertyValue(IDocumentObject container, string key) : this(container)
        {
            _key.Value = key;
        }

        [ModelProperty("Key", RetentionType.Preserve, SdkName = "key")]
        public string Key
        {
            get { return _key.Value; }
            set { _key.Value = value; }
        }

        public string Name => Key;

        [ModelProperty("Value", RetentionType.Owned, SdkName = "value", Optional = true)]
        public AbstractDesignPropertyValue Value
        {
            get { return _value.Value; }
            set
            {
                _value.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        /// <summary>
        /// The stored option of a dropdown property before values had their own classes.
        /// </summary>
        [ModelProperty("StringValue", RetentionType.Preserve)]
        public string StringValue
        {
            get { return _stringValue.Value; }
            set { _stringValue.Value = value; }
        }

        /// <summary>
        /// The stored state of a toggle property before values had their own classes.
        /// </summary>
        [ModelProperty("BooleanValue", RetentionType.Preserve)]
        public bool BooleanValue
        {
            get { return _booleanValue.Value; }
            set { _booleanValue.Value = value; }
        }

        /// <summary>
        /// The chosen option; empty when the value is not an option.
        /// </summary>
        public string Option => (Value as OptionDesignPropertyValue)?.Option ?? "";
    }
}
