/*
 * Writes one self-closing JSX element: the constructor writes the opening tag with its type name,
 * each WriteAttribute call appends one attribute, and disposal ends the tag with " />".
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using System;
using System.IO;

namespace Zenranix.Modeler.WebUI.Export.Native.Jsx
{
	internal class JsxElementWriter : IDisposable
	{
		private readonly TextWriter writer;
		private readonly int indent;
		private readonly JsxWriter parent;

		private bool hasAttributes;

		public JsxElementWriter(TextWriter writer, int indent, JsxWriter parent, string typeName)
		{
			this.writer = writer;
			this.indent = indent;
			this.parent = parent;
			writer.Write("<" + typeName);
		}

		public void WriteAttribute(string name, string content)
		{
			WriteAttribute(name);
			writer.Write("\"" + content +  "\"");
		}

		public void WriteAttribute(string name, Action<JsxWriter> contentWriter)
		{
			WriteAttribute(name);
			writer.Write("{");
			// The expression between the braces is written by a writer four spaces deeper than
			// this one.
			contentWriter(parent.Indented(4));
			writer.Write("}");
		}

		public void Dispose()
		{
			writer.Write(" />");
		}

		private void WriteAttribute(string name)
		{
			// The first attribute stays on the tag line after a space; each later one starts a new
			// line four spaces deeper, e.g. <X a="1" then b={...} below it.
			writer.Write(hasAttributes ? "\n" + StringUtil.Spaces(indent + 4) + name + "=" : " " + name + "=");
			hasAttributes = true;
		}
	}
}
