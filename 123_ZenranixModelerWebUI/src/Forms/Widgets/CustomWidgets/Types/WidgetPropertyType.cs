/*
 * Describes one property of a widget object type: key, category, caption, description, an
 * IsDefault flag and an optional WidgetValueType. Assigning ValueType also sets that value type's
 * Container to this property, so the object tree stays linked from child to parent. The class also
 * keeps a set of referring properties in memory; it carries no ModelProperty attribute. IsEqualTo
 * gives deep value equality, which WidgetObjectType.IsEqualTo relies on through
 * PropertyTypeComparer.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.ModelSDK.CustomWidgets;
using System.Collections.Generic;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.Types
{
    [ModelClass("CustomWidgets", "WidgetPropertyType", SdkName = "CustomWidgets$WidgetPropertyType")]
    public sealed class WidgetPropertyType : DocumentObject<WidgetObjectType>, IWidgetPropertyType
    {
        public const string DEFAULT_KEY = "";
        public const string DEFAULT_CATEGORY = "";
        public const string DEFAULT_CAPTION = "";
        public const string DEFAULT_DESCRIPTION = "";
        public const bool DEFAULT_IS_DEFAULT = false;

        private string key;

        private string category;

        private string caption;

        private string description;

        private bool isDefault;

        /// <summary>
        /// Null until assigned, because the ModelProperty for ValueType is marked Optional.
        /// </summary>
        private WidgetValueType valueType;

        /// <summary>
        /// Deep equality that includes ValueType. Two null ValueTypes count as equal; a null and a
        /// non-null ValueType do not.
        /// </summary>
        internal bool IsEqualTo(WidgetPropertyType that)
        {
            // The Key, Category, Caption, Description and IsDefault checks are ordinal string and
            // bool comparisons. The ValueType check recurses into WidgetValueType.IsEqualTo.
            return Key == that.Key &&
                Category == that.Category &&
                Caption == that.Caption &&
                Description == that.Description &&
                IsDefault == that.IsDefault &&
                (ValueType == null ? that.ValueType == null : ValueType.IsEqualTo(that.ValueType));
        }

        /// <summary>
        /// The four strings start empty, IsDefault starts false and ValueType starts null.
        /// </summary>
        public WidgetPropertyType(WidgetObjectType container) : base(container)
        {
            this.key = DEFAULT_KEY;
            this.category = DEFAULT_CATEGORY;
            this.caption = DEFAULT_CAPTION;
            this.description = DEFAULT_DESCRIPTION;
            this.isDefault = DEFAULT_IS_DEFAULT;
            this.valueType = null;
        }

        [ModelProperty("PropertyKey", SdkName = "key")]
        public string Key
        {
            get { return this.key; }
            set { this.key = value; }
        }

        [ModelProperty("Category", SdkName = "category")]
        public string Category
        {
            get { return this.category; }
            set { this.category = value; }
        }

        [ModelProperty("Caption", SdkName = "caption")]
        public string Caption
        {
            get { return this.caption; }
            set { this.caption = value; }
        }

        [ModelProperty("Description", SdkName = "description")]
        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }

        [ModelProperty("IsDefault", SdkName = "isDefault")]
        public bool IsDefault
        {
            get { return this.isDefault; }
            set { this.isDefault = value; }
        }

        [ModelProperty("ValueType", SdkName = "valueType", Optional = true)]
        public WidgetValueType ValueType
        {
            get { return this.valueType; }
            // A non-null value gets this property as its Container. Assigning null only clears the
            // field, and the value type assigned before keeps its Container pointing at this
            // property.
            set
            {
                this.valueType = value;
                if (value != null)
                {
                    value.Container = this;
                }
            }
        }

        /// <summary>
        /// A HashSet, so adding the same property twice keeps a single entry. It has no
        /// ModelProperty attribute, unlike the stored values.
        /// </summary>
        private readonly ISet<WidgetPropertyType> referringProperties = new HashSet<WidgetPropertyType>();

        /// <summary>
        /// Exposes the live set as an IEnumerable, so callers see entries added later.
        /// </summary>
        public IEnumerable<WidgetPropertyType> ReferringProperties { 
            get
            {
                return this.referringProperties;
            }
        } 

        internal void AddReferringProperty(WidgetPropertyType referringProperty)
        {
            this.referringProperties.Add(referringProperty);
        }
        /// <summary>
        /// The setter casts to WidgetValueType. Another IWidgetValueType implementation throws
        /// InvalidCastException; null passes through and clears the value.
        /// </summary>
        IWidgetValueType IWidgetPropertyType.ValueType
        {
            get { return this.ValueType; }
            set { this.ValueType = (WidgetValueType) value; }
        }

        /// <summary>
        /// Gives the SDK the owning WidgetObjectType as IWidgetObjectType.
        /// </summary>
        IWidgetObjectType ModelSDK.Structures.IElement<IWidgetObjectType>.Container
        {
            get
            {
                return this.Container;
            }
        }
    }
}
