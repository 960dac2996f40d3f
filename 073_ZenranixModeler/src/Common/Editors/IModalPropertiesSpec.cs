using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Common.Editors
{

	/// <summary>
	/// Represents an implementation class that can generate modal properties editors, so dialogs like the
	/// entity, microflow, form properties etc. This spec can be used by <see cref="PageBasedPropertiesEditorForm"/>.
	///
	/// Part of the <see cref="IUIFrameworkControlSpec"/> framework.
	/// </summary>
	public interface IModalPropertiesSpec : IUIFrameworkControlSpec
	{
        /// <summary>
        /// Gets the title of the property editor window, for example "Document Properties" or "User Settings".
        /// </summary>
        string Title { get; }

		/// <summary>
		/// Handle validation, user validation (like a confirm dialog) or anything else that has to be done before the page should commit to the model
		/// Return false when the page should not commit its changes
		/// </summary>
		bool BeforeCommit();

        /// <summary>
        /// Defines the maximum height (exclusive the buttons) to be used for the property editor to be rendered
        /// </summary>
        int MaxFormHeight { get; }

		/// <summary>
		/// Implement this method in concrete subclasses to clean up resources when the dialog is closed.
		/// </summary>
		void OnClosed();

		/// <summary>
		/// Focus a certain element and expand it if its a collapsible group
		/// </summary>
		void FocusElement(FocusInfo focusInfo);

	}
}
