using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Types;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Libraries.CompletionProposals.XPath;
using Zenranix.Modeler.WebUI.Mpr.DomainModels;

namespace Zenranix.Modeler.WebUI.Export.Util
{
     /// <summary>
     /// Holds only shared string constants, with no members to implement.
     /// </summary>
     public interface QueryConstraint
    {
        public const string ID = "id";
        public const string OBJECT_REFERENCE = "ObjectReference";
    }
}
