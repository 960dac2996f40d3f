/*
 * Writes a JavaScript array literal: the constructor opens it, each Element call starts an entry
 * and returns a writer four spaces deeper, and disposal closes it.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;
using System;
using System.IO;

namespace Zenranix.Modeler.WebUI.Export.Native.Jsx
{
	internal class JsArrayWriter : IJsArrayWriter, IDisposable
	{
		private readonly TextWriter writer;
		private readonly int indent;
		private readonly JsxWriter parent;

		private bool hasElements;

		public JsArrayWriter(TextWriter writer, int indent, JsxWriter parent)
		{
			this.writer = writer;
			this.indent = indent;
			this.parent = parent;
			writer.Write("[");
		}

		public IJsWriter Element()
		{
			if (hasElements)
			{
				writer.Write(",");
			}
			hasElements = true;
			writer.Write("\n" + StringUtil.Spaces(indent + 4));
			return parent.Indented(4);
		}

		public void Dispose()
		{
			// An empty array stays as "[]"; otherwise the closing bracket gets its own line at the
			// array's indent.
			if (hasElements)
			{
				writer.Write("\n" + StringUtil.Spaces(indent));
			}
			writer.Write("]");
		}
	}
}
