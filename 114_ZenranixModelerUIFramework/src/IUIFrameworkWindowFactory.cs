/*
 * Builds a UI framework form from one form spec, either as a dialog or as a form.
 */
namespace Zenranix.Modeler.UIFramework
{
    public interface IUIFrameworkWindowFactory
    {
        IUIFrameworkForm CreateDialog(IFormSpec formSpec);

        IUIFrameworkForm CreateForm(IFormSpec formSpec);
    }
}
