/*
 * Holds the state of one top-bar button: an icon that must be given, a position fixed at
 * construction, and an action, visibility, enabled flag and tooltip that can change later through
 * SetPropertyIfChanged.
 */
using Zenranix.StudioPro.ExtensionsAPI.Drawing;
using System;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.TopBar;

/// <summary>
/// A button shown in the top bar.
/// </summary>
public sealed class TopBarButtonViewModel : ViewModelBase
{
    private StudioProImage icon;
    private string tooltip;
    /// <summary>
    /// Defaults to a no-op delegate, so invoking Action before one is assigned does nothing.
    /// </summary>
    private Action action = () => { };
    private bool isVisible = true;
    private bool isEnabled = true;

    public TopBarButtonViewModel(StudioProImage icon, int position)
    {
        // Only the constructor rejects a null icon; the Icon setter has no such check.
        if (icon is null)
        {
            throw new ArgumentNullException(nameof(icon));
        }

        this.icon = icon;
        Position = position;
    }

    public int Position { get; }

    public StudioProImage Icon
    {
        get => icon;
        set => SetPropertyIfChanged(ref icon, value);
    }

    public Action Action
    {
        get => action;
        set => SetPropertyIfChanged(ref action, value);
    }

    public bool IsVisible
    {
        get => isVisible;
        set => SetPropertyIfChanged(ref isVisible, value);
    }

    public bool IsEnabled
    {
        get => isEnabled;
        set => SetPropertyIfChanged(ref isEnabled, value);
    }

    public string Tooltip
    {
        get => tooltip;
        // Unlike every other setter here, this one passes triggerNotification: false to
        // SetPropertyIfChanged.
        set => SetPropertyIfChanged(ref tooltip, value, triggerNotification: false);
    }
}
