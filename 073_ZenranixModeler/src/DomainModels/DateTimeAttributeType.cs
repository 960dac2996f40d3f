/*
 * Defines the DateTime attribute type, which holds one undo-aware setting, LocalizeDate,
 * defaulting to true. Default values are checked by parsing against three fixed patterns, with the
 * current-date-time token expression also accepted. Validation-rule values use the same parser but
 * not the token, and report a different message. Equality and hashing both depend on LocalizeDate,
 * so two instances differ exactly when that flag differs.
 */
using System;
using System.Globalization;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
    [UINameAttribute("Date and time")]
    [ModelClass("DomainModels", "DateTimeAttributeType", SdkName = "DomainModels$DateTimeAttributeType")]
    public sealed class DateTimeAttributeType : AttributeTypeBase
    {
        public const bool DEFAULT_LOCALIZE_DATE = true;
        /// <summary>
        /// Wraps the flag in UndoAware owned by this object; it is created in the constructor with
        /// DEFAULT_LOCALIZE_DATE.
        /// </summary>
        private readonly UndoAware<bool> _localizeDate;

        public override string GetDefaultDefaultValue() => "";

        public override DataType GetDataType() => DataType.DateTime;

        public override LocalizableString Description => "A value of type DateTime represents a point in time consisting of a date and a time component accurate up to milliseconds. The property 'Localize' determines whether the date will be shown to the user in their own time zone. Use non-localized dates if the time component is not relevant.";

        protected override Result CheckNonEmptyValue(string value)
        {
            // The token is not a literal date, so it is accepted here before any parsing.
            if (value == RuntimeTokens.CURRENT_DATE_TIME_TOKEN_EXPRESSION)
            {
                return Result.Success();
            }
            return CheckNonEmptyValue(value, Resources.DateTimeCheckNonEmptyValueFailedMessage);
        }

        /// <summary>
        /// No token check here, so the current-date-time token fails in validation rules.
        /// </summary>
        protected override Result CheckNonEmptyValueForValidationRule(string value)
        {
            return CheckNonEmptyValue(value, Resources.DateTimeCheckNonEmptyValueForValidationFailedMessage);
        }

        /// <summary>
        /// Turns any exception from ParseDateTime, including one for a null value, into a failure
        /// carrying the caller's message.
        /// </summary>
        private static Result CheckNonEmptyValue(string value, LocalizableString messageIfFailed)
        {
            try
            {
                ParseDateTime(value);
            }
            catch (Exception)
            {
                return Result.Failure(messageIfFailed);
            }
            return Result.Success();
        }

        public static DateTime ParseDateTime(string value)
        {
            // Trims, then requires an exact match to one pattern: date with hours, minutes and
            // seconds, date with hours and minutes, or date only. A single-digit month or a
            // day-first order fails. A null provider means the current culture's format info is
            // used.
            return DateTime.ParseExact(value.Trim(), new[] { "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd" }, null, DateTimeStyles.None);
        }

        public override bool Equals(object obj) => Equals(obj as DateTimeAttributeType);
        /// <summary>
        /// Equal only when LocalizeDate matches; null or another type gives false.
        /// </summary>
        public bool Equals(DateTimeAttributeType other)
        {
            return other != null && LocalizeDate == other.LocalizeDate;
        }
        public override int GetHashCode() => HashCode.Combine(nameof(DateTimeAttributeType), LocalizeDate);

        public DateTimeAttributeType() : this(null)
        {
        }

        public DateTimeAttributeType(IDocumentObject container) : base(container)
        {
            _localizeDate = new UndoAware<bool>(this, DEFAULT_LOCALIZE_DATE);
        }

        /// <summary>
        /// Reads and writes go through the undo-aware wrapper.
        /// </summary>
        [ModelProperty(SdkName = "localizeDate")]
        public bool LocalizeDate
        {
            get { return _localizeDate.Value; }
            set { _localizeDate.Value = value; }
        }

        public override string GetHelpPageName()
        {
            return "attributes";
        }
    }
}
