/*
 * Where a microflow object was created from. The analytics create-event methods take this value as
 * activitySource.
 */
namespace Zenranix.Modeler.Microflows.Analytics
{
    public enum ActivitySource
    {
        Toolbox,
        Toolbar,
        CreateFlow,
        CanvasContextMenu,
        FlowContextMenu,
        LogicBotAi,
        LogicBotRule,
        LogicBotStatic,
        ProjectExplorer,
        CopyPaste
    }
}
