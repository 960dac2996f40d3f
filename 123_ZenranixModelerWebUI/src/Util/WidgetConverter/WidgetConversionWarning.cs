/*
 * Warning records for widget conversion: one wraps a design property error, the others pass their
 * property key to CopyPropertyWarning.
 */
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI.Util.WidgetConverter;

public record DesignPropertyWarning(IDesignPropertyError DesignPropertyError) : IWidgetConversionWarning
{
    /// <summary>
    /// This is an explicit implementation, so the key is visible only through the interface and is
    /// read from the wrapped error's Value on each access.
    /// </summary>
    string IWidgetConversionWarning.PropertyKey => DesignPropertyError.Value.Key;
}

public record PropertyValueMismatch(string PropertyKey, string ExpectedType, string ActualType) : CopyPropertyWarning(PropertyKey);

public record PropertyValidationFailed(string PropertyKey, string ValidationMessage, bool Ignore = false) : CopyPropertyWarning(PropertyKey)
{
    /// <summary>
    /// Declaring these properties explicitly replaces the generated init accessors with get-only
    /// ones, so a with-expression cannot change the message or the Ignore flag.
    /// </summary>
    public string ValidationMessage { get; } = ValidationMessage;

    public bool Ignore { get; } = Ignore;
}
