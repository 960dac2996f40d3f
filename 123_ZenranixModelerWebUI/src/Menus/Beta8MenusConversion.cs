/*
 * One-time conversion that moves menus to the navigation model unless Skip is set. First each menu
 * widget gets a menu source based on its widget type and on the device type of its page or layout.
 * Then the contents of the old menu documents are copied into the desktop, tablet and phone
 * navigation profiles. On phone, simple menu bars use navigation and menu bars keep a menu
 * document; desktop and tablet do the reverse. The phone profile is therefore filled from the old
 * simple menu bar document.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Constraints;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Widgets.MenuWidgets;
using Zenranix.Modeler.WebUI.Navigation;
using Zenranix.Modeler.WebUI.Projects;

namespace Zenranix.Modeler.WebUI.Menus
{
    internal class Beta8MenusConversion : OneTimeConversionBase
    {
        /// <summary>
        /// The getter is private, so other code can set the flag but only this class reads it.
        /// </summary>
        public static bool Skip
        {
            private get;
            set;
        }

        public override string Name
        {
            get { return "Beta8MenusConversion"; }
        }

        public override void Convert(IProject project)
        {
            if (Skip)
                return;

            ConvertMenuWidgets(project);
            InlineMenuDocuments(project);
        }

        private void InlineMenuDocuments(IProject project)
        {
            var navigation = project.GetNavigation();
            CopyMenuDocumentContentsToNavigationProfile(navigation.DesktopProfile, navigation.DesktopProfile.OldMenuBarMenuId);
            CopyMenuDocumentContentsToNavigationProfile(navigation.TabletProfile, navigation.TabletProfile.OldMenuBarMenuId);
            CopyMenuDocumentContentsToNavigationProfile(navigation.PhoneProfile, navigation.PhoneProfile.OldSimpleMenuBarMenuId);
        }

        /// <summary>
        /// An id that does not resolve leaves the profile unchanged and skips FixIDs. Otherwise
        /// each item is copied into the profile's collection and added after any items already
        /// there.
        /// </summary>
        private void CopyMenuDocumentContentsToNavigationProfile(NavigationProfile profile, MenuDocumentIdentifier menuId)
        {
            var menu = menuId.ApplyResolve(profile);
            if (menu == null)
                return;
            foreach (var item in menu.ItemCollection.Items)
            {
                var collection = profile.MenuItemCollection;
                collection.AddItem(Replicator.MakeCopy(item, collection));
            }
            FixIDs(profile);
        }

        private void ConvertMenuWidgets(IProject project)
        {
            // Widgets with no device type, and menu widget types not handled below, get no new
            // source but still go through FixIDs.
            foreach (MenuWidget menuWidget in project.GetAllStorageObjects<MenuWidget>())
            {
                var deviceType = GetDeviceType(menuWidget);
                if (deviceType.HasValue)
                {
                    var value = deviceType.Value;
                    var projectProfile = project.GetNavigation().GetProfile(value);
                    if (menuWidget is MenuBar)
                    {
                        if (value == DeviceType.Phone)
                            menuWidget.MenuSource = new MenuDocumentSource(menuWidget)
                            {
                                MenuId = projectProfile.OldMenuBarMenuId
                            };
                        else
                            menuWidget.MenuSource = new NavigationSource(menuWidget) { ProfileType = ToProfileType(value) };
                    }
                    else if (menuWidget is NavigationTree)
                    {
                        // Navigation trees always keep a menu document source, whatever the device
                        // type.
                        menuWidget.MenuSource = new MenuDocumentSource(menuWidget)
                        {
                            MenuId = projectProfile.OldNavigationTreeMenuId
                        };
                    }
                    else if (menuWidget is SimpleMenuBar)
                    {
                        if (value == DeviceType.Phone)
                            menuWidget.MenuSource = new NavigationSource(menuWidget) { ProfileType = ToProfileType(value) };
                        else
                            menuWidget.MenuSource = new MenuDocumentSource(menuWidget)
                            {
                                MenuId = projectProfile.OldSimpleMenuBarMenuId
                            };
                    }
                }
                FixIDs(menuWidget);
            }
        }

        /// <summary>
        /// Maps each device type to the profile type of the same name; any other value throws.
        /// </summary>
        private ProfileType ToProfileType(DeviceType deviceType)
        {
            var currentType = deviceType;
            switch (currentType)
            {
                case DeviceType.Desktop:
                    return ProfileType.Desktop;
                case DeviceType.Tablet:
                    return ProfileType.Tablet;
                case DeviceType.Phone:
                    return ProfileType.Phone;
                default:
                    throw new ArgumentOutOfRangeException("deviceType", deviceType, null);
            }
        }

        /// <summary>
        /// Returns null when the form is neither a Page nor a Layout, or when a page's layout call
        /// does not resolve.
        /// </summary>
        private static DeviceType? GetDeviceType(MenuWidget menuWidget)
        {
            DeviceType? device = null;
            var page = menuWidget.GetForm() as Page;
            //If its in the context of a page (run menu in other page), use that page's layout to determine device type
            if (page != null)
            {
                var layout = page.LayoutCall.FormId.ApplyResolve(menuWidget);
                if (layout != null)
                    device = layout.OldDeviceType;
            }

            // When the form is a Layout, its own old device type is used and overrides any value
            // set above.
            var formLayout = menuWidget.GetForm() as Layout;
            //If its in the context of a layout, use that layout to determine device type
            if (formLayout != null)
                device = formLayout.OldDeviceType;
            return device;
        }
    }
}
