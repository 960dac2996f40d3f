namespace Zenranix.Modeler.Controls.UIAutomation
{
    public interface IAutomationSettingsProvider
    {
        /// <summary>
        /// Name of the environment variable that can turn automation mode on.
        /// </summary>
        public const string AUTOMATION_MODE_ENVIRONMENT_VARIABLE = "MX_AUTOMATION_MODE";

        bool IsAutomationModeEnabled { get; }
    }
}
