using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Utility
{
	/// <summary>
	/// Gives the container's IDialogs to code that has no constructor injection (older static callers).
	/// </summary>
	public static class DialogsServiceLocator
	{
		public static IDialogs ObsoleteInstance => ServiceLocator.ObsoleteResolve<IDialogs>();
	}
}
