/*
 * A document object and model element that carries a mutable list of allowed module role ids.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.ModelSDK.Structures;

namespace Zenranix.Modeler.Security
{
    public interface ISecuredElement : IDocumentObject, IElement
    {
        IList<ModuleRoleIdentifier> AllowedRoleIds { get; }
    }
}
