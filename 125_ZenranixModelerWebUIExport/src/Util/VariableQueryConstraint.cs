using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Export.Util
{
    /// <summary>
    /// A variable of the constraint; Attribute names the member read from it, when there is one.
    /// </summary>
    public record VariableQueryConstraint(
            string Name,
            Option<string> Attribute
        ) : QueryConstraint;
}
