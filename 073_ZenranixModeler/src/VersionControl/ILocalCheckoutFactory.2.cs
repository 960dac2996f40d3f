using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Sprintr;
using Zenranix.Modeler.VersionControl.Branches;

namespace Zenranix.Modeler.VersionControl
{
	/// <summary>
	/// Responsible for finding the IRemoteRepository implementation of the project + the LocalCheckout model
	/// </summary>
	public interface ILocalCheckoutFactory
	{
		/// <summary>
		/// Returns an empty Option when the project at the path is not under a known repository.
		/// </summary>
		Option<(IRemoteRepository remote, IRevLine revLine)> TryCreate(string projectFilePath);
	}
}
