namespace Zenranix.Modeler.Core.View.Find
{
    /// <summary>
    /// Plain text find; the advanced dialog manager handles structured queries.
    /// </summary>
    public interface IFindDialogManager
    {
        /// <summary>
        /// Shows the Find dialog
        /// </summary>
        void Show();

        /// <summary>
        /// Performs a search and shows the results
        /// </summary>
        void PerformSearch(string text, bool matchCase, bool matchWholeWord);
    }
}
