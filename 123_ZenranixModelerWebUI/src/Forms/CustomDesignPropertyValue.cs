/*
 * Stores a free-text design property value in an undo-aware string that starts empty, and builds
 * its description from the owning property's key. The Type description is the type's own
 * description. Instance and later kinds start with the container key, de-camel-cased. Only
 * Detailed appends a colon and the text.
 */
using System.Text;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI.Forms
{
    [ModelClass("Forms", "CustomDesignPropertyValue", SdkName = "Pages$CustomDesignPropertyValue")]
    public sealed class CustomDesignPropertyValue : AbstractDesignPropertyValue
    {
        public const string DEFAULT_VALUE = "";

        /// <summary>
        /// Owned by this object and read and written only through Value.
        /// </summary>
        private readonly UndoAware<string> _value;

        public override LocalizableString GetCustomDescription(DescriptionType descriptionType)
        {
            if (descriptionType == DescriptionType.Type)
            {
                return LocalizableDescription.Type(GetType());
            }
            StringBuilder stringBuilder = new StringBuilder();
            // This relies on the order of DescriptionType values: Instance and all later kinds
            // start with the de-camel-cased key of the containing property.
            if (descriptionType >= DescriptionType.Instance)
            {
                DesignPropertyValue container = base.Container;
                // A value with no container gets no key prefix, so its detailed description starts
                // with ": " followed by the text.
                if (container != null)
                {
                    stringBuilder.Append(StringUtil.DeCamelCase(container.Key, false));
                }
            }
            // Only the detailed description adds the raw text, e.g. "Font family: Arial".
            if (descriptionType == DescriptionType.Detailed)
            {
                stringBuilder.Append(": ");
                stringBuilder.Append(Value);
            }
            return Localizations.NotI18n(stringBuilder.ToString());
        }

        public override string GetCaption()
        {
            return "Custom";
        }

        public CustomDesignPropertyValue(DesignPropertyValue container)
            : base(container)
        {
            // The initial text is the empty string, the same as DEFAULT_VALUE.
            _value = new UndoAware<string>(this, "", false);
        }

        [ModelProperty("Value", RetentionType.Exclusive, SdkName = "value")]
        public string Value
        {
            get
            {
                return _value.Value;
            }
            set
            {
                _value.Value = value;
            }
        }
    }
}
