#nullable disable
using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;
#nullable enable
#nullable disable
#nullable enable

namespace Zenranix.Modeler.DataBroker
{
  /// <summary>
  /// Ties an entity attribute to an attribute of a consumed Kafka schema entity through RemoteName.
  /// </summary>
  [ModelClassAttribute("Kafka", "KafkaMappedValue", SdkName = "Kafka$KafkaMappedValue")]
  /// <summary>
  /// Represents the mapped value of a Kafka attribute.
  /// </summary>
  public sealed class KafkaMappedValue : CachedMappedValue
  {
    /// <summary>Default value for the RemoteName property.</summary>
    public const string DEFAULT_REMOTE_NAME = "";
    /// <summary>
    /// Undo-aware, so changes to the remote name take part in undo and redo.
    /// </summary>
    private readonly UndoAware<string> _remoteName;

    /// <summary>
    /// Gets a value that uniquely identifies the mapped value in the source
    /// With this method the source can be called to detect whether the attribute is present in the source
    /// This is relevant for example in the check phase to check for items that are not available any more
    /// </summary>
    /// <returns>The remote name.</returns>
    public override string GetRemoteName() => this.RemoteName;

    /// <summary>
    /// An attribute that maps to the remote Zenranix ID cannot be deleted, since the source check
    /// requires it to be present.
    /// </summary>
    public override bool CanDeleteFromModel
    {
      get
      {
        // Assumes the owning entity's source is a KafkaRemoteEntitySource; any other source type
        // makes this cast throw.
        return !((KafkaRemoteEntitySource) this.Container.Container.Source).RepresentsRemoteZenranixIdAttribute(this.Container);
      }
    }

    /// <summary>
    /// The default value comes from the attribute's type and not from the remote schema.
    /// </summary>
    protected override string GetDefaultValue() => this.Container.Type.GetDefaultDefaultValue();

    public override void Check(IProblems problems)
    {
      // Nothing is checked when the source is not Kafka or the schema entity is missing; the
      // source's own check reports a missing entity.
      if (!(this.Container.Container.Source is KafkaRemoteEntitySource source))
        return;
      var schemaEntity = source.SchemaEntity;
      if (schemaEntity == null)
        return;
      // Matching on RemoteName is exact and case-sensitive, so renaming the attribute in the
      // schema counts as a removal.
      var schemaAttribute = source.SchemaAttributes?.FirstOrDefault<Zenranix.Modeler.Integration.DataContract.Schema.IAttribute>(a => a.RemoteName == this.RemoteName);
      if (schemaAttribute != null)
        return;
      // The quick fix removes the stale attribute from the local entity.
      problems.AddError(ProblemDescriptions.CE3242__ATTRIBUTE_REMOVED_FROM_EXTERNAL_ENTITY(schemaEntity.Name, this.RemoteName)).At(this.Container).AddTasks(new Action<TaskRegistry>(this.RemoveAttribute));
    }

    private void RemoveAttribute(TaskRegistry taskRegistry)
    {
      // The deletion runs inside an updater transaction on the entity's document, so it can be
      // undone as one step.
      taskRegistry.RegisterAction(("Delete non-existent external attribute from entity."), () => DIContainer.ServiceLocator.Resolve<IUpdaterFactory>().Create(this.GetProject()).UpdateDocument(this.Container.GetDocument(), "remove attribute that no longer exists in external entity.", () => this.Container.Container.DeleteAttribute(this.Container)));
    }

    public KafkaMappedValue(Attr container)
      : base(container)
    {
      // Starts empty; AttributeValue fills in the schema attribute name right after construction.
      this._remoteName = new UndoAware<string>(this, "", false);
    }

    [ModelPropertyAttribute("RemoteName", RetentionType.StorageAndSource, SdkName = "remoteName")]
    /// <summary>
    /// Gets or sets the remote name. This is the name (Source.Attribute.Name) identifying the mapped value in the source.
    /// </summary>
    public string RemoteName
    {
      get => this._remoteName.Value;
      set => this._remoteName.Value = value;
    }
  }
}
