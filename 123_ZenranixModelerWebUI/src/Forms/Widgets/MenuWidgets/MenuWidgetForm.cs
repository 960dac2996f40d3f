/*
 * Supplies the shared property-editor controls for menu widgets, letting the user choose whether
 * menu items come from a project navigation profile or a menu document. The constructor keeps one
 * source object of each kind and reuses the element's current source when its type matches.
 * Switching back and forth with the radio buttons therefore returns the earlier choice for as long
 * as the form lives. Only the selector for the active source is added.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Zenranix.Modeler.WebUI.Menus;
using Zenranix.Modeler.WebUI.Navigation;
using Zenranix.Modeler.WebUI.Projects;
using Zenranix.Modeler.Theming;
using Node = Zenranix.Modeler.Controls.Tree.Node;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.MenuWidgets
{
	internal abstract class MenuWidgetForm<TMenuWidget, TMenuWidgetView>: WidgetForm<TMenuWidget, TMenuWidgetView>
		where TMenuWidget: MenuWidget
		where TMenuWidgetView: MenuWidgetView<TMenuWidget>
	{
		private readonly MenuDocumentSource menuDocumentSource;
		private readonly NavigationSource navigationSource;

		protected MenuWidgetForm(TMenuWidgetView obj) : base(obj)
		{
			// A source of either type on the element is reused, and the other type is built fresh,
			// so at most one of these two fields is the element's live source.
			navigationSource = Element.MenuSource as NavigationSource ?? new NavigationSource(Element);
			menuDocumentSource = Element.MenuSource as MenuDocumentSource ?? new MenuDocumentSource(Element);
		}

		protected override void CollectGeneralControls(IGroup grp)
		{
			base.CollectGeneralControls(grp);
			grp.AddRadioButtonsBool("Menu source", "Project navigation", "Menu document")
				.Get(() => Element.MenuSource == navigationSource)
				.Set(v => Element.MenuSource = v ? navigationSource : menuDocumentSource)
				.DefaultValue(true);

			// This is a reference comparison: the element counts as using navigation only when its
			// source is this form's navigationSource instance.
			if (Element.MenuSource == navigationSource)
			{
				var profiles = Element.GetProject().GetNavigation().Profiles;
				grp.AddIdentifierSelector<NavigationProfileIdentifier, NavigationProfile>(navigationSource, "Profile", currentProfile => SelectProfile(profiles, currentProfile))
					.Get(() => navigationSource.NavigationProfileId)
					.Set(v => navigationSource.NavigationProfileId = v);
			}
			else
			{
				grp.AddIdentifierSelector<MenuDocumentIdentifier, MenuDocument>(Element, "Menu document",
						m => CommonSelectors.SelectDocument(Element, m, true))
						.Get(()=>menuDocumentSource.MenuId)
						.Set(v=>menuDocumentSource.MenuId=v);
			}
		}

		private static SelectorResult<NavigationProfile> SelectProfile(IList<NavigationProfile> profiles, NavigationProfile currentProfile)
		{
			// Each profile is wrapped as a tree node with its display name and image for the
			// selection dialog.
			var profileNodes = profiles.Select(profile => new Node(profile, profile.DisplayName, profile.Image.ToEtoImage())).ToList();
			return CommonSelectors.Select<NavigationProfile>("Select navigation profile", profileNodes, currentProfile, false);
		}
	}
}
