/*
 * Delegates per-action work for a MicroflowAction: variable pointers, postprocessing, caption, the
 * variable it defines and problem checks. Caption and defined variable may be null.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions;

public interface IExtensionMicroflowActionBridge {
    IEnumerable<Pointer<string>> GetVariables(MicroflowAction action);
    void Postprocess(MicroflowAction action);
    string? GetCaption(MicroflowAction action);
    VariableDefinition? GetDefinedVariable(MicroflowAction action);
    void Check(MicroflowAction action, IProblems problems);
}
