/*
 * Reports that a float value is unsupported, points the error at the given object and optionally
 * at a named location inside it, then passes the problem to the enricher to add a task.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.Conversions
{
    [Service]
    public class FloatToDecimalConverter : IFloatToDecimalConverter
    {
        private readonly IFloatToDecimalProblemEnricher floatToDecimalProblemEnricher;

        public FloatToDecimalConverter(IFloatToDecimalProblemEnricher floatToDecimalProblemEnricher)
        {
            this.floatToDecimalProblemEnricher = floatToDecimalProblemEnricher;
        }

        public void AddError(IDocumentObject storageObject, IProblems problems, string location = "")
        {
            var problem = problems.LegacyAddError(Resources.FloatUnsupportedMessageWithFixHint);

            // A null or empty location points the problem at the whole object.
            if (!string.IsNullOrEmpty(location))
            {
                problem.At(storageObject, location);
            }
            else
            {
                problem.At(storageObject);
            }

            floatToDecimalProblemEnricher.AddTask(problem);
        }
    }
}
