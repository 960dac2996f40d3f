/*
 * Stores one runtime thread's name and its stack trace lines.
 */
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.RuntimeConnector
{
    public class RuntimeThreadInfo
    {
        public RuntimeThreadInfo(string name, IEnumerable<string> stacktrace)
        {
            this.Name = name;
            // Copied into an array once, so later changes to the source sequence do not show here.
            this.Stacktrace = stacktrace.ToArray();
        }

        public string Name { get; private set; }

        public string[] Stacktrace { get; private set; }
    }
}
