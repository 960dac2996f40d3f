// The content of a native layout (stored as Forms$NativeLayoutContent), written from its callers with the members the
// built files and the native writers call: the placeholder on the right of the page header, the main and sidebar
// widgets, whether there are a sidebar and a bottom bar, and the native layout type. It is another generation's layout
// content: the built Layout holds its widgets itself and makes none (Layout.Content is null), so no placeholder stands
// in one.
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Layouts
{
    public abstract class NativeLayoutContent : DocumentObject<IDocumentObject>
    {
        protected NativeLayoutContent(IDocumentObject container) : base(container)
        {
        }

        /// <summary>
        /// The placeholder whose widgets (buttons) the native client shows on the right of the header; null when
        /// the layout has none.
        /// </summary>
        public abstract Placeholder RightHeaderPlaceholder { get; }

        /// <summary>
        /// The widgets of the main content.
        /// </summary>
        public abstract IEnumerable<Widget> Widgets { get; }

        /// <summary>
        /// The widgets of the sidebar (the drawer the native client slides in).
        /// </summary>
        public abstract IEnumerable<Widget> SidebarWidgets { get; }

        /// <summary>
        /// Whether the pages of the layout have the sidebar.
        /// </summary>
        public abstract bool Sidebar { get; }

        /// <summary>
        /// Whether the pages of the layout show the app's bottom bar.
        /// </summary>
        public abstract bool ShowBottomBar { get; }

        public abstract NativeLayoutType LayoutType { get; }
    }
}
