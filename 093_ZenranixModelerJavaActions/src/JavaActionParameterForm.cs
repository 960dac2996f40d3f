/*
 * Is the add or edit dialog for a Java action parameter. Name and description are edited as local
 * copies, while type editing goes to a form part bound to `parameter.Type` through a getter and
 * setter pointer. On OK the type part is checked first, then the trimmed name is applied with
 * `Rename`, then the trimmed description is written. Any failed step returns false.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions
{
	internal class JavaActionParameterForm : DocumentObjectForm<JavaActionParameter>
	{
		/// <summary>
		/// This only chooses "Add" or "Edit" in the title.
		/// </summary>
		private readonly bool isNew;
		/// <summary>
		/// These copies keep name and description edits off the parameter until OK is pressed.
		/// </summary>
		private string uiName;
		private string uiDescription;
		private readonly ParameterTypeFormPart parameterTypeFormPart;

		public JavaActionParameterForm(JavaActionParameter parameter, bool isNew) : base(parameter)
		{
			this.isNew = isNew;
			this.uiName = parameter.Name;
			this.uiDescription = parameter.Description;
			this.parameterTypeFormPart = new ParameterTypeFormPart(parameter, PointerUtil.New<ParameterType>(() => parameter.Type, delegate(ParameterType v)
			{
				parameter.Type = v;
			}));
		}

		public override string Title
		{
			get
			{
				return string.Format("{0} Java Action Parameter", this.isNew ? "Add" : "Edit");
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
			GroupUtil.AddTextBox(grp, "Name", default(int?), true).Get(() => this.uiName).Set(delegate(string v)
			{
				this.uiName = v;
	        });
			this.parameterTypeFormPart.CollectControls(grp);
			GroupUtil.AddMultilineTextBox(grp, "Description", 3, default(int?), false, true).Get(() => this.uiDescription).Set(delegate(string v)
			{
				this.uiDescription = v;
			});
		}

		public override bool OnOKPressed()
		{
			// The type part must accept first. A false result leaves the dialog open without
			// renaming.
			bool flag = !this.parameterTypeFormPart.OnOKPressed();
			bool result;
			if (flag)
			{
				result = false;
			}
			else
			{
				string name = this.uiName.Trim();
				// A rejected rename stops here, so the description is not written either.
				bool flag2 = !base.Element.Rename(ActionMode.Apply, name);
				if (flag2)
				{
					result = false;
				}
				else
				{
					// Surrounding whitespace is removed from the description, just as from the
					// name above.
					base.Element.Description = this.uiDescription.Trim();
					result = base.OnOKPressed();
				}
			}
			return result;
		}
	}
}
