/*
 * Holds one executable path, fixed by the constructor and read-only afterwards.
 */
using Zenranix.Common;

namespace Zenranix.VersionSelector
{
	[UsedImplicitly]
	class Association
	{
		public Association(string modelerExePath)
		{
			ModelerExePath = modelerExePath;
		}

		public string ModelerExePath { get; private set; }
	}
}
