/*
 * Creates the status bar.
 */
namespace Zenranix.Modeler.Core.View.StatusBars
{
	public interface IStatusBarFactory
	{
		StatusBar Create();
	}
}
