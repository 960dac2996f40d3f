/*
 * Dialog for adding or editing one code action parameter. Name, category and description are held
 * in ui fields and reach the parameter only when OK passes the checks, while the type part writes
 * through its own pointer onto parameter.Type. The category choices are the container's non-empty
 * categories with a single empty entry first, and the dialog can add new ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.GUI;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
    public class CodeActionParameterForm : DocumentObjectForm<ICodeActionParameter>
    {
        private readonly bool isNew;
        private string uiName;
        private string uiDescription;
        private string uiCategory;
        private readonly IList<string> categories;
        private readonly ParameterTypeFormPart parameterTypeFormPart;

        public CodeActionParameterForm(ICodeActionParameter parameter, IList<IParameterTypeDefinition> selectableTypes, bool isNew)
            : base(parameter)
        {
            this.isNew = isNew;
            this.uiName = parameter.Name;
            this.uiDescription = parameter.Description;
            this.uiCategory = parameter.Category;
            // A separate list, so categories added in the dialog do not change the container's
            // collection; null and empty names are filtered out and one empty entry is then put at
            // the top.
            this.categories = new List<string>(parameter.Container.ParameterCategories.Where(c => !String.IsNullOrEmpty(c)));
            this.categories.Insert(0, string.Empty);
            this.parameterTypeFormPart = new ParameterTypeFormPart(parameter, PointerUtil.New(() => parameter.Type, v => parameter.Type = v), selectableTypes);
        }

        /// <summary>
        /// For a new parameter this reads "Add " followed by Element.Type(false); otherwise "Edit
        /// ".
        /// </summary>
        public override string Title => (isNew ? "Add" : "Edit") + " " + Element.Type(false);

        public override int Width => 432;

        public override int ControlMargin => 90;

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            grp.AddTextBox("Name").Focused()
                .Get(() => uiName)
                .Set(v => uiName = v);
            parameterTypeFormPart.CollectControls(grp);
            grp.AddChoiceControl<string>("Category", categories, x => x,
                    new ComboBoxAndButtonEditController<string>("New...", AddCategory))
                .Get(() => uiCategory)
                .Set(v => uiCategory = v);
            grp.AddMultilineTextBox("Description", rows: 3).ShowLabel(false)
                .Get(() => uiDescription)
                .Set(v => uiDescription = v);
        }

        /// <summary>
        /// A new category is added only to this dialog's list and selected; it reaches the
        /// parameter only through Category when OK is pressed.
        /// </summary>
        private void AddCategory()
        {
            var nameEditor = new NameEditorForm("Category", String.Empty);
            if (nameEditor.ShowDialog() == DialogResult.OK)
            {
                categories.Add(nameEditor.SelectedName);
                uiCategory = nameEditor.SelectedName;
            }
        }

        /// <summary>
        /// Checks run in order: the type part first, then a rename in CheckAndDo mode with the
        /// trimmed name. A failure at either step returns false before Description and Category are
        /// written. The description is trimmed, the category is stored as chosen, and the base
        /// handler runs last.
        /// </summary>
        public override bool OnOKPressed()
        {
            if (!parameterTypeFormPart.OnOKPressed())
                return false;

            var name = uiName.Trim();
            if (!Element.ObsoleteRename(ActionMode.CheckAndDo, name))
                return false;

            Element.Description = uiDescription.Trim();
            Element.Category = uiCategory;
            return base.OnOKPressed();
        }
    }
}
