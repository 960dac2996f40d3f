/*
 * Response body that holds the prediction results in a read-only list.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model
{
    public class PredictResponse
    {
        public IReadOnlyList<PredictionResult> Recommendations { get; set; }
    }
}
