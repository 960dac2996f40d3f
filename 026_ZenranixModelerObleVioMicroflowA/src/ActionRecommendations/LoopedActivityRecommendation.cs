/*
 * Recommends a loop over one list variable. On insertion the loop gets an iterable list source
 * that reads that variable, plus an iterator variable name generated within the given microflow.
 * No further input is reported as needed.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Loops;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    public class LoopedActivityRecommendation : MicroflowObjectRecommendation<LoopedActivity>
    {
        private readonly IVariable variable;
        private readonly IMicroflowBase microflow;
        private readonly IMicroflowVariableNameGenerator microflowVariableNameGenerator;

        public LoopedActivityRecommendation(IVariable variable, IMicroflowBase microflow,
            IMicroflowVariableNameGenerator microflowVariableNameGenerator)
        {
            this.microflow = microflow;
            this.microflowVariableNameGenerator = microflowVariableNameGenerator;
            this.variable = variable;
        }

        /// <summary>
        /// For a list variable named orders, the label reads Loop through "orders".
        /// </summary>
        public override string Description => "Loop through \"" + variable.Name + "\"";

        public override string RecommendationGroup => "Loop through a list of objects";

        protected override bool NeedsUserInput => false;

        protected override bool ConfigureInsertedObject(LoopedActivity insertedObject)
        {
            string variableName = variable.Name;
            // The iterator name is generated from the list variable's data type, with "Iterator"
            // passed as the extra argument, in the scope of the microflow supplied at
            // construction.
            string currentObjectName =
                microflowVariableNameGenerator.GenerateVariableName(microflow, variable.DataType, "Iterator");

            insertedObject.LoopSource = new IterableList(insertedObject)
            {
                ListVariableName = variableName,
                VariableName = currentObjectName
            };

            return NeedsUserInput;
        }
    }
}
