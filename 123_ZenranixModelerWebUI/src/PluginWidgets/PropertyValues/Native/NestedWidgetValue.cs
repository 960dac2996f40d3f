/*
 * Keeps an ordered, undo-aware list of plugin widgets nested inside a widget property value, and
 * acts as their container. Children are appended with AddWidgetForExport, removed with
 * RemoveChild, or swapped in place with ReplaceChild, all on the same list. The SDK form writes
 * the base properties and, unless only public data is asked for, a widgets array in which each
 * child is written by its own WriteSdkObject.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;
using Newtonsoft.Json;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues.Native
{
	[ModelClass("PluginWidgets", "NestedWidgetValue")]
	public sealed class NestedWidgetValue : PropertyValue, IWidgetContainer
	{
		readonly UndoAwareList<PluginWidget> widgets;

		public IEnumerable<PluginWidget> Widgets { get { return widgets; } }

		public override void Write(IJsWriter writer, IExportContext context)
		{
			throw new System.NotSupportedException();
		}

		public void AddWidgetForExport(Widget widget)
		{
			// Appends at the end; the cast through object lets a Widget be passed where a
			// PluginWidget is stored, and it throws if the widget is not one.
			ElementUtil.InsertChild(this, widgets, widgets.Count, (PluginWidget) (object) widget);
		}

		#region Properties

		[ModelProperty("Widgets", RetentionType.Always)]
		private IList<PluginWidget> WidgetsStorage
		{
			get { return widgets; }
		}

		#endregion

		#region Model functions

		public NestedWidgetValue(PluginWidgetProperty container) : base(container)
		{
			widgets = new UndoAwareList<PluginWidget>(this);
		}

		public void RemoveChild(IFormsElement child)
		{
			widgets.Remove((PluginWidget) child);
		}

		/// <summary>
		/// The container's form of the call: one widget takes the child's place.
		/// </summary>
		public void ReplaceChild(IWidget child, IEnumerable<IWidget> replacements, bool fix = true)
		{
		    ReplaceChild(child, replacements.Single());
		}

		public void ReplaceChild(IWidget child, IWidget replacement)
		{
			// A child that is not in the list is ignored. Example: replacing B with X in [A, B, C]
			// finds index 1, removes B to give [A, C], then inserts X at 1, giving [A, X, C].
			int index = widgets.IndexOf((PluginWidget) child);
			if (index < 0)
				return;
			widgets.Remove((PluginWidget) child);
			ElementUtil.InsertChild(this, widgets, index, (PluginWidget) replacement, overwrite: true);
		}

		protected override void WriteSdkProperties(ITypeCache typeCache, JsonWriter writer, bool onlyPublic)
		{
			base.WriteSdkProperties(typeCache, writer, onlyPublic);

			if (onlyPublic)
			{
				return;
			}

			writer.WritePropertyName("widgets");
			writer.WriteStartArray();
			foreach (var item in WidgetsStorage)
			{
				// onlyPublic is always false here, because the earlier return handles true.
				item.WriteSdkObject(typeCache, writer, onlyPublic);
			}
			writer.WriteEndArray();
		}

		protected override string GetSdkTypeName()
		{
			return "PluginWidgets$NestedWidgetValue";
		}

		#endregion Model functions
	}
}
