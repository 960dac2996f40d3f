/*
 * Supplies a custom name for an item in the explorer.
 */
namespace Zenranix.Modeler.Projects.ProjectExplorers
{
    public interface IUseCustomExplorerName
    {
        string CustomName { get; }
    }
}
