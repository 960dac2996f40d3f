/*
 * Web page editor contract that creates its Windows Forms control, toggles its visibility and
 * reacts to being closed, plus a provider that builds one editor for each form editor.
 */
using System.Windows.Forms;
using Zenranix.Modeler.WebUI.Forms;

namespace Zenranix.Modeler.WebUI.WebPageEditors
{
	public interface IWebPageEditor : IPageEditor
	{
    void EditorClosed();
    void SetVisible( bool visible );
    Control CreateControl();
	}

	public interface IWebPageEditorProvider
	{
    IWebPageEditor Create( IFormEditor formEditor );
	}
}
