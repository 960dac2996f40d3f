using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Core.View.Find
{
    public interface ISecondarySearchProvider
    {
        /// <summary>
        /// Run this before ShowNextResult or ShowPreviousResult, which move through the results it
        /// found.
        /// </summary>
        void PerformSearch(IFindResultsProvider findResultsProvider);

        /// <summary>
        /// Sets the pane focus to the next result
        /// </summary>
        void ShowNextResult();

        /// <summary>
        /// Sets the pane focus to the previous result
        /// </summary>
        void ShowPreviousResult();
    }
}
