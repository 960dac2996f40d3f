/*
 * Creates a tree connector.
 */
namespace Zenranix.Modeler.Core.View.ToolWindows
{
	internal interface ITreeConnectorFactory
	{
		TreeConnectorBase Create();
	}
}
