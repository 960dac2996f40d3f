/*
 * Factory contract that builds the concrete FormEditor class, not the IFormEditor interface, for a
 * given FormBase.
 */
namespace Zenranix.Modeler.WebUI.Forms
{
	using Zenranix.Modeler.WebUI.Forms.Documents.Bases;

	public interface IFormEditorFactory
	{
		FormEditor Create(FormBase form);
	}
}
