/*
 * Describes a dialog built by the UI framework: CollectControls fills a group for the given form,
 * title, width, maximum height, margins and resize options shape the window, GetButtons supplies
 * its buttons, and OnShown, OnOKPressed and OnCancelPressed are called on showing and on the two
 * closing choices; only OnOKPressed returns a bool.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.UIFramework.Controls;

namespace Zenranix.Modeler.Utility.UIFramework.Forms
{
    public interface IFormSpec
    {
        void CollectControls(IGroup grp, IUIFrameworkForm uiForm);
        string Title { get; }
        bool LabelsAboveEditControls { get; }
        bool AlwaysShowValidationIcons { get; }
        int ControlMargin { get; }
        void OnShown(IUIFrameworkForm form);
        bool OnOKPressed();
        void OnCancelPressed();
        int Width { get; }
        int MaxFormHeight { get; }
        IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form);
        string HelpPageName { get; }
        bool NoMargin { get; }
        bool AllowMaximize { get; }
        bool AllowHorizontalResize { get; }
    }
}
