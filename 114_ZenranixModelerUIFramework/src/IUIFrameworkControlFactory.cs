/*
 * Turns one control spec into a live UI framework control.
 */
namespace Zenranix.Modeler.UIFramework
{
    public interface IUIFrameworkControlFactory
    {
        IUIFrameworkControl Create(IUIFrameworkControlSpec controlSpec);
    }
}
