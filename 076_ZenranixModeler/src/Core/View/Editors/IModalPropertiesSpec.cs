using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Core.View.Editors
{
    public interface IModalPropertiesSpec : IUIFrameworkControlSpec
    {
        LocalizableString Title { get; }

        bool Editable { get; }
        int Width { get; }
        int MaxFormHeight { get; }

        /// <summary>
        /// Hook run ahead of committing the dialog's changes; the bool reports its outcome.
        /// </summary>
        bool BeforeCommit();

        /// <summary>
        /// Raised when the dialog is opened. We do not want to open the dialog as part of the
        /// constructor since the implementation may want to do thing with models that are owned
        /// by the presenter of the dialog (or in general: things that it has yet to do).
        /// </summary>
        void OnShown();

        void OnClosed();

        /// <summary>
        /// Takes the same FocusInfo that IModalEditorUI.ShowModalEditor receives, to select an
        /// element in the dialog.
        /// </summary>
        void FocusElement(FocusInfo focusInfo);
    }
}
