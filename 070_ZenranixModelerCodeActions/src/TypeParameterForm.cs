using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
    /// <summary>
    /// The type parameter form for editing type parameters (part of <see cref="ICodeAction"/> instances).
    /// </summary>
    public class TypeParameterForm : DocumentObjectForm<TypeParameter>
    {
        private readonly bool isNew;
        private string uiName;

        /// <summary>
        /// Creates a form for the specified type parameter.
        /// </summary>
        /// <param name="typeParameter">The type parameter to edit.</param>
        /// <param name="isNew">Whether the type parameter is being added.</param>
        public TypeParameterForm(TypeParameter typeParameter, bool isNew) : base(typeParameter)
        {
            this.isNew = isNew;
            // The name is edited as a copy. The element is renamed only when OK is pressed.
            this.uiName = typeParameter.Name;
        }

        /// <inheritdoc />
        public override string Title => (isNew ? "Add" : "Edit") + " Type Parameter";

        /// <inheritdoc />
        public override int Width => 432;

        /// <inheritdoc />
        public override int ControlMargin => 90;

        /// <inheritdoc />
        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            grp.AddTextBox("Name")
               .Get(() => uiName)
               .Set(v => uiName = v);
        }

        /// <inheritdoc />
        public override bool OnOKPressed()
        {
            // Surrounding whitespace is trimmed before renaming. A rejected rename keeps the
            // dialog open and the base OK handling is skipped.
            var newName = uiName.Trim();

            if (!Element.ObsoleteRename(ActionMode.CheckAndDo, newName))
            {
                return false;
            }

            return base.OnOKPressed();
        }
    }
}
