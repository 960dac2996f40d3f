/*
 * Gives ModuleSecurity documents key icons and a modal editor. CreateModalEditor wraps a new
 * ModuleSecurityForm in a ModalPropertiesEditorControl with a DPI-scaled width of 800. It sets the
 * form's Shown method as the control's ShownAction, so the form is called back once the editor is
 * displayed.
 */
#nullable enable
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Editors;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Icons = Zenranix.Modeler.Theming.Icons;
using DpiUtil = Zenranix.Modeler.Theming.DpiUtil;

namespace Zenranix.Modeler.Core.View.Security.ModuleSecurity
{
    [Utility.Service]
    public class ModuleSecurityViewProvider : DocumentViewProviderBase<Zenranix.Modeler.Security.ModuleSecurity>
    {
        public override Image EtoIcon => EtoIcons.Key;
        public override System.Drawing.Image Icon => Icons.Key;
        public override bool HasModalEditor => true;
        
        protected override ModalEditorControl CreateModalEditor(Zenranix.Modeler.Security.ModuleSecurity document, FocusInfo focusInfo, bool isNew = false)
        {
            var form = new ModuleSecurityForm(document);
            return new ModalPropertiesEditorControl(document, form)
            {
                Width = DpiUtil.DpiAware(800),
                ShownAction = form.Shown,
            };
        }
    }
}
