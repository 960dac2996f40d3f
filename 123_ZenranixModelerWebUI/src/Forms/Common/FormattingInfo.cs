/*
 * Holds how a widget formats its attribute's value and serves three paths. CollectControls builds
 * the property editors, and Check reports an out-of-range precision or an empty custom pattern.
 * ToClientConfig picks the settings that fit the attribute type, and WriteProperties writes them
 * as JSON properties. Every setting is stored whatever the attribute type; only the editors and
 * the export filter them. The custom date pattern is a translatable Text, so exporting it needs a
 * language code.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Common
{
    /// <summary>
    /// How a widget shows the value of its attribute: the decimal precision and digit grouping of
    /// a number, a date as date, time, both or a custom pattern, an enumeration as text or image.
    /// </summary>
    [ModelClass("Forms", "FormattingInfo", SdkName = "Pages$FormattingInfo")]
    public sealed class FormattingInfo : DocumentObject<IDocumentObject>
    {
        /// <summary>
        /// Two decimals and no digit grouping until the user changes them.
        /// </summary>
        public const int DEFAULT_DECIMAL_PRECISION = 2;
        public const bool DEFAULT_GROUP_DIGITS = false;

        private readonly UndoAware<int> _decimalPrecision;
        private readonly UndoAware<bool> _groupDigits;
        private readonly UndoAware<EnumFormat> _enumFormat;
        private readonly UndoAware<DateFormat> _dateFormat;
        private readonly UndoAware<Text> _customDateFormat;

        public FormattingInfo(IDocumentObject container) : base(container)
        {
            _decimalPrecision = new UndoAware<int>(this, DEFAULT_DECIMAL_PRECISION);
            _groupDigits = new UndoAware<bool>(this, DEFAULT_GROUP_DIGITS);
            _enumFormat = new UndoAware<EnumFormat>(this, EnumFormat.Text);
            _dateFormat = new UndoAware<DateFormat>(this, DateFormat.Date);
            _customDateFormat = new UndoAware<Text>(this, null);
            // As with the other owned properties, the field starts null and the property then
            // installs an empty Text with this object as its container.
            CustomDateFormat = new Text(this);
        }

        [ModelProperty("DecimalPrecision", RetentionType.Persistent, SdkName = "decimalPrecision")]
        public int DecimalPrecision
        {
            get { return _decimalPrecision.Value; }
            set { _decimalPrecision.Value = value; }
        }

        [ModelProperty("GroupDigits", RetentionType.Persistent, SdkName = "groupDigits")]
        public bool GroupDigits
        {
            get { return _groupDigits.Value; }
            set { _groupDigits.Value = value; }
        }

        [ModelProperty("EnumFormat", RetentionType.Persistent, SdkName = "enumFormat")]
        public EnumFormat EnumFormat
        {
            get { return _enumFormat.Value; }
            set { _enumFormat.Value = value; }
        }

        [ModelProperty("DateFormat", RetentionType.Persistent, SdkName = "dateFormat")]
        public DateFormat DateFormat
        {
            get { return _dateFormat.Value; }
            set { _dateFormat.Value = value; }
        }

        /// <summary>
        /// The pattern (e.g. "dd-MM-yyyy") when DateFormat is Custom; translatable.
        /// </summary>
        [ModelProperty("CustomDateFormat", RetentionType.Owned, SdkName = "customDateFormat")]
        public Text CustomDateFormat
        {
            get { return _customDateFormat.Value; }
            set
            {
                _customDateFormat.Value = value;
                // A null is stored as is; Check and ToClientConfig both allow for a missing
                // pattern.
                if (value != null)
                    value.Container = this;
            }
        }

        /// <summary>
        /// The formatting controls of a widget's properties: the number format (decimal precision,
        /// digit grouping), the enumeration format and the date format (with the custom pattern,
        /// where the widget allows it), each where the widget shows such values.
        /// </summary>
        public void CollectControls(IGroup grp, bool showNumberFormat, bool showEnumFormat = false, bool showDateFormat = false, bool allowCustomDateFormat = false)
        {
            if (showNumberFormat)
            {
                // The editor's 0 to 10 range matches the range Check enforces.
                grp.AddNumericUpDown("Decimal precision", 0, 10)
                    .Get(() => DecimalPrecision)
                    .Set(v => DecimalPrecision = v)
                    .DefaultValue(DEFAULT_DECIMAL_PRECISION);
                grp.AddRadioButtonsBool("Group digits", "Yes", "No")
                    .Get(() => GroupDigits)
                    .Set(v => GroupDigits = v)
                    .DefaultValue(DEFAULT_GROUP_DIGITS);
            }

            if (showEnumFormat)
            {
                grp.AddRadioButtonsEnum<EnumFormat>("Enumeration format")
                    .Get(() => EnumFormat)
                    .Set(v => EnumFormat = v);
            }

            if (showDateFormat)
            {
                // For example, with allowCustomDateFormat false every DateFormat except Custom is
                // offered.
                var dateFormats = EnumUtil.GetValues<DateFormat>().Where(f => allowCustomDateFormat || f != DateFormat.Custom).ToList();
                grp.AddComboBoxEnum<DateFormat>("Date format", dateFormats)
                    .Get(() => DateFormat)
                    .Set(v => DateFormat = v);
                // Whether the pattern box appears is decided from DateFormat when the controls are
                // collected, and only where the widget allows custom formats.
                if (allowCustomDateFormat && DateFormat == DateFormat.Custom)
                {
                    grp.AddTextBox("Custom date format")
                        .Get(() => CustomDateFormat.CurrentText)
                        .Set(v => CustomDateFormat.CurrentText = v);
                }
            }
        }

        public void Check(IProblems problems)
        {
            // Repeats the editor's 0 to 10 range, so a value set by other means is still reported.
            if (DecimalPrecision < 0 || DecimalPrecision > 10)
                problems.LegacyAddError("The decimal precision must be between 0 and 10.").AtProperty(this, "Decimal precision");
            // A pattern of only whitespace counts as missing; a null Text is not reported here.
            if (DateFormat == DateFormat.Custom && CustomDateFormat != null && string.IsNullOrWhiteSpace(CustomDateFormat.CurrentText))
                problems.LegacyAddError("A custom date format is selected, but no pattern is given.").AtProperty(this, "Custom date format");
        }

        /// <summary>
        /// The settings that apply to the attribute type, as the client's formatter takes them;
        /// empty for types that have no formatting.
        /// </summary>
        public Dictionary<string, object> ToClientConfig(IAttributeType attributeType, string languageCode)
        {
            var config = new Dictionary<string, object>();
            // A type that matches no case yields an empty dictionary, and WriteProperties then
            // writes nothing.
            switch (attributeType)
            {
                case DecimalAttributeType _:
                    config["decimalPrecision"] = DecimalPrecision;
                    config["groupDigits"] = GroupDigits;
                    break;
                // Integers have no decimals, so only grouping is exported for them.
                case IntegerAttributeTypeBase _:
                    config["groupDigits"] = GroupDigits;
                    break;
                case DateTimeAttributeType _:
                    // For example, DateFormat.Date exports as "date"; a pattern follows only for
                    // Custom.
                    config["dateFormat"] = DateFormat.ToString().ToLowerInvariant();
                    if (DateFormat == DateFormat.Custom)
                        config["datePattern"] = CustomDateFormat?.Get(languageCode) ?? "";
                    break;
                case EnumerationAttributeType _:
                    config["enumFormat"] = EnumFormat.ToString().ToLowerInvariant();
                    break;
            }
            return config;
        }

        public void WriteProperties(JsonWriter writer, IAttr attribute, string languageCode)
        {
            // Without an attribute there is no type to format by, so nothing is written.
            if (attribute == null)
                return;
            foreach (var setting in ToClientConfig(attribute.Type, languageCode))
            {
                // Writes bare name and value pairs into the object the caller has open; the caller
                // writes the surrounding braces.
                writer.WritePropertyName(setting.Key);
                writer.WriteValue(setting.Value);
            }
        }
    }
}
