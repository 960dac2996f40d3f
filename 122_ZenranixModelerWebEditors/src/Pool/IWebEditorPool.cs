/*
 * Contract with one method, GetEditor, which hands out an IWebEditor.
 */
namespace Zenranix.Modeler.WebEditors.Pool
{
    public interface IWebEditorPool
    {
        IWebEditor GetEditor();
    }
}
