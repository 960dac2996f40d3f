/*
 * Moves through an error list one entry forward or backward.
 */
#nullable enable

namespace Zenranix.Modeler.Common
{
	public interface IErrorListControl
	{
		void NextError();

		void PreviousError();
	}
}
