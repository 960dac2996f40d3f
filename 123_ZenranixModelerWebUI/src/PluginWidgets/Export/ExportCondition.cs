/*
 * Four export conditions, ranging from always through opt-in and opt-out to never.
 */
namespace Zenranix.Modeler.WebUI.PluginWidgets.Export
{
    public enum ExportCondition
    {
        Always,
        OptIn,
        OptOut,
        Never
    }
}
