using Zenranix.Modeler.UIFramework.Properties;

namespace Zenranix.Modeler.UIFramework;

/// <summary>
/// Defines additional properties that can be provided when using the <see cref="ActionButtonPropertyModifier"/>. 
/// </summary>
/// <param name="SupportsReadOnlyMode">Enables the button to be disabled when the editor is in a read-only mode.</param>
public record ActionButtonPropertyViewState(bool SupportsReadOnlyMode) : IPropertyViewState;
