/*
 * Represents an attribute reached either directly or through an entity path, and converts it to
 * and from the storage string "entityPath/attributeId". An entity path with no steps is dropped at
 * construction. Because of that, equality, hashing, HasSteps and the string form treat "no steps"
 * and "no entity path" alike. Parsing splits at the last slash, so every earlier slash belongs to
 * the entity path. Resolve looks up only the attribute identifier in the context, while
 * GetLastStepEntity resolves the entity at the path's end point.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.Paths
{

  /// <summary>
  /// Property grids show this type through AttributePathConverter, which displays the description
  /// and not the storage string.
  /// </summary>
  [UINameAttribute("Attribute"), TypeConverter(typeof(AttributePathConverter))]  // ReSharper disable once RedundantNameQualifier
  public sealed class AttributePath : IPath
  {
    [NotNull]
    public AttributeIdentifier AttributeId { get; }

    [CanBeNull]
    public EntityPath EntityPath { get; }

    public AttributePath([NotNull] AttributeIdentifier attributeId)
      : this(null, attributeId)
    {
    }

    public AttributePath([NotNull] IAttr attribute)
      : this(attribute.Identifier)
    {
    }

    public AttributePath([CanBeNull] EntityPath entityPath, [NotNull] AttributeIdentifier attributeId)
    {
      // A path without steps is stored as null, so a root-only path and a missing one compare
      // equal and HasSteps matches EntityPath != null.
      EntityPath = entityPath != null && entityPath.HasSteps ? entityPath : null;
      AttributeId = attributeId;
    }

    public AttributePath([CanBeNull] EntityPath entityPath, [NotNull] IAttr attribute)
      : this(entityPath, attribute.Identifier)
    {
    }

    [FromStorage]
    public static AttributePath FromString(string text)
    {
      // ReSharper disable once ReplaceWithStringIsNullOrEmpty
      if (text == "")
      {
        return null;
      }

      // The last slash separates the attribute: "A/B/C" gives entity text "A/B" and attribute text
      // "C"; with no slash the whole text is the attribute identifier.
      var indexOfSlash = text.LastIndexOf('/');
      if (indexOfSlash == -1)
      {
        return new AttributePath(AttributeIdentifier.FromString(text));
      }
      else
      {
        var entityPath = EntityPath.FromString(text.Substring(0, indexOfSlash));
        var attrId = AttributeIdentifier.FromString(text.Substring(indexOfSlash + 1));
        // If either part fails to parse, the whole text is rejected rather than returning a path
        // with a missing piece.
        if (entityPath == null || attrId == null)
        {
          throw new System.FormatException($"{nameof(AttributePath)} cannot be parsed: {text}");
        }

        return new AttributePath(entityPath, attrId);
      }
    }

    public override string ToString()
    {
      if (EntityPath == null)
      {
        return AttributeId.ToString();
      }

      // Uses the same layout that FromString splits at the last slash.
      return $"{EntityPath}/{AttributeId}";
    }

    public IEntity GetLastStepEntity(IHasContext context)
    {
      // Gives null when there is no entity path; otherwise resolves the entity at the path's end
      // point.
      return EntityPath?.EndPointId.Resolve(context);
    }

    public IAttr Resolve(IHasContext context)
    {
      return IdentifierUtil.Resolve(AttributeId, context);
    }

    public bool Equals(AttributePath other)
    {
      // The static object.Equals handles a null entity path on either side; paths match only when
      // both parts match.
      return Equals(EntityPath, other.EntityPath) && Equals(AttributeId, other.AttributeId);
    }

    public override bool Equals(object obj)
    {
      var other = obj as AttributePath;
      return other != null && Equals(other);
    }

    public override int GetHashCode()
    {
      // A null entity path hashes as 0, consistent with Equals treating two null entity paths as
      // equal.
      return HashUtil.Combine(EntityPath == null ? 0 : EntityPath.GetHashCode(), AttributeId.GetHashCode());
    }

    [UsedImplicitly]
    public string Name => AttributeId.ToString();

    /// <summary>
    /// Yields the attribute identifier first, then each identifier of the entity path.
    /// </summary>
    public IEnumerable<IIdentifier> Identifiers
    {
      get
      {
        yield return AttributeId;
        if (EntityPath != null)
        {
          foreach (var identifier in EntityPath.Identifiers)
          {
            yield return identifier;
          }
        }
      }
    }

    public bool HasSteps => EntityPath != null;

    public IList<EntityPathStep> Steps
    {
      get
      {
        if (EntityPath != null)
        {
          return EntityPath.Steps;
        }

        // Without an entity path an empty read-only list is returned, so callers can iterate
        // without a null check.
        return new List<EntityPathStep>().ReadOnly();
      }
    }

    public string GetDescription()
    {
      if (EntityPath != null)
      {
        // Uses the attribute's Name and the entity path's description, not the storage
        // identifiers.
        return $"{EntityPath.GetDescription()}/{AttributeId.Name}";
      }

      return $"{AttributeId.Name}";
    }

    /// <summary>
    /// Joins the start entity identifier, entity path and attribute name with slashes, skipping
    /// missing parts: start S, path P, attribute N gives "S/P/N"; with no start entity and no path
    /// only "N".
    /// </summary>
    public string GetClientPath(IEntity startEntity)
    {
      var result = new List<string>();
      if (startEntity != null)
      {
        result.Add(startEntity.Identifier.ToString());
      }
      if (EntityPath != null)
      {
        result.Add(EntityPath.ToString());
      }
      result.Add(AttributeId.Name);
      return StringUtil.Join("/", result);
    }

    public AttributeRef ToRef(IDocumentObject container = null)
    {
      // The entity ref is cast to IndirectEntityRef; a missing entity path passes null.
      return new AttributeRef(container, (IndirectEntityRef)EntityPath?.ToRef(), AttributeId);
    }
  }
}
