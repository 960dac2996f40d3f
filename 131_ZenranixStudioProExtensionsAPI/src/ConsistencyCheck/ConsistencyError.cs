using Zenranix.StudioPro.ExtensionsAPI.Model;

namespace Zenranix.StudioPro.ExtensionsAPI.ConsistencyCheck;

/// <summary>
/// A problem found by a consistency check, shown in the Errors pane on the structure it names.
/// </summary>
public sealed class ConsistencyError
{
    /// <param name="message">The text shown to the user.</param>
    /// <param name="structure">The structure the error is on; double-clicking the error opens it.</param>
    /// <param name="elementName">Where in the structure, as shown in the Errors pane.</param>
    /// <param name="propertyName">The property to focus, if any.</param>
    /// <param name="severity">Error (blocks running the app) or warning.</param>
    public ConsistencyError(string message, IStructure structure, string? elementName = null, string? propertyName = null, Severity severity = Severity.Error)
    {
        if (string.IsNullOrEmpty(message))
            throw new ArgumentNullException(nameof(message));

        Message = message;
        Structure = structure ?? throw new ArgumentNullException(nameof(structure));
        ElementName = elementName;
        PropertyName = propertyName;
        Severity = severity;
    }

    /// <param name="structure">The structure the error is on.</param>
    /// <param name="propertyName">The property to focus; empty for none.</param>
    /// <param name="message">The text shown to the user.</param>
    /// <param name="details">More about the error, shown with the message.</param>
    public ConsistencyError(IStructure structure, string propertyName, string message, string? details)
        : this(message, structure, null, string.IsNullOrEmpty(propertyName) ? null : propertyName)
    {
        Details = details;
    }

    public string Message { get; }
    public string? Details { get; }
    public IStructure Structure { get; }
    public string? ElementName { get; }
    public string? PropertyName { get; }
    public Severity Severity { get; }
}

public enum Severity
{
    Error,
    Warning,
}
