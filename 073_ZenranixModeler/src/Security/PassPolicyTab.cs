/*
 * Builds the password-policy tab in the settings UI. Each control reads its value through a Get
 * lambda and writes through a Set lambda. Every Set goes through ChangeProperty, which assigns the
 * value and then tells the owning container that the policy changed.
 */
using System;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Security
{
    internal class PassPolicyTab
    {
        private readonly PasswordPolicySettings passwordPolicySettings;

        public PassPolicyTab(PasswordPolicySettings passwordPolicySettings)
        {
            this.passwordPolicySettings = passwordPolicySettings;
        }

        public void CollectProperties(TabPageSpec tabPage)
        {
            tabPage.AddLabel("\nNote: If you change the password policy, then all demo user passwords are regenerated.\n");
            // The spinner allows values from 1 to Int32.MaxValue, so a minimum length of zero
            // cannot be entered here.
            tabPage.AddNumericUpDown("Minimum length", 1, Int32.MaxValue)
                .Get(() => passwordPolicySettings.MinimumLength)
                .Set(v => ChangeProperty(propValue => passwordPolicySettings.MinimumLength = propValue, v));

            tabPage.AddRadioButtonsBool("Require digit", "Yes", "No")
                .Get(() => passwordPolicySettings.RequireDigit)
                .Set(v => ChangeProperty(propValue => passwordPolicySettings.RequireDigit = propValue, v));

            tabPage.AddRadioButtonsBool("Require mixed case", "Yes", "No")
                .Get(() => passwordPolicySettings.RequireMixedCase)
                .Set(v => ChangeProperty(propValue => passwordPolicySettings.RequireMixedCase = propValue, v));

            tabPage.AddLabel("This requires the password to contain both lowercase and uppercase characters.").IndentControlMargin();

            tabPage.AddRadioButtonsBool("Require symbol", "Yes", "No")
                .Get(() => passwordPolicySettings.RequireSymbol)
                .Set(v => ChangeProperty(propValue => passwordPolicySettings.RequireSymbol = propValue, v));

            tabPage.AddLabel("This requires the password to contain non-alphanumeric characters. For example: ! # $ or %").IndentControlMargin();
        }

        /// <summary>
        /// The value is assigned before the change event is raised, so listeners read the new
        /// value. When there is no Container, the value still changes but no event is raised.
        /// </summary>
        private void ChangeProperty<T>(Action<T> changeAction, T propertyValue)
        {
            changeAction(propertyValue);
            passwordPolicySettings.Container?.RaisePasswordPolicyChanged(passwordPolicySettings);
        }
    }
}
