/*
 * Abstract base for the usage object a query parameter owns. Each concrete subclass marks one way
 * the parameter is used.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration;

[ModelClass("Rest", "QueryParameterUsage", SdkName = "Rest$QueryParameterUsage")]
public abstract class QueryParameterUsage : DocumentObject<QueryParameter> {

    protected QueryParameterUsage(QueryParameter container)
        : base(container) {
    }

    public override string GetHelpPageName() => "consumed-rest-service";
}
