/*
 * Describes a callable service operation: its name, typed parameters and return type, plus
 * settable platform support and documentation.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Integration.DataContract.Schema
{
    public interface IAction
    {
        string Name { get; }

        IReadOnlyCollection<IActionParameter> Parameters { get; }

        IReturnType ReturnType { get; }

        PlatformSupport PlatformSupport { get; set; }

        ElementDocumentation Documentation { get; set; }
    }
}
