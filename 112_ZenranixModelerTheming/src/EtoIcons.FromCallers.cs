/*
 * Adds icon properties to the partial EtoIcons class. Each property hands GetImage one embedded
 * resource name for the light form and one for the dark form. The getters keep nothing, so every
 * read calls GetImage again. CanBeNull marks each result as possibly null, so callers have to
 * check it.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.Theming;

/// <summary>
/// Icons that callers name and the light/dark table of the other files does not list, in the same
/// light/dark form (resource names as in the older single-file table).
/// </summary>
public static partial class EtoIcons
{
    /// <summary>
    /// Every entry follows one naming pattern: the dark name inserts Dark before the file name, as
    /// in Icons.ButtonBack.png and Icons.Dark.ButtonBack.png. A new icon added here keeps that
    /// pattern.
    /// </summary>
    [CanBeNull]
    public static Eto.Drawing.Image ButtonBack => GetImage("Zenranix.Modeler.Theming.Icons.ButtonBack.png", "Zenranix.Modeler.Theming.Icons.Dark.ButtonBack.png");

    [CanBeNull]
    public static Eto.Drawing.Image ButtonWorkflow => GetImage("Zenranix.Modeler.Theming.Icons.ButtonWorkflow.png", "Zenranix.Modeler.Theming.Icons.Dark.ButtonWorkflow.png");

    [CanBeNull]
    public static Eto.Drawing.Image ConsumedAppService => GetImage("Zenranix.Modeler.Theming.Icons.ConsumedAppService.png", "Zenranix.Modeler.Theming.Icons.Dark.ConsumedAppService.png");

    [CanBeNull]
    public static Eto.Drawing.Image HybridMobileWhite => GetImage("Zenranix.Modeler.Theming.Icons.HybridMobileWhite.png", "Zenranix.Modeler.Theming.Icons.Dark.HybridMobileWhite.png");

    [CanBeNull]
    public static Eto.Drawing.Image KafkaService => GetImage("Zenranix.Modeler.Theming.Icons.KafkaService.png", "Zenranix.Modeler.Theming.Icons.Dark.KafkaService.png");

    [CanBeNull]
    public static Eto.Drawing.Image MarketplaceIcon => GetImage("Zenranix.Modeler.Theming.Icons.MarketplaceIcon.png", "Zenranix.Modeler.Theming.Icons.Dark.MarketplaceIcon.png");

    [CanBeNull]
    public static Eto.Drawing.Image ModuleSystem => GetImage("Zenranix.Modeler.Theming.Icons.ModuleSystem.png", "Zenranix.Modeler.Theming.Icons.Dark.ModuleSystem.png");

    [CanBeNull]
    public static Eto.Drawing.Image PublishedAppService => GetImage("Zenranix.Modeler.Theming.Icons.PublishedAppService.png", "Zenranix.Modeler.Theming.Icons.Dark.PublishedAppService.png");

    [CanBeNull]
    public static Eto.Drawing.Image ServiceIconZenranix => GetImage("Zenranix.Modeler.Theming.Icons.ServiceIconZenranix.png", "Zenranix.Modeler.Theming.Icons.Dark.ServiceIconZenranix.png");

    /// <summary>
    /// In every entry the property name repeats the resource file name, so the two are renamed
    /// together.
    /// </summary>
    [CanBeNull]
    public static Eto.Drawing.Image ZenranixAssistBlank => GetImage("Zenranix.Modeler.Theming.Icons.ZenranixAssistBlank.png", "Zenranix.Modeler.Theming.Icons.Dark.ZenranixAssistBlank.png");

}
