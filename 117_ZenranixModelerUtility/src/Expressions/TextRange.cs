/*
 * Represents a span of source text as a 1-based line, a 0-based column and a length. It converts
 * between that form and a flat character offset by splitting on '\n', with each newline counted as
 * one character. Two ranges are equal when all three values match.
 */
namespace Zenranix.Modeler.Utility.Expressions
{
    using System;

    public sealed class TextRange
    {
        public static readonly TextRange Empty = new TextRange(1, 0, 0);

        /// <summary>
        /// Out-of-range arguments are clamped rather than rejected, so (0, -3, -1) becomes 1:0:0.
        /// </summary>
        public TextRange(int line, int column, int length)
        {
            Line = Math.Max(line, 1);
            Column = Math.Max(column, 0);
            Length = Math.Max(length, 0);
        }

        public int Line { get; }

        public int Column { get; }

        public int Length { get; }

        public override string ToString()
        {
            return $"{Line}:{Column}:{Length}";
        }

        public int ToCursor(string text)
        {
            if (text == null) throw new ArgumentNullException(nameof(text));

            var lines = text.Split('\n');
            var cursor = 0;
            for (var i = 0; i < (Line - 1) && i < lines.Length; ++i)
            {
                cursor += lines[i].Length + 1;
            }

            return cursor + Column;
        }

        public static TextRange FromCursor(string text, int cursor, int length)
        {
            if (text == null) throw new ArgumentNullException(nameof(text));
            if (cursor < 0)
            {
                throw new ArgumentException("cursor must be greater than or equal to 0");
            }

            var lines = text.Split('\n');
            var line = 1;
            var column = 0;

            var sum = 0;
            for (var i = 0; i < lines.Length; ++i)
            {
                if (sum + lines[i].Length >= cursor)
                {
                    line = i + 1;
                    column = cursor - sum;
                    break;
                }

                sum += lines[i].Length + 1;
            }

            return new TextRange(line, column, length);
        }

        private bool Equals(TextRange other)
        {
            return Line == other.Line && Column == other.Column && Length == other.Length;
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

            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((TextRange)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Line;
                hashCode = (hashCode * 397) ^ Column;
                hashCode = (hashCode * 397) ^ Length;
                return hashCode;
            }
        }
    }
}
