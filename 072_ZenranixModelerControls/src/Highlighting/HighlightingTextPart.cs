/*
 * Holds an immutable piece of text tagged with a highlighting mode, and gives it value equality so
 * that two parts with the same text and mode compare and hash alike.
 */
using System.Diagnostics;

namespace Zenranix.Modeler.Controls.Highlighting
{
    [DebuggerDisplay("[{Mode}]{Text}")]
    public class HighlightingTextPart
    {
        public HighlightingTextPart(string text, HighlightingTextPartMode mode)
        {
            Text = text;
            Mode = mode;
        }

        public string Text { get; }

        public HighlightingTextPartMode Mode { get; }

        public override string ToString()
        {
            // A part with null text prints as an empty string whatever its mode.
            if (Text == null)
            {
                return string.Empty;
            }

            return $"[{Mode}]{Text}";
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

            // The exact type check keeps a subclass instance unequal to a base instance with the
            // same text and mode.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            var other = (HighlightingTextPart) obj;
            return this.Text == other.Text && this.Mode == other.Mode;
        }

        /// <summary>
        /// Null text hashes as 0, matching Equals, where two null texts are equal; with null text
        /// and a mode of 2, the hash is 0 * 397 ^ 2 = 2.
        /// </summary>
        public override int GetHashCode() => ((this.Text != null ? this.Text.GetHashCode() : 0) * 397) ^
                                             (int) this.Mode;

        /// <summary>
        /// The static object.Equals returns true for two nulls and false for one null, and
        /// otherwise calls the override above.
        /// </summary>
        public static bool operator ==(HighlightingTextPart left, HighlightingTextPart right)
            => Equals(left, right);

        public static bool operator !=(HighlightingTextPart left, HighlightingTextPart right)
            => Equals(left, right) == false;
    }
}
