/*
 * Registers as a service the view provider for document template documents. It supplies the
 * template icons, says there is no modal editor, and turns itself on only when the injected
 * cross-platform flag is set. Each document opens in a hosted tabbed editor built around a
 * DocumentTemplateBuilder.
 */
using System.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.TabbedEditors;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DocumentTemplates.Documents
{
    [Service]
    public class DocumentTemplateViewProvider : DocumentViewProviderBase<DocumentTemplate>
    {
        private readonly ICrossPlatformYesNo crossPlatformYesNo;
        private readonly IConflictStatusBarFactory conflictStatusBarFactory;

        public DocumentTemplateViewProvider(ICrossPlatformYesNo crossPlatformYesNo, IConflictStatusBarFactory conflictStatusBarFactory)
        {
            this.crossPlatformYesNo = crossPlatformYesNo;
            this.conflictStatusBarFactory = conflictStatusBarFactory;
        }

        public override Eto.Drawing.Image EtoIcon => EtoIcons.Template;
        public override Image Icon => Icons.Template;
        public override bool HasModalEditor => false;
        /// <summary>
        /// The flag is read again on every access, so availability is not fixed when the provider
        /// is constructed.
        /// </summary>
        public override bool IsEnabled => crossPlatformYesNo.IsCrossPlatform;

        protected override ITabbedEditor CreateTabbedEditor(DocumentTemplate document)
        {
            var builder = new DocumentTemplateBuilder(document);
            // Each call makes a new builder for the given document, so every opened editor has its
            // own builder, while the conflict status bar factory is shared.
            return new HostedTabbedEditor(conflictStatusBarFactory, builder);
        }
    }
}
