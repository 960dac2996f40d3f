/*
 * Dialog for adding or editing a type parameter. The name is edited in a local copy and applied
 * only when OK is pressed. It is then trimmed and passed to Rename with the user action mode. A
 * refused rename returns false without calling the base handler.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.JavaActions
{
	internal class TypeParameterForm: DocumentObjectForm<TypeParameter>
	{
		public TypeParameterForm(TypeParameter typeParameter, bool isNew): base(typeParameter)
		{
			this.isNew = isNew;
			uiName = typeParameter.Name;
		}

		public override string Title
		{
			get
			{
				return string.Format("{0} Type Parameter", isNew ? "Add" : "Edit");
			}
		}

		public override int Width
		{
			get
			{
				return 432;
			}
		}

		public override int ControlMargin
		{
			get
			{
				return 90;
			}
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			grp.AddTextBox("Name", mandatory: true)
				.Get(() => uiName)
				.Set(v => uiName = v);
		}

		public override bool OnOKPressed()
		{
			var trimmedName = uiName.Trim();
			if (!Element.Rename(ActionMode.User, trimmedName))
				return false;
			return base.OnOKPressed();
		}

		private readonly bool isNew;
		private string uiName;
	}
}
