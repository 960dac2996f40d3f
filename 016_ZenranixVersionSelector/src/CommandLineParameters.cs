/*
 * Values from the command line; CommandLineParser derives the URL fields from Url.
 */
namespace Zenranix.VersionSelector
{
	internal class CommandLineParameters
	{
		public string FilePath { get; set; }
		public string Url { get; set; }
		public string Version { get; set; }
		public string AppId { get; set; }
		public string ProjectId { get; set; }
	}
}
