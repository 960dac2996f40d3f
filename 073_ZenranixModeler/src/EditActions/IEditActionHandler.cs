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
	}
}
