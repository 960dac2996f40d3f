using Eto.Drawing;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Layouts
{
    // the icon images (Theming's Icons), not the namespace Forms.Icons of the page model's icons
    using Icons = Zenranix.Modeler.Theming.Icons;
    /// <summary>
    /// Opens layouts in the form editor; the Service attribute registers this provider, and the base
    /// constructor receives the same three services.
    /// </summary>
    [Service]
    class LayoutViewProvider : FormBaseViewProvider<Layout>
    {
        public LayoutViewProvider(
            IFormEditorFactory formEditorFactory,
            ICrossPlatformYesNo crossPlatformYesNo,
            IConflictStatusBarFactory conflictStatusBarFactory
        )
            : base(
                formEditorFactory,
                crossPlatformYesNo,
                conflictStatusBarFactory
            )
        {}

        public override Image EtoIcon
        {
            get { return EtoIcons.NativeLayout; }
        }

        public override System.Drawing.Image Icon
        {
            get { return Icons.NativeLayout; }
        }
    }
}
