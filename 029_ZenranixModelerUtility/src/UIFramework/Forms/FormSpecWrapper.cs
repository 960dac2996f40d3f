/*
 * Decorator base that forwards every IFormSpec member to the wrapped spec. Subclasses override
 * only the virtual members they want to change, and the rest pass through unchanged. An override
 * here affects callers of the wrapper only, not calls the wrapped spec makes on itself.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility.Forms;

namespace Zenranix.Modeler.Utility.UIFramework.Forms
{
	public abstract class FormSpecWrapper : IFormSpec
	{
		private readonly IFormSpec wrappedFormSpec;

		protected FormSpecWrapper(IFormSpec wrappedFormSpec)
		{
			// The argument is stored without a check. A null spec only fails when a member is
			// first forwarded.
			this.wrappedFormSpec = wrappedFormSpec;
		}

		public virtual string Title
		{
			get { return wrappedFormSpec.Title; }
		}

		public virtual bool LabelsAboveEditControls
		{
			get { return wrappedFormSpec.LabelsAboveEditControls; }
		}

		public virtual bool AlwaysShowValidationIcons
		{
			get { return wrappedFormSpec.AlwaysShowValidationIcons; }
		}

		public virtual int ControlMargin
		{
			get { return wrappedFormSpec.ControlMargin; }
		}

		public virtual int Width
		{
			get { return wrappedFormSpec.Width; }
		}

		public virtual int MaxFormHeight
		{
			get { return wrappedFormSpec.MaxFormHeight; }
		}

		public virtual string HelpPageName
		{
			get { return wrappedFormSpec.HelpPageName; }
		}

		public virtual bool NoMargin
		{
			get { return wrappedFormSpec.NoMargin; }
		}

		public virtual bool AllowMaximize
		{
			get { return wrappedFormSpec.AllowMaximize; }
		}

		public virtual bool AllowHorizontalResize {
			get {
				return wrappedFormSpec.AllowHorizontalResize;
			}
		}

		public virtual void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			wrappedFormSpec.CollectControls(grp, uiForm);
		}

		public virtual void OnShown(IUIFrameworkForm form)
		{
			wrappedFormSpec.OnShown(form);
		}

		public virtual bool OnOKPressed()
		{
			// The wrapped spec's result is returned unchanged, so its refusal is the wrapper's
			// refusal unless a subclass overrides this.
			return wrappedFormSpec.OnOKPressed();
		}

		public virtual void OnCancelPressed()
		{
			wrappedFormSpec.OnCancelPressed();
		}

		public virtual IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
		{
			// The same form is passed through, so the wrapped spec builds its buttons against the
			// actual host.
			return wrappedFormSpec.GetButtons(form);
		}
	}
}
