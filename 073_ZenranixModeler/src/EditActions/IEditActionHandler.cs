namespace Zenranix.Modeler.EditActions
{
	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.Utility;

	/// <summary>
	/// Interface for handling EditActions
	/// </summary>
	public interface IEditActionHandler : ISelectedObjectProvider
	{
		/// <summary>
		/// Determines whether this handler handles the specified edit action type.
		/// </summary>
		/// <param name="editAction">Type of the edit action.</param>
		/// <returns><c>true</c> if this instance can handle the specified edit action; otherwise, <c>false</c>.</returns>
		bool CanHandleEditAction(EditAction editAction);

		/// <summary>
		/// Handles the edit action.
		/// </summary>
		/// <param name="editAction">Type of the edit action.</param>
		void HandleEditAction(EditAction editAction);

		/// <summary>
		/// Gets the undo description.
		/// </summary>
		/// <returns>System.String.</returns>
		string GetUndoDescription();

		/// <summary>
		/// Gets the redo description.
		/// </summary>
		/// <returns>System.String.</returns>
		string GetRedoDescription();

		/// <summary>
		/// Raised when the available edit capabilities (undo, redo, cut, paste) change.
		/// </summary>
		event System.Action EditCapabilitiesChanged;

		/// <summary>
		/// When true, the edit actions are not this handler's to take (the Edit menu's key bindings are suspended).
		/// </summary>
		bool SuppressEditActions { get; }

		/// <summary>
		/// When true, the Find key binding is suspended so that the handler gets that key itself.
		/// </summary>
		bool SuppressFindAction { get; }
	}
}
