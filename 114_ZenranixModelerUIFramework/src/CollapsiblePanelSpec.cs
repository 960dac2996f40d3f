/*
 * Panel spec whose Eto Panel starts hidden and is shown or hidden by Expand and Collapse. These
 * also record the state, so a control that CreateControl builds later starts with the same
 * visibility.
 */
using Eto.Forms;
namespace Zenranix.Modeler.UIFramework;

public class CollapsiblePanelSpec : PanelSpec {
    private bool isCollapsed;
    private Panel panel;

    public CollapsiblePanelSpec() {
        Margin(0);
        isCollapsed = true;
    }

    internal override Control CreateControl(IUIFrameworkControlInner propertiesControl) {
        panel = new Panel {
            Visible = !isCollapsed,
            ID = "Collapsible Panel"
        };
        return panel;
    }

    internal override void UpdateControl(IUIFrameworkControlInner propertiesControl, Control control, FormElement oldElement) {
        // Keeps the reused control so Expand and Collapse act on it. Both throw if called before
        // any control exists, because panel is still null then.
        panel = (Panel)control;

        groupBase.FillControls(propertiesControl, (oldElement as CollapsiblePanelSpec)?.groupBase, panel);
    }

    public void Expand() {
        panel.Visible = true;
        isCollapsed = false;
    }

    public void Collapse() {
        panel.Visible = false;
        isCollapsed = true;
    }

    internal override void DisposeControl(Control control) {
        ControlUtil.DisposeControls([control]);
    }
}
