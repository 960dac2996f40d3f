/*
 * Defines a custom tree column whose cell for each item is built by TreeColumnUIBuilder from three
 * parts: an icon, an error/warning indicator and a text. Each part is created from a property name
 * given to the constructor, and the parts are then combined into one layout.
 */
using Eto.Forms;
using Zenranix.Common;

namespace Zenranix.Modeler.Controls.Tree
{
    public class IconErrorTextTreeColumn : CustomTreeColumn
    {
        private readonly string iconPropertyName;

        [CanBeNull]
        private readonly string errorMessagePropertyName;

        [CanBeNull]
        private readonly string warningMessagePropertyName;

        private readonly string textPropertyName;

        /// <param name="errorMessagePropertyName">Can be null if there are no errors for this column</param>
        /// <param name="warningMessagePropertyName">Can be null if there are no warnings for this column</param>
        public IconErrorTextTreeColumn(string iconPropertyName, [CanBeNull] string errorMessagePropertyName, [CanBeNull] string warningMessagePropertyName, string textPropertyName)
        {
            this.iconPropertyName = iconPropertyName;
            this.errorMessagePropertyName = errorMessagePropertyName;
            this.warningMessagePropertyName = warningMessagePropertyName;
            this.textPropertyName = textPropertyName;
        }

        /// <summary>
        /// Every row gets the same three-part structure, built from the names stored at
        /// construction.
        /// </summary>
        protected override Control CreateTreeItem(ITreeItemViewModel treeItemViewModel)
        {
            var iconControl = TreeColumnUIBuilder.CreateIcon(this.iconPropertyName, "TreeColumnStyleIconText");
            // Both possibly null names go into one call, so a single control carries both errors
            // and warnings. It uses the same style name as the icon.
            var errorWarningControl = TreeColumnUIBuilder.CreateError(this.errorMessagePropertyName, this.warningMessagePropertyName, "TreeColumnStyleIconText");
            var textControl = TreeColumnUIBuilder.CreateText(this.textPropertyName, false);

            // The parts are passed in icon, indicator, text order.
            return TreeColumnUIBuilder.CreateTreeColumnLayout(iconControl, errorWarningControl, textControl);
        }
    }
}
