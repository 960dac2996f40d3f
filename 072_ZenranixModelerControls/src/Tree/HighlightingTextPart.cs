/*
 * Splits a string into consecutive runs, each marked Normal or Highlight, where every
 * case-insensitive occurrence of a search text becomes a Highlight run. HighlightingTextPart is an
 * immutable pair of text and mode with value equality over both fields. GetTextParts scans left to
 * right with an ordinal ignore-case IndexOf and emits the gap before each match, then the match
 * itself. AddTextPart drops any zero-length run.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Zenranix.Modeler.Controls.Tree
{
  [DebuggerDisplay("[{Mode}]{Text}")]
  public class HighlightingTextPart
  {
    public HighlightingTextPart(string text, HighlightingTextPartMode mode)
    {
      this.Text = text;
      this.Mode = mode;
    }

    public string Text { get; }
    public HighlightingTextPartMode Mode { get; }

    public override string ToString()
    {
      // A null Text gives an empty string; otherwise the result is the mode in brackets followed
      // by the text, e.g. "[Highlight]ab".
      return this.Text != null ? $"[{this.Mode}]{this.Text}" : "";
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
      // Exact type comparison keeps a derived instance from equalling a base instance, so Equals
      // stays symmetric.
      if (obj.GetType() != this.GetType())
      {
        return false;
      }
      var other = (HighlightingTextPart) obj;
      return this.Text == other.Text && this.Mode == other.Mode;
    }

    public override int GetHashCode()
    {
      unchecked
      {
        // unchecked lets the multiply wrap on overflow instead of throwing; a null Text
        // contributes 0 before the mode is XORed in.
        return ((this.Text != null ? this.Text.GetHashCode() : 0) * 397) ^ (int) this.Mode;
      }
    }

    public static bool operator ==(HighlightingTextPart left, HighlightingTextPart right)
    {
      // The static object.Equals handles null on either side before calling the override, so two
      // null operands compare equal.
      return Equals(left, right);
    }

    public static bool operator !=(HighlightingTextPart left, HighlightingTextPart right)
    {
      return !Equals(left, right);
    }
  }

  public static class HighlightingTextPartHelper
  {
    /// <summary>
    /// Trace for text "abcAbx" and highlight "ab": Highlight "ab" (the empty gap is skipped),
    /// Normal "c", Highlight "Ab", Normal "x". Substrings come from text, so highlighted runs keep
    /// the original casing.
    /// </summary>
    public static IEnumerable<HighlightingTextPart> GetTextParts(string text, string highlightText)
    {
      var textParts = new List<HighlightingTextPart>();

      if (!string.IsNullOrEmpty(text))
      {
        if (string.IsNullOrEmpty(highlightText))
        {
          AddTextPart(textParts, text, 0, text.Length, HighlightingTextPartMode.Normal);
        }
        else
        {
          int prevIndex = 0;

          int index = text.IndexOf(highlightText, prevIndex, System.StringComparison.OrdinalIgnoreCase);

          while (index > -1)
          {
            AddTextPart(textParts, text, prevIndex, index - prevIndex, HighlightingTextPartMode.Normal);
            AddTextPart(textParts, text, index, highlightText.Length, HighlightingTextPartMode.Highlight);
            // The search resumes after the match, so matches never overlap: "aaa" with "aa" gives
            // Highlight "aa" and then Normal "a".
            prevIndex = index + highlightText.Length;
            index = text.IndexOf(highlightText, prevIndex, System.StringComparison.OrdinalIgnoreCase);
          }

          AddTextPart(textParts, text, prevIndex, text.Length - prevIndex, HighlightingTextPartMode.Normal);
        }
      }

      return textParts;
    }

    private static void AddTextPart(ICollection<HighlightingTextPart> textParts, string text, int startIndex, int length, HighlightingTextPartMode mode)
    {
      // This skips the empty gaps produced by a match at the start, adjacent matches, or a match
      // at the end.
      if (length > 0)
      {
        textParts.Add(new HighlightingTextPart(text.Substring(startIndex, length), mode));
      }
    }
  }
}
