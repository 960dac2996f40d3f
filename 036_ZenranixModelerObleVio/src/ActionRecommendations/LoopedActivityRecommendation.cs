/*
 * Builds a recommendation that inserts a loop over one list variable. The loop iterates over that
 * list by name, and the name generator derives the iterator variable's name from the list's data
 * type within the given microflow.
 */
using Zenranix.Modeler.Microflows;
using Console = Zenranix.Modeler.Utility.Console;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations
{
    public class LoopedActivityRecommendation : MicroflowObjectRecommendation<LoopedActivity>
    {
        private readonly IVariable variable;
        private readonly IMicroflowBase microflow;
        private readonly IMicroflowVariableNameGenerator microflowVariableNameGenerator;

        public LoopedActivityRecommendation(IVariable variable, IMicroflowBase microflow, IMicroflowVariableNameGenerator microflowVariableNameGenerator)
        {
            this.microflow = microflow;
            this.microflowVariableNameGenerator = microflowVariableNameGenerator;
            this.variable = variable;
        }

        public override string Description
        {
            get { return $"Loop through \"{variable.Name}\""; }
        }

        public override string RecommendationGroup
        {
            get { return "Loop through a list of objects"; }
        }

        protected override bool NeedsUserInput
        {
            get { return false; }
        }

        protected override bool ConfigureInsertedObject(LoopedActivity insertedObject)
        {
            insertedObject.ListVariableName = variable.Name;
            // The generator receives the microflow as context along with the list's data type and
            // the hint "Iterator".
            insertedObject.VariableName = microflowVariableNameGenerator.GenerateVariableName(microflow, variable.DataType, "Iterator");
            // Returns the same value as NeedsUserInput, which is always false in this class.
            return NeedsUserInput;
        }
    }
}
