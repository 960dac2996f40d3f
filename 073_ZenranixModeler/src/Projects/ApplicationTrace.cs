/*
 * Keeps an ordered breadcrumb of step names: steps are pushed and popped at the end, Duplicate
 * branches an independent copy, and ToString joins them, e.g. "A > B".
 */
using System.Collections.Generic;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects
{
    public class ApplicationTrace
    {
        private List<string> steps;

        public ApplicationTrace()
        {
            steps = new List<string>();
        }

        public void AddStep(string step)
        {
            steps.Add(step);
        }

        public void RemoveStep()
        {
            // On an empty trace, RemoveAt(-1) throws ArgumentOutOfRangeException.
            steps.RemoveAt(steps.Count - 1);
        }

        public ApplicationTrace Duplicate()
        {
            return new ApplicationTrace
            {
                steps = new List<string>(steps),
            };
        }

        public override string ToString()
        {
            return steps.Separated(" > ");
        }
    }
}
