/*
 * Whether a project is opened locally or through a SprintrCheckout.
 */
namespace Zenranix.Modeler.Main
{
	public enum OpenProjectType
	{
		Local,
		SprintrCheckout
	}
}
