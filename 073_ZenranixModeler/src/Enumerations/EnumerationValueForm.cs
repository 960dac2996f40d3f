/*
 * Dialog for adding or editing one enumeration value. Caption and name are copied into local
 * fields and written back, trimmed, only in OnOKPressed, whereas the image selector sets the
 * value's ImageId immediately. While adding, the name follows the caption until the user types a
 * different one, and it is checked against sibling names. When editing, the name is read-only and
 * skips validation. On OK for a new value, a condition named after it is added to each given
 * container unless the user chose not to update.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Enumerations
{
	public class EnumerationValueForm : DefaultFormSpec
	{
		private const int IMAGE_SIZE = 16;
		private readonly EnumerationValue enumerationValue;
		private readonly bool isNew;
		private string caption;
		private string name;
		private UpdateConditions updateConditions;
		private readonly IList<IConditionsContainer> conditionsContainers;

		public EnumerationValueForm(EnumerationValue enumerationValue, bool isNew, IList<IConditionsContainer> conditionsContainers)
		{
			this.enumerationValue = enumerationValue;
			this.isNew = isNew;
			this.conditionsContainers = conditionsContainers;

			this.caption = enumerationValue.CaptionText.CurrentText;
			this.name = (isNew ? GetDerivedName() : enumerationValue.Name);
			// Default choice: add the condition without ticking it.
			this.updateConditions = UpdateConditions.UpdateDoNotTick;
		}
		public override string Title
		{
			get
			{
				return isNew ? "Add Enumeration Value" : "Edit Enumeration Value '" + enumerationValue.Name + "'";
			}
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			GroupBoxSpec groupGeneral = grp.AddGroupBox("General");

			groupGeneral
				.AddTextBox("Caption").Get(() => caption).Set(this.SetCaption);

			groupGeneral
				.AddTextBox("Name").Get(() => name).Set(v => { name = v; }).Editable(isNew).Validate(ValidateName);

			groupGeneral
				.AddIdentifierSelector<ImageIdentifier, MxImage>(this.enumerationValue, "Image", id => CommonSelectors.SelectImage(this.enumerationValue, id))
				.Get(() => enumerationValue.ImageId)
				.Set(v => { enumerationValue.ImageId = v; });

			if (enumerationValue.Image != null)
			{
				groupGeneral.AddImage(enumerationValue.Image.EtoImage, IMAGE_SIZE, IMAGE_SIZE);
			}

			// The conditions choice is shown only for new values and only when some container
			// refers to this enumeration.
			if (isNew && conditionsContainers.Any())
			{
				GroupBoxSpec groupConditions = grp.AddGroupBox("Conditions");
				groupConditions.AddLabel(
					"This enumeration is used in conditions for visibility and/or editability. Do you want to automatically update those conditions?");
				groupConditions.AddRadioButtonsEnum<UpdateConditions>("Update conditions", true, null, 0).Get(()=>updateConditions).Set(v=>updateConditions=v).ShowLabel(false);
			}
		}
		private Validation ValidateName()
		{
			if (!isNew)
				return null;

			// The new value has not yet been added to the enumeration, so this checks only against
			// the names of existing siblings.
			IEnumerable<string> existingValues = enumerationValue.Container.Values.Select(v => v.Name);
			Result result = NameUtil.ValidateNewName(name, EnumerationValue.NameConfig, existingValues);
			return !result.Successful ? Validation.FromResult(ValidationType.Error, result) : null;
		}
		private void SetCaption(string v)
		{
			// Derives from the old caption before it is replaced. If the name still equals that
			// derivation, the user has not edited it, so it is re-derived from the new caption. A
			// name the user typed by hand differs and is kept.
			string derivedname = GetDerivedName();
			this.caption = v;
			if (this.isNew && derivedname == name)
				this.name = GetDerivedName();
		}

		private string GetDerivedName()
		{
			return NameUtil.ReplaceInvalidChars(caption.Trim(), true);
		}

		public override bool OnOKPressed()
		{
			enumerationValue.Caption = caption.Trim();
			enumerationValue.Name = name.Trim();
			// UpdateAndTick adds ticked conditions, UpdateDoNotTick adds unticked ones, and
			// DoNotUpdate adds none.
			if (isNew && updateConditions != UpdateConditions.DoNotUpdate)
			{
				foreach (IConditionsContainer container in conditionsContainers)
					container.Conditions.Add(new Condition(container, enumerationValue.Name, updateConditions == UpdateConditions.UpdateAndTick));
			}
			return true;
		}
	}
}
