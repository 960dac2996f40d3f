/*
 * A JSON-serialized location identified by a Guid and a full path, with value equality over both
 * fields.
 */
using System;
using Newtonsoft.Json;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces
{
    public class RecommendationLocationObject
    {
        [JsonProperty]
        public Guid Uuid { get; set; }

        [JsonProperty]
        public string FullPath { get; set; }

        private bool Equals(RecommendationLocationObject other) =>
            this.Uuid.Equals(other.Uuid) && this.FullPath == other.FullPath;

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

            // Requires an exact type match, so an instance of a derived class never equals a base
            // instance.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return this.Equals((RecommendationLocationObject)obj);
        }

        public override int GetHashCode()
        {
            // Combines the same two fields that Equals compares, with a null FullPath contributing
            // 0, so equal objects hash alike.
            return (this.Uuid.GetHashCode() * 397) ^ (this.FullPath?.GetHashCode() ?? 0);
        }
    }
}
