/*
 * ToArray copies the whole stream regardless of Position, then the bytes are decoded as UTF-8.
 */
using System.IO;
using System.Text;

namespace Zenranix.Modeler.Utility.Web
{
	public static class MemoryStreamUtil
	{
		public static string GetStringContent(this MemoryStream stream)
		{
			return Encoding.UTF8.GetString(stream.ToArray());
		}
	}
}
