/*
 * Contract with a single Show method that displays the preferences dialog.
 */
namespace Zenranix.Modeler.Main;

public interface IPreferencesDialogManager
{
    void Show();
}
