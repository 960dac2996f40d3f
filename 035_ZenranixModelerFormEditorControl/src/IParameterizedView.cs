/*
 * An object with a single Parameterize step that reports a boolean result.
 */
namespace Zenranix.Modeler.FormEditorControls
{
    public interface IParameterizedView
    {
        bool Parameterize();
    }
}
