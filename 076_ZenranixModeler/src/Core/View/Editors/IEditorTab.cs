using Zenranix.Common;

namespace Zenranix.Modeler.Core.View.Editors
{
    internal interface IEditorTab
    {
        /// <summary>
        /// Never null; Close consults it before closing the editor.
        /// </summary>
        [NotNull]
        IEditorTabClosingBehavior ClosingBehavior { get; }
        string Text { get; set; }

        [NotNull]
        ITabbedEditor Editor { get; }

        /// <summary>
        /// Checks whether the closing behavior allows for closing the editor and calls <see cref="IEditor.TryCloseEditor" />. 
        /// </summary>
        bool Close();

        void Activate();
    }
}
