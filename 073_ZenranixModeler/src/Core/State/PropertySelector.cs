/*
 * Parses a dotted property path into navigation keys and a final value key, and yields shorter
 * selectors as a bag tree is walked. Strings convert implicitly, so "project.directory" can be
 * passed wherever a selector is expected.
 */
using System.Linq;
using System.Collections.Generic;
using System;

namespace Zenranix.Modeler.Core.State
{
    public readonly struct PropertySelector
    {
        public static PropertySelector From(string path)
        {
            return new PropertySelector(path);
        }

        public ICollection<string> NavigationKeys { get; }

        public string ValueKey { get; }

        public string OriginalPath { get; }

        public string Path => string.Join(".", NavigationKeys.Concat(new[] { ValueKey }));

        private PropertySelector(string path)
        {
            OriginalPath = path;
            // Empty or whitespace-only paths are rejected; splitting "a.b.c" gives navigation keys
            // a and b and value key c, while "c" alone has none.
            if (string.IsNullOrWhiteSpace(path))
                throw new InvalidOperationException("Property selector can not be empty");

            var keys = path.Split('.');

            NavigationKeys = new List<string>(keys.TakeWhile((_, i) => i < keys.Length - 1));
            ValueKey = keys.Last();
        }

        private PropertySelector(ICollection<string> navigationKeys, string valueKey, string path)
        {
            NavigationKeys = navigationKeys;
            ValueKey = valueKey;
            OriginalPath = path;
        }

        public PropertySelector ToBagSelector()
        {
            return new PropertySelector(NavigationKeys.Concat(new[] { ValueKey }).ToList(), ValueKey, OriginalPath);
        }

        public bool Qualified => NavigationKeys.Count > 0;

        /// <summary>
        /// First throws on an unqualified selector, so check Qualified before reading RootKey.
        /// </summary>
        public string RootKey => NavigationKeys.First();

        /// <summary>
        /// Each step drops one navigation key but keeps ValueKey and OriginalPath, so error
        /// messages still show the full input.
        /// </summary>
        public PropertySelector Next => new(NavigationKeys.Skip(1).ToList(), ValueKey, OriginalPath);

        public static implicit operator PropertySelector(string selector)
        {
            return From(selector);
        }

        public override string ToString()
        {
            return Path;
        }
    }
}
