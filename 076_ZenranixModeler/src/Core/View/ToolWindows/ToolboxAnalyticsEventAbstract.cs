/*
 * Analytics events for the toolbox. A shared abstract base stores the editor type, tab caption and
 * tab mode and flattens them into a dictionary. Each subclass only names its event type: one for
 * searches and one for view mode switches.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    public abstract class ToolboxAnalyticsEvent : IAnalyticsEvent
    {
        public abstract string EventType { get; }

        private readonly ToolboxEditorType toolboxEditorType;
        private readonly string toolboxTabCaption;
        private readonly ToolboxTabMode toolboxTabMode;

        protected ToolboxAnalyticsEvent(ToolboxEditorType toolboxEditorType, string toolboxTabCaption, ToolboxTabMode toolboxTabMode)
        {
            this.toolboxEditorType = toolboxEditorType;
            this.toolboxTabCaption = toolboxTabCaption;
            this.toolboxTabMode = toolboxTabMode;
        }

        /// <summary>
        /// Keys are fixed: feature and mode come from the enum captions, and context is the tab
        /// caption passed through StringUtil.CamelCase.
        /// </summary>
        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                ["feature"] = toolboxEditorType.GetCaption(),
                ["context"] = StringUtil.CamelCase(toolboxTabCaption),
                ["mode"] = toolboxTabMode.GetCaption()
            };
        }
    }
    public class ToolboxSearchedAnalyticEvent : ToolboxAnalyticsEvent
    {
        /// <summary>
        /// The payload is the same as the base; only the type string differs, so another toolbox
        /// event needs just a new subclass and EventType.
        /// </summary>
        public ToolboxSearchedAnalyticEvent(ToolboxEditorType toolboxEditorType, string toolboxTabCaption, ToolboxTabMode toolboxTabMode) 
            : base(toolboxEditorType, toolboxTabCaption, toolboxTabMode)
        {
        }

        public override string EventType => "TOOLBOX_SEARCHED";
    }

    public class ToolboxViewModeSwitchedAnalyticsEvent : ToolboxAnalyticsEvent
    {

        public ToolboxViewModeSwitchedAnalyticsEvent(ToolboxEditorType toolboxEditorType, string toolboxTabCaption, ToolboxTabMode toolboxTabMode) 
            : base(toolboxEditorType, toolboxTabCaption, toolboxTabMode)
        {
        }

        public override string EventType => "TOOLBOX_VIEW_MODE_SWITCHED";
    }
}
