/*
 * Keeps a process-wide set of (type name, property name) pairs that mark ordered list properties
 * as mergeable, starting from fixed entries; Register adds pairs and IsMergeableOrdered tests
 * membership.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Storage.Caches
{
    public static class MergeableOrderedListsRegistry
    {
        private static readonly HashSet<(string typeName, string propertyName)> values = new()
        {
            ("Enumerations$Enumeration", "Values"),
            ("DomainModels$EntityImpl", "ValidationRules"),
            ("DomainModels$EntityImpl", "Attributes"),
            ("Menus$MenuItem", "Items"),
            ("Menus$MenuItemCollection", "Items"),
            ("Forms$TabControl", "TabPages"),
            ("Forms$GridControlBar", "NewButtons"),
            ("Forms$Page", "Parameters"),
            ("Forms$SearchBar", "NewButtons"),
            ("DocumentTemplates$DocumentTemplate", "Toplevels")
        };

        /// <summary>
        /// Both strings must match exactly through the tuple's default equality, so their case must
        /// agree.
        /// </summary>
        public static bool IsMergeableOrdered(string typeName, string propertyName) =>
            values.Contains((typeName, propertyName));

        /// <summary>
        /// Adding a pair that is already present leaves the set unchanged.
        /// </summary>
        public static void Register(string typeName, string propertyName) =>
            values.Add((typeName, propertyName));
    }
}
