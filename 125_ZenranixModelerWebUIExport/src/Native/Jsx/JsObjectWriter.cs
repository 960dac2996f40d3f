/*
 * Writes a JavaScript object literal: the constructor opens the brace, and each property call
 * writes a comma if needed and then the name on a new line four spaces deeper. The caller must
 * write that value before the next property. Disposal closes the brace.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;
using Newtonsoft.Json;
using System;
using System.IO;

namespace Zenranix.Modeler.WebUI.Export.Native.Jsx
{
	internal class JsObjectWriter : IJsObjectWriter, IDisposable
	{
		private readonly TextWriter writer;
		private readonly int indent;
		private readonly JsxWriter parent;

		private bool hasProperties;

		public JsObjectWriter(TextWriter writer, int indent, JsxWriter parent)
		{
			this.writer = writer;
			this.indent = indent;
			this.parent = parent;
			writer.Write("{");
		}

		public IJsWriter Property(string name)
		{
			WriterPropertyName(name);
			return parent.Indented(4);
		}

		public JsonWriter JsonProperty(string name)
		{
			WriterPropertyName(name);
			return new JsxWriter.SeparatedJsonTextWriter(writer);
		}

		public void Dispose()
		{
			// With no properties the result is "{ }"; otherwise the closing brace gets its own
			// line at the object's indent.
			writer.Write(hasProperties ? "\n" + StringUtil.Spaces(indent) + "}" : " }");
		}

		private void WriterPropertyName(string name)
		{
			if (hasProperties)
			{
				writer.Write(",");
			}
			hasProperties = true;
			writer.Write("\n" + StringUtil.Spaces(indent + 4) + name + ": ");
		}
	}
}
