using System;
#nullable enable

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// Receives each identifier found while walking a document. Only origin and identifier are
    /// required. isInferredUsage flags inferred usages, which collectors include only when asked.
    /// </summary>
    public interface IUsagesProcessor
    {
        /// <summary>
        /// Process an identifier.
        /// </summary>
        /// <param name="origin">The <see cref="IDocumentObject"/> with the identifier.</param>
        /// <param name="identifier">The identifier found.</param>
        /// <param name="propertyName">Used by the UsageManager to show nice error messages.</param>
        /// <param name="getPropertyName">Callback used to retrieve the name of the property being used.</param>
        /// <param name="getNeedsModuleRoles">Used by the UsageManager to check security.</param>
        /// <param name="isRelevantToUser">Used by 'action X (isRelevantToUser) is used in dashboard X'. Will be true for action buttons in pages and such, false for open microflow actions.</param>
        void Process(IDocumentObject origin, IIdentifier identifier, string propertyName = "",
            Func<string>? getPropertyName = null,
            Func<bool>? getNeedsModuleRoles = null, bool isRelevantToUser = false, bool isInferredUsage = false);
    }
}
