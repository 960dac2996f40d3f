/*
 * Holds a templated widget property value: an ordered, undo-aware list of child plugin widgets
 * plus the entity they are templated on. It is a widget container with the same append, remove and
 * in-place replace operations as the nested value, reports the entity as a usage, and serves as an
 * entity context. When private data is asked for, its SDK form adds a widgets array and the entity
 * in storage form.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;
using Newtonsoft.Json;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues.Native
{
	[ModelClass("PluginWidgets", "TemplatedWidgetValue")]
	public sealed class TemplatedWidgetValue : PropertyValue, IWidgetContainer, IEntityContext, IHasUsages
	{
		readonly UndoAwareList<PluginWidget> widgets;
		readonly UndoAware<EntityIdentifier> _entityId;
		/// <summary>
		/// Backs Editable, which therefore always reads false.
		/// </summary>
		private const bool DEFAULT_EDITABLE = false;

		public IEnumerable<PluginWidget> Widgets { get { return widgets; } }

		public override void Write(IJsWriter writer, IExportContext context)
		{
			throw new System.NotSupportedException();
		}

		public void AddWidgetForExport(Widget widget)
		{
			ElementUtil.InsertChild(this, widgets, widgets.Count, (PluginWidget) (object) widget);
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
			// Replacing a child that is not present does nothing; otherwise the replacement lands
			// at the child's old index, e.g. index 2 of [A, B, C] when C is replaced.
			int index = widgets.IndexOf((PluginWidget) child);
			if (index < 0)
				return;
			widgets.Remove((PluginWidget) child);
			ElementUtil.InsertChild(this, widgets, index, (PluginWidget) replacement, overwrite: true);
		}

		#region Properties

		[ModelProperty("Widgets", RetentionType.Always)]
		private IList<PluginWidget> WidgetsStorage
		{
			get { return widgets; }
		}

		public bool Editable
		{
			get { return DEFAULT_EDITABLE; }
			// Assignments are discarded, so the value cannot change from false.
			set { }
		}

		/// <summary>
		/// The templated widgets' own context: searches for a context do not pass over it.
		/// </summary>
		public bool SkipContext => false;

		[ModelProperty("Entity", RetentionType.Always)]
		public EntityIdentifier EntityId
		{
			get { return _entityId.Value; }
			// The entity starts as null in the constructor, but once set it can never be set back
			// to null.
			set
			{
				if (value == null)
				{
					throw new System.ArgumentNullException(nameof(value));
				}
				_entityId.Value = value;
			}
		}
		#endregion

		#region Model functions

		public TemplatedWidgetValue(PluginWidgetProperty container) : base(container)
		{
			widgets = new UndoAwareList<PluginWidget>(this);
			_entityId = new UndoAware<EntityIdentifier>(this, null);
		}

		public void CollectUsages(AddUsageCallback addUsage)
		{
			// Passes the current entity under the Entity property name, which is null if no entity
			// has been assigned yet.
			addUsage(this, EntityId, "Entity");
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
				item.WriteSdkObject(typeCache, writer, onlyPublic);
			}
			writer.WriteEndArray();
			writer.WritePropertyName("entity");
			// Null is written as is; otherwise the type cache turns the identifier into its stored
			// form.
			writer.WriteValue(EntityId == null ? null : typeCache.ConvertToStorage(typeof(EntityIdentifier), EntityId));
		}

		protected override string GetSdkTypeName()
		{
			return "PluginWidgets$TemplatedWidgetValue";
		}

		#endregion Model functions
	}
}
