using System.Collections.Generic;
using Zenranix.Modeler.Controls.NotificationBar;
using Zenranix.Modeler.Controls.ToolBar;
using Zenranix.Modeler.Controls.Windows;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// Declares a form once, independent of platform. The window factory turns it into a dialog or
    /// a tool window.
    /// </summary>
    public interface IFormSpec : IWindowProperties
    {
        LocalizableString Title { get; }

        /// <summary>
        /// If true: the labels are positioned above the edit controls instead of on the left.
        /// </summary>
        bool LabelsAboveEditControls { get; }

        /// <summary>
        /// Spacing between controls, in the units used by the layout.
        /// </summary>
        int ControlMargin { get; }

        /// <summary>
        /// Requested width. UseWidthForClientWidth decides whether it covers the client area or the
        /// whole window.
        /// </summary>
        int Width { get; }

        bool UseWidthForClientWidth { get; }

        /// <summary>
        /// Upper limit for the height of the form.
        /// </summary>
        int MaxFormHeight { get; }

        /// <summary>
        /// Name of the help page opened for this form.
        /// </summary>
        string HelpPageName { get; }

        /// <summary>
        /// If true a maximize button is shown next to the close button (only applicable to guis that have
        /// these kind of buttons).
        /// </summary>
        bool AllowMaximize { get; }

        /// <summary>
        /// If the user is able to resize the dialog horizontally
        /// </summary>
        bool AllowHorizontalResize { get; }

        /// <summary>
        /// Whether the window shows its title bar control buttons.
        /// </summary>
        bool ShowWindowControls { get; }

        /// <summary>
        /// Indicates whether or not the user is allowed to cancel the dialog using the escape key.
        /// </summary>
        bool AllowCancellationByEsc { get; }

        /// <summary>
        /// Bar used to show messages inside the form.
        /// </summary>
        NotificationBar NotificationBar { get; }

        /// <summary>
        /// Only called when the dialog is shown as form, not a tool window.
        /// </summary>
        void OnLoad();

        /// <summary>
        /// Only called when the dialog is shown as form, not a tool window.
        /// </summary>
        void OnLoadComplete();

        /// <summary>
        /// Fills grp with the form's elements. uiForm is the rendered form that hosts them.
        /// </summary>
        void CollectControls(IGroup grp, IUIFrameworkForm uiForm);

        void CollectToolBarControls(IToolBar toolBar);

        /// <summary>
        /// Called once the rendered form is visible.
        /// </summary>
        void OnShown(IUIFrameworkForm form);

        void OnClosed();

        /// <summary>
        /// Called when the OK button is pressed. If false is returned
        /// the dialog will not be closed (and it's result set to OK).
        ///
        /// This is only called on Dialog's not on ToolWindow's as there is no OK button there.
        /// </summary>
        bool OnOKPressed();

        /// <summary>
        /// Called when the dialog is cancelled.
        /// </summary>
        void OnCancelPressed();

        /// <summary>
        /// Buttons the form adds to the standard set. The rendered form is passed in so a button
        /// can act on it.
        /// </summary>
        IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form);

        /// <summary>
        /// Used for Dialog's (not ToolWindow's): Just before closing it will be checked if the form can be
        /// closed by calling this method. If false is the closing will not occur.
        /// </summary>
        bool CanClose();

        /// <summary>
        /// Handles a copy request. The result reports whether this form handled it.
        /// </summary>
        bool OnCopy();
    }
}
