namespace Zenranix.Modeler.WebUI.Export.Util
{
    /// <summary>
    /// A runtime token, such as the current user or the current date, by its name.
    /// </summary>
    public record TokenQueryConstraint(
            string Name
        ) : QueryConstraint;
}
