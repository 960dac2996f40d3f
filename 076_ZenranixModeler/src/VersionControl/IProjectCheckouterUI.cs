using Zenranix.Modeler.Core;
using Zenranix.Modeler.VersionControl;

namespace Zenranix.Modeler.VersionControl
{
	public interface IProjectCheckouterUI
	{
		/// <summary>
		/// With no working copy supplied, the implementation chooses what to check out.
		/// </summary>
		string Checkout(IWorkingCopy workingCopy = null);
	}
}
