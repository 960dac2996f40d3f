/*
 * Inserts a ToggleStripButton into a toolbar at an index; passed by ref.
 */
namespace Zenranix.Modeler.ObleVio.LogicBot.View.Toolbar
{
    public interface IToggleButtonProvider
    {
        void InsertToggleButton(object toolbar, int index, ref ToggleStripButton toggleStripButton);
    }
}
