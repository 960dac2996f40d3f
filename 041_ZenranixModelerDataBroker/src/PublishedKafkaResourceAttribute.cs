#nullable disable
using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;
#nullable enable
#nullable disable
#nullable enable

namespace Zenranix.Modeler.DataBroker
{
  /// <summary>
  /// Publishes one attribute of the resource's entity, found by identifier.
  /// </summary>
  [ModelClassAttribute("Kafka", "PublishedKafkaResourceAttribute", SdkName = "Kafka$PublishedKafkaResourceAttribute")]
  /// <summary>
  /// Represents the published Kafka resource attribute for a <see cref="T:Zenranix.Modeler.DomainModels.Attribute" /> in the domain model.
  /// </summary>
  public sealed class PublishedKafkaResourceAttribute : 
    DocumentObject<PublishedKafkaResource>,
    IHasUsages
  {
    /// <summary>Default value for the ExposedName property.</summary>
    public const string DEFAULT_EXPOSED_NAME = "";
    /// <summary>Default value for the Summary property.</summary>
    public const string DEFAULT_SUMMARY = "";
    /// <summary>Default value for the Description property.</summary>
    public const string DEFAULT_DESCRIPTION = "";
    private readonly UndoAware<AttributeIdentifier> _attributeId;
    private readonly UndoAware<string> _exposedName;
    private readonly UndoAware<string> _summary;
    private readonly UndoAware<string> _description;

    /// <summary>
    /// Gets the <see cref="T:Zenranix.Modeler.DomainModels.Attribute" /> for this object.
    /// </summary>
    /// <returns>The <see cref="T:Zenranix.Modeler.DomainModels.Attribute" />.</returns>
    public IAttr? Attribute
    {
      get
      {
        // Null when the owning resource's entity cannot be resolved.
        IEntity entity = this.Container.Entity;
        if (entity == null)
          return null;
        // Looks up by identifier, not by name, so renaming the attribute keeps the link; it
        // returns null when the attribute has been deleted.
        return entity.Attributes.FirstOrDefault<IAttr>(attribute => attribute.Identifier.Equals(this.AttributeId));
      }
    }

    public PublishedKafkaResourceAttribute(PublishedKafkaResource container)
      : base(container)
    {
      // Starts null, even though the setter rejects null; this is only the state before storage or
      // the caller sets it.
      this._attributeId = new UndoAware<AttributeIdentifier>(this, null, false);
      this._exposedName = new UndoAware<string>(this, "", false);
      this._summary = new UndoAware<string>(this, "", false);
      this._description = new UndoAware<string>(this, "", false);
    }

    [ModelPropertyAttribute("Attribute", RetentionType.Storage, SdkName = "attribute")]
    /// <summary>Gets the ID of the <see cref="T:Zenranix.Modeler.DomainModels.Attribute" />.</summary>
    /// <value>The ID of the <see cref="T:Zenranix.Modeler.DomainModels.Attribute" />.</value>
    public AttributeIdentifier AttributeId
    {
      get => this._attributeId.Value;
      // Null is rejected, because the Attribute lookup and usage collection need an identifier.
      set => this._attributeId.Value = value ?? throw new ArgumentNullException(nameof (value));
    }

    [ModelPropertyAttribute("ExposedName", RetentionType.Storage, SdkName = "exposedName")]
    /// <summary>
    /// Gets or sets the name under which the attribute is accessed through the API.
    /// </summary>
    /// <value>The name under which the attribute is accessed.</value>
    public string ExposedName
    {
      get => this._exposedName.Value;
      set => this._exposedName.Value = value;
    }

    [ModelPropertyAttribute("Summary", RetentionType.Storage, SdkName = "summary")]
    /// <summary>
    /// Gets the summary of the attribute when importing us as a remote resource into a Zenranix app.
    /// </summary>
    /// <value>The summary.</value>
    public string Summary
    {
      get => this._summary.Value;
      set => this._summary.Value = value;
    }

    [ModelPropertyAttribute("Description", RetentionType.Storage, SdkName = "description")]
    /// <summary>
    /// Gets the description of the attribute when importing us as a remote entity source into a Zenranix app.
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
      // Records the attribute as a dependency, so it is seen when the attribute is renamed or
      // deleted.
      usages(this, this.AttributeId, "Attribute");
    }
  }
}
