/*
 * Adds controls for a group hosted in a framework control, and gives layout settings: label
 * placement, whether validation icons always show, and margin.
 */
using Zenranix.Modeler.Utility.Forms;

namespace Zenranix.Modeler.Utility.UIFramework.Controls
{
    public interface IFormsControlSpec
    {
        void CollectControls(IGroup grp, IUIFrameworkControl control);
        bool LabelsAboveEditControls { get; }
        bool AlwaysShowValidationIcons { get; }
        int ControlMargin { get; }
    }
}
