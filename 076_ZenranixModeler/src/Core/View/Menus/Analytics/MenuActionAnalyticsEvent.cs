/*
 * Analytics event of type MENU_ACTION that records which menu feature and which action type were
 * used.
 */
using System.Collections.Generic;

using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Core.View.Menus.Analytics
{
    public class MenuActionAnalyticsEvent : IAnalyticsEvent
    {
        public string EventType => "MENU_ACTION";

        private readonly MenuActionFeature menuActionFeature;
        private readonly MenuActionType menuActionType;

        public MenuActionAnalyticsEvent(MenuActionFeature menuActionFeature, MenuActionType menuActionType)
        {
            this.menuActionFeature = menuActionFeature;
            this.menuActionType = menuActionType;
        }

        /// <summary>
        /// Each call builds a new dictionary with the keys feature and type, holding the EnumUtil
        /// captions of the two enum values given to the constructor.
        /// </summary>
        public Dictionary<string, string> ToDictionary() => new()
        {
            ["feature"] = EnumUtil.GetCaption(menuActionFeature),
            ["type"] = EnumUtil.GetCaption(menuActionType)
        };
    }
}
