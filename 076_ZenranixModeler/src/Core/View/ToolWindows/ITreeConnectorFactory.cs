/*
 * Supplies TreeConnectorBase instances through a parameterless Create method.
 */
namespace Zenranix.Modeler.Core.View.ToolWindows;

internal interface ITreeConnectorFactory
{
	TreeConnectorBase Create();
}
