namespace Zenranix.Modeler.Utility
{
	/// <summary>
	/// Represents a common editing action.
	/// </summary>
	public enum EditAction
	{
		/// <summary>
		/// Members have no explicit values, so their order fixes the underlying integers. Append
		/// new actions at the end rather than inserting them.
		/// </summary>
		Undo,
		Redo,
		Cut,
		Copy,
		Paste,
		Delete
	}
}
