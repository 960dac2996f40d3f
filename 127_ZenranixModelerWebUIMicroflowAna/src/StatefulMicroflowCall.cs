/*
 * Describes one analysis work item: a microflow paired with the names of its parameters treated as
 * stateful and whether the call comes from the UI. A root item is made by the static UI factory,
 * and each nested call is derived from its caller through the instance factories, which link back
 * via Parent. Identity rests only on Key, so hash-based collections treat items with equal keys as
 * the same call.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.MicroflowAnalyzer {
    public class StatefulMicroflowCall : IWorkItem<StatefulMicroflowCall, StatefulMicroflowContext>
    {
        public MicroflowBase Microflow { get; }
        public string[] StatefulParameters { get; }
        public bool CalledFromUI { get; }
        public StatefulMicroflowCall? Parent { get; }
        /// <summary>
        /// Equals and GetHashCode compare only this value, so two calls that differ just in Parent
        /// or CacheGlobally count as equal.
        /// </summary>
        public string Key { get; }
        /// <summary>
        /// Starts true in the constructor and is left out of Key.
        /// </summary>
        public bool CacheGlobally { get; set; }

        private StatefulMicroflowCall(MicroflowBase microflow, string[] statefulParameters, bool calledFromUI, StatefulMicroflowCall parent)
        {
            Microflow = microflow;
            StatefulParameters = statefulParameters;
            CalledFromUI = calledFromUI;
            Parent = parent;
            CacheGlobally = true;
            Key = $"{microflow.Identifier};{statefulParameters.CompactCommaSeparated()};{calledFromUI}";
        }

        /// <summary>
        /// Used as a fallback result: the result counts as stateful whenever the return type is an
        /// object or list, whatever the inputs.
        /// </summary>
        public StatefulMicroflowContext GetConservativeResult()
        {
            return new StatefulMicroflowContext(this) { ResultIsStateful = Microflow.ReturnType.IsObjectOrList };
        }

        private bool Equals(StatefulMicroflowCall other)
        {
            return other != null && string.Equals(this.Key, other.Key);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as StatefulMicroflowCall);
        }

        public override int GetHashCode()
        {
            return this.Key.GetHashCode();
        }

        public StatefulMicroflowCall ForMicroflowWithParams(MicroflowBase microflow, IEnumerable<string> statefulParameters)
        {
            return new StatefulMicroflowCall(microflow, statefulParameters.ToArray(), false, this);
        }

        public StatefulMicroflowCall ForMicroflowWithStatefulParams(MicroflowBase microflow)
        {
            return new StatefulMicroflowCall(microflow, AllParameters(microflow), false, this);
        }

        public StatefulMicroflowCall ForMicroflowWithoutStatefulParams(MicroflowBase microflow)
        {
            return new StatefulMicroflowCall(microflow, new string[0], false, this);
        }

        /// <summary>
        /// The only factory with no parent, so it starts a chain, with every parameter marked
        /// stateful.
        /// </summary>
        public static StatefulMicroflowCall ForMicroflowCalledFromUI(MicroflowBase microflow)
        {
            return new StatefulMicroflowCall(microflow, AllParameters(microflow), true, null) ;
        }

        private static string[] AllParameters(IMicroflowBase microflow)
        {
            return microflow.GetParameters().Select(p => p.Name).ToArray();
        }
    }
}
