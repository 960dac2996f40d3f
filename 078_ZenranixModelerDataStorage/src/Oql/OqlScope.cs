/*
 * Holds the names visible at one level of an OQL query, chained to an enclosing scope so that
 * lookups fall back outward. A name defined twice at the same level is stored as null; Resolve
 * then returns null for it, IsAmbiguous reports it, and GetReachableDefinitions leaves it out.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.DataStorage.Oql
{
    public class OqlScope
    {
        private readonly Dictionary<string, object> scopeMap;
        private readonly OqlScope parentScope;

        internal OqlScope(OqlScope parentScope)
            : this()
        {
            this.parentScope = parentScope;
        }

        internal OqlScope()
        {
            scopeMap = new Dictionary<string, object>();
            parentScope = null;
        }

        internal void Define(string name, object obj)
        {
            // A second definition of a name at one level replaces the value with null rather than
            // keeping either object; the key stays, so the name still counts as defined.
            if (scopeMap.ContainsKey(name))
                scopeMap[name] = null;
            else
                scopeMap[name] = obj;
        }

        internal bool IsDefined(string name)
        {
            if (!scopeMap.ContainsKey(name))
                return parentScope != null && parentScope.IsDefined(name);
            else
                return true;
        }

        internal bool IsDefinedAtThisLevel(string name)
        {
            return scopeMap.ContainsKey(name);
        }

        internal OqlScope GetDefiningScope(string name)
        {
            if (IsDefinedAtThisLevel(name))
                return this;
            if (parentScope != null)
                return parentScope.GetDefiningScope(name);
            else
                return null;
        }

        /// <summary>
        /// The innermost level that holds the name wins, so an ambiguous null there hides a valid
        /// definition further out.
        /// </summary>
        internal object Resolve(string name)
        {
            object obj = null;
            if (scopeMap.ContainsKey(name))
                obj = scopeMap[name];
            else if (parentScope != null)
                obj = parentScope.Resolve(name);
            return obj;
        }

        internal bool IsAmbiguous(string name)
        {
            // True for a name that is defined but resolves to null, which also covers a name
            // defined with a null object.
            if (IsDefined(name))
                return Resolve(name) == null;
            else
                return false;
        }

        /// <summary>
        /// Copies only this level's entries into a new map; the parent scope is shared, not copied.
        /// </summary>
        internal OqlScope GetCopy()
        {
            OqlScope oqlScope = new OqlScope(parentScope);
            foreach (KeyValuePair<string, object> keyValuePair in scopeMap)
                oqlScope.scopeMap.Add(keyValuePair.Key, keyValuePair.Value);
            return oqlScope;
        }

        internal Dictionary<string, object> GetReachableDefinitions()
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            List<string> list = new List<string>();
            // Walks outward from this scope, and the first level that names a key decides it: for
            // inner {x: null} and outer {x: T, y: U} the result is {y: U}, since x is recorded as
            // seen but left out.
            for (OqlScope oqlScope = this; oqlScope != null; oqlScope = oqlScope.parentScope)
            {
                foreach (KeyValuePair<string, object> keyValuePair in oqlScope.scopeMap)
                {
                    if (!list.Contains(keyValuePair.Key))
                    {
                        if (keyValuePair.Value != null)
                            dictionary.Add(keyValuePair.Key, keyValuePair.Value);
                        list.Add(keyValuePair.Key);
                    }
                }
            }
            return dictionary;
        }
    }
}
