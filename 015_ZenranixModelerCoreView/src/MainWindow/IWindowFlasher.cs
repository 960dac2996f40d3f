/*
 * Makes a given Eto form's window flash.
 */
using Eto.Forms;

namespace Zenranix.Modeler.Core.View.MainWindow
{
	public interface IWindowFlasher
	{
		void FlashWindow(Form form);
	}
}
