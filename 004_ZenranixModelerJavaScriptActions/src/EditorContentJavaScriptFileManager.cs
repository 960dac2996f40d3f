using System;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.InlineEditor;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaScriptActions.View
{
    /// <summary>
    /// Holds the script text of one action in memory between edits; the file on disk changes only
    /// when Save is called.
    /// </summary>
    internal class EditorContentJavaScriptFileManager : IEditorContentFileManager
    {
        private readonly JavaScriptAction javaScriptAction;
        private readonly IFileSystem fileSystem;
        private readonly IJavaScriptFilesProvider javaScriptFilesProvider;

        public event Action UpdateEditorContent;
        /// <summary>
        /// Source of truth for the editor; starts as the file's text, and unsaved edits live only
        /// here.
        /// </summary>
        private string currentValue;

        public EditorContentJavaScriptFileManager(JavaScriptAction javaScriptAction, IJavaScriptFilesProviderFactory javaScriptFilesProviderFactory, IFileSystem fileSystem)
        {
            this.javaScriptAction = javaScriptAction;
            this.fileSystem = fileSystem;
            this.javaScriptFilesProvider = javaScriptFilesProviderFactory.CreateCodeFilesProvider(javaScriptAction.GetProject());
            // Reading in the constructor means a missing script file is generated as soon as the
            // editor is built.
            this.currentValue = ReadFromFile();
        }

        public string GetContent()
        {
            return currentValue;
        }

        /// <summary>
        /// The Save action on the editor. Write the current value to file
        /// </summary>
        public void Save()
        {
            var filePath = javaScriptAction.GetAbsoluteFilePath();
            // Writes the in-memory text as it stands, even if it was never changed since it was
            // read.
            fileSystem.WriteAllText(filePath, currentValue);
        }

        /// <summary>
        /// Overwrite the current value of the editor from file.
        /// </summary>
        public void OverwriteFromFile()
        {
            // Replaces the in-memory text, so any unsaved edits in the editor are lost.
            currentValue = ReadFromFile();
            UpdateEditorContent?.Invoke();
        }

        /// <summary>
        /// If parameters are changed, we want to update in the editor, while still retaining the user code.
        /// </summary>
        public void UpdateContentFromModelRetainingUserCode()
        {
            // Regenerates the code from the current parameters but keeps the manual code from the
            // in-memory text, so edits made before saving survive.
            currentValue = javaScriptFilesProvider.GetActionCodeRetainingManualCode(javaScriptAction, currentValue);
            UpdateEditorContent?.Invoke();
        }

        /// <summary>
        /// If user updates the template in the web editor, we want to save this in memory
        /// </summary>
        public void ContentChangedInWebEditor(string content)
        {
            // Skips identical content so that echoes from the web editor don't mark the document
            // dirty.
            if (currentValue == content)
            {
                return;
            }
            
            currentValue = content;
            javaScriptAction.UndoManager.MarkAsDirty();
        }

        private string ReadFromFile()
        {
            var filePath = javaScriptAction.GetAbsoluteFilePath();
            // A missing file is regenerated from the model before it is read, so this never reads
            // a file that does not exist.
            if (!fileSystem.FileExists(filePath))
            {
                javaScriptAction.GenerateJavaScriptFile();
            }

            return fileSystem.ReadAllText(filePath);
        }
    }
}
