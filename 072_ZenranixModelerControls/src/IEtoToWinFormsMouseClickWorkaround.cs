/*
 * One-method hook for a mouse click workaround between Eto and WinForms.
 */
namespace Zenranix.Modeler.Controls;

public interface IEtoToWinFormsMouseClickWorkaround
{
    void MouseClickWorkAround();
}
