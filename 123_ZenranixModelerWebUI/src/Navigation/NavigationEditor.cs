using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.WebUI.Navigation
{
    /// <summary>
    /// The tabbed editor of the navigation document: a tab per web profile, each shown by its
    /// NavigationProfileControlSpec. The selection (a profile's menu item) is what the properties
    /// show.
    /// </summary>
    internal class NavigationEditor : UIFrameworkTabbedEditorControl
    {
        public NavigationEditor(NavigationDocument document) : base(document)
        {
            Init(new ProfilesSpec(document.Profiles.Select(profile => new NavigationProfileControlSpec(this, profile)).ToList()));
        }

        /// <summary>
        /// Selects the element (a profile or a menu item), so the properties show it.
        /// </summary>
        public void FocusElement(object element)
        {
            if (element != null)
                Selection.Set(element);
        }

        public override void FocusElement(FocusInfo focusInfo) => FocusElement(focusInfo.Element);

        private class ProfilesSpec : DefaultControlSpec
        {
            private readonly IList<NavigationProfileControlSpec> specs;

            public ProfilesSpec(IList<NavigationProfileControlSpec> specs)
            {
                this.specs = specs;
            }

            public override void CollectControls(IGroup grp, IUIFrameworkControl control)
            {
                var tabs = grp.AddTabControl();
                foreach (var spec in specs)
                    spec.CollectControls(tabs.AddTabPage(spec.Profile.DisplayName), control);
            }
        }
    }
}
