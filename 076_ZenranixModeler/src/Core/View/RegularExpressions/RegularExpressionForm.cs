/*
 * Modal form that edits a regular expression document in three boxes: name, documentation and a
 * resizable pattern box. Documentation and pattern write straight to the document. The name is
 * kept in a local field and applied only in BeforeCommit.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.RegularExpressions;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Core.View.RegularExpressions
{
    public class RegularExpressionForm : DocumentModalForm<RegularExpression>
    {
        private readonly RegularExpression regularExpression;
        /// <summary>
        /// Holds the edited name apart from the document, so the rename happens once, at commit.
        /// </summary>
        private string name;

        public RegularExpressionForm(RegularExpression regularExpression) : base(regularExpression)
        {
            this.regularExpression = regularExpression;
            name = regularExpression.Name;
        }

        public override void CollectControls(IGroup grp, IUIFrameworkControl control)
        {
            var groupCommon = grp.AddGroupBox("Common");
            groupCommon.AddTextBox("Name").Get(() => name).Set(v => name = v).Editable(Editable);
            groupCommon.AddMultilineTextBox("Documentation", 10).Get(() => regularExpression.Documentation).Set(v => regularExpression.Documentation = v).Editable(Editable);
            grp.AddGroupBox("Expression").AddMultilineTextBox("Expression", 16).Get(() => regularExpression.RegEx).Set(v => regularExpression.RegEx = v).Editable(Editable).Resizable();
        }

        public override bool BeforeCommit()
        {
            // Trims the typed name and renames the document through ObsoleteRename, returning that
            // call's bool as BeforeCommit's result.
            return regularExpression.ObsoleteRename(ActionMode.Normal, name.Trim());
        }
    }
}
