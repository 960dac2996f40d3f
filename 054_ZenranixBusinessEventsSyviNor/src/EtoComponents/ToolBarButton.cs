/*
 * A Button that always applies the toolbar style and can optionally wire up a click handler.
 */
using System;
using Eto.Forms;

namespace Zenranix.BusinessEvents.SyviNor.EtoComponents {
    public class ToolBarButton : Button {
        public ToolBarButton() {
            Style = "ToolBarButtonStyle";
        }
        public ToolBarButton(EventHandler<EventArgs> click) {
            Style = "ToolBarButtonStyle";
            Click += click;
        }
    }
}
