/*
 * Forwards file deletes, existence checks, reads and writes straight to System.IO.File, always as
 * UTF-8. Encoding.UTF8 makes written files begin with a byte order mark.
 */
using System.IO;
using System.Text;

namespace Zenranix.Modeler.Utility
{
	[Service]
	public class UnsafeFileSystem: IUnsafeFileSystem
	{
		public void Delete(string filePath)
		{
			File.Delete(filePath);
		}

		public bool Exists(string filePath)
		{
			return File.Exists(filePath);
		}

		public string ReadAllText(string filePath)
		{
			return File.ReadAllText(filePath, Encoding.UTF8);
		}

		public void WriteAllText(string filePath, string contents)
		{
			File.WriteAllText(filePath, contents, Encoding.UTF8);
		}
	}
}
