using Zenranix.Modeler.Controls.Windows;

namespace Zenranix.Modeler.UIFramework
{
    public interface IUIFrameworkForm : IUIFrameworkControl, IWindowProperties
    {
        /// <summary>
        /// Commits pending edits, then validates. Returns false when validation fails.
        /// </summary>
        bool CommitEditAndValidate();

        /// <summary>
        /// Applies the form's changes.
        /// </summary>
        void Commit();

        /// <summary>
        /// Drops the form's changes.
        /// </summary>
        void Cancel();

        bool ValidateProperties();

        /// <summary>
        /// Called when the form is gaining focus.
        /// </summary>
        void HandleFocus();
    }
}
