/*
 * A subcategory identified by number and name. Equality and hashing use Number only.
 */
namespace Zenranix.Modeler.WindowsShell
{
    public class MxSubcategory
    {
        public MxSubcategory(long number, string name)
        {
            Number = number;
            Name = name;
        }

        public long Number { get; private set; }

        public string Name { get; private set; }

        /// <summary>
        /// Names are ignored, so subcategory 7 under two different names counts as one in sets and
        /// Contains lookups.
        /// </summary>
        public override bool Equals(object obj)
        {
            var cat = obj as MxSubcategory;

            if (cat == null)
            {
                return false;
            }

            return cat.Number == Number;
        }

        public override int GetHashCode()
        {
            return Number.GetHashCode();
        }
    }
}
