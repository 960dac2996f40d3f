/*
 * Supplies the machine name as a string through one method.
 */
namespace Zenranix.Modeler.Main
{
	public interface IMachineNameProvider
	{
		string GetMachineName();
	}
}
