/*
 * Declares validation of a model file that adds message and severity pairs to the given list and
 * returns a boolean result.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.ObleVio.MLKit.Validation
{
    public interface IModelFileValidator
    {
        bool Validate(
            string file,
            IList<(string Message, ProblemSeverity Severity)> problems,
            MLKitModelFileImportedEvent importedEvent);
    }
}
