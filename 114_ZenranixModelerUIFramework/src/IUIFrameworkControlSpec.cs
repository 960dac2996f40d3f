/*
 * Describes a control's content: it fills a group and a toolbar, and gives the label layout and
 * margin.
 */
namespace Zenranix.Modeler.UIFramework
{
    public interface IUIFrameworkControlSpec
    {
        void CollectControls(IGroup grp, IUIFrameworkControl control);
        void CollectToolBarControls(Controls.ToolBar.IToolBar toolBar);
        bool LabelsAboveEditControls { get; }
        int ControlMargin { get; }
    }
}
