/*
 * Gives dialogs a shared look by supplying the colors, icons and pre-styled controls they use.
 * Most icons are Eto images, but a few come as StudioProImage. Grids and information or warning
 * sections are built here, so their styling comes from one place.
 */
using Eto.Forms;
using Zenranix.StudioPro.ExtensionsAPI.Drawing;

namespace Zenranix.BusinessEvents.SyviNor;

public interface IThemeService
{
    Eto.Drawing.Color InputBoxBackgroundColorReadOnly { get; }
    Eto.Drawing.Color BackgroundColorCells { get; }
    Eto.Drawing.Color DefaultTextColor { get; }
    Eto.Drawing.Color InformationSectionColor { get; }
    Eto.Drawing.Color LinkColor { get; }
    Eto.Drawing.Image Add { get; }
    Eto.Drawing.Image Edit { get; }
    Eto.Drawing.Image Export { get; }
    Eto.Drawing.Image Clear { get; }
    Eto.Drawing.Image Entity { get; }
    Eto.Drawing.Image NonPersistentEntity { get; }
    Eto.Drawing.Image MicroflowCall { get; }
    Eto.Drawing.Image Information { get; }
    Eto.Drawing.Image Update { get; }
    Eto.Drawing.Image BusinessEventMenu { get; }

    /// <summary>
    /// This member and the others typed StudioProImage use the Studio Pro image type, not an Eto
    /// image, so callers need a different drawing path for them.
    /// </summary>
    StudioProImage Attribute { get; }

    StudioProImage BusinessEvent { get; }
    StudioProImage BusinessEventService { get; }
    Eto.Drawing.Image BusinessEventPublish { get; }
    Eto.Drawing.Image BusinessEventConsume { get; }

    StudioProImage Folder { get; }
    StudioProImage User { get; }
    StudioProImage ExternalLink { get; }

    Eto.Drawing.Image MoveUp { get; }
    Eto.Drawing.Image MoveDown { get; }
    Eto.Drawing.Image Warning { get; }
    Eto.Drawing.Image Search { get; }

    /// <summary>
    /// Returns a GridView for rows of type T that already carries the theme's styling.
    /// </summary>
    GridView CreateStyledGrid<T>();

    /// <summary>
    /// learnMoreLink is optional and defaults to null; both section builders return a StackLayout
    /// that a caller can place in a layout.
    /// </summary>
    StackLayout CreateInformationSection(string text, string? learnMoreLink = null);

    StackLayout CreateWarningSection(string text, string? learnMoreLink = null);
}
