using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Menus;
using Zenranix.Modeler.WebUI.Navigation;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.MenuWidgets
{
	/// <summary>
	/// A menu taken from the menu of a navigation profile. Models saved before profiles were named
	/// point at the profile by its kind (OldProfileType); the conversions move them to the id.
	/// </summary>
	[ModelClass("Forms", "NavigationSource", SdkName = "Pages$NavigationSource")]
	public class NavigationSource : MenuSource
	{
		private readonly UndoAware<NavigationProfileIdentifier> _navigationProfileId;
		private readonly UndoAware<ProfileType> _oldProfileType;

		public NavigationSource(MenuWidget container)
			: base(container)
		{
			_navigationProfileId = new UndoAware<NavigationProfileIdentifier>(this, null);
			_oldProfileType = new UndoAware<ProfileType>(this, default(ProfileType));
		}

		[ModelProperty("NavigationProfile", RetentionType.Persistent, SdkName = "navigationProfile")]
		public NavigationProfileIdentifier NavigationProfileId
		{
			get { return _navigationProfileId.Value; }
			set { _navigationProfileId.Value = value; }
		}

		[ModelProperty("ProfileType", RetentionType.StoreInDatabase)]
		public ProfileType OldProfileType
		{
			get { return _oldProfileType.Value; }
			set { _oldProfileType.Value = value; }
		}

		/// <summary>
		/// The name the menu conversion of beta 8 sets the profile kind under; it is OldProfileType.
		/// </summary>
		public ProfileType ProfileType
		{
			get { return OldProfileType; }
			set { OldProfileType = value; }
		}

		public override IMenuItemCollection GetMenuItemCollection()
		{
			var profile = NavigationProfileId.ApplyResolve(Container) as NavigationProfile;
			return profile?.MenuItemCollection;
		}
	}
}
