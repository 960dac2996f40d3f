/*
 * Builds the modal App Settings form from pluggable parts. The constructor asks each provider, in
 * ascending Weight order, for a part and keeps only the non-null results. CollectControls first
 * lets every part declare tabs. It then creates one page per tab, ordered by tab weight, and lets
 * every part add controls to each page. BeforeCommit gives each part a chance to block the commit.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Settings.ProjectSettings
{
    class ProjectSettingsProperties : DefaultModalPropertiesSpec
    {
        private readonly IList<IProjectSettingsUIPart> uiParts;

        public ProjectSettingsProperties(IProjectSettings settings, IEnumerable<IProjectSettingsUIPartProvider> uiPartProviders)
        {
            // This order is also the order in which parts declare tabs and add their controls to a
            // shared page.
            uiParts = uiPartProviders
                .OrderBy(p => p.Weight)
                .SelectNotNull(p => p.CreateUIPart(settings))
                .ToList();
        }

        public override LocalizableString Title => "App Settings";
        public override int ControlMargin => 150;
        public override int Width => 750;

        private IUIFrameworkControl control;

        public override void CollectControls(IGroup grp, IUIFrameworkControl _control)
        {
            // FocusElement relies on this field, so it only works after CollectControls has run.
            control = _control;

            var tabControl = grp
                .AddTabControl()
                .EnableFastFormLoad(615)
                .ScrollablePages(scrollAfterWidth: 615);

            var tabCollection = new TabCollection();

            foreach (var part in uiParts)
            {
                part.CollectTabs(tabCollection);
            }

            foreach (var tab in tabCollection.Tabs.OrderBy(t => t.Value))
            {
                var tabPage = tabControl.AddTabPage(tab.Key);

                foreach (var part in uiParts)
                {
                    part.CollectControls(tab.Key, tabPage);
                }
            }
        }

        public override bool BeforeCommit()
        {
            foreach (var uiPart in uiParts)
            {
                // Stops at the first part that refuses, so the BeforeCommit of later parts is not
                // called.
                if (!uiPart.BeforeCommit())
                {
                    return false;
                }
            }

            return true;
        }

        public override void FocusElement(FocusInfo focusInfo)
        {
            control.FocusElement(focusInfo.Element);
        }
    }
}
