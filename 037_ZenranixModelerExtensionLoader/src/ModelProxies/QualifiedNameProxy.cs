using Zenranix.Modeler.Core;
using Zenranix.Modeler.Extension.Model;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Zenranix.Modeler.Extension.Loader.ModelProxies
{
	internal class QualifiedNameProxy<T> : IQualifiedName<T> where T : class
	{
		readonly Identifier original;
		readonly ProxyCache proxyCache;

		public QualifiedNameProxy(Identifier original, ProxyCache proxyCache)
		{
			this.original = original;
			this.proxyCache = proxyCache;
		}

		public string Name => original.Name;
		public string FullName => original.FullName;

		public T Resolve()
		{
			// Falls back to the wider search when the normal resolve returns null; a null from
			// both gives a null proxy.
			var resolved = original.ResolveUntyped(proxyCache.Context) ?? ResolveIncludingExcluded(original, proxyCache.Context);
			return resolved.ProxyAs<T>(proxyCache);
		}

		public bool Equals(IQualifiedName other)
		{
			// Names are equal when their full names match, whatever the target type.
			return FullName == other?.FullName;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as IQualifiedName);
		}

		public override int GetHashCode()
		{
			return FullName.GetHashCode();
		}

		// NB!
		// This method is a hack to support techniques in Zenranix Studio Pro
		// This code fails to resolve object that are excluded, module security, unchecked group access, entities from other role-based apps
		// This hack applies to NamedDocument and nested classes
		// An alternative method to extend the API should be considered here
		private static IIdentifiable ResolveIncludingExcluded(IIdentifier identifier, IHasContext context)
		{
			var identifierType = identifier.GetType();
			// Identifier types without a ParentId property are treated as top level.
			var parentIdentifier = identifierType.GetProperty("ParentId")?.GetValue(identifier) as IIdentifier;

			if (identifier is INamedDocumentIdentifier)
			{
				// Documents are looked up directly in their parent module, including the ones the
				// normal resolve skips.
				var module = (IModule)parentIdentifier.ResolveUntyped(context);
				return module.GetDocuments(true, true).SingleOrDefaultSafe(doc => doc.Identifier.Equals(identifier));
			}

			if (parentIdentifier != null)
			{
				// Resolves the parent chain recursively, so nested objects are found inside
				// excluded containers too.
				var containerObject = ResolveIncludingExcluded(parentIdentifier, context);
				// Each identifier type with a parent must have a non-public GetObjectsInSameScope
				// method; otherwise this throws.
				var method = identifierType.GetMethod("GetObjectsInSameScope", BindingFlags.NonPublic | BindingFlags.Instance).ThrowIfNull();
				var objectsInScope = (IEnumerable<IIdentifiable>)method.Invoke(identifier, new object[] { containerObject });
				return objectsInScope.SingleOrDefaultSafe(obj => obj.Identifier.Equals(identifier));
			}

			return identifier.ResolveUntypedUncached(context).Value;
		}
	}
}
