using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
  /// <summary>
  /// A base class for versioned published classes.
  /// </summary>
  /// <typeparam name="TContainer">The type of the container.</typeparam>
  public abstract class PublishedResource<TContainer> : DocumentObject<TContainer>
    where TContainer : class, IDocumentObject
  {
    private readonly UndoAware<DataEntity> _dataEntity;

    /// <summary>
    /// Initializes a new instance of <see cref="PublishedResource{TContainer}"/>.
    /// </summary>
    /// <param name="container">The container of this object.</param>
    protected PublishedResource(TContainer container)
      : base(container)
    {
      // Starts with an empty entity owned by this object, so DataEntity is never null.
      _dataEntity = new UndoAware<DataEntity>(this, new DataEntity(this));
    }

    /// <summary>
    /// Gets or sets the data entity being exposed by this operation.
    /// </summary>
    [ModelProperty("DataEntity", RetentionType.Transient, SdkName = "dataEntity")]
    public DataEntity DataEntity
    {
      get { return _dataEntity.Value; }
      set
      {
        if (value == null) throw new ArgumentNullException(nameof(value));
        _dataEntity.Value = value;
        // Reparented so the entity is stored and undone as part of this resource; null is
        // rejected.
        value.Container = this;
      }
    }
  }
}
