/*
 * Message severity for a show-message action: Information, Warning or Error.
 */
namespace Zenranix.Modeler.WebUI.MicroflowActions.ShowMessageActions
{
	public enum ShowMessageType
	{
		Information,
		Warning,
		Error
	}
}
