/*
 * Links elements to containers, untyped or typed via a covariant generic interface.
 */
namespace Zenranix.ModelSDK.Structures
{
	public interface IElement
	{
		IElement GetUntypedContainer();
	}

	public interface IElement<out TContainer> : IElement where TContainer : class, IElement
	{
		TContainer Container
		{
			get;
		}
	}
}
