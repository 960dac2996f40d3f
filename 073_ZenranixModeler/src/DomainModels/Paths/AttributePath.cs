/*
 * Represents an attribute reached either directly or through an entity path, and converts it to
 * and from stored text, a reference object and display strings. The text form is the entity path
 * text, a slash and the attribute identifier, and parsing splits on the last slash. An entity path
 * without steps is kept as null, so HasSteps, ToString, GetDescription, equality and the hash all
 * branch on that one null check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.Paths {
  [TypeConverter(typeof(AttributePathConverter))]
  [UINameAttribute("Attribute")]
  public sealed class AttributePath : IPath
  {
    [NotNull]
    public AttributeIdentifier AttributeId { get; }
    
    [CanBeNull]
    public EntityPath EntityPath { get; }

    public AttributePath(AttributeIdentifier attributeId)
      : this(null, attributeId)
    {
    }

    public AttributePath(IAttr attribute)
      : this(attribute.Identifier)
    {
    }

    public AttributePath(EntityPath entityPath, AttributeIdentifier attributeId)
    {
      // Turns a missing or stepless path into null so a direct attribute has one representation.
      // Equality and HasSteps depend on this.
      EntityPath = entityPath == null || !entityPath.HasSteps ? null : entityPath;
      AttributeId = attributeId;
    }

    public AttributePath(EntityPath entityPath, IAttr attribute)
      : this(entityPath, attribute.Identifier)
    {
    }

    [FromStorage]
    public static AttributePath FromString(string text)
    {
      // Empty text means no path and gives null rather than an exception. Null text is not caught
      // here and throws at LastIndexOf.
      if (text == "") {
        return null;
      }
      // Only the last slash separates the attribute. Everything before it is handed whole to
      // EntityPath.FromString.
      int lastIndexOf = text.LastIndexOf('/');
      if (lastIndexOf == -1) {
        return new AttributePath(AttributeIdentifier.FromString(text));
      }
      EntityPath entityPath = Paths.EntityPath.FromString(text.Substring(0, lastIndexOf));
      AttributeIdentifier attributeId = AttributeIdentifier.FromString(text.Substring(lastIndexOf + 1));
      // Either half failing to parse into a value makes the whole text invalid.
      if (entityPath == null || attributeId == null) {
        throw new FormatException("AttributePath cannot be parsed: " + text);
      }
      return new AttributePath(entityPath, attributeId);
    }

    /// <summary>
    /// Returns false both when parsing throws and when the text is empty (FromString gives null),
    /// so callers cannot tell the two apart.
    /// </summary>
    public static bool TryFromString(string text, out AttributePath attributePath)
    {
      try {
        attributePath = FromString(text);
        return attributePath != null;
      }
      catch {
        attributePath = null;
        return false;
      }
    }

    public override string ToString()
    {
      if (EntityPath != null) {
        return $"{EntityPath}/{AttributeId}";
      }
      return AttributeId.ToString();
    }

    #region Matching identifiers and paths

    /// <summary>
    /// Without an entity path this gives null. Otherwise it resolves the entity at the path's end
    /// point.
    /// </summary>
    public IEntity GetLastStepEntity(IHasContext context)
    {
      return EntityPath?.EndPointId.Resolve(context);
    }

    public IAttr Resolve(IHasContext context)
    {
      return AttributeId.Resolve(context);
    }

    /// <summary>
    /// other must be non-null because its EntityPath is read directly. The object overload filters
    /// null first.
    /// </summary>
    public bool Equals(AttributePath other)
    {
      return Equals(EntityPath, other.EntityPath) && Equals(AttributeId, other.AttributeId);
    }

    public override bool Equals(object obj)
    {
      AttributePath other = obj as AttributePath;
      if (other == null)
      {
        return false;
      }
      return Equals(other);
    }

    /// <summary>
    /// Uses 0 for a missing entity path, so two direct paths to the same attribute hash alike, as
    /// Equals requires.
    /// </summary>
    public override int GetHashCode()
    {
      return HashUtil.Combine(EntityPath == null ? 0 : EntityPath.GetHashCode(), AttributeId.GetHashCode());
    }
    #endregion


    #region Properties from IPathLike

    [UsedImplicitly]
    public string Name => AttributeId.ToString();

    /// <summary>
    /// Yields the attribute identifier first, then the entity path's identifiers in their own
    /// order.
    /// </summary>
    public IEnumerable<IIdentifier> Identifiers
    {
      get
      {
        yield return AttributeId;
        if (EntityPath != null)
        {
          foreach (IIdentifier identifier in EntityPath.Identifiers)
          {
            yield return identifier;
          }
        }
      }
    }

    #endregion

    #region Other Interface Implementations

    public bool HasSteps => EntityPath != null;

    public IList<EntityPathStep> Steps
    {
      get {
        if (EntityPath != null) {
          return EntityPath.Steps;
        }
        // A direct attribute gets a new empty read-only list on each call, never null.
        IList<EntityPathStep> readOnly = EnumerableUtil.ReadOnly(new List<EntityPathStep>());
        return readOnly;
      }
    }

    public string GetDescription()
    {
      if (EntityPath != null) {
        return EntityPath.GetDescription() + "/" + AttributeId.Name;
      }
      return AttributeId.Name;
    }

    /// <summary>
    /// Joins the start entity identifier, the entity path and the attribute name with slashes,
    /// skipping missing parts. For example, start entity S, no path and attribute name N give
    /// "S/N".
    /// </summary>
    public string GetClientPath(IEntity startEntity)
    {
      List<string> strings = new List<string>();
      if (startEntity != null) {
        strings.Add(startEntity.Identifier.ToString());
      }
      if (EntityPath != null) {
        strings.Add(EntityPath.ToString());
      }
      strings.Add(AttributeId.Name);
      return StringUtil.Join("/", strings);
    }

    public AttributeRef ToRef(IDocumentObject container = null)
    {
      // The cast throws InvalidCastException if the path's reference is not an IndirectEntityRef.
      // A null path passes null, giving a reference with no entity ref.
      return new AttributeRef(container, (IndirectEntityRef) EntityPath?.ToRef(), AttributeId);
    }
    #endregion
  }
}
