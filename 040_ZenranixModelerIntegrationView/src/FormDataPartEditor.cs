/*
 * Dialog for one form-data part. It edits a required key, a value expression evaluated in the
 * part's context, and a grid of extra HTTP headers for that part.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
    public class FormDataPartEditor : DefaultFormSpec
    {
        private readonly FormDataPart part;

        public FormDataPartEditor(FormDataPart part)
        {
            this.part = part;
        }

        public override string Title => "Edit form part";

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            grp.AddTextBox("Key").Get(() => part.Key).Set(v => part.Key = v).Validate(ValidateKey);
            grp.AddExpressionEditor("Value", PointerUtil.New(() => part.Value, v => part.Value = v), () => part.Context);

            // The grid is given uiForm.RebuildContents so that its actions can refresh the whole
            // form.
            var gridManager = new HttpHeadersGrid(part, uiForm.RebuildContents);

            GridSpec<HttpHeaderEntry> gridSpec = grp.AddGroupBox("Additional HTTP headers for this part").AddGrid("Headers", () => part.HeaderEntries, gridManager.Init, 100).ShowLabel(false);
            gridSpec.Resizable(true);
        }

        /// <summary>
        /// Blocks saving while the key is null or empty.
        /// </summary>
        private Validation ValidateKey()
        {
            return Validation.BlockingError(!string.IsNullOrEmpty(part.Key), "Key cannot be empty");
        }
    }
}
