/*
 * Immutable pairing of a category name with a sort weight, both fixed at construction.
 */
namespace Zenranix.Modeler.Microflows.Actions;

public class MicroflowActionCategory : IMicroflowActionCategory
{
	public MicroflowActionCategory(string name, float weight)
	{
		Name = name;
		Weight = weight;
	}

	public string Name { get; }
	public float Weight { get; }
}
