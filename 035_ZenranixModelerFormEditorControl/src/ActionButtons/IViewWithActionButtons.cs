/*
 * A view that supplies the button configuration ActionButtonsUtil paints and hit-tests.
 */
namespace Zenranix.Modeler.FormEditorControls.ActionButtons
{
    public interface IViewWithActionButtons : IView
    {
        ActionButtonsConfig GetActionButtonsConfig();
    }
}
