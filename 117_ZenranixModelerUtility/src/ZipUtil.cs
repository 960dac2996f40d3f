using System.Text;
using Ionic.Zip;

namespace Zenranix.Modeler.Utility
{
	public static class ZipUtil
	{
		public static ZipFile CreateZipFile()
		{
			// Saves in Zip64 only for large archives and writes UTF-8 names only where the default
			// encoding cannot hold them.
			var file = new ZipFile
			{
				// Caused OutOfMemory exceptions.
				ParallelDeflateThreshold = -1,
				UseZip64WhenSaving = Zip64Option.AsNecessary,
				// Some files contain Japanese filenames or Unicode filenames.
				AlternateEncoding = Encoding.UTF8,
				AlternateEncodingUsage = ZipOption.AsNecessary
			};
				
			return file;
		}
	}
}
