/*
 * One-time conversion that, for each call-web-service action in the project, copies the five
 * legacy HTTP settings stored on the action into its HttpConfiguration: override flag, custom
 * location, authentication flag, user name and password.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Integration.MicroflowActions;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using System;

namespace Zenranix.Modeler.MicroFlows
{
    internal class IntroduceHttpConfigurationConversion : IOneTimeConversion
    {
        public string Name
        {
            get { return "IntroduceHttpConfigurationConversion"; }
        }

        public void Convert(IProject project)
        {
            foreach (CallWebServiceAction action in project.GetAllStorageObjects<CallWebServiceAction>())
            {
                // Values are assigned through the configuration's property setters, so each copy
                // goes through PropDo like an interactive edit.
                action.HttpConfiguration.OverrideLocation = action.OldOverrideLocation;
                action.HttpConfiguration.CustomLocation = action.OldCustomLocation;
                action.HttpConfiguration.UseAuthentication = action.OldUseHttpAuthentication;
                action.HttpConfiguration.HttpAuthenticationUserName = action.OldHttpAuthenticationUserName;
                action.HttpConfiguration.AuthenticationPassword = action.OldHttpAuthenticationPassword;
            }
        }
    }
}
