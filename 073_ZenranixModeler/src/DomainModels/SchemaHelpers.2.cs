/*
 * Converts a remote data-contract schema into domain model objects. CreateEntity makes a uniquely
 * named entity bound to its RemoteEntitySource and calls CreateAttribute for each schema
 * attribute. CreateAttribute maps the schema type through ToAttributeType and asks the source for
 * the attribute's value. The remaining helpers map association kind, owner and multiplicity, and
 * detect the single "ID" key that decides whether a schema is treated as coming from a Zenranix
 * service.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.DataContract.Schema;

namespace Zenranix.Modeler.DomainModels;

public static class SchemaHelpers
{
  public static IEntity CreateEntity(this Zenranix.Modeler.Integration.DataContract.Schema.IEntity schemaEntity, IDomainModel domainModel, RemoteEntitySourceDocument remoteEntitySourceDocument)
  {
    // The schema name goes through ReplaceInvalidChars first and then through the domain model's
    // UniqueEntityName.
    Entity entity = new Entity(domainModel, domainModel.UniqueEntityName(schemaEntity.Name.ReplaceInvalidChars(true)));
    RemoteEntitySource remoteEntitySource = remoteEntitySourceDocument.GetRemoteEntitySource(schemaEntity);
    entity.Source = remoteEntitySource;
    // The service is assumed to be a Zenranix service only when every schema entity has a single
    // key that is an "ID" attribute of the Id type. In that case those ID attributes are skipped
    // below.
    bool assumeZenranixService = remoteEntitySourceDocument.Schema.Entities.All<Zenranix.Modeler.Integration.DataContract.Schema.IEntity>(new Func<Zenranix.Modeler.Integration.DataContract.Schema.IEntity, bool>(AssumeZenranixService));
    foreach (Zenranix.Modeler.Integration.DataContract.Schema.Attribute attribute in schemaEntity.Attributes)
    {
      // The remaining attributes, or all of them when the check fails, go to CreateAttribute. Its
      // null result for unsupported attributes is ignored here, so those attributes are left out
      // without notice.
      if (!assumeZenranixService || !attribute.AssumeZenranixID())
      {
        string suggestedName = attribute.Name;
        attribute.CreateAttribute(entity, remoteEntitySource, suggestedName);
      }
    }
    return entity;
  }

  /// <summary>
  /// Creates an attribute for the given entity and remote entity source from the attribute data in the schema.
  /// </summary>
  /// <param name="schemaAttribute">The attribute from the schema</param>
  /// <param name="suggestedName">Suggested name for the Zenranix attribute. This may be different from schemaAttribute.Name</param>
  public static Attr CreateAttribute(this Zenranix.Modeler.Integration.DataContract.Schema.Attribute schemaAttribute, IEntity entity, RemoteEntitySource remoteEntitySource, string suggestedName)
  {
    // Unsupported attributes return null and leave the entity unchanged.
    if (!schemaAttribute.PlatformSupport.IsSupported)
      return null;
    // Names are handled as in CreateEntity: cleaned first, then made unique among the entity's
    // attributes.
    Attr attribute = new Attr(entity, entity.UniqueAttributeName(suggestedName.ReplaceInvalidChars(true)), null);
    attribute.Type = schemaAttribute.ZenranixAttributeType.ToAttributeType();
    // The value is requested after the type is set and receives the new attribute, and the
    // attribute is added to the entity only once both are filled.
    attribute.Value = remoteEntitySource.AttributeValue(schemaAttribute, attribute);
    entity.AddAttribute(attribute);
    return attribute;
  }

  /// <summary>
  /// Converts the zenranix type defined in the schema to a zenranix attribute type
  /// </summary>
  public static IAttributeType ToAttributeType(this Zenranix.Modeler.Integration.DataContract.Schema.IZenranixAttributeType typeReference)
  {
    // Matches on the runtime class. An unknown class, or null, falls to default and returns null,
    // which CreateAttribute stores as the type unchanged.
    switch (typeReference)
    {
      case Zenranix.Modeler.Integration.DataContract.Schema.BinaryZenranixAttributeType binary:
        return new BinaryAttributeType(null);
      case Zenranix.Modeler.Integration.DataContract.Schema.BooleanZenranixAttributeType boolean:
        return new BooleanAttributeType(null);
      case Zenranix.Modeler.Integration.DataContract.Schema.DateTimeZenranixAttributeType dateTime:
        return new DateTimeAttributeType(null);
      case Zenranix.Modeler.Integration.DataContract.Schema.DecimalZenranixAttributeType decimalType:
        return new DecimalAttributeType(null);
      case Zenranix.Modeler.Integration.DataContract.Schema.IntZenranixAttributeType integer:
        return new IntegerAttributeType(null);
      case Zenranix.Modeler.Integration.DataContract.Schema.LongZenranixAttributeType lonInteger:
        return new LongAttributeType(null);
      case Zenranix.Modeler.Integration.DataContract.Schema.StringZenranixAttributeType text:
        var stringType = new StringAttributeType(null);
        // Example: a limited string with MaxLength 200 gets Length 200, while an unlimited one
        // gets 0.
        if (text.IsUnlimited)
          stringType.Length = 0; // unlimited
        else
          stringType.Length = text.MaxLength;
        return stringType;
      default:
        return null;
    }
  }

  /// <summary>
  /// True only for an entity with exactly one key whose attribute, looked up by name, passes
  /// IsZenranixId. A composite or empty key, or a key name with no matching attribute, gives false,
  /// and SingleOrDefault throws if two attributes share the key name.
  /// </summary>
  private static bool AssumeZenranixService(Zenranix.Modeler.Integration.DataContract.Schema.IEntity entity)
  {
    if (entity.Key.Count == 1)
    {
      var singleKeyAttribute = entity.Attributes.SingleOrDefault(x => x.Name == entity.Key[0]);
      if (singleKeyAttribute == null)
        return false;
      return singleKeyAttribute.AssumeZenranixID();
    }
    return false;
  }

  public static bool IsZenranixId(Zenranix.Modeler.Integration.DataContract.Schema.Attribute schemaAttribute)
  {
    // The name check is exact and case-sensitive. A null attribute gives a null name, which
    // differs from "ID", so the method returns false.
    if (schemaAttribute?.Name != "ID")
      return false;
    return schemaAttribute?.ZenranixAttributeType?.DataTypeKind == Zenranix.Modeler.Integration.DataContract.Schema.DataTypeKind.Id;
  }

  private static bool AssumeZenranixID(this Zenranix.Modeler.Integration.DataContract.Schema.Attribute schemaAttribute)
  {
    return IsZenranixId(schemaAttribute);
  }

  /// <summary>
  /// Reference with the Default owner maps to OneToMany and Reference with the Both owner to
  /// OneToOne; any other combination, including every ReferenceSet, maps to ManyToMany.
  /// </summary>
  public static MultiplicityType GetMultiplicityType(this Zenranix.Modeler.Integration.DataContract.Schema.IAssociation schemaAssociation)
  {
    if (schemaAssociation.Type == Zenranix.Modeler.Integration.DataContract.Schema.AssociationType.Reference && schemaAssociation.Owner == Zenranix.Modeler.Integration.DataContract.Schema.AssociationOwner.Default)
      return MultiplicityType.OneToMany;
    if (schemaAssociation.Type == Zenranix.Modeler.Integration.DataContract.Schema.AssociationType.Reference && schemaAssociation.Owner == Zenranix.Modeler.Integration.DataContract.Schema.AssociationOwner.Both)
      return MultiplicityType.OneToOne;
    return MultiplicityType.ManyToMany;
  }

  public static AssociationOwner ToDomainModelType(this Zenranix.Modeler.Integration.DataContract.Schema.AssociationOwner associationOwner)
  {
    // Only Default and Both are mapped; any other value throws ArgumentOutOfRangeException.
    switch (associationOwner)
    {
      case Zenranix.Modeler.Integration.DataContract.Schema.AssociationOwner.Default:
        return AssociationOwner.Default;
      case Zenranix.Modeler.Integration.DataContract.Schema.AssociationOwner.Both:
        return AssociationOwner.Both;
      default:
        throw new ArgumentOutOfRangeException(nameof(associationOwner), associationOwner, null);
    }
  }

  public static AssociationType ToDomainModelType(this Zenranix.Modeler.Integration.DataContract.Schema.AssociationType associationType)
  {
    // Only Reference and ReferenceSet are mapped; any other value throws
    // ArgumentOutOfRangeException.
    switch (associationType)
    {
      case Zenranix.Modeler.Integration.DataContract.Schema.AssociationType.Reference:
        return AssociationType.Reference;
      case Zenranix.Modeler.Integration.DataContract.Schema.AssociationType.ReferenceSet:
        return AssociationType.ReferenceSet;
      default:
        throw new ArgumentOutOfRangeException(nameof(associationType), associationType, null);
    }
  }
}
