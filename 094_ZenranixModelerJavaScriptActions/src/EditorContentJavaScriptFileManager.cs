/*
 * Keeps an in-memory copy of one JavaScript action's file for an editor and tracks whether it
 * differs from the content last read from or written to disk. The constructor reads the file,
 * generating it first if it is missing, so both values start out equal. Edits arrive through
 * UpdateContent or UpdateContentRetainingUserCode, Save writes to the action's path, and
 * OverwriteFromFile reloads from disk. Each of these recomputes the modified flag, and
 * EditorModifiedStateChanged is raised only when that flag flips. UpdateEditorContent tells the
 * editor to fetch GetContent again after the text was replaced from outside.
 */
using System;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.InlineEditor;
using Zenranix.Modeler.Utility;
using IFileSystem = Zenranix.Modeler.Utility.IFileSystem;

namespace Zenranix.Modeler.JavaScriptActions
{
    internal class EditorContentJavaScriptFileManager : IEditorContentFileManager
    {
        private readonly JavaScriptAction javaScriptAction;
        private readonly IFileSystem fileSystem;

        private readonly IJavaScriptFilesProvider javaScriptFilesProvider;

        /// <summary>
        /// Text currently held for the editor, compared against lastKnownFileContent to decide
        /// IsEditorModified.
        /// </summary>
        private string currentValue;

        /// <summary>
        /// Content as last read from or written to disk, which is the baseline for the modified
        /// flag.
        /// </summary>
        private string lastKnownFileContent;

        public event Action EditorModifiedStateChanged;

        public event Action UpdateEditorContent;

        public EditorContentJavaScriptFileManager(
            JavaScriptAction javaScriptAction,
            IJavaScriptFilesProviderFactory javaScriptFilesProviderFactory,
            IFileSystem fileSystem)
        {
            this.javaScriptAction = javaScriptAction;
            this.fileSystem = fileSystem;
            javaScriptFilesProvider = javaScriptFilesProviderFactory.CreateCodeFilesProvider(javaScriptAction.GetProject());

            currentValue = ReadFromFile();
            lastKnownFileContent = currentValue;
        }

        public bool IsEditorModified { get; private set; }

        public string GetContent()
        {
            return currentValue;
        }

        public void Save()
        {
            // When the text matches the disk baseline, nothing is written and the file is left
            // untouched.
            if (!IsEditorModified)
            {
                return;
            }

            var targetFile = javaScriptAction.GetAbsoluteFilePath(null, null);
            fileSystem.WriteAllText(targetFile, currentValue);

            lastKnownFileContent = currentValue;
            RaiseEditorModifiedStateChanged();
        }

        public void OverwriteFromFile()
        {
            currentValue = ReadFromFile();
            lastKnownFileContent = currentValue;

            UpdateEditorContent?.Invoke();
            RaiseEditorModifiedStateChanged();
        }

        public void UpdateContentRetainingUserCode()
        {
            // Rebuilds the action's code while the provider carries over manual code from the
            // current text. The result is not written to disk, so the editor can become modified.
            currentValue = javaScriptFilesProvider.GetActionCodeRetainingManualCode(javaScriptAction, currentValue);
            UpdateEditorContent?.Invoke();
            RaiseEditorModifiedStateChanged();
        }

        public void UpdateContent(string content)
        {
            currentValue = content;
            RaiseEditorModifiedStateChanged();
        }

        public void RaiseEditorModifiedStateChanged()
        {
            var isModified = !currentValue.Equals(lastKnownFileContent);

            // The event fires only when the flag changes, so further typing in an already modified
            // editor raises it no more.
            if (IsEditorModified != isModified)
            {
                IsEditorModified = isModified;
                EditorModifiedStateChanged?.Invoke();
            }
        }

        private string ReadFromFile()
        {
            var filePath = javaScriptAction.GetAbsoluteFilePath(null, null);

            if (!fileSystem.FileExists(filePath))
            {
                // A missing file is generated first so that the read below finds it.
                javaScriptAction.GenerateJavaScriptFile();
            }

            return fileSystem.ReadAllText(filePath);
        }
    }
}
