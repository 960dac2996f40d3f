/*
 * Writes JavaScript values and JSX markup at one indent level. Indented returns a copy that shares
 * the writer, tracker and widget callback but sits deeper. Objects and arrays go through
 * JsObjectWriter and JsArrayWriter, which are disposed, and so closed, when each call returns.
 * WriteProperty and WriteWidgets record what they use in the dependency tracker.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.PluginWidgets;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;

namespace Zenranix.Modeler.WebUI.Export.Native.Jsx
{
	internal class JsxWriter : IJsWriter
	{
		public const int TAB_SIZE = 4;
		private readonly JsDependencyTracker dependencyTracker;
		private readonly Action<PluginWidget, IExportContext, JsDependencyTracker, JsxElementWriter> writeWidget;
		private readonly int indent;
		private readonly TextWriter writer;

		public JsxWriter(
			TextWriter writer,
			JsDependencyTracker dependencyTracker,
			Action<PluginWidget, IExportContext, JsDependencyTracker, JsxElementWriter> writeWidget,
			int indent = 0)
		{
			this.dependencyTracker = dependencyTracker;
			this.writeWidget = writeWidget;
			this.indent = indent;
			this.writer = writer;
		}

		public void WriteRawJs(string rawJs)
		{
			writer.Write(rawJs);
		}

		public JsxWriter Indented(int extraIndent) => new JsxWriter(writer, dependencyTracker, writeWidget, indent + extraIndent);

		public void WriteNull()
		{
			// Null values are written as undefined, not null.
			writer.Write("undefined");
		}

		public void WriteValue(string value)
		{
			if (value != null)
			{
				// JsonConvert.ToString quotes and escapes the string, so the output is a valid JS
				// string literal.
				writer.Write(JsonConvert.ToString(value));
				return;
			}

			WriteNull();
		}

		public void WriteValue(long value)
		{
			writer.Write(value.ToString());
		}

		public void WriteValue(bool value)
		{
			writer.Write(value ? "true" : "false");
		}

		public void WriteObject(Action<IJsObjectWriter> contentWriter)
		{
			using (var objWriter = new JsObjectWriter(writer, indent, this))
			{
				contentWriter(objWriter);
			}
		}

		public void WriteArray(Action<IJsArrayWriter> contentWriter)
		{
			using (var arrWriter = new JsArrayWriter(writer, indent, this))
			{
				contentWriter(arrWriter);
			}
		}

		public void WriteProperty(string type, Action<IJsObjectWriter> paramsWriter)
		{
			// With no tracker nothing is recorded; the type name becomes a call taking one object
			// literal, e.g. Foo({ ... }).
			dependencyTracker?.AddPropertyDependency(type);
			writer.Write(type + "(");
			WriteObject(paramsWriter);
			writer.Write(")");
		}

		public void WriteWidgets(IEnumerable<PluginWidget> widgets, IExportContext context)
		{
			WriteArray(arrWriter =>
			{
				widgets.ForEach(w =>
				{
					// The cast holds because JsArrayWriter.Element returns its parent's Indented
					// copy, a JsxWriter already four spaces deeper.
					var widgetWriter = (JsxWriter)arrWriter.Element();
					dependencyTracker.AddWidgetDependency(w.PluginWidgetName);
					// The widget is registered first so that an alias exists; the tag becomes that
					// alias prefixed with "$".
					var widgetName = dependencyTracker.GetInstantiatedWidgetName(w.PluginWidgetName);
					using (var elWriter = new JsxElementWriter(widgetWriter.writer, widgetWriter.indent, widgetWriter, widgetName))
					{
						writeWidget(w, context, dependencyTracker, elWriter);
					}
				});
			});
		}

		public class SeparatedJsonTextWriter : JsonTextWriter
		{
			public SeparatedJsonTextWriter(TextWriter textWriter) : base(textWriter)
			{
				Formatting = Formatting.Indented;
			}

			/// <summary>
			/// Writing only the space used after colons instead of a newline and indent keeps
			/// indented JSON on one line.
			/// </summary>
			protected override void WriteIndent()
			{
				WriteIndentSpace();
			}
		}
	}
}
