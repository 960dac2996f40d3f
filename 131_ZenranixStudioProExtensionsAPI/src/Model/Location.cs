namespace Zenranix.StudioPro.ExtensionsAPI.Model;

/// <summary>
/// A position on a canvas (domain model, microflow), in pixels.
/// </summary>
public record struct Location(int X, int Y);
