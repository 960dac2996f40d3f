/*
 * Defines the identifier type for constants and the modal properties form that edits one constant:
 * its name, documentation, data type, default value and whether it is exposed to the client. The
 * form builds its controls from getter and setter pairs. Name edits wait in a field until
 * BeforeCommit renames the element, while the other edits write straight to the element. Changing
 * the data type calls OnDataTypeChanged, which converts the stored default value string to the new
 * kind so that the editor chosen by AddValueControl can read it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.DataTypes;
using Zenranix.Modeler.Common.Editors;
using Zenranix.Modeler.Integration.DataContract;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Constants
{
    /// <summary>
    /// Identifies a constant by its module and its name within that module.
    /// </summary>
    [UIName("Constant")]
    public class ConstantIdentifier : NamedDocumentIdentifier<ConstantIdentifier, IConstant>
    {
        public ConstantIdentifier(ModuleIdentifier moduleId, string constantName) : base(moduleId, constantName)
        {
        }
    }

    class ConstantForm : DocumentObjectModalPropertiesSpec<IConstant>
    {
        string newName;
        readonly DataTypeFormPart dataTypeFormPart;

        public ConstantForm(IConstant constant) : base(constant)
        {
            // The name is copied into a field instead of being bound to the element, so a rename
            // happens only through BeforeCommit.
            newName = constant.Name;
            // The type picker offers only the kinds that Constant.GetAllowedTypes reports.
            dataTypeFormPart = new DataTypeFormPart(
                Element,
                Element.DataType,
                Constant.GetAllowedTypes().Select(dt => dt.Kind).ToList());
            dataTypeFormPart.DataTypeChanged += OnDataTypeChanged;
        }

        public override void CollectControls(IGroup grp, IUIFrameworkControl control)
        {
            var settingsGroup = grp.AddGroupBox("Common");

            settingsGroup.AddTextBox("Name")
                .Get(() => newName)
                .Set(v => newName = v);

            settingsGroup.AddMultilineTextBox("Documentation", 5)
                .Get(() => Element.Documentation)
                .Set(v => Element.Documentation = v);

            dataTypeFormPart.CollectControls(grp.AddGroupBox("Type"));

            var valueGroup = grp.AddGroupBox("Value");

            // The editor for the default value depends on the data type as it is when the controls
            // are collected.
            AddValueControl(
                valueGroup,
                "Default value",
                Element.DataType,
                () => Element.DefaultValue,
                v => Element.DefaultValue = v);

            valueGroup.AddRadioButtonsBool(
                "Exposed to client",
                    "Yes",
                    "No")
                .Get(() => Element.ExposedToClient)
                .Set(v => Element.ExposedToClient = v)
                .DefaultValue(false);

            // The warning label appears only if the setting is already on when the controls are
            // built.
            if (Element.ExposedToClient)
            {
                valueGroup
                    .AddLabel(
                        "This constant's value will be sent to the client in plain text to be accessible from pages and nanoflows. Do not enable this setting for constants containing sensitive data, such as passwords.")
                    .IndentControlMargin();
            }
        }

        void OnDataTypeChanged()
        {
            // The new type is applied first because UpdateValue converts the old value string
            // according to it.
            Element.DataType = dataTypeFormPart.GetDataType();
            Element.DefaultValue = UpdateValue(Element.DataType, Element.DefaultValue);
        }

        /// <summary>
        /// Rewrites a default value string in the canonical form for the given kind. Boolean,
        /// Integer, Float and Decimal use the validator's Value without checking Successful, while
        /// DateTime falls back to the current time.
        /// </summary>
        static string UpdateValue(DataType dataType, string value)
        {
            switch (dataType.Kind)
            {
                case DataTypeKind.Boolean:
                    return Constant.ValidateBoolean(value).Value
                        ? "True"
                        : "False";
                case DataTypeKind.DateTime:
                    var validateResult = Constant.ValidateDateTime(value);
                    // Text that cannot be parsed is replaced by the current time, written in the
                    // "s" sortable pattern, which has no fractional seconds and no time zone.
                    return (validateResult.Successful ? validateResult.Value : DateTime.Now).ToString("s");
                case DataTypeKind.Integer:
                    return Constant.ValidateLong(value).Value.ToString();
                case DataTypeKind.Float:
                    // Invariant culture keeps a dot as the decimal separator, which is what
                    // ValidateValue's error message asks for.
                    return Constant.ValidateDouble(value).Value.ToString(CultureInfo.InvariantCulture);
                case DataTypeKind.Decimal:
                    return Constant.ValidateDecimal(value).Value.ToString(CultureInfo.InvariantCulture);
            }

            // String and any other kind keep their text unchanged.
            return value;
        }

        /// <summary>
        /// Picks an editor by data kind and converts between the editor's typed value and the
        /// stored string. Being public and static, it can bind any string value and not only this
        /// form's element.
        /// </summary>
        public static void AddValueControl(IGroup group, string controlName, DataType dataType,
            Func<string> getValue, Action<string> setValue)
        {
            switch (dataType.Kind)
            {
                case DataTypeKind.Boolean:
                    group.AddRadioButtonsBool(controlName,
                        "True",
                        "False")
                        .Get(() => getValue() == "True")
                        .Set(v => setValue(v ? "True"
                            : "False"));
                    break;
                case DataTypeKind.DateTime:
                    group.AddFormControl(controlName, new DateTimeEditController())
                        .Get(() =>
                        {
                            var dateTimeResult = Constant.ValidateDateTime(getValue());
                            return dateTimeResult.Successful ? dateTimeResult.Value : DateTime.Now;
                        })
                        .Set(v => setValue(v.ToString("s")));
                    break;
                case DataTypeKind.Integer:
                    // The full long range allows any integer constant to be entered.
                    group.AddNumericUpDownLong(controlName, long.MinValue, long.MaxValue)
                        .Get(() => Constant.ValidateLong(getValue()).Value)
                        .Set(v => setValue(v.ToString()));
                    break;
                // Float, Decimal, String and other kinds use free text, checked by ValidateValue.
                default:
                    group.AddTextBox(controlName)
                        .Get(getValue)
                        .Set(setValue)
                        .Validate(() => ValidateValue(controlName, dataType, getValue()));
                    break;
            }
        }

        /// <summary>
        /// Returns null when there is no error. Only Decimal and Float text is parsed, so every
        /// other kind passes.
        /// </summary>
        static Validation ValidateValue(string controlName, DataType dataType, string value)
        {
            const string floatSeparatorMessage = "{0} should be a floating-point number with a dot as decimal separator.";
            const string tooLargeMessage = "{0} is too large.";

            bool success = true;
            Exception exception = null;

            switch (dataType.Kind)
            {
                case DataTypeKind.Decimal:
                    var decimalResult = Constant.ValidateDecimal(value);
                    success = decimalResult.Successful;
                    exception = decimalResult.Exception;
                    break;
                case DataTypeKind.Float:
                    var doubleResult = Constant.ValidateDouble(value);
                    success = doubleResult.Successful;
                    exception = doubleResult.Exception;
                    break;
            }

            if (success)
                return null;

            // A format failure gets the dot-separator message and an overflow gets the too-large
            // message, both as blocking errors.
            if (exception is FormatException)
                return Validation.BlockingError(string.Format(floatSeparatorMessage, controlName));

            if (exception is OverflowException)
                return Validation.BlockingError(string.Format(tooLargeMessage, controlName));

            // Any other exception type from the validators is rethrown.
            throw exception;
        }

        /// <summary>
        /// The buffered name is applied here in check-and-do mode, and the rename's boolean outcome
        /// becomes the result of BeforeCommit.
        /// </summary>
        public override bool BeforeCommit()
        {
            return Element.Rename(ActionMode.CheckAndDo, newName, true);
        }
    }
}
