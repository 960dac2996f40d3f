using System;
using System.Threading.Tasks;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// Internal side of a control. Implementations own platform resources, so they must be
    /// disposed.
    /// </summary>
    internal interface IUIFrameworkControlInner : IUIFrameworkControl, IDisposable
    {
        /// <summary>
        /// Spacing between controls, in the units used by the layout.
        /// </summary>
        int ControlMargin { get; }

        /// <summary>
        /// If true the height of the control can have full control of the height of the dialog.
        /// </summary>
        bool StretchVertically { get; }

        /// <summary>
        /// Current height, used with StretchVertically when sizing the dialog.
        /// </summary>
        int Height { get; }

        /// <summary>
        /// Must be called before any other member. It binds the spec and the button manager used
        /// for defaults.
        /// </summary>
        void Init(IUIFrameworkControlSpec controlSpec, IFormButtonsManager formButtonsManager);

        /// <summary>
        /// Validates one editable control. ValidateProperties validates them all.
        /// </summary>
        void ValidateControl(IEditableControl controlSpec);

        bool ValidateProperties();

        /// <summary>
        /// Pushes pending edits into the bound data before validation or commit.
        /// </summary>
        void CommitEdit();

        /// <summary>
        /// Called when a control is gaining focus.
        /// </summary>
        void HandleFocus();

        /// <summary>
        /// Runs the action on the UI thread. InvokeAsync does not wait for it to finish, while
        /// Invoke does.
        /// </summary>
        Task InvokeAsync(Action action);

        void Invoke(Action action);

    }
}
