/*
 * A one-time project conversion that, for each WebServiceCallAction stored in the project, copies
 * the legacy location override, custom location and HTTP authentication values into that action's
 * HttpConfiguration. The ConversionMode argument is ignored, so both Convert overloads do the same
 * work.
 */
namespace Zenranix.Modeler.Integration
{
	using System;
	using Zenranix.Modeler.Microflows;
	using Zenranix.Modeler.Microflows.Expressions;
	using Zenranix.Modeler.Projects.Conversions;
	using Zenranix.Modeler.Storage;
	using Zenranix.Modeler.Utility;

	internal class IntroduceHttpConfigurationConversion : IOneTimeConversion
	{
		public string Name
		{
			get { return "IntroduceHttpConfigurationConversion"; }
		}

		public void Convert(Zenranix.Modeler.Core.IProject project, ConversionMode mode)
		{
			Convert(project);
		}

		public void Convert(Zenranix.Modeler.Core.IProject project)
		{
			foreach (WebServiceCallAction action in project.GetAllStorageObjects<WebServiceCallAction>())
			{
				// Values are copied one by one; the legacy properties are read but not cleared.
				action.HttpConfiguration.OverrideLocation = action.OldOverrideLocation;
				action.HttpConfiguration.CustomLocation = action.OldCustomLocation;
				action.HttpConfiguration.UseAuthentication = action.OldUseHttpAuthentication;
				action.HttpConfiguration.HttpAuthenticationUserName = action.OldHttpAuthenticationUserName;
				action.HttpConfiguration.AuthenticationPassword = action.OldHttpAuthenticationPassword;
			}
		}
	}
}
