/*
 * Factory that returns the form spec for a preferences dialog.
 */
namespace Zenranix.Modeler.Main
{
	using UIFramework;

	public interface IPreferencesDialogFactory
	{
		IFormSpec Create();
	}
}
