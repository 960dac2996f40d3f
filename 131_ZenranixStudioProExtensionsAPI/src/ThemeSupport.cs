namespace Zenranix.StudioPro.ExtensionsAPI;

/// <summary>
/// The theme the IDE is shown in.
/// </summary>
public enum ThemeSupport
{
    Light,
    Dark,
    DarkTheme = Dark,
}
