/*
 * Holds a navigation profile's progressive web app options, precaching and install prompt, as
 * undo-aware model properties. It also decides whether a profile may edit them and which settings
 * apply to it. Offline-web profiles cannot edit them and get a fresh settings object with
 * precaching on, while other profiles use their own stored settings.
 */
using Zenranix.Modeler.Utility;
namespace Zenranix.Modeler.WebUI.ProgressiveWebApp {
	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.Storage;
	using Zenranix.Modeler.Undo;
	using Zenranix.Modeler.WebUI.Navigation;
	[ModelClass("Navigation", "ProgressiveWebAppSettings", SdkName = "Navigation$ProgressiveWebAppSettings")]
	public sealed class ProgressiveWebAppSettings : DocumentObject<NavigationProfile> {
		public const bool DEFAULT_PRECACHING = false;
		public const bool DEFAULT_INSTALL_PROMPT = true;

		private readonly UndoAware<bool> _precaching;
		private readonly UndoAware<bool> _installPrompt;

		[ModelProperty("Precaching", RetentionType.Model, SdkName = "precaching")]
		public bool Precaching {
			get { return _precaching.Value; }
			set { _precaching.Value = value; }
		}

		[ModelProperty("InstallPrompt", RetentionType.Model, SdkName = "installPrompt")]
		public bool InstallPrompt {
			get { return _installPrompt.Value; }
			set { _installPrompt.Value = value; }
		}

		public static bool EditableForNavigationProfile(NavigationProfile profile) {
			return !ProfileKindUtil.IsOfflineWeb(profile.Kind);
		}

		public static ProgressiveWebAppSettings DefaultForNavigationProfile(NavigationProfile profile) {
			// Offline-web profiles always get precaching on, whatever the profile stores, which
			// matches EditableForNavigationProfile returning false for them.
			if (ProfileKindUtil.IsOfflineWeb(profile.Kind)) {
				return new ProgressiveWebAppSettings(profile) { Precaching = true };
			}
			return profile.ProgressiveWebAppSettings;
		}

		public ProgressiveWebAppSettings(NavigationProfile container) : base(container) {
			// New settings start with precaching off and install prompt on.
			this._precaching = new UndoAware<bool>(this, false, false);
			this._installPrompt = new UndoAware<bool>(this, ProgressiveWebAppSettings.DEFAULT_INSTALL_PROMPT, false);
		}

		public override string GetHelpPageName() {
			return "progressive-web-app";
		}
	}
}
