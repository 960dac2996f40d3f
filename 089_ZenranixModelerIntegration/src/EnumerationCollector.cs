/*
 * Gathers the distinct enumeration identifiers that published operations depend on. For each
 * operation it takes them from three places: the enumeration-typed attributes of its stored data
 * objects, its enumeration parameters and an enumeration return type. The HashSet drops duplicates
 * across all operations.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
	public static class EnumerationCollector
	{
		public static IEnumerable<EnumerationIdentifier> GetEnumerationIds(IEnumerable<PublishedOperation> publishedOperations)
		{
			HashSet<EnumerationIdentifier> collection = new HashSet<EnumerationIdentifier>();
			foreach (PublishedOperation publishedOperation in publishedOperations)
			{
				// Every data attribute stored under the operation is followed to its attribute
				// type, and only enumeration types are kept.
				foreach (EnumerationAttributeType item in (from d in publishedOperation.GetAllStorageObjects<IDataAttribute>()
				select d.Attribute into a
				select a.Type).OfType<EnumerationAttributeType>())
				{
					collection.Add(item.EnumerationId);
				}
				foreach (IPublishedParameter item2 in publishedOperation.Parameters.Where((IPublishedParameter p) => p.Type.IsEnumeration))
				{
					collection.Add(item2.Type.EnumerationId);
				}
				if (publishedOperation.ReturnType.IsEnumeration)
				{
					collection.Add(publishedOperation.ReturnType.EnumerationId);
				}
			}
			return collection;
		}
	}
}
