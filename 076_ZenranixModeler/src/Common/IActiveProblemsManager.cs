using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// This interface governs our problem handling. General good practice is to react to the ActiveProblemsChanged event and update your user interface based on those events, but
    /// it is also useful to get the number of active problems for a given element in your document tree, or navigate to a certain error in the problems pane. 
    /// </summary>
    public interface IActiveProblemsManager
    {
        /// <summary>
        /// Returns a list of problems for the given document
        /// </summary>
        IEnumerable<IProblemInfo> GetActiveProblemsForDocument(IDocument document);

        /// <summary>
        /// Gets the number of problems for the given object of the given severity
        /// </summary>
        int GetActiveProblemCount(IDocumentObject obj, ProblemSeverity severity);

        /// <summary>
        /// Fired when problems in any document in the project are updated
        /// </summary>
        event Action ActiveProblemsChanged;

        /// <summary>
        /// Makes Studio go to the problems pane for the choosen element.
        /// </summary>
        /// <param name="obj">The element for which the problems should be shown</param>
        void GoToProblemsFor(IDocumentObject obj);

        /// <summary>
        /// Event for when a browser element should be scrolled into view
        /// </summary>
        event Action<IDocumentObject> ShowProblemsRequested;
    }
}
