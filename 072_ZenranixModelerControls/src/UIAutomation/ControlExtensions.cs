/*
 * Helpers that produce automation IDs for controls, either bound from the view model or derived
 * from display text.
 */
using Eto.Forms;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Controls.ViewModels;
using Control = Eto.Forms.Control;

namespace Zenranix.Modeler.Controls.UIAutomation
{
    public static class ControlExtensions
    {
        public static void BindDataContextAutomationId(this Control control)
        {
            control.BindDataContext((Control c) => c.ID, (ViewModel vm) => vm.AutomationId);
        }

        public static string GetAutomationId(this string text, string defaultId = "control")
        {
            string id = StringUtil.Truncate(text, 10);
            // A blank or whitespace result falls back to defaultId, and spaces are then stripped
            // from either value, so "   " gives "control".
            return (string.IsNullOrWhiteSpace(id) ? defaultId : id).Replace(" ", "");
        }
    }
}
