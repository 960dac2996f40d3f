/*
 * Two search box sizes: Default and Large.
 */
namespace Zenranix.Modeler.Controls.Search
{
    public enum SearchBoxSize
    {
        Default,
        Large
    }
}
