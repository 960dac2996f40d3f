/*
 * Builds the password policy tab, binding a minimum length and three character requirements to the
 * policy settings. Each setter goes through ChangeProperty, which applies the new value and then
 * regenerates the password of every demo user in the policy's project security using the updated
 * policy.
 */
using System;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Core.View.Projects.Security
{
    internal class PassPolicyTab
    {
        private readonly PasswordPolicySettings passwordPolicySettings;
        private readonly IPasswordGenerator passwordGenerator;

        public PassPolicyTab(PasswordPolicySettings passwordPolicySettings, IPasswordGenerator passwordGenerator)
        {
            this.passwordPolicySettings = passwordPolicySettings;
            this.passwordGenerator = passwordGenerator;
        }
        public void CollectProperties(TabPageSpec tabPage)
        {
            // This warning matches ChangeProperty, which regenerates demo passwords on every
            // policy change.
            tabPage.AddLabel("\nNote: If you change the password policy, then all demo user passwords are regenerated.\n");
            tabPage.AddNumericUpDown("Minimum length", 1, int.MaxValue)
                .Get(() => passwordPolicySettings.MinimumLength)
                .Set(v => ChangeProperty<int>(propValue => { passwordPolicySettings.MinimumLength = propValue; }, v));
            tabPage.AddRadioButtonsBool("Require digit")
                .Get(() => passwordPolicySettings.RequireDigit)
                .Set(v => ChangeProperty<bool>(propValue => { passwordPolicySettings.RequireDigit = propValue; }, v));
            tabPage.AddRadioButtonsBool("Require mixed case")
                .Get(() => passwordPolicySettings.RequireMixedCase)
                .Set(v => ChangeProperty<bool>(propValue => { passwordPolicySettings.RequireMixedCase = propValue; }, v));
            tabPage
                .AddLabel("This requires the password to contain both lowercase and uppercase characters.")
                .IndentControlMargin();
            tabPage.AddRadioButtonsBool("Require symbol")
                .Get(() => passwordPolicySettings.RequireSymbol)
                .Set(v => ChangeProperty<bool>(propValue => { passwordPolicySettings.RequireSymbol = propValue; }, v));
            tabPage
                .AddLabel("This requires the password to contain non-alphanumeric characters. For example: ! # $ or %")
                .IndentControlMargin();
        }

        /// <summary>
        /// The change runs before the loop so the generator sees the new policy; swapping the steps
        /// would produce passwords under the previous settings.
        /// </summary>
        private void ChangeProperty<T>(Action<T> changeAction, T propertyValue)
        {
            changeAction.Invoke(propertyValue);
            // Container is cast to IProjectSecurityInternal, so a container of another type throws
            // InvalidCastException after the setting is changed but before any password is
            // regenerated.
            foreach (IDemoUserInternal demoUser in ((IProjectSecurityInternal)passwordPolicySettings.Container).DemoUsersInternal)
            {
                demoUser.Password = passwordGenerator.Generate(passwordPolicySettings);
            }
        }
    }
}
