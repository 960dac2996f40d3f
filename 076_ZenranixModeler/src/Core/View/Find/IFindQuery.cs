/*
 * Search query contract that adds its controls to a form group, validates the search, and runs to
 * produce a FindResultSet.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Find
{
    public interface IFindQuery
    {
        LocalizableString SearchText { get; }
        void CollectControls(IGroup form);
        Result ValidateSearch();
        FindResultSet PerformQuery();
    }
}
