/*
 * Supplies the icons for constant documents and opens them in a modal editor that shows a
 * ConstantForm inside a ModalPropertiesEditorControl.
 */
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Editors;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ModalEditors
{
    /// <summary>
    /// Provides a view for a constant with a modal form.
    /// </summary>
    [Service]
    class ConstantViewProvider : DocumentViewProviderBase<Constant>
    {
        public override Image EtoIcon
        {
            get { return EtoIcons.Constant; }
        }

        public override System.Drawing.Image Icon
        {
            get { return Icons.Constant; }
        }

        public override bool HasModalEditor
        {
            get { return true; }
        }

        /// <summary>
        /// Builds a new form spec and a new wrapper control on every call, both bound to the same
        /// constant document.
        /// </summary>
        protected override ModalEditorControl CreateModalEditor(Constant document, FocusInfo focusInfo, bool isNew = false)
        {
            var spec = new ConstantForm(document);

            return new ModalPropertiesEditorControl(document, spec);
        }
    }
}
