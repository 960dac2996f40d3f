namespace Zenranix.Modeler.WebUI.Util.WidgetPropertyConverter;

/// <summary>
/// A widget a property converter applies to: its widget id and the lowest declared version of it
/// the converter handles.
/// </summary>
public sealed record ConvertibleWidgets(string WidgetId, string MinimumVersion);
