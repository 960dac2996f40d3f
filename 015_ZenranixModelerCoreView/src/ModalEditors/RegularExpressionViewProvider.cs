/*
 * Supplies the icons for regular expression documents and opens them in their own modal editor
 * control.
 */
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.RegularExpressions;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ModalEditors
{
    /// <summary>
    /// Provides a view for a regular expression with a modal form.
    /// </summary>
    [Service]
    class RegularExpressionViewProvider : DocumentViewProviderBase<RegularExpression>
    {
        public override Image EtoIcon
        {
            get { return EtoIcons.RegularExpression; }
        }

        public override System.Drawing.Image Icon
        {
            get { return Icons.RegularExpression; }
        }

        public override bool HasModalEditor
        {
            get { return true; }
        }

        protected override ModalEditorControl CreateModalEditor(RegularExpression document, FocusInfo focusInfo, bool isNew = false)
        {
            // Unlike the constant, enumeration, settings and scheduled event providers, this
            // returns a dedicated RegularExpressionEditor directly. It does not wrap a form spec
            // in ModalPropertiesEditorControl.
            return new RegularExpressionEditor(document);
        }
    }
}
