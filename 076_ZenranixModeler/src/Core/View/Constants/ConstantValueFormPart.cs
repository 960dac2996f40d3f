/*
 * Adds the value editor for a constant, choosing the control by data kind. Booleans get radio
 * buttons, date-times get a date-time picker, and other kinds get a validated text box. A
 * SecureString overload shows a password box with a toggle for numeric and text kinds. For Boolean
 * and DateTime it converts to plain strings and hands off to the string overload. Values are
 * stored as strings: "True"/"False", the sortable date pattern, or text checked by ValidateValue.
 */
using System;
using System.Security;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Constants
{
    public class ConstantValueFormPart
    {
        private readonly string controlName;
        private readonly DataType dataType;
        /// <summary>
        /// This flag is passed to the password box when the box is built; the checkbox changes the
        /// field, so the new setting shows only in controls built afterwards.
        /// </summary>
        private bool showPassword = false;

        public ConstantValueFormPart(string controlName, DataType dataType)
        {
            this.controlName = controlName;
            this.dataType = dataType;
        }

        public void CollectControls(IGroup group, Func<SecureString> getValue, Action<SecureString> setValue)
        {
            // Booleans and dates are shown in plain form without masking; their secure value is
            // converted to a string and back around the string overload.
            if (dataType.Kind == DataTypeKind.Boolean || dataType.Kind == DataTypeKind.DateTime)
            {
                CollectControls(group,
                    () => SecureStringUtil.ToUnsecuredString(getValue()),
                    v => setValue(SecureStringUtil.ToSecureString(v)));
                return;
            }

            group.AddPasswordTextBox(controlName, showPassword)
                .Get(getValue)
                .Set(setValue)
                .Validate(() => ValidateValue(controlName, dataType, SecureStringUtil.ToUnsecuredString(getValue())));

            group.AddCheckBox("Show private value").Get(() => showPassword).Set(v => showPassword = v).IndentControlMargin();
        }

        public void CollectControls(IGroup group, Func<string> getValue, Action<string> setValue)
        {
            switch (dataType.Kind)
            {
                case DataTypeKind.Boolean:
                    group.AddRadioButtonsBool(controlName, new LocalizableString("True"), new LocalizableString("False"))
                        .Get(() => getValue() == "True").Set(v => setValue(v ? "True" : "False"));
                    break;
                case DataTypeKind.DateTime:
                    group.AddFormControl(controlName,
                            new DateTimeEditController(Eto.Forms.DateTimePickerMode.DateTime,
                                Controls.DateTimePickers.DateFormat.YearMonthDay,
                                Controls.DateTimePickers.TimeFormat.H24HoursWithSeconds))
                        .Get(() =>
                        {
                            var result = Constant.ValidateDateTime(getValue());
                            // Text that does not parse as a date shows the current time, and that
                            // value is written back only if the control sets it.
                            return result.Successful ? result.Value : DateTime.Now;
                        })
                        .Set(v => setValue(v.ToString("s")));
                    break;
                default:
                    group.AddTextBox(controlName)
                        .Get(getValue)
                        .Set(setValue)
                        .Validate(() => ValidateValue(controlName, dataType, getValue()));
                    group.AddLabel(" ", 9);
                    break;
            }
        }

        /// <summary>
        /// Only Integer, Float and Decimal are checked; every other kind passes, and null means "no
        /// error".
        /// </summary>
        private static Validation ValidateValue(string controlName, DataType dataType, string value)
        {
            var successful = true;
            Exception exception = null;
            switch (dataType.Kind)
            {
                case DataTypeKind.Integer:
                    var longResult = Constant.ValidateLong(value);
                    successful = longResult.Successful;
                    exception = longResult.Exception;
                    break;
                case DataTypeKind.Float:
                    var doubleResult = Constant.ValidateDouble(value);
                    successful = doubleResult.Successful;
                    exception = doubleResult.Exception;
                    break;
                case DataTypeKind.Decimal:
                    var decimalResult = Constant.ValidateDecimal(value);
                    successful = decimalResult.Successful;
                    exception = decimalResult.Exception;
                    break;
            }

            if (successful)
            {
                return null;
            }
            Validation result;
            switch (exception)
            {
                case FormatException _:
                    // Only Integer gets the integer message; Float and Decimal parse failures both
                    // get the message about a dot as the decimal separator.
                    if (dataType == DataType.Integer)
                    {
                        result = Validation.BlockingError(controlName + " should be an integer/long number.");
                        break;
                    }
                    result = Validation.BlockingError(controlName + " should be a floating-point number with a dot as decimal separator.");
                    break;
                case OverflowException _:
                    result = Validation.BlockingError(controlName + " is too large.");
                    break;
                // An exception other than a format or overflow failure becomes no message and is
                // thrown from here instead.
                default:
                    throw exception.ThrowIfNull();
            }

            return result;
        }
    }
}
