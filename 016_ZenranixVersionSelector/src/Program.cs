using System;

namespace Zenranix.VersionSelector
{
	/// <summary>
	/// The program's entry: the Version Selector has no App.xaml, so Main starts App, whose OnStartup does the work.
	/// </summary>
	internal static class Program
	{
		[STAThread]
		private static void Main()
		{
			new App().Run();
		}
	}
}
