/*
 * Microflow editor performance log ids from 800 to 810. Every member has an explicit value, and
 * 802 and 804 are absent.
 */
namespace Zenranix.Modeler.Utility.Profiling
{
    public enum MicroflowEditorPerformanceLogDefinitions {
        CreateMicroflowEditor = 800,
        CloseMicroflowEditor = 801, 
        AddObjectContextMenu = 803,
        RemoveObject = 805,
        AddObjectDragDrop = 806,
        AddObjectCopyPaste = 807,
        AddObjectLogicBotStatic = 808,
        AddObjectLogicBotDynamic = 809,
        OnWebEditorMessage = 810
    }
}
