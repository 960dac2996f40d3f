using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.TextEditors;

/// <summary>
/// Represents the state of the TextEditor at a specific point in time.
/// Contains the text content and cursor position.
/// </summary>
internal class TextEditorState
{
    /// <summary>
    /// Gets or sets the text content of the editor.
    /// </summary>
    public string Text { get; set; }

    /// <summary>
    /// Gets or sets the cursor position in the editor.
    /// </summary>
    public int Cursor { get; set; }

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <param name="obj">The object to compare with the current object.</param>
    /// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
    public override bool Equals(object? obj)
    {
        // Equal when both text and cursor position match.
        return obj is TextEditorState other && Text.Equals(other.Text) && Cursor.Equals(other.Cursor);
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>A hash code for the current object.</returns>
    public override int GetHashCode()
    {
        // Based on text and cursor position, matching Equals.
        return HashUtil.Combine(Text.GetHashCode(), Cursor.GetHashCode());
    }
}
