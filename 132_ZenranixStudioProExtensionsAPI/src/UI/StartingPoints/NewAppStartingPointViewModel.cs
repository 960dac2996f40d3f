using Zenranix.StudioPro.ExtensionsAPI.Drawing;
using System;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.StartingPoints;

/// <summary>
/// Represents the starting point of creating a new Zenranix app.
/// </summary>
public class NewAppStartingPointViewModel
{
    /// <summary>
    /// Represents a starting point for deploying a new Zenranix app.
    /// </summary>
    /// <param name="name">The name of the a new app</param>
    /// <param name="description">The description of the a new app</param>
    /// <param name="subtitle">The subtitle of the a new app</param>
    /// <param name="identifier">Identifies the starting point on the UI level in ZenranixStudioPro, should be unique to avoid collisions with other starting points</param>
    /// <param name="thumbnail">The thumbnail image for the a new app</param>
    /// <param name="screenshot">The starting point screenshot.</param>
    /// <param name="afterAppCreated">Optional, executed after the a new app project root model is created</param>
    public NewAppStartingPointViewModel(string name, string description, string subtitle, string identifier, StudioProImage thumbnail, StudioProImage screenshot, Action? afterAppCreated = null)
    {
        // Arguments are stored as given with no null or uniqueness check, so duplicate identifiers
        // are not detected here.
        Name = name;
        Description = description;
        Subtitle = subtitle;
        Identifier = identifier;
        Thumbnail = thumbnail;
        Screenshot = screenshot;
        // Null means nothing extra runs once the app's project root model exists.
        AfterAppCreated = afterAppCreated;
    }

    /// <summary>
    /// Gets the name.
    /// </summary>
    public string Name { get; }

    /// <summary>
    /// Gets the description.
    /// </summary>
    public string Description { get; }

    /// <summary>
    /// Gets the subtitle.
    /// </summary>
    public string Subtitle { get; }

    /// <summary>
    /// Identifies the start point within your extension; ensure its uniqueness to prevent conflicts with other starting points.
    /// </summary>
    public string Identifier { get; }

    /// <summary>
    /// Gets the thumbnail image displayed in in the starting point selection view.
    /// </summary>
    public StudioProImage Thumbnail { get; }

    /// <summary>
    /// Gets the screenshot image displayed as an overlay over the thumbnail in the list of starting point views.
    /// </summary>
    public StudioProImage Screenshot { get; }

    /// <summary>
    /// Gets the callback that's executed after the app is created.
    /// </summary>
    public Action? AfterAppCreated { get; }
}
