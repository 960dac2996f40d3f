/*
 * Holds the style name constant for the main form window.
 */
namespace Zenranix.Modeler.Core.View.Windows
{
	public static class WindowStyling
	{
		public const string MAIN_FORM_WINDOW_STYLE = "MainFormWindowStyle";

	}
}
