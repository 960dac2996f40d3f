/*
 * Describes the return type of a widget value: a return-type enum value, a list flag, an entity
 * property string and an assignable-to string. Each is a ModelProperty under its SDK name.
 * IsEqualTo compares all four, and ReturnTypeComparer uses it, hashing on Type alone.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.ModelSDK.CustomWidgets;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.Types
{
    [ModelClass("CustomWidgets", "WidgetReturnType", SdkName = "CustomWidgets$WidgetReturnType")]
    public sealed class WidgetReturnType : DocumentObject<WidgetValueType>, IWidgetReturnType
    {
        public const WidgetReturnTypeEnum DEFAULT_TYPE = WidgetReturnTypeEnum.None;
        public const bool DEFAULT_IS_LIST = false;
        public const string DEFAULT_ENTITY_PROPERTY = "";
        public const string DEFAULT_ASSIGNABLE_TO = "";

        private WidgetReturnTypeEnum type;

        private bool isList;

        private string entityProperty;

        private string assignableTo;

        /// <summary>
        /// All four values must match, and the container is ignored. Two return types of the same
        /// Type with IsList true and false are unequal. The argument must not be null.
        /// </summary>
        internal bool IsEqualTo(WidgetReturnType that)
        {
            return Type == that.Type &&
                IsList == that.IsList &&
                EntityProperty == that.EntityProperty &&
                AssignableTo == that.AssignableTo;
        }

        /// <summary>
        /// Returns the base container typed as IWidgetValueType for the SDK.
        /// </summary>
        IWidgetValueType ModelSDK.Structures.IElement<IWidgetValueType>.Container
        {
            get
            {
                return this.Container;
            }
        }

        /// <summary>
        /// Stores the four values as passed, with no check; null strings are kept.
        /// </summary>
        public WidgetReturnType(WidgetValueType container, WidgetReturnTypeEnum type, bool isList, string entityProperty, string assignableTo)
           : base(container)
        {
            this.type = type;
            this.isList = isList;
            this.entityProperty = entityProperty;
            this.assignableTo = assignableTo;
        }
        
        /// <summary>
        /// No code here calls it. It starts Type as None, IsList as false and both strings as
        /// empty.
        /// </summary>
        [UsedImplicitly]
        private WidgetReturnType(WidgetValueType container) : this(container, DEFAULT_TYPE, DEFAULT_IS_LIST, DEFAULT_ENTITY_PROPERTY, DEFAULT_ASSIGNABLE_TO)
        {
        }

        [ModelProperty("Type", SdkName = "type")]
        public WidgetReturnTypeEnum Type
        {
            get { return type; }
            set { type = value; }
        }

        [ModelProperty("IsList", SdkName = "isList")]
        public bool IsList
        {
            get { return isList; }
            set { isList = value; }
        }

        [ModelProperty("EntityProperty", SdkName = "entityProperty")]
        public string EntityProperty
        {
            get { return entityProperty; }
            set { entityProperty = value; }
        }

        [ModelProperty("AssignableTo", SdkName = "assignableTo")]
        public string AssignableTo
        {
            get
            {
                return this.assignableTo;
            }
            set
            {
                this.assignableTo = value;
            }
        }
    }
}
