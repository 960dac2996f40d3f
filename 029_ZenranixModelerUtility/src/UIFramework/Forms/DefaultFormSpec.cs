/*
 * Base IFormSpec with defaults: OK and Cancel buttons, control margin 132, width 640, labels
 * beside the edit controls, no validation icons, maximise and horizontal resize allowed, and an
 * empty help page name. OK always returns true, and Cancel and Shown do nothing. Subclasses must
 * supply the title and the controls.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility.Forms;

namespace Zenranix.Modeler.Utility.UIFramework.Forms
{
	public abstract class DefaultFormSpec : IFormSpec
	{
		public const int PERFECT_CONTROL_MARGIN = 132;

		private const int PERFECT_FORM_WIDTH = 640;

		public const string OK_CAPTION = "OK";

		public const string CANCEL_CAPTION = "Cancel";

		public abstract string Title { get; }

		public abstract void CollectControls(IGroup grp, IUIFrameworkForm uiForm);

		public virtual bool LabelsAboveEditControls
		{
			get { return false; }
		}

		public virtual IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
		{
			// Always yields two buttons, using the fixed captions above.
			yield return new OkButton(OK_CAPTION, true, false, true);
			yield return new CancelButton(CANCEL_CAPTION, true, false);
		}

		public virtual bool AlwaysShowValidationIcons
		{
			get { return false; }
		}

		public virtual int ControlMargin
		{
			get { return PERFECT_CONTROL_MARGIN; }
		}

		public virtual int Width
		{
			get { return PERFECT_FORM_WIDTH; }
		}

		public virtual int MaxFormHeight
		{
			get { return 0; }
		}

		public virtual void OnCancelPressed()
		{
		}

		public virtual bool OnOKPressed()
		{
			return true;
		}

		public virtual void OnShown(IUIFrameworkForm form)
		{
		}

		public virtual string HelpPageName
		{
			get { return ""; }
		}

		public virtual bool NoMargin
		{
			get { return false; }
		}

		public virtual bool AllowMaximize
		{
			get { return true; }
		}

		public virtual bool AllowHorizontalResize {
			get {
				return true;
			}
		}
	}
}
