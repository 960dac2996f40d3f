/*
 * Service that opens regular expression documents modally. Each document gets a new
 * RegularExpressionForm, and the injected modal editor UI is passed to the base provider.
 */
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.RegularExpressions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.RegularExpressions
{
    [Service]
    internal class RegularExpressionViewProvider : ModalDocumentViewProvider<RegularExpression>
    {
        public RegularExpressionViewProvider(IModalEditorUI modalEditorUI) : base(modalEditorUI)
        {
        }

        protected override IModalPropertiesSpec CreatePropertiesSpec(RegularExpression document)
        {
            return new RegularExpressionForm(document);
        }
    }
}
