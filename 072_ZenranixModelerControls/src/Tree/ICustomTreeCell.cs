/*
 * Declares a hook that gives a custom tree cell its tree control and view model.
 */
namespace Zenranix.Modeler.Controls.Tree
{
    public interface ICustomTreeCell<TElement>
        where TElement : class
    {
        void Init(TreeControl<TElement> treeControl, TreeViewModel<TElement> viewModel);
    }
}
