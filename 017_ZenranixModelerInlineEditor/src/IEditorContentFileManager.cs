/*
 * Declares the contract between the inline editor form and its content source: reading, saving and
 * reloading the text, accepting edits, and an event that signals new content.
 */
using System;

namespace Zenranix.Modeler.InlineEditor
{
    public enum FileChangeType
    {
        Modification,
        Deletion
    }

    public interface IEditorContentFileManager
    {
        event Action UpdateEditorContent;

        string GetContent();
        void OverwriteFromFile();
        void Save();
        void ContentChangedInWebEditor(string content);
        void UpdateContentFromModelRetainingUserCode();
    }
}
