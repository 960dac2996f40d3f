using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Gui;
using Zenranix.Modeler.Controls.Dialogs;
using Eto.Forms;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// This interface is used internally for controlling the way dialog owners (the windows on top of which dialogs are shown) are determined.
    /// </summary>
    [RegisterAll]
    public interface IDialogOwnerStrategy
    {
        /// <summary>
        /// Initializes the strategy. Called before any other methods.
        /// </summary>
        void Init(object form);

        /// <summary>
        /// Sets the owner of the given dialog and returns the native window handle to use as the dialog owner window.
        /// </summary>
        IntPtr SetOwnerWindow(DialogBase dialog);

        /// <summary>
        /// Returns the Eto window currently used as a base for dialogs. If no Eto base dialog is available, returns null.
        /// </summary>
        [CanBeNull]
        Window GetEtoOwnerWindow();

        /// <summary>
        /// Returns the native window currently used as a base for dialogs. If no native base dialog is available, returns null.
        /// </summary>
        [CanBeNull]
        INativeWindow GetOwnerWindow();
    }
}
