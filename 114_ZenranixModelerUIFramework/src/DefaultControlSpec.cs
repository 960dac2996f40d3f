using Zenranix.Modeler.Controls.ToolBar;

namespace Zenranix.Modeler.UIFramework;

public abstract class DefaultControlSpec : IUIFrameworkControlSpec
{
    public virtual void CollectToolBarControls(IToolBar toolBar)
    {
    }

    public abstract void CollectControls(IGroup grp, IUIFrameworkControl control);

    /// <summary>
    /// Derived specs can override this to put labels above their edit controls instead of beside
    /// them.
    /// </summary>
    public virtual bool LabelsAboveEditControls => false;

    /// <summary>
    ///     This property defines the maximum allowed width of a property item in the properties view, this space will be shared between the edit and label.
    ///     For example: if the control margin is 136, and the label is 56 long, the edit control can occupy 80 devices.
    ///     This defines the 'columns' of the property control (the layout).
    /// </summary>
    public virtual int ControlMargin => 136;
}
