/*
 * Binds the form view provider to snippet documents, passing its three services unchanged to the
 * base constructor and supplying the snippet icon in both image types.
 */
using Eto.Drawing;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Snippets
{
    // the icon images (Theming's Icons), not the namespace Forms.Icons of the page model's icons
    using Icons = Zenranix.Modeler.Theming.Icons;
    [Service]
    class SnippetViewProvider : FormBaseViewProvider<Snippet>
    {
        public SnippetViewProvider(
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

        /// <summary>
        /// This Image is Eto.Drawing's, from the using above.
        /// </summary>
        public override Image EtoIcon
        {
            get { return EtoIcons.Snippet; }
        }

        /// <summary>
        /// Fully qualified to keep it apart from Eto's Image, and taken from the Theming icons
        /// through the alias.
        /// </summary>
        public override System.Drawing.Image Icon
        {
            get { return Icons.Snippet; }
        }
    }
}
