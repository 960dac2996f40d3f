/*
 * Holds a suggestion type string and its probability as a double; both are fixed once the object
 * is built.
 */
namespace Zenranix.Modeler.Analytics.ApplicationEvents
{
    public class AssistMenuSuggestion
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
