namespace Zenranix.Modeler.Core.View.MainWindow
{
	internal static class MxDockStyling
	{
		/// <summary>
		/// Height of the top bar in pixels when the window is not full screen.
		/// </summary>
		public const int DEFAULT_HEIGHT = 40;

		/// <summary>
		/// Currently this value doesn't change but we have it so a central location can be used to determine the height of the mx dock when in full screen mode.
		/// </summary>
		public const int FULL_SCREEN_HEIGHT = 32;
	}
}
