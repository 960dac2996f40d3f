/*
 * Checks a reference from a named property of a document object to a destination, and returns an
 * optional Problem for that use.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.ProtectedModules
{
    public interface IProtectedModuleUsageValidation
    {
        Option<Problem> ValidateUsage(IDocumentObject originDocumentObject, string propertyName, IIdentifiable destination);
    }
}
