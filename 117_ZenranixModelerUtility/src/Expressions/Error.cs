/*
 * Describes a problem found in an expression: a kind, a message and the text range it covers. An
 * instance is built either from a ProblemDescription or, through LegacyFromString, from a bare
 * localizable string. Equality and hashing use the kind, the resolved Text and the range.
 */
namespace Zenranix.Modeler.Utility.Expressions
{
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Internationalization;

    public class Error
    {
        private readonly LocalizableString legacyText;

        /// <summary>
        /// Routes to the private constructor, so ProblemDescription stays null and Text falls back
        /// to the stored string.
        /// </summary>
        public static Error LegacyFromString(ErrorKind kind, LocalizableString text, TextRange range)
        {
            return new Error(kind, text, range);
        }

        private Error(ErrorKind kind, LocalizableString text, TextRange range)
        {
            Kind = kind;
            legacyText = text;
            Range = range;
        }

        public Error(ErrorKind kind, ProblemDescription problemDescription, TextRange range)
        {
            Kind = kind;
            ProblemDescription = problemDescription;
            Range = range;
        }

        public ErrorKind Kind { get; }

        public ProblemDescription ProblemDescription { get; }

        /// <summary>
        /// Uses the problem description's message; the legacy string is used only when there is no
        /// description or its message is null.
        /// </summary>
        public LocalizableString Text => ProblemDescription?.Message ?? legacyText;

        public TextRange Range { get; }

        public override string ToString()
        {
            return $"Kind: {Kind}, Text: {Text}, Range: {Range}";
        }

        private bool Equals(Error other)
        {
            return Kind == other.Kind && Text.Equals(other.Text) && Equals(Range, other.Range);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((Error)obj);
        }

        public override int GetHashCode()
        {
            // Mixes kind, text and range by multiplying by 397 and XORing. Unchecked lets the
            // multiplication wrap on overflow instead of throwing. The hash covers the same three
            // values that Equals compares.
            unchecked
            {
                var hashCode = (int)Kind;
                hashCode = (hashCode * 397) ^ (Text != null ? Text.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Range != null ? Range.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
