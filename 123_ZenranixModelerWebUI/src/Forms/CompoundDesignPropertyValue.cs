/*
 * Holds a design property value made of nested named design property values, kept in an undo-aware
 * list owned by this object. SetProperties replaces the list's whole contents, and the description
 * and caption are fixed text rather than built from the children.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI.Forms
{
    [ModelClass("Forms", "CompoundDesignPropertyValue", SdkName = "Pages$CompoundDesignPropertyValue")]
    public sealed class CompoundDesignPropertyValue : AbstractDesignPropertyValue
    {
        /// <summary>
        /// Created once in the constructor and only ever mutated, so callers holding Properties
        /// keep seeing the current entries.
        /// </summary>
        private readonly UndoAwareList<DesignPropertyValue> properties;

        public override LocalizableString GetCustomDescription(DescriptionType descriptionType)
        {
            return Localizations.NotI18n("[]");
        }

        public void SetProperties(IEnumerable<DesignPropertyValue> properties)
        {
            // Clearing before adding makes this a full replacement rather than an append.
            Properties.Clear();
            Properties.AddRange(properties);
        }

        public override string GetCaption()
        {
            return "Compound";
        }

        public CompoundDesignPropertyValue(DesignPropertyValue container) : base(container)
        {
            properties = new UndoAwareList<DesignPropertyValue>(this);
        }

        [ModelProperty("Properties", RetentionType.Exclusive, SdkName = "properties")]
        public IList<DesignPropertyValue> Properties
        {
            get
            {
                return properties;
            }
        }
    }
}
