/*
 * Builds the edit dialog for a published web service operation, with an app-service "Action"
 * layout or a plain operation layout chosen by a constructor flag. The constructor first syncs the
 * operation's parameters from its microflow, and CollectControls then binds text boxes, a
 * microflow selector and a parameter grid straight to the operation through getter and setter
 * lambdas. Buttons open SelectMembersForm to pick which entity members a parameter or the return
 * value exposes. Pressing OK runs ValidateForm, which checks the microflow and each WSDL-facing
 * name in turn and stops at the first failure.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Integration.Utility;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Utility.UIFramework.Forms;
using Zenranix.Modeler.Common.Pckg;

namespace Zenranix.Modeler.Integration.WebServices.Publish
{
	public class PublishedOperationEditor : DefaultFormSpec
	{
		/// <summary>
		/// The operation being edited; every bound control reads and writes it through lambdas.
		/// </summary>
		private readonly PublishedOperation operation;
		/// <summary>
		/// When false, controls are disabled, and member selections made in SelectMembersForm are
		/// discarded even when that dialog returns OK.
		/// </summary>
		private readonly bool editable;
		/// <summary>
		/// Switches to Caption, icon and Description in place of Name and Documentation, drops the
		/// Optional, object-name and member columns, and shows the return type without an Edit
		/// button or name field.
		/// </summary>
		private readonly bool isAppService;

		public PublishedOperationEditor(PublishedOperation operation, bool editable, bool isAppService)
		{
			this.operation = operation;
			this.editable = editable;
			this.isAppService = isAppService;

			// Runs before any control is built, so the grid and return-type box show the
			// microflow's current signature; a true result is reported to the user once.
			bool changed = operation.UpdateFromMicroflow();

			if (changed)
				Dialogs.Info("Parameters have been updated and parameter members and return members that were no longer valid have been removed.");
		}

		public override string Title
		{
			get
			{
				if (isAppService)
					return string.Format("Action {0}", operation.Caption);
				return string.Format("Operation {0}", operation.Name);
			}
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			TabControlSpec tctrl = grp.AddTabControl();

			TabPageSpec generalTab = tctrl.AddTabPage("General");
			{
				TableSpec table1 = generalTab.AddTable(0);
				// The second, 200-wide column gets no controls and only takes up space beside the
				// main column.
				ColumnSpec c1 = table1.AddColumn(500, true);
				table1.AddColumn(200, false);

				if (isAppService)
				{
					{
						c1.AddTextBox("Caption")
						.Get(() => operation.Caption)
						.Set(v => operation.Caption = v)
						.Editable(editable);
					}

					{
						TableSpec table = c1.AddTable(0);
						table.AddColumn(140, true).AddLabel("Icon", 0);
						ColumnSpec c = table.AddColumn(30, true);
						// The icon is resolved once when the form is built; if it does not
						// resolve, only the Select button is shown.
						var icon = operation.ImageId.ToImage(operation);
						if (icon != null)
						{
							c.AddFormControl("icon", new ImageEditController())
							.Get(() => icon)
							.ShowLabel(false);
						}

						table.AddColumn(60, true).AddButton("Select...", SelectImage, 20)
						.Editable(editable)
						;
						table.AddColumn(100, false);
					}
				}
				else
				{
					c1.AddTextBox("Name")
					.Get(() => operation.Name)
					.Set(v => operation.Name = v)
					.Editable(editable);
				}

				// Besides the Set lambda storing MicroflowId, the SelectMicroflow callback also
				// assigns operation.Microflow directly.
				c1.AddIdentifierSelector<MicroflowIdentifier, Microflow>(operation, "Microflow", SelectMicroflow)
				.Get(() => operation.MicroflowId)
				.Set(v => operation.MicroflowId = v)
				.Editable(editable);

				if (isAppService)
				{
					generalTab.AddMultilineTextBox("Description", 5)
					.Get(() => operation.Description)
					.Set(v => operation.Description = v)
					.Editable(editable);
				}
				else
				{
					generalTab.AddMultilineTextBox("Documentation", 5)
					.Get(() => operation.Documentation)
					.Set(v => operation.Documentation = v)
					.Editable(editable);
				}
			}

			TabPageSpec paramsTab = tctrl.AddTabPage("Parameters");
			{
				string op = isAppService ? "Action" : "Operation";
				string desc = string.Format("This is a list of parameters extracted from the microflow. You can give them names that the consumer can see in the {0}", op);
				paramsTab.AddLabel(desc);

				paramsTab.AddGrid<PublishedParameter>("Parameters", () => operation.Parameters, InitGrid, 200)
				.Resizable(true);
			}

			// The group box goes on the Parameters tab, below the grid.
			GroupBoxSpec retGrp = paramsTab.AddGroupBox("Return Value");
			if (isAppService)
			{
				// No Set is given, so the type is display-only; with no microflow, Apply falls
				// back to null.
				retGrp.AddTextBox("Type")
				.Get(() => operation.Microflow.Apply(m => m.ReturnType.ToString(), (string)null));
			}
			else
			{
				// non app services limit what type can be selected, allow this for edit only

				bool enableSelectReturnType = operation.Microflow.Apply(m => m.ReturnType.IsObjectOrList, false);
				// The Edit button is enabled only for an object or list return type; with no
				// microflow, the Apply fallback of false disables it.
				retGrp.AddTextBoxAndButton("Type", "Edit...", EditReturnType, enableSelectReturnType)
				.Get(() => operation.Microflow.Apply(m => m.ReturnType.ToString(), (string)null))
				;
				retGrp.AddTextBox("Name")
				.Get(() => operation.ReturnElementName)
				.Set(v => operation.ReturnElementName = v)
				.Editable(editable);
			}
		}

		private void SelectImage()
		{
			// A cancelled selection returns an empty Option and leaves ImageId unchanged.
			Option<ImageIdentifier> newImgId = CommonSelectors.SelectImage(operation, operation.ImageId);
			if (newImgId.HasValue)
				operation.ImageId = newImgId.Value;
		}

		private Option<Microflow> SelectMicroflow(Microflow currentMicroflow)
		{
			// InitNewMicroflow is handed to the selector so that a microflow created from it
			// starts out matching this operation.
			Option<Microflow> result = CommonSelectors.SelectMicroflow(operation.GetProject(), currentMicroflow, false, null, InitNewMicroflow);

			if (result.HasValue)
				operation.Microflow = result.Value;
			return result;
		}

		/// <summary>
		/// Seeds a new microflow with the operation's documentation, return type and one parameter
		/// per published parameter, then returns true in every case.
		/// </summary>
		private bool InitNewMicroflow(Microflow microflow)
		{
			// copy info to the new microflow
			microflow.Documentation = operation.Documentation;
			microflow.ReturnType = operation.ReturnType;

			int x = 0;
			foreach (PublishedParameter pp in operation.Parameters)
			{
				// Pre-incrementing x puts the parameters in a row at y 100: the first at x 100,
				// the second at 200, and so on.
				var parameter = new MicroflowParameter(microflow.ObjectCollection, new Point(++x * 100, 100), pp.Parameter.Name, pp.Parameter.Type);
				microflow.ObjectCollection.AddMicroFlowObject(parameter);
			}

			return true;
		}

		private void InitGrid(GridConfig<PublishedParameter> config)
		{
			config.FullRowSelect = false;
			config.ReadOnlyCellMarkMode = ReadOnlyCellMarkMode.GrayBackground;

			config.AddTextColumn("Microflow parameter", 10, pi => pi.ParameterId.Name)
				.Sort(true);

			// this is entirely the combination of one of the things that should never have been, and 
			// the non-existent structure of the webservice data model. Since checkboxes, but no textboxes
			// support a read only cell marking, we can only make one of the two read only...
			config.AddTextColumn("Type", 10, pi => pi.DataType.ToString(false));

			// non app services limit optionality, allow when editable
			if (!isAppService)
				config.AddCheckBoxColumn("Optional", 60, pi => pi.IsOptional)
				.Set((pi, v) => pi.IsOptional = v)
				.Editable(_ => editable)
				.FixedWidth(true)
				;

			// The editable element-name column is labelled for the mode but binds to ElementName
			// either way.
			string opName = isAppService ? "Action parameter" : "Operation parameter";
			config.AddTextColumn(opName, 10, pi => pi.ElementName)
			.Set((pi, v) => pi.ElementName = v)
			.Editable(_ => editable)
			;

			if (!isAppService)
			{
				// Only list parameters can edit this name, which matches ValidateForm checking
				// ObjectElementName for lists only.
				config.AddTextColumn("Operation object name", 10, pi => pi.ObjectElementName)
				.Set((pi, v) => pi.ObjectElementName = v)
				.Editable(pi => editable && pi.DataType.IsList)
				;

				// we use 'type' for the selection of the type of a parameter member. However, since 
				// parameter member selection only applies to object and list types, we disable this button for primitives
				config.AddButtonColumn("", 60, pi => "Edit...", EditParameterMembers)
				.Editable(pi => editable && pi.DataType.IsObjectOrList)
				.FixedWidth(true)
				;
			}
		}

		/// <summary>
		/// The grid button is already disabled for primitives, so the first branch only guards
		/// direct calls; an entity that does not resolve is reported as an error.
		/// </summary>
		private void EditParameterMembers(PublishedParameter parameter)
		{
			if (!parameter.DataType.IsObjectOrList)
				Dialogs.Info("You cannot select members for primitive parameters.");
			else
			{
				DataType originalType = parameter.DataType;
				Entity entity = originalType.Entity;
				if (entity == null) Dialogs.Error(string.Format("Unknown entity '{0}'.", parameter.DataType.EntityId));
				else
				{
					var form = new SelectMembersForm(operation, parameter, editable);
					using (form)
					{
						if (form.ShowDialog() == DialogResult.OK)
						{
							if (editable)
							{
								// reset the existing part selection, save whatever the user has selected
								parameter.ClearMembers();
								List<DataMember> members = form.BuildDataMembers(operation);
								foreach (var member in members)
									parameter.AddMember(member);
							}
						}
					}

				}
			}
		}

		/// <summary>
		/// Unlike EditParameterMembers, this returns silently with no dialog when there is no
		/// microflow, the return type is primitive, or its entity does not resolve.
		/// </summary>
		private void EditReturnType()
		{
			Microflow microflow = operation.Microflow;

			if (microflow == null) return;
			if (!microflow.ReturnType.IsObjectOrList) return;

			Entity entity = microflow.ReturnType.Entity;
			if (entity == null) return;

			// A null parameter makes the form select return-value members instead of parameter
			// members.
			var form = new SelectMembersForm(operation, null, editable);
			using (form)
			{
				if (form.ShowDialog() == DialogResult.OK)
				{
					if (editable)
					{
						// reset the existing part selection, save whatever the user has selected
						operation.ClearReturnMembers();
						List<DataMember> members = form.BuildDataMembers(operation);

						operation.AddReturnMembers(members);
					}
				}
			}
		}

		public override bool OnOKPressed()
		{
			// The OK press is accepted only when every validation check passes.
			return ValidateForm();
		}

		private bool ValidateForm()
		{
			// Resolves from the stored id rather than using operation.Microflow, so an id whose
			// microflow no longer resolves is rejected.
			Microflow microflow = operation.MicroflowId.ApplyResolve(operation);
			if (microflow == null)
			{
				Dialogs.Info("Please select a valid microflow.");
				return false;
			}

			Result chkResult;

			// Only the operation name is trimmed before checking, and app services still have it
			// checked although this form does not show Name for them.
			chkResult = VersionedService.CheckWsdlName("the operation", operation.Name.Trim());
			if (!chkResult.Successful)
			{
				Dialogs.Info(chkResult.ErrorMessage);
				return false;
			}

			// Parameters are checked in grid order; the first invalid element name is reported and
			// ends validation.
			foreach (var param in operation.Parameters)
			{
				chkResult = VersionedService.CheckWsdlName(string.Format("parameter '{0}'", param.ParameterId.Name), param.ElementName);
				if (!chkResult.Successful)
				{
					Dialogs.Info(chkResult.ErrorMessage);
					return false;
				}

				if (param.DataType.IsList)
				{
					chkResult = VersionedService.CheckWsdlName(string.Format("object of parameter '{0}'", param.ParameterId.Name), param.ObjectElementName);
					if (!chkResult.Successful)
					{
						Dialogs.Info(chkResult.ErrorMessage);
						return false;
					}
				}
			}

			// The return element name is checked in both modes, even though app services do not
			// show it on this form.
			chkResult = VersionedService.CheckWsdlName("return value", operation.ReturnElementName);
			if (!chkResult.Successful)
			{
				Dialogs.Info(chkResult.ErrorMessage);
				return false;
			}

			return true;
		}
	}
}
