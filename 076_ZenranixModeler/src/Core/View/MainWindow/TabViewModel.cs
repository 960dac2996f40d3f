namespace Zenranix.Modeler.Core.View.MainWindow
{
    /// <summary>
    /// The view of a tab that can be added to the window.
    /// </summary>
    public abstract class TabViewModel : DockableWindowViewModel, ITabViewModel
    {
        /// <summary>
        /// Called when the tab is removed from the window.
        /// </summary>
        public virtual void OnClosed()
        {
        }
    }
}
