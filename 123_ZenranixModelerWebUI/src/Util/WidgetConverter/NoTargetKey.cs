/*
 * Defines a copy-property warning that carries only a property key.
 */
namespace Zenranix.Modeler.WebUI.Util.WidgetConverter;

/// <summary>
/// Adds no members, so record equality compares only the runtime type and PropertyKey.
/// </summary>
public record NoTargetKey(string PropertyKey) : CopyPropertyWarning(PropertyKey);
