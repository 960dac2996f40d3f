/*
 * Runs a given action when Space is released over the templated button's widget and marks that key
 * event as handled.
 */
using System;
using Eto.Forms;
using Eto.Wpf.Forms.Controls;
using static Zenranix.Modeler.Controls.Buttons.TemplateButton;
using Zenranix.Modeler.Utility.Gui;

namespace Zenranix.Modeler.Controls.Windows.Buttons
{
    [PlatformHandler(typeof(ITemplateButtonHandler))]
    public class TemplateButtonHandler : PanelHandler, ITemplateButtonHandler
    {
        public void HandleSpaceKey(Action action)
        {
            // Each call adds another KeyUp handler, and earlier ones stay attached.
            Widget.KeyUp += (sender, args) =>
            {
                if (args.Key != Keys.Space)
                    return;
                // If the action is null, nothing runs, but the Space event is still marked
                // handled.
                action?.Invoke();
                args.Handled = true;
            };
        }
    }
}
