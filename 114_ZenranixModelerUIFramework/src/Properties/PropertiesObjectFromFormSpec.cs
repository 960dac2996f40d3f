/*
 * Turns a form spec into a flat list of properties and applies edits to them through the undo
 * system. CollectProperties lets the spec add its controls to a fresh RootGroup against a stub
 * form, then walks that tree recursively, turning property-capable elements into IPropertyInfo
 * entries tagged with the nearest tab page or group box caption. SetPropertyValue writes one
 * value, validates it, asks the form spec to confirm, and either raises a change notification or
 * reports the validation error.
 */
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework.Test;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework.Properties
{
    public sealed class PropertiesObjectFromFormSpec : IPropertiesObject
    {
        private readonly IFormSpec formSpecCore;
        private readonly IUndoManagerProvider undoManager;
        private readonly IDialogs dialogs;

        public PropertiesObjectFromFormSpec(IFormSpec formSpec, IUndoManagerProvider undoManagerProvider, IDialogs dialogs)
        {
            this.formSpecCore = formSpec;
            this.undoManager = undoManagerProvider;
            this.dialogs = dialogs;
        }

        public IUndoManagerProvider UndoManagerProvider => undoManager;

        public IFormSpec FormSpec => formSpecCore;
		
		public void CollectProperties(IPropertyCollection properties)
		{
			RootGroup grp = new RootGroup();
			// FormStub stands in for a real window: its checks return true and its actions do
			// nothing.
			this.FormSpec?.CollectControls(grp, new FormStub());
			PopulatePropertyCollection(properties, grp, LocalizableString.Empty);
		}

		private static void PopulatePropertyCollection(IPropertyCollection collection, IGroup grp, LocalizableString groupName)
		{
			if (grp is TabPageSpec tb)
				groupName = tb.Caption;

			foreach (FormElement element in grp.Elements)
				PopulatePropertyCollection(collection, element, groupName);
		}
		
		private static void PopulatePropertyCollection(IPropertyCollection collection, FormElement formElement, LocalizableString groupName)
		{
			// Elements aimed at the form itself are skipped together with everything nested under
			// them.
			if (formElement.Target == Target.Form)
				return;

			if (formElement is IPropertyInfoProvider ipip)
			{
				IPropertyInfo pi = ipip.ToPropertyInfo(groupName);
				collection.AddProperty(pi);
			}
			else if (formElement is GroupBoxSpec gbs) 
				groupName = gbs.Caption;

			// A group box caption only renames groups nested below it; a property element passes
			// the current group name down unchanged.
			foreach (IGroup group in formElement.Groups)
				PopulatePropertyCollection(collection, group, groupName);
		}

		public bool SetPropertyValue(IPropertyInfo propertyInfo, object value)
		{
			LocalizableString title = Localizations.I18n("change property '{0}' of {1}", propertyInfo.PropertyName, Description.TypeAndName(this.UndoManagerProvider, true, true));
			Result validationResult = Result.Success();
			// The lambda returns false when validation fails or the form spec rejects OK; success
			// is what DoConditionally returns. validationResult is captured so the error can be
			// shown after the call.
			bool success = UndoManager.DoConditionally(this.UndoManagerProvider, title, () =>
			{
				propertyInfo.SetValue(value);
				validationResult = propertyInfo.Validate();
				return validationResult.Successful && this.FormSpec.OnOKPressed();
			});
			if (success)
				PropertyChangedNotifier.NotifyPropertyChanged(UndoManagerProvider, propertyInfo);
			else
			{
				// If the input is valid but OnOKPressed rejects it, no dialog is shown here.
				if (validationResult.Failed)
					dialogs.Error(Localizations.NotI18n(validationResult.ErrorMessage));
			}
			
			return success;
		}

		private class FormStub : IUIFrameworkForm
		{
			public bool HasDynamicWidth { get; }
			public bool HasDynamicHeight { get; }
			public bool CanBeOwner { get; }
			public bool SendAnalyticsEventOnOpen { get; }
			
			public void RebuildContents()
			{
			}

			public void FocusElement(object obj)
			{
			}

			public bool CommitEditAndValidate()
			{
				return true;
			}

			public void Commit()
			{
			}

			public void Cancel()
			{
			}

			public bool ValidateProperties()
			{
				return true;
			}

			public void HandleFocus()
			{
			}
		}
    }
}
