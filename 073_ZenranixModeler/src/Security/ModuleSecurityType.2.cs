/*
 * Registers ModuleSecurity documents as a document type named "Security", with a key icon and a
 * modal editor built from a ModuleSecurityForm. The form's Shown method is wired as the editor's
 * ShownAction, so plugin tab pages are told when it opens. The editor width is 800 scaled for DPI.
 */
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Security
{
    [Service]
    class ModuleSecurityType : DocumentType<ModuleSecurity>
    {
        protected override Control CreateEditor(ModuleSecurity moduleSecurity)
        {
            var spec = new ModuleSecurityForm(moduleSecurity);
            return new ModalPropertiesEditorControl(moduleSecurity, spec)
            {
                ShownAction = spec.Shown,
                Width = DpiUtil.DpiAware(800)
            };
        }

        public override string Name => "Security";

        public override Image Icon => Icons.Key;

        public override Eto.Drawing.Image EtoIcon => EtoIcons.Key;

        public override bool HasModalEditor => true;
    }
}
