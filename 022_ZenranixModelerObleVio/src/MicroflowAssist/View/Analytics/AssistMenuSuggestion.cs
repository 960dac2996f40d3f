/*
 * Immutable pair of a suggestion type label and its probability, as reported by assist menu
 * analytics.
 */
namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View.Analytics
{
    internal class AssistMenuSuggestion
    {
        public AssistMenuSuggestion(string type, double probability)
        {
            Type = type;
            Probability = probability;
        }

        public string Type { get; }
        public double Probability { get; }
    }
}
