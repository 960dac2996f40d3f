/*
 * A single parameterless Run call that returns nothing.
 */
namespace Zenranix.Modeler.WebUI.Tools
{
    public interface IBatchLayoutSwitcher
    {
        void Run();
    }
}
