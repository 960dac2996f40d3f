/*
 * Maps a version string to a product name string through one method.
 */
namespace Zenranix.Modeler.Main
{
	public interface IProductNameProvider
	{
		string GetProductNameByVersion(string version);
	}
}
