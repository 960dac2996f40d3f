/*
 * Represents one analysed invocation of a microflow: the microflow, which of its parameters carry
 * state, and whether the UI invoked it. Calls form a chain through Parent.
 * ForMicroflowCalledFromUI starts the chain and the instance factories extend it. The text Key
 * drives both equality and the work processor's result cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.Export.MicroflowAnalysis
{
    internal class StatefulMicroflowCall : RecursiveWorkProcessor<StatefulMicroflowCall, StatefulMicroflowContext>.IRecursiveWorkItem, IEquatable<StatefulMicroflowCall>
    {
        public MicroflowBase Microflow { get; }
        public StatefulMicroflowCall Parent { get; }
        /// <summary>
        /// Equality and hashing use only this key. Calls reached through different parents, but
        /// with the same microflow, parameter list and UI flag, count as one.
        /// </summary>
        public string Key { get; }

        public string[] StatefulParameters { get; }
        public bool CalledFromUI { get; }

        private StatefulMicroflowCall(MicroflowBase microflow, string[] statefulParameters, bool calledFromUI, StatefulMicroflowCall parent)
        {
            this.Microflow = microflow;
            this.StatefulParameters = statefulParameters;
            this.CalledFromUI = calledFromUI;
            this.Parent = parent;
            // The key is built as identifier;parameters;flag. For example, a UI call's key ends in
            // ;True and a nested call's key ends in ;False.
            this.Key = $"{microflow.Identifier};{statefulParameters.CompactCommaSeparated()};{calledFromUI}";
        }

        public StatefulMicroflowContext GetConservativeResult()
        {
            // Used when no precise result exists: any microflow returning an object or list is
            // assumed to return state.
            return new StatefulMicroflowContext(this) { ResultIsStateful = Microflow.ReturnType.IsObjectOrList };
        }

        public bool Equals(StatefulMicroflowCall other)
        {
            return other != null && string.Equals(this.Key, other.Key);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as StatefulMicroflowCall);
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
            return new StatefulMicroflowCall(microflow, new string[]{}, false, this);
        }

        /// <summary>
        /// The root of a chain has no parent, and every parameter is treated as stateful.
        /// </summary>
        public static StatefulMicroflowCall ForMicroflowCalledFromUI(MicroflowBase microflow)
        {
            return new StatefulMicroflowCall(microflow, AllParameters(microflow), true, null);
        }

        private static string[] AllParameters(IMicroflowBase microflow)
        {
            return microflow.GetParameters().Select(p => p.Name).ToArray();
        }
    }
}
