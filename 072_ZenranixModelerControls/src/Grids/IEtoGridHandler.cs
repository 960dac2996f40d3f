/*
 * Handler contract holding a FullRowSelect flag that can be read and set.
 */
namespace Zenranix.Modeler.Controls.Grids
{
    public interface IEtoGridHandler
    {
        bool FullRowSelect { get; set; }
    }
}
