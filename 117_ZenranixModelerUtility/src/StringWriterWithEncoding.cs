/*
 * A StringWriter that reports a chosen Encoding instead of UTF-16, which writers such as XmlWriter
 * read for their declaration.
 */
using System.IO;
using System.Text;

namespace Zenranix.Modeler.Utility
{
	public class StringWriterWithEncoding : StringWriter
	{
		private readonly Encoding encoding;

		public StringWriterWithEncoding(StringBuilder builder, Encoding encoding)
			: base(builder)
		{
			this.encoding = encoding;
		}

		public override Encoding Encoding => encoding;
	}
}
