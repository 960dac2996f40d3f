/*
 * Defines the dialog for adding or editing a single enumeration value. Caption and name are held
 * in local fields and written back in OnOKPressed, while the image id is written directly to the
 * value. For a new value the name follows the caption, made valid by replacing invalid characters,
 * until the user changes the name to something else. An existing value's name is read-only and not
 * validated. For a new value of an enumeration used by condition containers, a Conditions group
 * lets the user choose whether each container gets a condition for the new name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Enumerations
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
        private readonly IMxImageCache mxImageCache;

        public override LocalizableString Title => this.isNew ? (LocalizableString)"Add Enumeration Value" : Localizations.I18n("Edit Enumeration Value '{0}'", this.enumerationValue.Name);

        public EnumerationValueForm(EnumerationValue enumerationValue, bool isNew, IList<IConditionsContainer> conditionsContainers, IMxImageCache mxImageCache)
        {
            this.enumerationValue = enumerationValue;
            this.isNew = isNew;
            this.conditionsContainers = conditionsContainers;
            this.mxImageCache = mxImageCache;
            this.caption = enumerationValue.CaptionText.CurrentText;
            // A new value starts from a name derived from its caption, while an existing value
            // keeps its own name.
            this.name = isNew ? this.GetDerivedName() : enumerationValue.Name;
            // Default choice: update conditions but leave the new condition unticked.
            this.updateConditions = UpdateConditions.UpdateDoNotTick;
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            GroupBoxSpec outputElement = grp.AddGroupBox("General");
            outputElement.AddTextBox("Caption", null, true).Get(() => this.caption).Set(new Action<string>(this.SetCaption));
            outputElement.AddTextBox("Name", null, true).Get(() => this.name).Set(v => this.name = v).Editable(this.isNew).Validate(new Func<Validation>(this.ValidateName));
            outputElement.AddImageIdentifierSelector(this.enumerationValue, "Image").Get(() => this.enumerationValue.ImageId).Set(v => this.enumerationValue.ImageId = v);
            // The preview is shown only if the value already had an image when the controls were
            // collected.
            if (this.enumerationValue.Image != null)
                outputElement.AddImage(this.mxImageCache.GetImage(this.enumerationValue.Image), EnumerationValueForm.IMAGE_SIZE, EnumerationValueForm.IMAGE_SIZE);
            // The Conditions group appears only for a new value when at least one container uses
            // this enumeration.
            if (!this.isNew || !this.conditionsContainers.Any())
                return;
            GroupBoxSpec grp1 = grp.AddGroupBox("Conditions");
            grp1.AddLabel("This enumeration is used in conditions for visibility and/or editability. Do you want to automatically update those conditions?");
            ((RadioButtonsSpec<UpdateConditions>)grp1.AddRadioButtonsEnum<UpdateConditions>("Update conditions", true, null, 0).Get(() => this.updateConditions).Set(v => this.updateConditions = v)).ShowLabel(false);
        }

        private Validation ValidateName()
        {
            if (!this.isNew)
                return (Validation)null;
            // Names are checked against all values of the owning enumeration. The new value has
            // not been added yet, so it cannot clash with itself.
            IEnumerable<string> existingNames = ((DocumentObject<Enumeration>)this.enumerationValue).Container.Values.Select(v => v.Name);
            Result result = NameUtil.ValidateNewName(this.name, EnumerationValue.NameConfig, existingNames);
            return !result.Successful ? Validation.FromResult(ValidationType.Error, result) : (Validation)null;
        }

        private void SetCaption(string v)
        {
            // The derived name is computed from the old caption before assignment. The name is
            // re-derived from the new caption only while it still equals that old derivation, so a
            // name the user typed by hand is kept.
            string derivedName = this.GetDerivedName();
            this.caption = v;
            if (!this.isNew || !(derivedName == this.name))
                return;
            this.name = this.GetDerivedName();
        }

        private string GetDerivedName() => NameUtil.ReplaceInvalidChars(this.caption.Trim(), true);

        public override bool OnOKPressed()
        {
            this.enumerationValue.Caption = this.caption.Trim();
            this.enumerationValue.Name = this.name.Trim();
            // One condition carrying the new name is added to each container, ticked only when
            // UpdateAndTick is chosen.
            if (this.isNew && this.updateConditions != UpdateConditions.DoNotUpdate)
            {
                foreach (IConditionsContainer conditionsContainer in (IEnumerable<IConditionsContainer>)this.conditionsContainers)
                    conditionsContainer.Conditions.Add(new Condition(conditionsContainer, this.enumerationValue.Name, this.updateConditions == UpdateConditions.UpdateAndTick));
            }
            return true;
        }
    }
}
