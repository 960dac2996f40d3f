/*
 * Mutable action model with name, parameters, return type, support and documentation. Callers edit
 * parameters through the public collection; IAction gets a read-only view of the same list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Zenranix.Modeler.Integration.DataContract.Schema;

public class Action : IAction
{
    private readonly Collection<IActionParameter> parameters = [];

    public string Name { get; set; }
    public ICollection<IActionParameter> Parameters => parameters;

    IReadOnlyCollection<IActionParameter> IAction.Parameters => parameters;

    public IReturnType ReturnType { get; set; }

    public PlatformSupport PlatformSupport { get; set; }
    public ElementDocumentation Documentation { get; set; }
}
