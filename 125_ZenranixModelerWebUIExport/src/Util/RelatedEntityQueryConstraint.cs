namespace Zenranix.Modeler.WebUI.Export.Util
{
    /// <summary>
    /// A join from the Left side to the entity RightEntity on its Right side (whose Context is the
    /// alias of the joined entity); Next is the constraint evaluated on the joined entity.
    /// </summary>
    public record RelatedEntityQueryConstraint(
            AttributeQueryConstraint Left,
            string RightEntity,
            AttributeQueryConstraint Right,
            QueryConstraint? Next
        ) : QueryConstraint;
}
