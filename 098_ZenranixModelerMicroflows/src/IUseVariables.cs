/*
 * Exposes used variables as Pointer<string> values, on top of IUseVariableBase.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows;

public interface IUseVariables : IUseVariableBase {
    IEnumerable<Pointer<string>> Variables { get; }
}
