/*
 * Immutable position with 1-based lines and 0-based columns that converts to and from absolute
 * character offsets by splitting on '\n', with value equality.
 */
using System;

namespace Zenranix.Modeler.Utility.TextEditor
{
  public sealed class TextRange
  {
    /// <summary>
    /// First line, column 0, zero length.
    /// </summary>
    public static readonly TextRange Empty = new TextRange(1, 0, 0);

    private readonly int line;
    private readonly int column;
    private readonly int length;
    /// <summary>
    /// Clamps values, so lines below 1 become 1 and negative columns or lengths become 0.
    /// </summary>
    public TextRange(int line, int column, int length)
    {
      this.line = Math.Max(line, 1);
      this.column = Math.Max(column, 0);
      this.length = Math.Max(length, 0);
    }

    public int Line
    {
      get { return this.line; }
    }

    public int Column
    {
      get { return this.column; }
    }

    public int Length
    {
      get { return this.length; }
    }

    public override string ToString()
    {
      return string.Format("{0}:{1}:{2}", this.line, this.column, this.length);
    }

    /// <summary>
    /// Adds each earlier line's length plus one for its '\n', then the column. The column is not
    /// limited to the line's length, and a '\r' counts as part of its line.
    /// </summary>
    public int ToCursor(string text)
    {
      if (text == null)
        throw new ArgumentNullException("text");

      string[] lines = text.Split('\n');
      int cursor = 0;
      for (int i = 0; i < this.line - 1 && i < lines.Length; ++i)
        cursor += lines[i].Length + 1;

      return cursor + this.column;
    }

    /// <summary>
    /// Takes the first line whose end reaches the cursor, so an offset at a line's end stays on
    /// that line. For "ab\ncd", offset 2 gives (1,2) and offset 3 gives (2,0).
    /// </summary>
    public static TextRange FromCursor(string text, int cursor, int length)
    {
      if (text == null)
        throw new ArgumentNullException("text");

      if (cursor < 0)
        throw new ArgumentException("cursor must be greater than or equal to 0");

      string[] lines = text.Split('\n');

      int line = 1;
      int column = 0;
      int currentPos = 0;

      for (int i = 0; i < lines.Length; ++i)
      {
        if (currentPos + lines[i].Length >= cursor)
        {
          line = i + 1;
          column = cursor - currentPos;
          break;
        }

        currentPos += lines[i].Length + 1;
      }

      return new TextRange(line, column, length);
    }

    private bool Equals(TextRange other)
    {
      return this.line == other.line && this.column == other.column && this.length == other.length;
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      return obj.GetType() == this.GetType() && Equals((TextRange)obj);
    }

    public override int GetHashCode()
    {
      // Multiplies by 397 and XORs each field in turn; unchecked lets overflow wrap.
      unchecked
      {
        var hashCode = this.line;
        hashCode = (hashCode * 397) ^ this.column;
        hashCode = (hashCode * 397) ^ this.length;
        return hashCode;
      }
    }
  }
}
