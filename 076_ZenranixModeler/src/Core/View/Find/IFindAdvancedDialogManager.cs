namespace Zenranix.Modeler.Core.View.Find
{
    /// <summary>
    /// ShowDialog lets the user edit a query; PerformSearch runs one directly.
    /// </summary>
    public interface IFindAdvancedDialogManager
    {
        /// <summary>
        /// Shows the Find Advanced dialog.
        /// </summary>
        /// <param name="query">The default query that will be set in the dialog</param>
        void ShowDialog(IFindQuery query = null);


        /// <summary>
        /// Performs a search based on the given query and shows the results.
        /// </summary>
        void PerformSearch(IFindQuery query);

    }
}
