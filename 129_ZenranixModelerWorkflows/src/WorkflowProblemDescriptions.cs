using System.Collections.Generic;

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// The two problems of the workflow checks that no other piece of this class holds (the user
    /// entity of the workflow settings, and a placeholder of the workflow page templates): written
    /// from their callers, in the form of the other entries.
    /// </summary>
    public partial class ProblemDescriptions
    {
        public static ProblemDescription CE1823__USER_ENTITY_PROPERTY_REQUIRED =>
            FixedText("CE1823", "CE1823__USER_ENTITY_PROPERTY_REQUIRED", "User entity property required.");

        public static ProblemDescription CE1841__A_PLACEHOLDER_FOR_CAN_ONLY_BE_USED_IN_A_NESTED_DATA_VIEW(string get_placeholder_caption) =>
            Filled("CE1841", "CE1841__A_PLACEHOLDER_FOR_CAN_ONLY_BE_USED_IN_A_NESTED_DATA_VIEW", "A placeholder for can only be used in a nested data view: {GET_PLACEHOLDER_CAPTION}.", new Dictionary<string, string> { { "GET_PLACEHOLDER_CAPTION", get_placeholder_caption } });
    }
}
