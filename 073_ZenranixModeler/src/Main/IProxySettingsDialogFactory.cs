/*
 * Factory whose CreateDialog returns the form spec for proxy settings.
 */
namespace Zenranix.Modeler.Main
{
	using UIFramework;

	public interface IProxySettingsDialogFactory
	{
		IFormSpec CreateDialog();
	}
}
