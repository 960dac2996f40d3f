using Zenranix.Modeler.Core;
using System;
using Zenranix.Modeler.Utility;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Security
{
	public class DemoUserPasswordConversion : Projects.Conversions.OneTimeConversionBase
	{
		public override string Name => "DemoUserPasswordConversion";

		public IPasswordGenerator PluggedInPasswordGenerator { get; set; }

		public override void Convert(IProject project)
		{
			// A plugged-in generator takes priority; otherwise one is resolved from the container.
			var passwordGenerator = this.PluggedInPasswordGenerator ?? DIContainer.ServiceLocator.Resolve<IPasswordGenerator>();
			if (!PasswordPolySettingsSupportPreviousPasswordAlgorithm(project?.Security?.PasswordPolicySettings))
				DemoUserPlugin.RegeneratePasswords(project, passwordGenerator);
		}

		// be a bit conservative: if the password policy settings are set, then 
		// the new password generator cannot be used, and old initial passwords have 
		// to be regenerated even if the settings became less strong 
		private static bool PasswordPolySettingsSupportPreviousPasswordAlgorithm(PasswordPolicySettings settings)
		{
			// Missing settings count as unsupported, so passwords are regenerated. Example:
			// minimum length 10 without symbols keeps them; 11, or a required symbol, regenerates.
			return settings != null && settings.MinimumLength <= 10 && !settings.RequireSymbol;
		}
	}
}
