/*
 * Identifies an operation parameter by its name beneath the identifier of its REST operation.
 */
#nullable enable
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
    public class OperationParameterIdentifier : IdentifierWithParent<OperationParameterIdentifier, OperationParameter, RestOperation>
    {
        public OperationParameterIdentifier(Identifier<RestOperation>? parentId, string name) : base(parentId, name)
        {
        }

        [FromStorage]
        public static OperationParameterIdentifier FromString(string text)
            => FromString<OperationParameterIdentifier>(text, typeof(ModuleIdentifier), typeof(ConsumedRestServiceIdentifier), typeof(RestOperationIdentifier));

        /// <summary>
        /// Names are resolved among the owning operation's Parameters.
        /// </summary>
        protected override IEnumerable<OperationParameter> GetObjectsInSameScope(RestOperation parent) => parent.Parameters;
    }
}
