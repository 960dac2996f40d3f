namespace Zenranix.Modeler.Core.View.AppSwitcher
{
    /// <summary>
    /// Provides the items of the 'Zenranix App menu'. There is no specific locator due to the way the componet is used.
    /// </summary>
    public interface IAppSwitcherItemsProvider
    {
        /// <summary>
        /// Retrieves the application switcher graph.
        /// </summary>
        IAppSwitcherModel GetItems();
    }
}
