using Zenranix.Common;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Microsoft.Data.Edm;

namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData.V3
{
    /// <summary>
    /// Custom extension methods for Edm.IEdmModel
    /// </summary>
    public static class EdmModelExtensions
    {
        /// <summary>
        /// Get the documentation of the <see cref="IEdmElement"/>.
        /// </summary>
        /// <param name="model"><see cref="IEdmModel"/> that owns the element.</param>
        /// <param name="element"><see cref="IEdmElement"/> to get the documentation of.</param>
        /// <returns>Documentation.</returns>
        [CanBeNull]
        internal static ElementDocumentation GetElementDocumentation(this IEdmModel model, [NotNull] IEdmElement element)
        {
            // A null model yields null documentation instead of throwing.
            var documentation = model?.GetDocumentation(element);

            // Copies only the summary and description into the modeler's documentation type.
            return documentation == null ? null : new ElementDocumentation(documentation.Summary, documentation.Description);
        }
    }
}
