/*
 * A fluent builder and store for grouped app-switcher entries. AddOrGetGroup selects a group,
 * creating it if needed. AddGroupItem appends to whichever group was selected last, so calls must
 * alternate in that order.
 */
using System;
using System.Collections.Generic;
using Eto.Drawing;
using Zenranix.Modeler.Core.View.Urls;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.AppSwitcher
{
    public class AppSwitcherModel : IAppSwitcherModel
    {
        public IEnumerable<LocalizableString> GroupNames => data.Keys;

        public IEnumerable<(UrlDetails, Image image)> GetGroupItems(LocalizableString groupName)
        {
            // Dictionary indexer: a name never added throws KeyNotFoundException.
            return data[groupName];
        }

        private readonly Dictionary<LocalizableString, List<(UrlDetails, Image image)>> data =
            new Dictionary<LocalizableString, List<(UrlDetails, Image image)>>();

        private LocalizableString currentKey;

        public AppSwitcherModel AddOrGetGroup(LocalizableString groupName)
        {
            ValidateMore.LocalizableStringArgument(groupName, nameof(groupName));
            // An existing group is kept, so selecting the same name again appends to its current
            // list.
            data.GetOrCreate(groupName, () => new());
            currentKey = groupName;
            return this;
        }

        public AppSwitcherModel AddGroupItem((UrlDetails, Image image) item)
        {
            // Guards against adding an item before AddOrGetGroup has selected a group.
            if (currentKey.IsEmpty)
            {
                throw new InvalidOperationException("There are no groups defined");
            }

            data[currentKey].Add(item);
            return this;
        }
    }
}
