/*
 * Describes one action variable of a widget value type: a key, a return-type enum value and a
 * caption, each kept in a field and exposed as a ModelProperty under its SDK name. GetDataType
 * turns the enum value into the modeler's DataType. IsEqualTo compares the three values, and
 * WidgetTypeComparers.ActionVariableComparer uses it to compare variables by value.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.ModelSDK.CustomWidgets;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.Types
{
    [ModelClass("CustomWidgets", "WidgetActionVariable", SdkName = "CustomWidgets$WidgetActionVariable")]
    public sealed class WidgetActionVariable : DocumentObject<WidgetValueType>, IWidgetActionVariable
    {
        public const string DEFAULT_KEY = "";
        public const WidgetReturnTypeEnum DEFAULT_TYPE = WidgetReturnTypeEnum.None;
        public const string DEFAULT_CAPTION = "";

        private string key;

        private WidgetReturnTypeEnum type;

        private string caption;

        /// <summary>
        /// The SDK interface sees the container as IWidgetValueType, so this returns the typed
        /// WidgetValueType container from the base class.
        /// </summary>
        IWidgetValueType ModelSDK.Structures.IElement<IWidgetValueType>.Container
        {
            get
            {
                return this.Container;
            }
        }

        /// <summary>
        /// Only the five listed enum values map. None, which is DEFAULT_TYPE, and any other value
        /// throw ArgumentOutOfRangeException. A variable made by the private constructor therefore
        /// cannot be converted until Type is set.
        /// </summary>
        public DataType GetDataType()
        {
            switch (this.Type)
            {
                case WidgetReturnTypeEnum.Boolean:
                    return DataType.Boolean;
                case WidgetReturnTypeEnum.Integer:
                    return DataType.Integer;
                case WidgetReturnTypeEnum.DateTime:
                    return DataType.DateTime;
                case WidgetReturnTypeEnum.String:
                    return DataType.String;
                case WidgetReturnTypeEnum.Decimal:
                    return DataType.Decimal;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Value equality over Key, Type and Caption only, so the container is ignored. A null
        /// argument throws NullReferenceException; ActionVariableComparer checks for null before
        /// calling this.
        /// </summary>
        public bool IsEqualTo(WidgetActionVariable widgetActionVariable)
        {
            return
                this.Key == widgetActionVariable.Key &&
                this.Type == widgetActionVariable.Type &&
                this.Caption == widgetActionVariable.Caption;
        }

        public WidgetActionVariable(WidgetValueType container, string key, WidgetReturnTypeEnum type, string caption)
            : base(container)
        {
            this.key = key;
            this.type = type;
            this.caption = caption;
        }
        
        /// <summary>
        /// No code here calls it. It starts Key, Type and Caption at the DEFAULT_ constants, so
        /// Type begins as None.
        /// </summary>
        [UsedImplicitly]
        private WidgetActionVariable(WidgetValueType container) : this(container, DEFAULT_KEY, DEFAULT_TYPE, DEFAULT_CAPTION)
        {
        }

        [ModelProperty("Key", SdkName = "key")]
        public string Key
        {
            get { return this.key; }
            set { this.key = value; }
        }

        [ModelProperty("Type", SdkName = "type")]
        public WidgetReturnTypeEnum Type
        {
            get { return this.type; }
            set { this.type = value; }
        }

        [ModelProperty("Caption", SdkName = "caption")]
        public string Caption
        {
            get { return this.caption; }
            set { this.caption = value; }
        }
    }
}
