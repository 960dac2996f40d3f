using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Export.Util
{
     /// <summary>
     /// Holds only shared string constants, with no members to implement.
     /// </summary>
     public interface QueryConstraint
    {
        // The net48 runtime holds no constants in an interface itself; they stand in a nested class.
        public static class Names
        {
            public const string ID = "id";
            public const string OBJECT_REFERENCE = "ObjectReference";
        }
    }
}
