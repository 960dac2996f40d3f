/*
 * The two outcomes of a post-processing step: continue or close.
 */
namespace Zenranix.Modeler.Core.View.MainWindow
{
	public enum PostProcessAction
	{
		Continue,
		Close
	}
}
