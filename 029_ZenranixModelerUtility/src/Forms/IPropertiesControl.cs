/*
 * Lets form controls read their host's layout options (validation icons, label placement, margin)
 * and report when a control is entered or left, or when an element spec is initialised or updated.
 */
using System.Windows.Forms;
using Zenranix.Modeler.Utility.UIFramework.Controls;

namespace Zenranix.Modeler.Utility.Forms
{
    /// <summary>
    /// Used by the form controls
    /// </summary>
    interface IPropertiesControl : IUIFrameworkControl
    {
        bool ShowValidationIcons { get; }
        bool LabelsAboveEditControls { get; }
        int ControlMargin { get; }
        void EnterControl(Control control);
        void LeaveControl(Control control);
        void InitControl(IHasFocusControl spec);
        void UpdateControl(IHasFocusControl spec);
    }
}
