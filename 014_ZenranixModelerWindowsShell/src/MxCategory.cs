/*
 * Models an App Store category by number and name, with a category value kept as text and a
 * growable list of subcategories. Equality and hashing use Number only.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.WindowsShell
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

        public List<MxSubcategory> SubCategories
        {
            get
            {
                return subcategories;
            }
        }

        /// <summary>
        /// Appends as given and does not check for duplicates.
        /// </summary>
        public void AddSubcategory(MxSubcategory subcategory)
        {
            subcategories.Add(subcategory);
        }

        /// <summary>
        /// Two categories with the same Number are equal even when their names differ, for example
        /// Number 5 named A and Number 5 named B. Anything that is not an MxCategory, including
        /// null, is unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var cat = obj as MxCategory;

            if (cat == null)
            {
                return false;
            }

            return cat.Number == Number;
        }

        /// <summary>
        /// Hashes Number alone, which keeps it consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return Number.GetHashCode();
        }
    }
}
