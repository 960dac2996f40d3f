/*
 * Decides whether a Zenranix type can be used in an action.
 */
using System.Linq;
using Zenranix.Modeler.Integration.DataContract.Schema;

namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData
{
	internal static class ZenranixTypeExtensions
	{
		internal static bool IsSupportedInAction(this IZenranixType zenranixType)
		{
			// Null and binary types are rejected. An entity or list type is accepted only when its
			// entity is platform-supported and has no complex attribute. Every other type is
			// accepted.
			switch (zenranixType)
			{
				case null:
				case BinaryZenranixType _:
					return false;
				case EntityZenranixType entityObject:
					return IsSupportedInAction(entityObject.Entity);
				case ListZenranixType listObject:
					return IsSupportedInAction(listObject.Entity);
				default:
					return true;
			}
		}

		private static bool IsSupportedInAction(IEntity entity)
			=> entity.PlatformSupport.IsSupported && !ContainsComplexAttributes(entity);

		private static bool ContainsComplexAttributes(IEntity entity)
			=> entity.Attributes.Any(a => a.IsComplex);
	}
}
