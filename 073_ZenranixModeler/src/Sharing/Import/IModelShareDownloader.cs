/*
 * Contract for fetching a model share package as raw bytes from a URL.
 */
namespace Zenranix.Modeler.Sharing.Import
{
	internal interface IModelShareDownloader
	{
		byte[] DownloadPackage(string url);
	}
}
