using Zenranix.Modeler.VersionControl.Api.Status;
namespace Zenranix.Modeler.VersionControl.Status
{
    static class ConflictTypeExtensions
    {
        /// <summary>
        /// Only Merge gets merge-specific captions; every other type falls back to
        /// "Original" here and "Theirs" below.
        /// </summary>
        public static string GetBaseCaption(this ConflictType conflictType)
        {
            switch (conflictType)
            {
                case ConflictType.Merge:          return "Merge start";
                default:                          return "Original";
            }
        }
        public static string GetHeadCaption(this ConflictType conflictType)
        {
            switch (conflictType)
            {
                case ConflictType.Merge:          return "Merge end";
                default:                          return "Theirs";
            }
        }
    }
}
