/*
 * Declares AddError, which adds to problems for a document object; location defaults to empty.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.DomainModels.Conversions
{
    public interface IFloatToDecimalConverter
    {
        void AddError(IDocumentObject storageObject, IProblems problems, string location = "");
    }
}
