/*
 * Abstract base for entity paths, which either name one root entity or hold a list of
 * association/entity steps. FromString parses the stored text form, the equality operators go
 * through the virtual Equals, and CompareTo orders paths by their string forms.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.Paths;

[TypeConverter(typeof(EntityPathConverter))]
[UIName("Entity")]
public abstract class EntityPath : IPath, IComparable<EntityPath>
{
	[OldStyle("Cast to StepsEntityPath instead")]
	public IList<EntityPathStep> Steps => ObjectUtil.Apply(this as StepsEntityPath, (StepsEntityPath sep) => sep.Steps, ListUtil.New<EntityPathStep>());

	public abstract bool HasSteps { get; }

	public abstract EntityPath AddStep(EntityPathStep step);

	public abstract IEnumerable<IIdentifier> Identifiers { get; }

	public abstract string GetDescription();

	public abstract Result CheckAssociationTypes(IHasContext context, PathAssociationType pathType, IEntity contextObject = null);

	public abstract EntityIdentifier EndPointId { get; }

	public abstract EntityRef ToRef(IDocumentObject container = null);

	[FromStorage]
	public static EntityPath FromString(string text)
	{
		if (text == "")
		{
			return null;
		}
		// "E" gives a root path, "A1/E1/A2/E2" gives two steps pairing association and entity, and
		// "A/E/X" has an odd count above one and throws.
		string[] split = text.Split('/');
		if (split.Length == 1)
		{
			return new RootEntityPath(EntityIdentifier.FromString(split[0]));
		}
		if (split.Length % 2 == 0)
		{
			List<EntityPathStep> steps = new List<EntityPathStep>();
			for (int i = 0; i < split.Length; i += 2)
			{
				steps.Add(new EntityPathStep(AssociationIdentifier.FromString(split[i]), EntityIdentifier.FromString(split[i + 1])));
			}
			return new StepsEntityPath(steps);
		}
		throw new FormatException(string.Format("Invalid entity path '{0}'.", text));
	}

	public static bool operator ==(EntityPath left, EntityPath right)
	{
		// object.Equals treats two nulls as equal and one null as unequal before calling the
		// virtual Equals.
		return object.Equals(left, right);
	}

	public static bool operator !=(EntityPath left, EntityPath right)
	{
		return !object.Equals(left, right);
	}

	public int CompareTo(EntityPath other)
	{
		// Compares the ToString forms ordinally; other must not be null.
		return string.CompareOrdinal(ToString(), other.ToString());
	}

	public static string ToRuntimeStringWithStartpoint(IEntity contextEntity, EntityPath entityPath)
	{
		if (entityPath == null)
		{
			return "";
		}
		// A root path already names its entity, so no start point is added; a stepped path needs
		// the context entity and otherwise yields an empty string.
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

	public IEnumerable<IEntity> GetEntities(IHasContext context)
	{
		// Flattens nested identifiers, keeps only entity identifiers and resolves each one only
		// when the result is enumerated.
		return from id in Identifiers.SelectMany((IIdentifier id) => id.GetAllIdentifiers()).OfType<EntityIdentifier>()
			select id.Resolve<IEntity>(context);
	}
}
