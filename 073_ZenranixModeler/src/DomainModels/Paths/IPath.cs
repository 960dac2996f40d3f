/*
 * Minimal path abstraction: a path is exposed only as a sequence of identifiers.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.DomainModels.Paths
{
    public interface IPath
    {
        IEnumerable<IIdentifier> Identifiers { get; }
    }
}
