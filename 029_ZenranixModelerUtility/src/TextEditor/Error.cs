/*
 * Represents one diagnostic: a kind, a text range and a message. The message comes either from a
 * problem description or, through LegacyFromString, from a plain string. Text prefers the problem
 * description's message and falls back to the stored string. Equality and hashing use only kind,
 * Text and range, so an error built each way compares equal when those three match.
 */
using System;

namespace Zenranix.Modeler.Utility.TextEditor
{
    public class Error
    {
        /// <summary>
        /// Set only by the private constructor, so it stays null for errors built from a problem
        /// description.
        /// </summary>
        private readonly string legacyText;

        /// <summary>
        /// Static factory that reaches the private string constructor, so callers choose the text
        /// route by name rather than by overload.
        /// </summary>
        public static Error LegacyFromString(ErrorKind kind, string text, TextRange range)
        {
            return new Error(kind, text, range);
        }
        
        private Error(ErrorKind kind, string text, TextRange range)
        {
            Kind = kind;
            legacyText = text;
            Range = range;
        }

        public Error(ErrorKind kind, Zenranix.Modeler.Common.ProblemDescription problemDescription, TextRange range)
        {
            Kind = kind;
            ProblemDescription = problemDescription;
            Range = range;
        }

        public ErrorKind Kind { get; }

        public Zenranix.Modeler.Common.ProblemDescription ProblemDescription { get; }

        /// <summary>
        /// For a legacy error, ProblemDescription is null and the stored text is used. If a problem
        /// description's Message is null, this falls back to legacyText, which is also null in that
        /// case.
        /// </summary>
        public string Text => ProblemDescription?.Message ?? legacyText;

        public TextRange Range { get; }

        public override string ToString()
        {
            return string.Format("Kind: {0}, Text: {1}, Range: {2}", Kind, Text, Range);
        }

        #region Equals, GetHashCode

        private bool Equals(Error other)
        {
            // object.Equals is used for Range so that two null ranges count as equal.
            return Kind == other.Kind && string.Equals(Text, other.Text) && object.Equals(Range, other.Range);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Requires the exact same runtime type, so a derived instance never equals a plain
            // Error even when its fields match.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((Error) obj);
        }

        /// <summary>
        /// Combines the same three values that Equals compares, multiplying by 397, with null parts
        /// adding 0. unchecked lets the multiplication wrap instead of throwing on overflow.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                return 
                    ((int) Kind * 397 ^ 
                    (Text != null ? Text.GetHashCode() : 0)) * 397 ^ 
                    (Range != null ? Range.GetHashCode() : 0);
            }
        }

        #endregion
    }
}
