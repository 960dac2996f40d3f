/*
 * Holds a property value for an offline object list: the entity to list and a page size, both
 * undo-aware. Write emits them for the client as an OfflineObjectListProperty block with the
 * entity's full name, while the SDK form uses the type cache's storage form of the identifier. The
 * entity is also reported as a usage.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues
{
	[ModelClass("PluginWidgets", "OfflineObjectListValue")]
	public sealed class OfflineObjectListValue : PropertyValue, IHasUsages
	{
		/// <summary>
		/// Page size used until one is set; zero is a valid stored value and no range is checked.
		/// </summary>
		public const int DEFAULT_PAGE_SIZE = 0;

		readonly UndoAware<EntityIdentifier> _entityId;
		readonly UndoAware<int> _pageSize;

		public override void Write(IJsWriter writer, IExportContext context)
		{
			writer.WriteProperty("OfflineObjectListProperty", paramWriter =>
			{
				paramWriter.Property("pageSize").WriteValue(PageSize);
				// Dereferences EntityId, so an entity must be assigned before exporting.
				paramWriter.Property("entity").WriteValue(EntityId.FullName);
			});
		}


		#region Properties

		[ModelProperty("Entity", RetentionType.Always)]
		public EntityIdentifier EntityId
		{
			get { return _entityId.Value; }
			set
			{
				if (value == null)
				{
					throw new System.ArgumentNullException(nameof(value));
				}
				_entityId.Value = value;
			}
		}

		[ModelProperty("PageSize", RetentionType.Always)]
		public int PageSize
		{
			get { return _pageSize.Value; }
			// Any integer is accepted without checks.
			set { _pageSize.Value = value; }
		}

		#endregion

		#region Model functions

		public OfflineObjectListValue(PluginWidgetProperty container) : base(container)
		{
			_entityId = new UndoAware<EntityIdentifier>(this, null);
			_pageSize = new UndoAware<int>(this, DEFAULT_PAGE_SIZE);
		}

		public void CollectUsages(AddUsageCallback addUsage)
		{
			addUsage(this, EntityId, "Entity");
		}

		protected override void WriteSdkProperties(ITypeCache typeCache, JsonWriter writer, bool onlyPublic)
		{
			base.WriteSdkProperties(typeCache, writer, onlyPublic);

			if (onlyPublic)
			{
				return;
			}

			writer.WritePropertyName("entity");
			// Unlike Write, a missing entity is tolerated here and written as null.
			writer.WriteValue(EntityId == null ? null : typeCache.ConvertToStorage(typeof(EntityIdentifier), EntityId));
			writer.WritePropertyName("pageSize");
			writer.WriteValue(PageSize);
		}

		protected override string GetSdkTypeName()
		{
			return "PluginWidgets$OfflineObjectListValue";
		}

		#endregion Model functions
	}
}
