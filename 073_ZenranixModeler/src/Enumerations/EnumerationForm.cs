/*
 * Builds the modal properties editor for an enumeration: a name box, a documentation box and a
 * grid of values with add, edit, delete, reorder and find-usages tools. The name is kept in a
 * local field and only applied through Rename in BeforeCommit, while documentation is written
 * straight onto the enumeration. The constructor gathers the project's conditions containers whose
 * EnumId matches this enumeration. That list is handed to each value dialog and pruned on delete,
 * so conditions stay in step with the values.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Editors;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Enumerations
{
	public class EnumerationForm : DocumentObjectModalPropertiesSpec<IEnumeration>
	{
		private readonly Enumeration enumeration;
		private readonly bool editable;
		private readonly IUsageFinder usageFinder;
		/// <summary>
		/// Collected once in the constructor, so containers created while the form is open are not
		/// included.
		/// </summary>
		private readonly List<IConditionsContainer> conditionsContainers;
		/// <summary>
		/// Assigned in InitGrid; it stays null until the grid is built, which is why FocusElement
		/// uses a null-conditional call.
		/// </summary>
		private Controls.Grids.Grid<EnumerationValue> grdValues;
		/// <summary>
		/// Pending name, trimmed and applied only when the form commits.
		/// </summary>
		private string name;
		private static readonly Eto.Drawing.Image findUsagesIcon = EtoIcons.Find;

		public EnumerationForm(Enumeration enumeration, bool editable, IProject project, IUsageFinder usageFinder) :
			base(enumeration)
		{
			this.enumeration = enumeration;
			this.editable = editable;
			this.usageFinder = usageFinder;

			name = enumeration.Name;
			// The static Equals also matches when both identifiers are null, instead of throwing
			// on a null EnumId.
			this.conditionsContainers = project.GetAllStorageObjects<IConditionsContainer>().Where(v => Equals(v.EnumId, this.enumeration.Identifier)).ToList();
		}

		public override void CollectControls(IGroup grp, IUIFrameworkControl control)
		{
			GroupBoxSpec groupCommon = grp.AddGroupBox("Common");

			groupCommon
				.AddTextBox("Name").Get(() => this.name).Set(v => { this.name = v; }).Editable(editable);

			groupCommon
				.AddMultilineTextBox("Documentation", 4)
				.Get(() => this.enumeration.Documentation)
				.Set(v => { this.enumeration.Documentation = v; }).Editable(editable);

			grp.AddGroupBox("Enumeration values")
				.AddGrid("Enumeration values",
					() => this.enumeration.Values,
					InitGrid,
					height: 250)
				.Editable(editable).Resizable();
		}

		private void InitGrid(Controls.Grids.IEtoGridConfig<EnumerationValue> config)
		{
			grdValues = config.GetUnderlyingGrid();

			config.AddToolNewButton(this.AddEnumValue); // Add --> new EnumerationValueForm
			config.AddToolEditButton(this.EditEnumValue); // Edit --> new EnumerationValueForm

			config.AddToolDeleteButton(this.DeleteEnumValue);
			config.AddToolSeparator();
			config.AddToolMoveUpButton(i => enumeration.MoveEnumValueUp(i));
			config.AddToolMoveDownButton(i => enumeration.MoveEnumValueDown(i));
			config.AddToolSeparator();
			// The button is enabled only when exactly one value is selected, so FirstOrDefault
			// always yields that single value.
			config.AddToolCustomManyButton("Find usages", enumerationValues => usageFinder.FindUsages(enumerationValues.FirstOrDefault()), findUsagesIcon)
			.Enabled(enumerationValues => Result.Conditional(enumerationValues.Count == 1, "please select a single value"));


			config.AddTextColumn("Caption", 40, f => f.Caption);
			config.AddTextColumn("Name", 40, f => f.Name);
			// A value without an image gets an empty cell, and an image id that cannot be turned
			// into an image shows the error icon.
			config.AddIconColumn("Image", 20, f => f.ImageId == null ? null : f.ImageId.ToEtoImage(f) ?? EtoIcons.Error);
		}

		/// <summary>
		/// Creates a value with an empty name and caption in the active language and opens the
		/// dialog in "new" mode. Only on OK is it added to the enumeration and returned; on cancel
		/// the result stays null.
		/// </summary>
		private EnumerationValue AddEnumValue()
		{
			EnumerationValue result = null;
			EnumerationValue enumValue = new EnumerationValue(enumeration, "", "", enumeration.GetProject().Settings.LanguageSettings.ActiveLanguage.Code);
			if (DialogUtils.ShowEtoDialog(new EnumerationValueForm(enumValue, true, conditionsContainers)))
			{
				enumeration.AddEnumValue(enumValue);
				result = enumValue;
			}
			return result;
		}

		private void EditEnumValue(EnumerationValue enumValue)
		{
			// Opened with isNew false, so the name cannot be changed and no conditions are added.
			DialogUtils.ShowEtoDialog(new EnumerationValueForm(enumValue, false, conditionsContainers));
		}

		private void DeleteEnumValue(EnumerationValue enumerationValue)
		{
			enumeration.RemoveEnumValue(enumerationValue);
			// Removes, from every matching container, each condition whose AttributeValue equals
			// the deleted value's name.
			foreach (IConditionsContainer container in conditionsContainers)
				container.Conditions.RemoveAll(c => c.AttributeValue == enumerationValue.Name);

		}

		public override void FocusElement(FocusInfo focusInfo)
		{
			var enio = focusInfo.Element as EnumerationValue;
			if (enio != null)
				grdValues?.SelectItem(enio);
		}

		public override bool BeforeCommit()
		{
			// The name is trimmed first, so " Colors " is renamed to "Colors". Rename's
			// check-and-do result becomes the result of BeforeCommit.
			return enumeration.Rename(ActionMode.CheckAndDo, name.Trim(), true);
		}
	}
}
