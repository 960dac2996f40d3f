#nullable disable
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Common.Util;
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
  /// Publishes one domain entity as a Kafka resource: exposed name, summary, description and chosen
  /// attributes.
  /// </summary>
  [ModelClassAttribute("Kafka", "PublishedKafkaResource", SdkName = "Kafka$PublishedKafkaResource")]
  /// <summary>
  /// Represents the published Kafka resource for a <see cref="T:Zenranix.Modeler.DomainModels.Entity" /> in the domain model.
  /// </summary>
  public sealed class PublishedKafkaResource : 
    DocumentObject<PublishedKafkaService>,
    ICheckable,
    IStorageObject,
    IHasUsages
  {
    /// <summary>
    /// Check, ShortenExposedName and GetExposedNameSubstring use the literal 31, so changing the
    /// limit means changing those too.
    /// </summary>
    private const int MAX_EXPOSED_NAME_LENGTH = 31;
    /// <summary>Default value for the ExposedName property.</summary>
    public const string DEFAULT_EXPOSED_NAME = "";
    /// <summary>Default value for the Summary property.</summary>
    public const string DEFAULT_SUMMARY = "";
    /// <summary>Default value for the Description property.</summary>
    public const string DEFAULT_DESCRIPTION = "";
    private readonly UndoAware<EntityIdentifier> _entityId;
    private readonly UndoAware<string> _exposedName;
    private readonly UndoAwareList<PublishedKafkaResourceAttribute> attributes;
    private readonly UndoAware<string> _summary;
    private readonly UndoAware<string> _description;

    /// <summary>
    /// Gets the <see cref="P:Zenranix.Modeler.DataBroker.PublishedKafkaResource.Entity" />  for this object.
    /// </summary>
    /// <returns>The <see cref="P:Zenranix.Modeler.DataBroker.PublishedKafkaResource.Entity" />.</returns>
    public IEntity? Entity => this.EntityId.Resolve(this.Container);

    /// <summary>
    /// Gets the topic-name based on Entity information and the current project.
    /// </summary>
    /// <returns>Topic name to create.</returns>
    public string? TopicName
    {
      get
      {
        // The topic is formed from the IDs of project, service document and entity, joined by
        // dots; it is null when the entity cannot be resolved.
        return this.Entity == null ? null : string.Format("{0}.{1}.{2}", this.GetProject().ID, this.Container.ID, this.Entity.ID);
      }
    }

    /// <summary>
    /// Returns true in case the exposed name is valid, otherwise false.
    /// </summary>
    public bool HasValidExposedName
    {
      // A null name counts as valid; the limit covers lengths of up to 31 characters.
      get => this.ExposedName == null || this.ExposedName.Length <= 31;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="T:Zenranix.Modeler.DataBroker.PublishedKafkaResource" /> class.
    /// </summary>
    /// <param name="container">The container.</param>
    /// <param name="entity">The entity to publish.</param>
    public PublishedKafkaResource(
      PublishedKafkaService container,
      [NotNull] IEntity entity)
      : this(container)
    {
      // JustDo applies the setup without recording an undo step, since a new object has no prior
      // state.
      UndoManager.JustDo(this, () =>
      {
        // These reads are discarded; they only touch the ID of the project, module and entity
        // before the entity is stored.
        _ = this.Container.GetProject().ID;
        _ = this.Container.GetModule().ID;
        _ = entity.ID;
        this.EntityId = entity.Identifier;
        // The default exposed name is the plural of the entity name, cut to the limit, so a new
        // resource always passes the length check.
        this.ExposedName = PublishedKafkaResource.GetExposedNameSubstring(StringUtil.Pluralize(((INamedObject) entity).Name));
      });
    }

    private static string GetExposedNameSubstring(string value)
    {
      // Keeps the first 31 characters, which is also the quick fix for names that are too long.
      return StringUtil.Truncate(value, 31);
    }

    /// <summary>Performs the check.</summary>
    /// <param name="problems">Container for detected problems.</param>
    public void Check(IProblems problems)
    {
      if (!this.HasValidExposedName)
        problems.AddError(ProblemDescriptions.CE7158__PUBLISHED_KAFKA_RESOURCE_EXPOSED_NAME_TOO_LONG).At(this).AddTasks(new Action<TaskRegistry>(this.ShortenExposedName));
    }

    private void ShortenExposedName(TaskRegistry taskRegistry)
    {
      // The quick fix shortens the name in an updater transaction on the service document, so it
      // can be undone.
      taskRegistry.RegisterAction(string.Format("Use the first {0} characters of the current exposed name.", 31), () => DIContainer.ServiceLocator.Resolve<IUpdaterFactory>().Create(this.GetProject()).UpdateDocument(this.Container, string.Format("use the first {0} characters of the exposed name.", 31), () => this.ExposedName = PublishedKafkaResource.GetExposedNameSubstring(this.ExposedName)));
    }

    /// <summary>
    /// Private constructor for storage and the public constructor; EntityId stays null until it is
    /// set.
    /// </summary>
    private PublishedKafkaResource(PublishedKafkaService container)
      : base(container)
    {
      this._entityId = new UndoAware<EntityIdentifier>(this, null, false);
      this._exposedName = new UndoAware<string>(this, "", false);
      this.attributes = new UndoAwareList<PublishedKafkaResourceAttribute>(this);
      this._summary = new UndoAware<string>(this, "", false);
      this._description = new UndoAware<string>(this, "", false);
    }

    [ModelPropertyAttribute("Entity", RetentionType.Storage, SdkName = "entity")]
    /// <summary>
    /// Gets the ID of the <see cref="P:Zenranix.Modeler.DataBroker.PublishedKafkaResource.Entity" /> being published.
    /// </summary>
    /// <value>The ID of the <see cref="P:Zenranix.Modeler.DataBroker.PublishedKafkaResource.Entity" /> being published.</value>
    public EntityIdentifier EntityId
    {
      get => this._entityId.Value;
      // Rejects null, so an identifier loaded or set later can always be resolved.
      set => this._entityId.Value = value ?? throw new ArgumentNullException(nameof (value));
    }

    [ModelPropertyAttribute("ExposedName", RetentionType.Storage, SdkName = "exposedName")]
    /// <summary>
    /// Gets or sets the name under which the resource is accessed through the API.
    /// </summary>
    /// <value>The name under which the resource is accessed.</value>
    public string ExposedName
    {
      get => this._exposedName.Value;
      set => this._exposedName.Value = value;
    }

    [ModelPropertyAttribute("Attributes", RetentionType.Storage, SdkName = "attributes")]
    /// <summary>
    /// Gets the list of <see cref="P:Zenranix.Modeler.DataBroker.PublishedKafkaResource.Attributes" /> that are published.
    /// </summary>
    /// <value>The list of published <see cref="P:Zenranix.Modeler.DataBroker.PublishedKafkaResource.Attributes" />.</value>
    public IList<PublishedKafkaResourceAttribute> Attributes => this.attributes;

    [ModelPropertyAttribute("Summary", RetentionType.Storage, SdkName = "summary")]
    /// <summary>
    /// Gets the summary of the structure when importing us as a remote entity source into a Zenranix app.
    /// </summary>
    /// <value>The summary.</value>
    public string Summary
    {
      get => this._summary.Value;
      set => this._summary.Value = value;
    }

    [ModelPropertyAttribute("Description", RetentionType.Storage, SdkName = "description")]
    /// <summary>
    /// Gets the description of the entity when importing us as a remote entity source into a Zenranix app.
    /// This can be derived into other (language) variants.
    /// </summary>
    /// <value>The description.</value>
    public string Description
    {
      get => this._description.Value;
      set => this._description.Value = value;
    }

    /// <summary>Collects used documents and document objects.</summary>
    /// <param name="usages">The usages info.</param>
    public void CollectUsages(AddUsageCallback usages)
    {
      usages(this, this.EntityId, "Entity");
    }
  }
}
