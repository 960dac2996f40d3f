/*
 * Identifies a query parameter by name under a REST operation's identifier. It parses stored text
 * through module, consumed service and operation identifier types, and compares names among the
 * operation's query parameters.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration;

public class QueryParameterIdentifier : IdentifierWithParent<QueryParameterIdentifier, QueryParameter, RestOperation> {

    public QueryParameterIdentifier(Identifier<RestOperation> parentId, string name)
        : base(parentId, name) { }

    [FromStorage]
    public static QueryParameterIdentifier FromString(string text) {
        return FromString<QueryParameterIdentifier>(text, typeof(ModuleIdentifier),
            typeof(ConsumedRestServiceIdentifier), typeof(RestOperationIdentifier));
    }

    protected override IEnumerable<QueryParameter> GetObjectsInSameScope(RestOperation parent) =>
        parent.QueryParameters;

}
