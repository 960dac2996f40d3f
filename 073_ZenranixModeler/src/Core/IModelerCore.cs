using System;

namespace Zenranix.Modeler.Core
{
	/// <summary>
	/// The shared core of the modeler, used both with and without a user interface.
	/// </summary>
	public interface IModelerCore
	{
		/// <summary>
		/// The project that is open now.
		/// </summary>
		IProject Project { get; }
		/// <summary>
		/// Raised with the new project whenever Project is replaced.
		/// </summary>
		event Action<IProject> ProjectChanged;

		/// <summary>
		/// Modeler is running headless, i.e in the Zenranix SDK. There will be no user interface
		/// </summary>
		bool IsHeadless { get; }
	}
}
