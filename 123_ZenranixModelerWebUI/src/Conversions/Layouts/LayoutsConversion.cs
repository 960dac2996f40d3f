/*
 * Replaces the old navigation models with a navigation document and turns forms into pages. The
 * steps run in order: post-process the project, import the layouts module, read the desktop
 * navigation-tree flag, build the device profiles and menus, convert the forms, and mark two later
 * conversions as skipped. MenuConverter and FormsToPagesConverter receive this instance so they
 * can call its FixIDs on what they create.
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Menus;
using Zenranix.Modeler.WebUI.Navigation;
using Zenranix.Modeler.WebUI.OldNavigation;

namespace Zenranix.Modeler.WebUI.Conversions.Layouts {
	internal class LayoutsConversion : OneTimeConversionBase {
		public override string Name {
			get { return "ConvertNavigationToTemplatesAndProfiles"; }
		}

		public override void Convert(IProject project) {
			// postprocess the project to load the FileReferencePathProperties
			ProjectUtil.PostprocessProject(project);
			
			var layoutsModule = new LayoutsModuleImporter(project).ImportLayoutsModule();

			// The flag has to be read now because ConvertNavigation removes the desktop navigation
			// model from the project; First throws if the project has none.
			var showNavigationTree = project.ProjectDocuments.OfType<OldDesktopNavigationModel>().First().ShowNavigationTree;

			// convert old navigation to navigation document
			ConvertNavigation(project, layoutsModule);

			// convert Forms to Pages
			ConvertFormsToPages(project, layoutsModule, showNavigationTree);

			// disable last 2 conversions possibly associated with old to new forms
			PopupsHaveLayoutsConversion.Skip = true;
			Beta8MenusConversion.Skip = true;
		}

		void ConvertFormsToPages(IProject project, IModule layoutsModule, bool useNavigationTreeLayout) {
			var formsToPagesConverter = new FormsToPagesConverter(this, project, layoutsModule);
			formsToPagesConverter.ConvertDesktopForms(useNavigationTreeLayout);
			formsToPagesConverter.ConvertMobileForms();
		}

		void ConvertNavigation(IProject project, IModule layoutsModule) {
			// The new document is registered in the project before the profiles are filled.
			var navigationDocument = CreateNavigationDocument(project);
			var desktopProfile = navigationDocument.GetProfile(ProfileType.Desktop);
			var tabletProfile = navigationDocument.GetProfile(ProfileType.Tablet);
			var phoneProfile = navigationDocument.GetProfile(ProfileType.Phone);

			var desktopNavigation = project.ProjectDocuments.OfType<OldDesktopNavigationModel>().First();
			// A mobile navigation model may be missing, unlike the desktop one, so FirstOrDefault
			// is used and the removal is guarded.
			var mobileNavigation = project.ProjectDocuments.OfType<OldMobileNavigationModel>().FirstOrDefault();

			project.ProjectDocuments.Remove(desktopNavigation);
			if (mobileNavigation != null) project.ProjectDocuments.Remove(mobileNavigation);

			FillEnabledAndHomeItems(desktopProfile, desktopNavigation);
			// The tablet profile has no old model, so it gets no home pages.
			FillEnabledAndHomeItems(tabletProfile, null);
			FillEnabledAndHomeItems(phoneProfile, mobileNavigation);

			var menuConverter = new MenuConverter(this, layoutsModule);

			menuConverter.ConvertDesktopMenu(desktopNavigation, desktopProfile);
			menuConverter.ConvertMobileMenu(mobileNavigation, phoneProfile);

			// Move navigation tree as that is not specific to any profile type
			if (desktopNavigation.ShowNavigationTree) {
				menuConverter.ConvertNavigationTree(desktopNavigation);
			}

			FixIDs(navigationDocument);
		}

		static NavigationDocument CreateNavigationDocument(IProject project) {
			// The document ID is derived from the project ID and a fixed name.
			var navigationDocument = new NavigationDocument(project) {
				ID = GuidUtil.Create(project.ID, "DeviceProfileSettings")
			};

			project.ProjectDocuments.Add(navigationDocument);
			
			return navigationDocument;
		}

		/// <summary>
		/// The desktop profile is always enabled; the other profiles take IsMobileEnabled through
		/// Apply on the mobile cast, which is null for the tablet call. Home pages are copied only
		/// when a model is given.
		/// </summary>
		static void FillEnabledAndHomeItems(NavigationProfile profile, OldNavigationModel navigationModel) {
			// Update the enabled and home items
			var mobileNavigationModel = navigationModel as OldMobileNavigationModel;

			// always enabled for desktop
			profile.Enabled = profile.GetProfileType() == ProfileType.Desktop
				|| mobileNavigationModel.Apply(m => m.IsMobileEnabled);

			if (navigationModel == null) {
				return;
			}

			profile.HomePage.DocumentId = navigationModel.HomeId;
			// Each old home item becomes a role-based home page that keeps its ID, user role and
			// target document.
			profile.RoleBasedHomePages.AddRange(navigationModel.HomeItems
				.Select(oldHomeItem => new RoleBasedHomePage(profile, oldHomeItem.UserRoleId) {
					ID = oldHomeItem.ID, DocumentId = oldHomeItem.TargetId
				}));
		}
	}
}
