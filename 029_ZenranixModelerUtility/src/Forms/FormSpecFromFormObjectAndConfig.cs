/*
 * Adapts an IFormObject to a dialog (IFormSpec) and to an embedded control (IFormsControlSpec).
 * The dialog adapter collects the object's elements once in the constructor, so ControlMargin and
 * MaxFormHeight can be read before the form is built. It collects them again on every
 * CollectControls call, binding the object's callbacks to rebuild or commit the current form.
 * Pressing OK runs BeforeCommit, then the config's OKAction, and runs AfterCommit only when both
 * succeed.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility.UIFramework.Forms;

namespace Zenranix.Modeler.Utility.Forms
{
	public class FormSpecFromFormObjectAndConfig : IFormSpec
	{
		private readonly IFormObject formObject;

		public FormSpecFromFormObjectAndConfig(IFormObject formObject, string title, PropertiesFormConfig config = null, int width = 640)
		{
			this.formObject = formObject;
			this.title = title;
			this.width = width;
			// A null config is replaced by a default instance, so every getter below can read it
			// without checks.
			this.config = config ?? new PropertiesFormConfig();
			oldFormSpec = new FormSpec();
			// This early collection runs with whatever callbacks the object already holds. It only
			// fills oldFormSpec for the margin and height getters.
			formObject.CollectControls(oldFormSpec);
		}

		private readonly string title;
		private readonly int width;
		private readonly PropertiesFormConfig config;
		private FormSpec oldFormSpec;

		public string Title
		{
			get { return title; }
		}

		public void OnCancelPressed()
		{
			config.CancelAction();
		}

		public void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			// A new FormSpec on each call keeps elements from the previous pass from piling up,
			// and ControlMargin and MaxFormHeight then reflect the latest collection.
			oldFormSpec = new FormSpec();
			// The callbacks are rebound to the form passed in this call before collecting, so
			// later raises reach that form.
			formObject.ControlValuesChanged = () => uiForm.RebuildContents();
			formObject.OKPressed = () => uiForm.Commit();
			formObject.CollectControls(oldFormSpec);
			foreach(var formElement in oldFormSpec.GetElements(Target.Both))
				grp.Elements.Add(formElement);
		}

		public bool LabelsAboveEditControls {
			get { return config.LabelsAboveEditControls; }
		}

		public bool AlwaysShowValidationIcons {
			get { return config.AlwaysShowValidationIcons; }
		}

		public int ControlMargin {
			get { return oldFormSpec.ControlMargin; }
		}

		public int Width {
			get { return width; }
		}

		public int MaxFormHeight {
			get { return oldFormSpec.MaxFormHeight; }
		}

		public bool OnOKPressed()
		{
			// && short-circuits: if BeforeCommit returns false, OKAction is never invoked and
			// AfterCommit is skipped.
			var result = formObject.BeforeCommit() && config.OKAction();
			if(result)
				formObject.AfterCommit();
			return result;
		}

		public IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
		{
			return formObject.GetButtons(config);
		}

		public void OnShown(IUIFrameworkForm form)
		{
			config.ShownAction();
		}

		public string HelpPageName
		{
			get { return config.HelpPageName; }
		}

		public bool NoMargin
		{
			get { return config.NoMargin; }
		}

		public bool AllowMaximize
		{
			get { return config.AllowMaximize; }
		}

		public bool AllowHorizontalResize {
			get {
				return config.AllowHorizontalResize;
			}
		}
	}

    /// <summary>
    /// This control adapter rebinds only ControlValuesChanged. OKPressed keeps whatever value the
    /// object already has.
    /// </summary>
    [OldStyle("Implement IControlSpecProvider instead of IFormObject and FormsControlConfig")]
	public class FromFormObjectAndConfig : UIFramework.Controls.IFormsControlSpec
	{
		private readonly IFormObject formObject;
		private readonly FormsControlConfig config;

		public FromFormObjectAndConfig(IFormObject formObject, FormsControlConfig config = null)
		{
			this.formObject = formObject;
			this.config = config ?? new FormsControlConfig();
		}

		public void CollectControls(IGroup grp, UIFramework.Controls.IUIFrameworkControl control)
		{
			formObject.ControlValuesChanged = () => control.RebuildContents();
			var oldFormSpec = new FormSpec();
			formObject.CollectControls(oldFormSpec);
			foreach(var formElement in oldFormSpec.GetElements(Target.Both))
				grp.Elements.Add(formElement);
		}

		public bool LabelsAboveEditControls
		{
			get { return config.LabelsAboveEditControls; }
		}

		public bool AlwaysShowValidationIcons
		{
			get { return config.AlwaysShowValidationIcons; }
		}

		public int ControlMargin
		{
			get
			{
				// Each read builds a new FormSpec and calls the object's CollectControls again,
				// just to obtain the margin.
				var formSpec = new FormSpec();
				formObject.CollectControls(formSpec);
				return formSpec.ControlMargin;
			}
		}
	}
}
