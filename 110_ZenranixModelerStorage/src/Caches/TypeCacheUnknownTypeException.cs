/*
 * Raised when a name lookup finds no type; its message embeds that name.
 */
using System;

namespace Zenranix.Modeler.Storage.Caches
{
	public class TypeCacheUnknownTypeException : Exception
	{
		public TypeCacheUnknownTypeException(string qualifiedName)
			: base("The type cache does not contain a type with qualified name " + qualifiedName + ".")
		{
		}
	}
}
