/*
 * Builds a settings form with one endpoint text box, a Cancel button and a default OK button, and
 * reads and writes the endpoint through IReactNativeSettings.
 */
using System;
using System.Collections.Generic;

using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Deployment.Native
{
	class ReactNativeSettingsDialog : DefaultFormSpec
	{
		private readonly IReactNativeSettings reactNativeSettings;

		public ReactNativeSettingsDialog([NotNull] IReactNativeSettings reactNativeSettings)
		{
			this.reactNativeSettings = reactNativeSettings ?? throw new ArgumentNullException(nameof(reactNativeSettings));
		}

		public override string Title => "React Native Settings";

		public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
		{
			yield return new CancelButton("Cancel");
			yield return new OkButton("OK", isDefault: true);
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm _uiForm)
		{
			// Read once, so the text box value and the editable flag use the same snapshot; null
			// here (ReactNativeSettingsProvider returns null when no project is open) shows an
			// empty, read-only box.
			var customEndpoint = reactNativeSettings.CustomEndpoint;

			grp.AddLabel("Custom runtime endpoint used when exporting native mobile app, e.g. when running in Parallels.");

			grp.AddTextBox("Endpoint")
				.Get(() => customEndpoint ?? "")
				.Set(v => reactNativeSettings.CustomEndpoint = v)
				.Editable(customEndpoint != null);
		}
	}
}
