namespace Zenranix.Modeler.Controls.UIAutomation
{
    public interface IAutomationSettingsProvider
    {
        bool IsAutomationModeEnabled { get; }
    }

    // net48 allows no constants in interfaces: the provider's constant lives beside it.
    public static class AutomationSettings
    {
        /// <summary>
        /// Name of the environment variable that can turn automation mode on.
        /// </summary>
        public const string AUTOMATION_MODE_ENVIRONMENT_VARIABLE = "MX_AUTOMATION_MODE";
    }
}
