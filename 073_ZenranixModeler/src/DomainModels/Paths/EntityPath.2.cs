using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.Paths
{
  [UINameAttribute("Entity")]
  [TypeConverter(typeof(EntityPathConverter))]
  public abstract class EntityPath : IPath, IComparable<EntityPath>
  {    
    protected EntityPath() {}

    public abstract bool HasSteps { get; }

    public abstract EntityPath AddStep(EntityPathStep step);

    public abstract IEnumerable<IIdentifier> Identifiers { get; }

    public abstract string GetDescription();
    
    public abstract Result CheckAssociationTypes(IHasContext context, PathAssociationType pathType);
    
    public abstract EntityIdentifier EndPointId { get; }

    public abstract Refs.EntityRef ToRef(IDocumentObject container = null);

    [FromStorage]
    public static EntityPath FromString(string text)
    {
      // ReSharper disable once ReplaceWithStringIsNullOrEmpty
      if (text == "")
      {
        return null;
      }

      // A single part is a root entity; otherwise the parts alternate association/entity, so the
      // count must be even, e.g. "A/E/B/F" gives two steps.
      var parts = text.Split('/');
      if (parts.Length == 1)
      {
        return new RootEntityPath(EntityIdentifier.FromString(parts[0]));
      }
      else if (parts.Length % 2 == 0)
      {
        var steps = new List<EntityPathStep>();
        for (var i = 0; i < parts.Length; i += 2)
        {
          steps.Add(new EntityPathStep(AssociationIdentifier.FromString(parts[i]), EntityIdentifier.FromString(parts[i + 1])));
        }
        return new StepsEntityPath(steps);
      }
      else
      {
        throw new FormatException($"Invalid entity path '{text}'.");
      }
    }
    
    [OldStyle("Cast to StepsEntityPath instead")]
    public IList<EntityPathStep> Steps => (this as StepsEntityPath).Apply(sep => sep.Steps, ListUtil.New<EntityPathStep>());

    // Comparison operators are needed because two different instances of the same entity path need to be seen as equal: 
    // for example, when collapsing 'Orders' into 'Products/Customer/Orders' via a transformation, the 'Orders' instance is 
    // copied to the 'Orders' part of the new, longer path. The 'Orders' instance of the new path, however, will contain a 
    // different entity instance for 'Customer', because 'Products/Customer' and 'Orders/Customer' are not the same.

    public static bool operator ==(EntityPath left, EntityPath right)
    {
      // Uses the virtual Equals, so subclasses decide equality by value.
      return Equals(left, right);
    }

    public static bool operator !=(EntityPath left, EntityPath right)
    {
      return !Equals(left, right);
    }

    public int CompareTo(EntityPath other)
    {
      // Orders ordinally by printed form, independent of culture.
      return string.CompareOrdinal(ToString(), other.ToString());
    }

    public IEnumerable<IEntity> GetEntities(IHasContext context)
    {
      // Flattens nested identifiers and keeps only entity identifiers, including step endpoints.
      return Identifiers.SelectMany(id => id.GetAllIdentifiers()).OfType<EntityIdentifier>().Select(id => id.Resolve(context));
    }

    public static string ToRuntimeStringWithStartpoint(IEntity contextEntity, EntityPath entityPath)
    {
      if (entityPath == null)
      {
        return "";
      }

      // A step-less path needs no start point; a path with steps needs a context entity, otherwise
      // the result is empty.
      if (!entityPath.HasSteps)
      {
        return entityPath.ToString();
      }

      if (contextEntity == null)
      {
        return "";
      }

      return $"{contextEntity.Identifier}/{entityPath}";
    }
  }
}
