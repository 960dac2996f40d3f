using System.Collections.Generic;

namespace Zenranix.Modeler.Oql
{
	/// <summary>
	/// A chain of alias maps in which lookups fall back to the parent scope.
	/// </summary>
	public class OqlScope
	{
		internal Dictionary<string, object> ScopeMap { get; }
		internal OqlScope ParentScope { get; }

		internal OqlScope(OqlScope? parentScope = null, Dictionary<string, object>? scopeMap = null)
		{
			ScopeMap = scopeMap ?? new Dictionary<string, object>();
			ParentScope = parentScope;
		}

		internal void Define(string name, object obj)
		{
			// A second definition at the same level stores null to mark the name ambiguous. A
			// later definition keeps it null, and a name in a parent scope stays untouched.
			if (ScopeMap.ContainsKey(name))
			{
				// ambiguous alias
				ScopeMap[name] = null;
			}
			else
			{
				ScopeMap[name] = obj;
			}
		}

		internal bool IsDefined(string name)
		{
			return ScopeMap.ContainsKey(name) || (ParentScope != null && ParentScope.IsDefined(name));
		}

		internal bool IsDefinedAtThisLevel(string name)
		{
			return ScopeMap.ContainsKey(name);
		}

		internal OqlScope? GetDefiningScope(string name)
		{
			return IsDefinedAtThisLevel(name) ? this : ParentScope?.GetDefiningScope(name);
		}

		internal object? Resolve(string name)
		{
			// The nearest definition wins. If that entry is null (ambiguous), the result is null
			// without consulting parents.
			return ScopeMap.TryGetValue(name, out var obj) ? obj : ParentScope?.Resolve(name);
		}

		internal bool IsAmbiguous(string name)
		{
			// Separates ambiguous names (defined, but the nearest value is null) from undefined
			// ones.
			return IsDefined(name) && Resolve(name) == null;
		}

		internal OqlScope GetCopy()
		{
			// The copy gets a new map but shares the parent and the stored objects. Defining names
			// in the copy leaves the original unchanged.
			OqlScope copy = new OqlScope(ParentScope);
			foreach (KeyValuePair<string, object> pair in ScopeMap)
			{
				copy.ScopeMap.Add(pair.Key, pair.Value);
			}

			return copy;
		}

		/// <summary>
		/// Finds all definitions defined in <see cref="OqlScope"/> or any parent scopes.
		/// If a names is shadowed, it will only be included once under the shadowing identifier name.
		/// A name that is shadowed by an ambiguous name will be treated as ambiguous name.
		/// </summary>
		/// <returns> Dictionary of accessible definitions indexed by their names. May include null values of ambiguous names.</returns>
		public Dictionary<string, object> GetReachableDefinitions()
		{
			var result = new Dictionary<string, object>();
			var alreadyProcessed = new List<string>();
			// Walks from the innermost scope outward, so the first occurrence of a name wins. An
			// ambiguous name is left out of the result but still hides that name in outer scopes.
			for (var scope = this; scope != null; scope = scope.ParentScope)
			{
				foreach (var pair in scope.ScopeMap)
				{
					if (!alreadyProcessed.Contains(pair.Key))
					{
						if (pair.Value != null)
						{
							result.Add(pair.Key, pair.Value);
						}

						alreadyProcessed.Add(pair.Key);
					}
				}
			}

			return result;
		}
	}
}
