/*
 * A read or suppressed recommendation as persisted in JSON: a code plus the locations it applied
 * to, with value equality over the code and the set of locations.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces
{
    public class StaticAssistReadRecommendation
    {
        [JsonProperty]
        public string Code { get; set; }

        [JsonProperty]
        public List<RecommendationLocationObject> LocationObjects { get; set; }

        /// <summary>
        /// Null and empty lists are treated as equal, so null compared with [] returns true.
        /// Otherwise both lists are sorted by element hash code and compared pairwise, so the same
        /// locations in a different order still match as long as their hash codes differ.
        /// </summary>
        private static bool LocationObjectsEquals(
            List<RecommendationLocationObject> list1, List<RecommendationLocationObject> list2)
        {
            if ((list1 == null && list2 == null)
                || (list1 == null && !list2.Any()) || (list2 == null && !list1.Any()))
            {
                return true;
            }

            if (list1 == null || list2 == null || list1.Count != list2.Count)
            {
                return false;
            }

            var l1 = list1.OrderBy(i => i.GetHashCode());
            var l2 = list2.OrderBy(i => i.GetHashCode());

            return l1.SequenceEqual(l2);
        }

        private bool Equals(StaticAssistReadRecommendation other)
        {
            return Code == other.Code
                   && LocationObjectsEquals(LocationObjects, other.LocationObjects);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return this.Equals((StaticAssistReadRecommendation)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // A null or empty location list contributes 0, which matches Equals treating null
                // and empty as the same.
                return 
                    ((this.Code != null ? this.Code.GetHashCode() : 0) * 397) 
                    ^ (LocationObjects?.Count > 0 ? GetLocationObjectsHashCode() : 0);
            }
        }

        private int GetLocationObjectsHashCode()
        {
            unchecked
            {
                var hash = 17;
                // Items are folded in hash order, so lists that Equals accepts in a different
                // order produce the same hash.
                foreach (var item in LocationObjects.OrderBy(l => l.GetHashCode()))
                {
                    hash = hash * 31 + item?.GetHashCode() ?? 0;
                }

                return hash;
            }
        }
    }
}
