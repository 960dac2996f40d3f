namespace Zenranix.Modeler.WebUI.WidgetPackages
{
    /// <summary>
    /// A custom widget that WidgetUpdater found out of date, with what it needs to bring it up to
    /// date: OutdatedTypeEntry (its widget type changed) or OutdatedPropertiesEntry (its visible
    /// properties changed).
    /// </summary>
    internal interface IOutdatedEntry
    {
    }
}
