/*
 * Works out once whether developer mode is on, and puts two settings overrides behind that mode:
 * the DTAP environment and an impersonated version. Dev mode is on when the saved settings ask for
 * it, when the hidden flag is given, or when the common modifier and Shift are held.
 */
using Zenranix.Common;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Core.View
{
	[Service]
	class DevSettingsProvider : IDevSettingsProvider
	{
		private readonly ModelerSettings settings;

		public DevSettingsProvider(IModelerSettingsManager modelerSettingsManager, IOptionProvider optionProvider,
			IKeysPressedProvider keysPressedProvider)
		{
			settings = modelerSettingsManager.Settings;
			// Evaluated only here, so pressing or releasing keys after construction does not
			// change the result.
			IsDevModeEnabled = settings.StartInDevMode || optionProvider.Options.IsOptionSpecified<DevModeOption>()
				|| keysPressedProvider.CommonModifierAndShiftPressed;
		}

		public bool IsDevModeEnabled { get; }

		public Option<DtapEnvironment> OverriddenDtapEnvironment
		{
			get
			{
				// Yields None outside dev mode, even when the saved override flag is set.
				return IsDevModeEnabled && settings.OverrideDtapEnvironment
					? Option.Some(settings.DtapEnvironment)
					: Option.None;
			}
		}

		public Option<string> ImpersonatedVersion
		{
			get { return IsDevModeEnabled && settings.Impersonate ? Option.Some(settings.ImpersonateVersion) : Option.None; }
		}
	}
}
