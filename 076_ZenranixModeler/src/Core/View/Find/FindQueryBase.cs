/*
 * Base for find queries that supply only their description and query logic; by default they add no
 * controls and every search validates successfully.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Find
{
    public abstract class FindQueryBase : IFindQuery
    {
        public abstract LocalizableString SearchText { get; }

        public abstract FindResultSet PerformQuery();

        public virtual void CollectControls(IGroup form)
        {
        }

        public virtual Result ValidateSearch()
        {
            return Result.Success();
        }
    }
}
