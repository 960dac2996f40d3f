/*
 * Per-object breakpoint operations: postprocessing, collecting usages, checking for problems, and
 * listing variables as pointers to strings.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;

namespace Zenranix.Modeler.Microflows
{
    public interface IBreakpointManager
    {
        void Postprocess(IMicroflowObject microflowObject);
        void CollectUsages(AddUsageCallback addUsage, IMicroflowObject microflowObject);
        void Check(IMicroflowObject microflowObject, IProblems problems);
        IEnumerable<Pointer<string>> GetVariables(IMicroflowObject microflowObject);
    }
}
