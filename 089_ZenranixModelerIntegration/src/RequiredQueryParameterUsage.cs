/*
 * Marks its query parameter as required. Mappings test for this type to decide IsRequired, and new
 * parameters start with it.
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration;

[ModelClass("Rest", "RequiredQueryParameterUsage", SdkName = "Rest$RequiredQueryParameterUsage")]
public sealed class RequiredQueryParameterUsage : QueryParameterUsage {

    public RequiredQueryParameterUsage(QueryParameter container)
        : base(container) {
    }

    public override string GetHelpPageName() => "consumed-rest-service";
}
