/*
 * A case value that labels a flow with a plain string, compared by that string alone. Equality and
 * hashing depend only on Value, so two separate instances with the same text count as the same
 * case; SequenceFlow relies on this when it checks for duplicates. For flows leaving an exclusive
 * split whose condition type is an enumeration, it reports a reference to the enumeration value
 * that has the same name.
 */
using System.Diagnostics.CodeAnalysis;

using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Storage;


namespace Zenranix.Modeler.Microflows
{
    [ModelClass("Microflows", "EnumerationCase", SdkName = "Microflows$EnumerationCase")]
    public sealed class EnumerationCase : CaseValue, IHasUsages
    {
        /// <summary>
        /// Used by the private constructor, so an instance built through that path starts with an
        /// empty value.
        /// </summary>
        public const string DEFAULT_VALUE = "";

        private string _value;

        [ModelProperty("Value", RetentionType.EmbeddedReadonly, SdkName = "value")]
        public string Value { get { return _value; } private set { _value = value; } }

        /// <summary>
        /// This is also the string representation exposed by CaseValue. It is null if the public
        /// constructor was given null.
        /// </summary>
        public override string ToString()
        {
            return Value;
        }

        [UsedImplicitly]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "container", Justification = "Auto-implemented")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Known bug; The checker is not able to find out the object must be disposed when returning from a chain of constructors")]
        private EnumerationCase(SequenceFlow container)
            : this(container, DEFAULT_VALUE)
        { }

        public EnumerationCase(SequenceFlow container, string value)
            : base(container)
        {
            _value = value;
        }

        private bool Equals(EnumerationCase other)
        {
            return string.Equals(Value, other.Value);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The type must match exactly, so an object of any other type is never equal, even
            // when its ToString gives the same text.
            if (obj.GetType() != typeof(EnumerationCase)) return false;
            return Equals((EnumerationCase)obj);
        }

        public override int GetHashCode()
        {
            // A null Value hashes to 0, which stays consistent with Equals, where two null values
            // compare equal.
            return Value == null ? 0 : Value.GetHashCode();
        }

        #region IHasUsages Members

        public void CollectUsages(AddUsageCallback addUsage)
        {
            // Empty text and the literal strings "(empty)", "true" and "false" are not treated as
            // enumeration values. The comparison is ordinal and case-sensitive, so "True" would
            // still go on to the lookup below.
            if (string.IsNullOrEmpty(Value) ||
                Value.Equals("(empty)", System.StringComparison.Ordinal) ||
                Value.Equals("true", System.StringComparison.Ordinal) ||
                Value.Equals("false", System.StringComparison.Ordinal)) return;
            // Only flows whose origin is an exclusive split can refer to an enumeration value; any
            // other origin adds nothing.
            var split = Container.Origin as ExclusiveSplit;
            if (split == null) return;

            // A condition type with no enumeration id, such as a boolean, adds no usage.
            EnumerationIdentifier typeId = split.ConditionType.EnumerationId;
            if (typeId != null)
            {
                addUsage(this, new EnumerationValueIdentifier(typeId, Value), reference: true);
            }
        }

        #endregion

        public override string GetHelpPageName()
        {
            return "sequence-flow";
        }
    }
}
