/*
 * Tracks which variable names hold state and which directed associations were followed while one
 * call is analysed. The stateful set grows through MarkStateful, and AddDependency folds in the
 * associations a callee followed.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.MicroflowAnalysis;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.Export.MicroflowAnalysis
{
    internal class StatefulMicroflowContext
    {
        public StatefulMicroflowCall Call { get; }
        public bool ResultIsStateful { get; set; }
        /// <summary>
        /// Exposes the live set rather than a copy, so it reflects later MarkFollowed and
        /// AddDependency calls.
        /// </summary>
        public IEnumerable<DirectedAssociation> FollowedAssociations => followedAssociations;

        private readonly ISet<string> statefulVariables;
        private readonly ISet<DirectedAssociation> followedAssociations = new HashSet<DirectedAssociation>();

        public StatefulMicroflowContext(StatefulMicroflowCall microflowCall)
        {
            this.Call = microflowCall;
            // currentUser and currentSession start out stateful alongside the call's stateful
            // parameters.
            this.statefulVariables = microflowCall.StatefulParameters.Concat(new[] { "currentUser", "currentSession" }).ToSet();
        }

        public bool IsStateful(string variableName)
        {
            return this.statefulVariables.Contains(variableName);
        }

        public void MarkStateful(string variableName)
        {
            this.statefulVariables.Add(variableName);
        }

        public void MarkFollowed(DirectedAssociation followedAssociation)
        {
            this.followedAssociations.Add(followedAssociation);
        }

        public void MarkUnanalyzable()
        {
            // Aborts the analysis by throwing instead of returning a flag.
            throw new TooComplexToAnalyzeException();
        }

        public void AddDependency(StatefulMicroflowContext other)
        {
            // Only associations are merged; the callee's stateful variables and ResultIsStateful
            // are not copied.
            this.followedAssociations.UnionWith(other.followedAssociations);
        }
    }
}
