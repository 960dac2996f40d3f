/*
 * Two column sizing modes with implicit values, Fixed 0 and Grow 1.
 */
namespace Zenranix.Modeler.WebUI.WidgetPackages
{
    public enum ColumnSize
    {
        Fixed,
        Grow
    }
}
