/*
 * Abstract base for published resources that each own one data entity, kept in an undo-aware field
 * and started as a new entity contained by this resource.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using System;

namespace Zenranix.Modeler.Integration
{
	[ModelClass("WebServices", "PublishedResource", SdkName = "WebServices$PublishedResource")]
	public abstract class PublishedResource : DocumentObject<IDocumentObject>
	{
		private readonly Utility.UndoAware<DataEntity> _dataEntity;

		[ModelProperty("DataEntity", RetentionType.Complete, SdkName = "dataEntity")]
		public DataEntity DataEntity
		{
			get
			{
				return _dataEntity.Value;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				_dataEntity.Value = value;
				// Assigning an entity also makes this resource its container, so the entity's
				// parent stays in step with the property.
				value.Container = this;
			}
		}

		protected PublishedResource(IDocumentObject container)
			: base(container)
		{
			_dataEntity = new Utility.UndoAware<DataEntity>(this, new DataEntity(this), false);
		}
	}
}
