/*
 * Pairs a suggested activity object with its probability; both values are fixed at construction.
 */
namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model
{
    public class MarsSuggestionItem
    {
        public MarsSuggestionItem(IMxObject mxObject, double probability)
        {
            MxObject = mxObject;
            Probability = probability;
        }

        public IMxObject MxObject { get; }
        public double Probability { get; }
    }
}
