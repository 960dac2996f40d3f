/*
 * Gives a generic factory for model elements of any reference type implementing IElement.
 */
namespace Zenranix.ModelSDK.Structures
{
	public interface IModel
	{
		T Create<T>() where T : class, IElement;
	}
}
