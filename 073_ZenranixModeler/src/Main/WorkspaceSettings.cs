/*
 * Holds a settable page editor mode that starts in design mode.
 */
namespace Zenranix.Modeler.Main;


public class WorkspaceSettings
{
    public PageEditorMode PageEditorMode { get; set; } = PageEditorMode.DesignMode;
}
