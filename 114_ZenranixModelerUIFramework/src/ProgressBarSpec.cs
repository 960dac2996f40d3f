/*
 * Shows an int property as a progress bar wrapped in a panel. On each update the getter's value is
 * clamped to 0..100 and copied into the bar. Update posts a value to the UI thread for changes
 * outside a rebuild. Indeterminate bars skip all value handling during updates.
 */
using System;
using Eto.Forms;
using Zenranix.Modeler.Controls.Progress;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework.Properties;
using Math = System.Math;
using ProgressBar = Zenranix.Modeler.Controls.Progress.ProgressBar;

namespace Zenranix.Modeler.UIFramework
{
	public class ProgressBarSpec : FluentPropertySpec<int, ProgressBarSpec>
	{
		private readonly bool isIndeterminate;

		public ProgressBarSpec(LocalizableString name, bool isIndeterminate) : base(name)
		{
			this.isIndeterminate = isIndeterminate;
		}

		internal override Control CreateInnerControl(IUIFrameworkControlInner propertiesControl)
		{
			var progressBar = new ProgressBar
			{
				MinValue = 0,
				MaxValue = 100,
				Indeterminate = isIndeterminate
			};

			// The bar is wrapped in a Panel, and GetProgressBar relies on that shape when it casts
			// Content back.
			return new Panel
			{
				Content = progressBar
			};
		}

		internal override void UpdateInnerControl(IUIFrameworkControlInner propertiesControl, Control innerControl, FormElement oldElement)
		{
			var progressBar = GetProgressBar(innerControl);
			// An indeterminate bar never reads the getter, so the update stops here.
			if (progressBar.Indeterminate)
			{
				return;
			}

			var value = GetProgress();
			// Value is assigned only when it differs, so rebuilds with unchanged progress don't
			// touch the bar.
			if (progressBar.Value != value)
			{
				progressBar.Value = value;
			}
		}

		private int GetProgress()
		{
			// Clamps the getter's value to 0..100: -5 gives 0, 150 gives 100 and 42 stays 42.
			return Math.Min(Math.Max(Getter(), 0), 100);
		}

		protected override PropertyKind Kind => PropertyKind.ProgressBar;

		protected override bool InnerEquals(PropertySpec<int> other)
		{
			var progressBarSpec = other as ProgressBarSpec;
			// Specs differing in indeterminate mode are unequal, because that mode is set only
			// when the control is created.
			return progressBarSpec != null && progressBarSpec.isIndeterminate == this.isIndeterminate;
		}

		public void Update(int progressPercentage)
		{
			// AsyncInvoke runs the assignment later on the UI thread, when the control may already
			// be gone; hence the null and IsDisposed check.
			Application.Instance.AsyncInvoke(() =>
			{
				var listener = GetInnerControl();
				if (listener == null || listener.IsDisposed)
				{
					return;
				}

				GetProgressBar(listener).Value = progressPercentage;
			});
		}

		protected override void DisposeInnerControl(Control innerControl)
		{
			// The bar inside the panel is disposed explicitly before the base disposes the panel.
			ControlUtil.DisposeControls(GetProgressBar(innerControl));
			base.DisposeInnerControl(innerControl);
		}

		private static Eto.Forms.ProgressBar GetProgressBar(Control innerControl)
		{
			var progressBar = (ProgressBar)((Panel)innerControl).Content;
			return progressBar;
		}
	}
}
