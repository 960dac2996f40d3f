/*
 * Describes one store category and the subcategories added to it. Equality and hashing use only
 * Number, so two instances with the same number but different names or subcategories count as
 * equal, for example in a HashSet or as dictionary keys.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.AppStoreConnector.Proxies
{
    public class MxCategory
    {
        private readonly List<MxSubcategory> subcategories;

        public MxCategory(long number, string name, string category)
        {
            Number = number;
            Name = name;
            Category = category;
            subcategories = new List<MxSubcategory>();
        }

        public long Number { get; private set; }

        public string Name { get; private set; }

        public string Category { get; private set; }

        /// <summary>
        /// Returns the internal list itself, so callers can change it directly without going
        /// through AddSubcategory.
        /// </summary>
        public List<MxSubcategory> SubCategories => subcategories;

        public void AddSubcategory(MxSubcategory subcategory)
        {
            // No duplicate or null check; the same subcategory can be added twice.
            subcategories.Add(subcategory);
        }

        public override bool Equals(object obj)
        {
            var other = obj as MxCategory;

            if (other == null)
            {
                return false;
            }

            return other.Number == Number;
        }

        public override int GetHashCode()
        {
            return Number.GetHashCode();
        }
    }
}
