/*
 * Decides whether the debugger may step into a microflow element. Stepping is refused when the
 * element calls a microflow, rule or nanoflow whose owning module has a ProtectedModule value.
 * Only call actions inside action activities and rule conditions on exclusive splits are
 * inspected, and every other element is allowed.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ProtectedModules;

[Service]
public class DebuggingRestrictions : IDebuggingRestrictions
{
    public bool AllowStepInto(IMicroflowObject microflowObject)
        => !IsProtectedMicroflow(microflowObject)
            && !IsProtectedRule(microflowObject)
            && !IsProtectedNanoflow(microflowObject);

    private bool IsProtectedMicroflow(IMicroflowObject microflowObject)
    {
        // The call target's module is resolved through GetModule, and having any ProtectedModule
        // value is enough to block stepping.
        if (microflowObject is ActionActivity { Action: MicroflowCallAction action })
        {
            return action.MicroflowCall.Microflow
                .GetModule()
                .ProtectedModule
                .HasValue;
        }

        return false;
    }

    private bool IsProtectedRule(IMicroflowObject microflowObject)
    {
        // A rule is reached through a split condition and not through an action, so it needs its
        // own pattern.
        if (microflowObject is ExclusiveSplit { SplitCondition: RuleSplitCondition ruleSplit })
        {
            return ruleSplit.RuleCall.Microflow
                .GetModule()
                .ProtectedModule
                .HasValue;
        }

        return false;
    }

    private bool IsProtectedNanoflow(IMicroflowObject microflowObject)
    {
        if (microflowObject is ActionActivity { Action: NanoflowCallAction action })
        {
            return action.NanoflowCall.TargetFlow
                .GetModule()
                .ProtectedModule
                .HasValue;
        }

        return false;
    }
}
