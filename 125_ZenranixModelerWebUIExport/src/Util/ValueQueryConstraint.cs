namespace Zenranix.Modeler.WebUI.Export.Util
{
    /// <summary>
    /// A literal value of the constraint.
    /// </summary>
    public record ValueQueryConstraint(
            object Value
        ) : QueryConstraint;
}
