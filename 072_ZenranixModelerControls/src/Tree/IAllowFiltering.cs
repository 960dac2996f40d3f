/*
 * Tells whether an item matches a filter string.
 */
namespace Zenranix.Modeler.Controls.Tree
{
    public interface IAllowFiltering
    {
        bool HasFilterMatch(string filter);
    }
}
