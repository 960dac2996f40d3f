/*
 * When a text widget submits: on end of editing or while editing.
 */
namespace Zenranix.Modeler.WebUI.Pages
{
	public enum SubmitBehaviourType
	{
		OnEndEditing,
		WhileEditing
	}
}
