/*
 * Base IFormObject with no-op defaults. Both callbacks start as empty lambdas, so raising them
 * before a host assigns them does nothing. Hosts replace them to rebuild or commit the form.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Utility.Forms
{
	public abstract class FormObject : IFormObject
	{
		public virtual Action OKPressed
		{
			get { return okPressed; }
			set { okPressed = value; }
		}

		private Action controlValuesChanged = () => {};
		private Action okPressed = () => {};

		protected void RaiseControlValuesChanged()
		{
			controlValuesChanged();
		}

		public virtual Action ControlValuesChanged
		{
			get { return controlValuesChanged; }
			set { controlValuesChanged = value; }
		}

		protected void RaiseOKPressed()
		{
			// Reads through the virtual property, so an override of OKPressed is the one that
			// runs.
			OKPressed();
		}

		public virtual void CollectControls(FormSpec form)
		{
		}

		public virtual bool BeforeCommit()
		{
			return true;
		}

		public virtual IEnumerable<ButtonSpec> GetButtons(PropertiesFormConfig config)
		{
			// The OK button appears only when the config asks for it, while Cancel is always
			// yielded.
			if(config.ShowOKButton)
				yield return new OkButton(config.OKCaption, true, false, true);
			yield return GetCancelButton(config);
		}

		public virtual void FocusElement(object obj)
		{
		}

		protected static ButtonSpec GetCancelButton(PropertiesFormConfig config)
		{
			return new CancelButton(config.CancelCaption, true, false);
		}

		public virtual void AfterCommit()
		{
		}
	}
}
