/*
 * Maps a version string to a product name string.
 */
namespace Zenranix.Modeler.Main
{
	public interface IProductNameProvider
	{
		string GetProductNameByVersion(string version);
	}
}
