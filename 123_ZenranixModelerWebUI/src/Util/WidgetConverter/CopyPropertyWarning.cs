namespace Zenranix.Modeler.WebUI.Util.WidgetConverter;

/// <summary>
/// Warnings which are specific to copying widget properties.
/// </summary>
public abstract record CopyPropertyWarning(string PropertyKey) : IWidgetConversionWarning;
