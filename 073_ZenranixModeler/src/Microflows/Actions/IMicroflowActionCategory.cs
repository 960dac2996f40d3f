/*
 * A named category of actions that carries a float Weight.
 */
namespace Zenranix.Modeler.Microflows.Actions
{
	public interface IMicroflowActionCategory
	{
		string Name { get; }
		float Weight { get; }
	}
}
