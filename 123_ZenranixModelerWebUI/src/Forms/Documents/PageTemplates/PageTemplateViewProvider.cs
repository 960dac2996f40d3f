/*
 * Specializes the generic form view provider for PageTemplate documents. It overrides only the Eto
 * and System.Drawing icons and passes its three dependencies straight to the base constructor,
 * which supplies all remaining behaviour.
 */
using Eto.Drawing;

using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Documents.PageTemplates
{
    [Service]
    internal class PageTemplateViewProvider : FormBaseViewProvider<PageTemplate>
    {
        public override Image EtoIcon => EtoIcons.PageTemplate;
        public override System.Drawing.Image Icon => Zenranix.Modeler.Theming.Icons.PageTemplate;

        /// <summary>
        /// Adds no logic of its own. All three arguments reach the base class in the order they are
        /// received.
        /// </summary>
        public PageTemplateViewProvider(
            IFormEditorFactory formEditorFactory,
            ICrossPlatformYesNo crossPlatformYesNo,
            IConflictStatusBarFactory conflictStatusBarFactory
            ) : base(formEditorFactory, crossPlatformYesNo, conflictStatusBarFactory)
        {
        }
    }
}
