/*
 * Lists six editing commands: undo, redo, cut, copy, paste and delete.
 */
namespace Zenranix.Modeler.Utility
{
	public enum EditAction
	{
		Undo,
		Redo,
		Cut,
		Copy,
		Paste,
		Delete
	}
}
