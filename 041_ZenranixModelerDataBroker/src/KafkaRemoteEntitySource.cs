#nullable disable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;
using Attribute = Zenranix.Modeler.Integration.DataContract.Schema.Attribute;
using IEntity = Zenranix.Modeler.DomainModels.IEntity;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;
#nullable enable
#nullable disable
#nullable enable

namespace Zenranix.Modeler.DataBroker
{
  /// <summary>
  /// Links a domain entity to an entity of a consumed Kafka service's schema, matched by
  /// RemoteName, and to the topic it is read from.
  /// </summary>
  [ModelClassAttribute("Kafka", "KafkaRemoteEntitySource", SdkName = "Kafka$KafkaRemoteEntitySource")]
  /// <summary>
  /// Represents a <see cref="T:Zenranix.Modeler.DomainModels.RemoteEntitySource" /> from a <see cref="T:Zenranix.Modeler.DataBroker.ConsumedKafkaService" />.
  /// </summary>
  public sealed class KafkaRemoteEntitySource : 
    MaterializedRemoteEntitySource,
    ICheckable,
    IStorageObject,
    IHasUsages
  {
    /// <summary>Default value for the RemoteName property.</summary>
    public const string DEFAULT_REMOTE_NAME = "";
    /// <summary>Default value for the TopicName property.</summary>
    public const string DEFAULT_TOPIC_NAME = "";
    private readonly UndoAware<ConsumedKafkaServiceIdentifier> _sourceDocumentId;
    private readonly UndoAware<string> _remoteName;
    private readonly UndoAware<string> _topicName;

    /// <summary>Gets the document identifier.</summary>
    public override INamedDocumentIdentifier DocumentId => this.SourceDocumentId;

    /// <summary>
    /// Null when the identifier cannot be resolved, for example after the service document has been
    /// deleted.
    /// </summary>
    private ConsumedKafkaService? ConsumedKafkaService => this.SourceDocumentId.Resolve(this);

    /// <summary>
    /// Returns an empty sequence instead of null when the schema entity cannot be found, so callers
    /// can enumerate without checks.
    /// </summary>
    public override IEnumerable<IAttribute> SchemaAttributes => this.SchemaEntity?.Attributes ?? Enumerable.Empty<IAttribute>();

    public override string DisplayName => this.RemoteName;

    /// <summary>Gets the schema entity.</summary>
    public override Zenranix.Modeler.Integration.DataContract.Schema.IEntity? SchemaEntity
    {
      get
      {
        // Any missing link (service, schema or matching entity) gives null; Check reports this as
        // the entity being removed from the service.
        var service = this.ConsumedKafkaService;
        if (service == null)
          return null;
        var schema = service.Schema;
        if (schema == null)
          return null;
        return schema.Entities.FirstOrDefault<Zenranix.Modeler.Integration.DataContract.Schema.IEntity>(e => e.Name == this.RemoteName);
      }
    }

    /// <summary>
    /// Creates the mapped value of the specified attribute for this source.
    /// </summary>
    /// <param name="schemaAttribute">The attribute from the schema that this mapped value is for.</param>
    /// <param name="attribute">The entity attribute.</param>
    /// <returns>The mapped value.</returns>
    public override MappedValue AttributeValue(IAttribute schemaAttribute, Attr attribute)
    {
      // The mapped value stores only the schema attribute's name; the schema is looked up by name
      // again each time it is needed.
      return new KafkaMappedValue(attribute)
      {
        RemoteName = schemaAttribute.RemoteName
      };
    }

    /// <summary>
    /// Gets the <see cref="T:Zenranix.Modeler.DomainModels.EntityKey" /> instance for this object.
    /// </summary>
    /// <returns>The object key.</returns>
    public override EntityKey? GetKey() => null;

    /// <summary>
    /// Gets a value that uniquely identifies the mapped value in the source.
    /// </summary>
    /// <returns>The remote name.</returns>
    public override string? GetRemoteName() => this.RemoteName;

    /// <summary>
    /// Gets an identifier for this object in the external service.
    /// </summary>
    /// <value>The identifier in the external service: the remote name, with no entity set.</value>
    public override RemoteId RemoteId => RemoteId.Create(Option.None, this.RemoteName);

    /// <summary>
    /// Null when no source document is set.
    /// </summary>
    protected override string? GetSourceDocumentName()
    {
      ConsumedKafkaServiceIdentifier sourceDocumentId = this.SourceDocumentId;
      return sourceDocumentId == null ? null : sourceDocumentId.ToString();
    }

    /// <summary>
    /// True when the model attribute's mapped remote name equals the schema's Zenranix ID attribute
    /// name; with no such schema attribute, only a null remote name matches.
    /// </summary>
    internal bool RepresentsRemoteZenranixIdAttribute(IAttr attributeInModel)
    {
      MappedValue? mappedValue = attributeInModel.Value as MappedValue;
      return mappedValue != null && mappedValue.GetRemoteName() == this.RemoteZenranixIdAttribute?.RemoteName;
    }

    /// <summary>
    /// The first schema attribute that SchemaHelpers.IsZenranixId accepts, or null when there is
    /// none.
    /// </summary>
    public IAttribute? RemoteZenranixIdAttribute => this.SchemaAttributes.Where<IAttribute>(new Func<IAttribute, bool>(SchemaHelpers.IsZenranixId)).FirstOrDefault<IAttribute>();

    public bool HasRemoteZenranixIdAttribute => this.SchemaAttributes.Any<IAttribute>(new Func<IAttribute, bool>(SchemaHelpers.IsZenranixId));

    /// <summary>
    /// Whether any local attribute already maps to the remote Zenranix ID attribute.
    /// </summary>
    public bool HasLocalZenranixIdAttribute => this.Container.Attributes.Any<IAttr>(new Func<IAttr, bool>(this.RepresentsRemoteZenranixIdAttribute));

    /// <summary>Gets the type of the source.</summary>
    /// <returns>The source type.</returns>
    protected override string GetSourceType() => "kafka";

    public override string AnalyticsDescription => GetSourceType();

    /// <summary>
    /// Determines whether this source is the same as the parameter, semantically. Any mapped attributes or GUIDs are not part of this semantic equality. Primarily use to determine compatibility with integration apis.
    /// </summary>
    /// <param name="other">The other instance to compare to.</param>
    /// <returns>True if the sources are semantically equal.</returns>
    public bool IsEqualTo(RemoteEntitySource other)
    {
      // Two sources are equal when both are Kafka sources with the same service document and
      // remote name; the topic name is ignored.
      return other is KafkaRemoteEntitySource entitySource && object.Equals(entitySource.DocumentId, this.DocumentId) && entitySource.RemoteName == this.RemoteName;
    }

    /// <summary>
    /// Gets the documentation for this source.
    /// </summary>
    /// <returns>The empty documentation.</returns>
    public override ElementDocumentation GetDocumentation() => ElementDocumentation.Empty;

    /// <summary>Performs the check.</summary>
    /// <param name="problems">Container for detected problems.</param>
    public void Check(IProblems problems)
    {
      // A missing schema entity ends the check early, since the topic and ID checks below rely on
      // it.
      if (this.SchemaEntity == null)
      {
        // The service may no longer be resolvable, in which case the stored document name is used.
        var service = this.ConsumedKafkaService;
        problems.AddError(ProblemDescriptions.CE3243__ENTITY_REMOVED_FROM_SERVICE(this.RemoteName, service?.ServiceName ?? "", ((NamedDocument?) service)?.Name ?? this.GetSourceDocumentName() ?? "")).At(this.Container).AddTasks(new Action<TaskRegistry>(this.DeleteEntity));
        return;
      }
      // An empty topic name is reported, but the ID check still runs, so both errors can show
      // together.
      if (string.IsNullOrEmpty(this.TopicName))
        problems.AddError(ProblemDescriptions.CE4265__MISSING_TOPIC_NAME_ENTITY(this.SchemaEntity.Name)).At(this.Container);
      // The ID error appears only when the schema defines a Zenranix ID and no local attribute
      // maps to it.
      if (!this.HasRemoteZenranixIdAttribute || this.HasLocalZenranixIdAttribute)
        return;
      problems.AddError(ProblemDescriptions.CE9433__MANDATORY_REMOTE_ATTRIBUTE_MISSING(this.RemoteZenranixIdAttribute.RemoteName)).At(this.Container).AddTasks(new Action<TaskRegistry>(this.AddZenranixIdToEntity));
    }

    private void DeleteEntity(TaskRegistry registry)
    {
      registry.RegisterAction(("Delete non-existent external entity."), () =>
      {
        // The delete action works on the module's domain model document, because removing the
        // entity changes that document and not just this source.
        IUpdater updater = DIContainer.ServiceLocator.Resolve<IUpdaterFactory>().Create(this.GetProject());
        IDomainModel domainModel = this.Container.GetModule().DomainModel;
        updater.UpdateDocument(domainModel, "delete entity from domain model.", () => domainModel.DeleteEntity(this.Container));
      });
    }

    private void AddZenranixIdToEntity(ITaskRegistry registry)
    {
      // The quick fix creates the ID attribute in one undoable updater transaction on the entity's
      // document.
      registry.RegisterAction(("Add remote Zenranix ID attribute to local entity"), () => DIContainer.ServiceLocator.Resolve<IUpdaterFactory>().Create(this.GetProject()).UpdateDocument(this.Container.GetDocument(), "add remote Zenranix ID attribute", () => KafkaSchemaConverter.CreateZenranixIdAttribute(this.Container)));
    }

    public KafkaRemoteEntitySource(IEntity container)
      : base(container)
    {
      // Starts null; the property is marked Optional for storage.
      this._sourceDocumentId = new UndoAware<ConsumedKafkaServiceIdentifier>(this, null, false);
      this._remoteName = new UndoAware<string>(this, "", false);
      this._topicName = new UndoAware<string>(this, "", false);
    }

    [ModelPropertyAttribute("SourceDocument", RetentionType.StorageAndSource, SdkName = "sourceDocument", Optional = true)]
    /// <summary>Gets or sets the ID of the source document.</summary>
    /// <returns>The ID.</returns>
    public ConsumedKafkaServiceIdentifier SourceDocumentId
    {
      get => this._sourceDocumentId.Value;
      set => this._sourceDocumentId.Value = value;
    }

    [ModelPropertyAttribute("RemoteName", RetentionType.StorageAndSource, SdkName = "remoteName")]
    /// <summary>
    /// Gets or sets the name of the consumed entity as advertised by the external service.
    /// </summary>
    /// <value>The advertised name.</value>
    public string RemoteName
    {
      get => this._remoteName.Value;
      set => this._remoteName.Value = value;
    }

    [ModelPropertyAttribute("TopicName", RetentionType.StorageAndSource, SdkName = "topicName")]
    /// <summary>Gets or sets the the Kafka topic name.</summary>
    /// <value>The Kafka topic name.</value>
    public string TopicName
    {
      get => this._topicName.Value;
      set => this._topicName.Value = value;
    }

    /// <summary>Collects used documents and document objects.</summary>
    /// <param name="usages">The usages info.</param>
    public void CollectUsages(AddUsageCallback usages)
    {
      // Records a dependency on the service document, so finding usages or deleting that document
      // takes this source into account.
      usages(this, this.SourceDocumentId, "Source document");
    }
  }
}
