/*
 * Popup view model behind the app-switcher menu. It asks the items provider for groups and items
 * on every access rather than keeping a copy. It fixes the popup's width, alignment and offset,
 * and records analytics when the menu opens and closes. Activating a link hides the menu, then
 * opens the address tagged with an external-link event.
 */
using System;
using System.Collections.Generic;
using Eto.Drawing;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Controls.Popups;
using Zenranix.Modeler.Controls.UrlOpeners;
using Zenranix.Modeler.Core.View.Menus.Analytics;
using Zenranix.Modeler.Core.View.Urls;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Core.View.AppSwitcher
{
    public class AppSwitcherMenuViewModel : PopupViewModel
    {
        /// <summary>
        /// Feature name attached to every external-link event sent from this menu.
        /// </summary>
        private const string EXTERNAL_LINK_FEATURE = "app_switcher";

        private readonly IAppSwitcherItemsProvider appSwitcherItemsProvider;
        private readonly IUrlOpener urlOpener;

        public IEnumerable<LocalizableString> GroupNames => appSwitcherItemsProvider.GetItems().GroupNames;

        /// <summary>
        /// Matches the 168-wide buttons plus 16 pixels of content padding on each side: 168 + 32 =
        /// 200.
        /// </summary>
        public override int Width => 200;

        protected override PopupAlignment Alignment => PopupAlignment.BottomLeft;

        /// <summary>
        /// Chosen once per instance: 5 pixels below the anchor on Windows, 12 elsewhere.
        /// </summary>
        protected override Point Offset { get; } = OperatingSystem.IsWindows()
            ? new Point(0, 5)
            : new Point(0, 12);

        public AppSwitcherMenuViewModel(
            IAppSwitcherItemsProvider appSwitcherItemsProvider,
            IUrlOpener urlOpener,
            IAnalyticsEventManager analyticsEventManager)
        {
            this.appSwitcherItemsProvider = appSwitcherItemsProvider;
            this.urlOpener = urlOpener;

            // Open and close events are sent each time this popup is shown or closed.
            Shown += () => analyticsEventManager.SendEvent(() => new MenuActionAnalyticsEvent(MenuActionFeature.AppSwitcher, MenuActionType.Open));
            Closed += () => analyticsEventManager.SendEvent(() => new MenuActionAnalyticsEvent(MenuActionFeature.AppSwitcher, MenuActionType.Close));
        }

        public IEnumerable<(UrlDetails urlDetails, Image image)> GetGroupItems(LocalizableString groupName)
        {
            // The provider is queried again on each call; with AppSwitcherModel, an unknown group
            // name throws KeyNotFoundException.
            return appSwitcherItemsProvider.GetItems().GetGroupItems(groupName);
        }

        public void OnLinkButtonActivated(UrlDetails urlDetails)
        {
            // Hides the menu before opening the link.
            Hide();
            urlOpener.OpenUrlWithModelerQuery(urlDetails.Address,
                new ExternalLinkClickedEvent(urlDetails.AnalyticsMetaData.Subject, EXTERNAL_LINK_FEATURE,
                    urlDetails.Address));
        }
    }
}
