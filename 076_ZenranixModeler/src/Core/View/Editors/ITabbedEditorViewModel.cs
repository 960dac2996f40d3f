/*
 * Tab view model for a document editor, extending ITabViewModel with the document, its editor, and
 * editing, modified and merging flags.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Editors
{
    public interface ITabbedEditorViewModel : ITabViewModel
    {
        bool IsEditing { get; }
        bool IsModified { get; }

        bool IsMergingDocument { get; }

        IDocumentBase Document { get; }

        ITabbedEditor Editor { get; }
    }
}
